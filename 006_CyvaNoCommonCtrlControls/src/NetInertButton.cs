using System.Drawing;
using System.Windows.Forms;

namespace CyvaNo.CommonCtrl.Controls
{
	/// <summary>
	/// The flat look of NetTabWidget's buttons: the image centred in a thin frame that darkens
	/// under the pointer, and a darker fill while pressed.
	/// </summary>
	public class NetInertButton : InertButton
	{
		public NetInertButton(ImageList imageList, int imageIndex)
			: base(imageList, imageIndex)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Color back = _mouseDown && _mouseOver ? ControlPaint.Dark(BackColor) : BackColor;
			using (SolidBrush brush = new SolidBrush(back))
			{
				g.FillRectangle(brush, ClientRectangle);
			}

			if (_imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count)
			{
				Size size = _imageList.ImageSize;
				Point point = new Point((Width - size.Width) / 2, (Height - size.Height) / 2);
				if (Enabled)
				{
					_imageList.Draw(g, point, _imageIndex);
				}
				else
				{
					ControlPaint.DrawImageDisabled(g, _imageList.Images[_imageIndex], point.X, point.Y, BackColor);
				}
			}

			using (Pen pen = new Pen(_mouseOver ? SystemColors.ControlDarkDark : SystemColors.ControlDark))
			{
				g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
			base.OnPaint(e);
		}
	}
}
