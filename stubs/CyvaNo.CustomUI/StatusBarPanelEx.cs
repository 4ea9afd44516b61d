// Stand-in for the maker's CyvaNo.CustomUI library, which is not part of this repository:
// a status bar panel drawn in its own back and fore colours.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyvaNo.CustomUI
{
	public class StatusBarPanelEx : StatusBarPanel, ISupportInitialize
	{
		private Color _backColor = SystemColors.Control;
		private Color _foreColor = SystemColors.ControlText;
		private StatusBar _hooked;

		public StatusBarPanelEx()
		{
			Style = StatusBarPanelStyle.OwnerDraw;
		}

		public Color BackColor
		{
			get { return _backColor; }
			set { _backColor = value; Repaint(); }
		}

		public Color ForeColor
		{
			get { return _foreColor; }
			set { _foreColor = value; Repaint(); }
		}

		void ISupportInitialize.BeginInit()
		{
			BeginInit();
		}

		/// <summary>By the end of the designer's initialisation the panel sits in its status bar,
		/// which then draws it.</summary>
		void ISupportInitialize.EndInit()
		{
			EndInit();
			if (_hooked == null && Parent != null)
			{
				_hooked = Parent;
				_hooked.DrawItem += new StatusBarDrawItemEventHandler(OnDrawItem);
			}
		}

		private void Repaint()
		{
			if (_hooked != null)
				_hooked.Invalidate();
		}

		private void OnDrawItem(object sender, StatusBarDrawItemEventArgs e)
		{
			if (e.Panel != this)
				return;
			using (Brush back = new SolidBrush(_backColor))
				e.Graphics.FillRectangle(back, e.Bounds);
			TextRenderer.DrawText(e.Graphics, Text, e.Font, e.Bounds, _foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}
}
