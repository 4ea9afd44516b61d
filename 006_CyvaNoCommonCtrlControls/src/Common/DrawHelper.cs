using System.Drawing;
using System.Drawing.Imaging;

namespace CyvaNo.CommonCtrl.Common
{
	public sealed class DrawHelper
	{
		private DrawHelper()
		{
		}

		/// <summary>
		/// A copy of the image drawn at half opacity, as unselected tabs show their icons.
		/// </summary>
		public static Bitmap MakeFadedImage(Bitmap image)
		{
			Bitmap faded = new Bitmap(image.Width, image.Height);
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix33 = 0.5f;
			using (ImageAttributes attributes = new ImageAttributes())
			using (Graphics g = Graphics.FromImage(faded))
			{
				attributes.SetColorMatrix(matrix);
				g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
			return faded;
		}
	}
}
