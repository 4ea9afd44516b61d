using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CyvaNo.CommonCtrl.Common
{
	public sealed class ResourceHelper
	{
		private ResourceHelper()
		{
		}

		/// <summary>
		/// Reads the bitmap embedded as resourceName in the assembly of assemblyType and cuts it into
		/// cells of imageSize. The colour of transparentPixel is made transparent.
		/// </summary>
		public static ImageList LoadBitmapStrip(Type assemblyType, string resourceName, Size imageSize, Point transparentPixel)
		{
			ImageList images = new ImageList();
			images.ImageSize = imageSize;
			images.ColorDepth = ColorDepth.Depth32Bit;

			using (Stream stream = assemblyType.Assembly.GetManifestResourceStream(resourceName))
			using (Bitmap loaded = new Bitmap(stream))
			{
				// Copied so that the strip outlives the resource stream.
				Bitmap strip = new Bitmap(loaded);
				strip.MakeTransparent(strip.GetPixel(transparentPixel.X, transparentPixel.Y));
				images.Images.AddStrip(strip);
			}
			return images;
		}
	}
}
