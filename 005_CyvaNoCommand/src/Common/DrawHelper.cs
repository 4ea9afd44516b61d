using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyvaNo.Command.Common
{
	public sealed class DrawHelper
	{
		private DrawHelper()
		{
		}

		/// <summary>
		/// Draws text in layoutRect turned by angle degrees about the rectangle's centre.
		/// </summary>
		public static void DrawAngleString(Graphics g, string text, Font font, Brush brush, RectangleF layoutRect, StringFormat format, float angle)
		{
			GraphicsState state = g.Save();
			g.TranslateTransform(layoutRect.X + layoutRect.Width / 2, layoutRect.Y + layoutRect.Height / 2);
			g.RotateTransform(angle);
			g.DrawString(text, font, brush, new RectangleF(-layoutRect.Width / 2, -layoutRect.Height / 2, layoutRect.Width, layoutRect.Height), format);
			g.Restore(state);
		}
	}
}
