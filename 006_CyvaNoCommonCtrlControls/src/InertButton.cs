using System;
using System.Windows.Forms;

namespace CyvaNo.CommonCtrl.Controls
{
	/// <summary>
	/// A button that shows one image of an image list and never takes the focus, so clicking it
	/// leaves the focus in the page. Subclasses paint it.
	/// </summary>
	public class InertButton : Control
	{
		protected ImageList _imageList;
		protected int _imageIndex;
		protected bool _mouseOver;
		protected bool _mouseDown;

		public InertButton(ImageList imageList, int imageIndex)
		{
			_imageList = imageList;
			_imageIndex = imageIndex;

			// Not selectable, and a quick second click is a click, not a double click.
			SetStyle(ControlStyles.Selectable | ControlStyles.StandardDoubleClick, false);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public int ImageIndex
		{
			get { return _imageIndex; }
			set
			{
				if (_imageIndex != value)
				{
					_imageIndex = value;
					Invalidate();
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			_mouseOver = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			_mouseOver = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			_mouseDown = e.Button == MouseButtons.Left;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_mouseDown = false;
			Invalidate();
			base.OnMouseUp(e);
		}
	}
}
