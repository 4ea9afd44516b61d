/*
 * Paints a popup menu of commanders as rows split into a check column, an image column, a text
 * column, a shortcut column and an expansion-arrow column, with a bordered background, a stepped
 * drop shadow and a vertical text band from the extra region. OnPaint draws the background and the
 * band, then calls DrawCommander for each visible commander. DrawCommander runs MeasureCommander,
 * then AjustCommanderLayout, then the Draw* helpers. That order matters because the five column
 * rectangles are shared fields that each item overwrites. Measuring sets their sizes, layout moves
 * them into the item's bounds, and the helpers read them. OnOperateChildMenu opens a nested
 * NetCommandMenu for a commander with children and stops this menu's timers once the child returns
 * a commander.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CyvaNo.Command.Controls {
	/// <summary>
	/// The NetCommandMenu class is derived from CommandMenu class.
	/// Provide the interface to show a menu of commanders with icon column and text column.
	/// </summary>
	public class NetCommandMenu : CommandMenu {
		/// <summary>
		/// Record the left column area
		/// </summary>
		private Rectangle _leftColumnRect;


		/// <summary>
		/// Set the top menu region.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="winRect"></param>
		private void SetWindowRegion(Graphics g, Rectangle winRect) {
			// Starting from an infinite region means each Xor below removes its rectangle, so the
			// final region is everything except two small corner blocks.
			Region region = new Region();
			region.MakeInfinite();
			// Cuts out the top-right corner block, one shadow width by one shadow height, because
			// the right-hand shadow lines only begin _shadowHeight below the top.
			region.Xor(new Rectangle(
				winRect.Right - _shadowWidth,
				winRect.Top,
				_shadowWidth,
				_shadowHeight));
			// Cuts out the bottom-left corner block for the same reason, since the bottom shadow
			// lines start _shadowWidth right of the left edge.
			region.Xor(new Rectangle(
				winRect.Left,
				winRect.Bottom - _shadowHeight,
				_shadowWidth,
				_shadowHeight));
			// Hands the region handle from GetHrgn to the window and asks for a redraw; Win32
			// takes ownership of a region passed successfully to SetWindowRgn.
			Win32.User32.SetWindowRgn(Handle, region.GetHrgn(g), true);
		}


		/// <summary>
		/// Draw the shadow effect of the horizontal menu.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="parentRect"></param>
		/// <param name="childRect"></param>
		private void DrawShadowHor(Graphics g, Rectangle parentRect, Rectangle childRect) {
			// A child whose top is at or below the parent's top gets a plain L-shaped shadow along
			// its bottom and right edges; otherwise the menu sits above the parent item, and the
			// shadow is split around the parent rectangle.
			if (parentRect.Top <= childRect.Top) {
				// The right-hand shadow starts _shadowHeight below the top and the bottom shadow
				// starts _shadowWidth right of the left edge, matching the corners cut in
				// SetWindowRegion.
				int vLineX = childRect.Right, vLineY1 = childRect.Top + _shadowHeight;
				int hLineX1 = childRect.Left + _shadowWidth, hLineY = childRect.Bottom;
				int hLineX2 = childRect.Right, vLineY2 = childRect.Bottom;
				if (_supportLayered) {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						// The alpha fades linearly with distance using integer maths: with
						// _shadowHeight 4, i = 1..4 gives alpha 75, 50, 25, 0, so the darkest line
						// lies next to the menu.
						Color cr = Color.FromArgb(100 - 100 * i / _shadowHeight, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);
						// Each line moves down by i and its right end moves right by i, which
						// draws the diagonal corner where it meets the vertical lines.
						g.DrawLine(pen, new Point(hLineX1, hLineY + i), new Point(hLineX2 + i, vLineY2 + i));
						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowWidth, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);
						// Each vertical line moves right by i and stops at bottom + i - 1, one
						// pixel short of the horizontal line with the same index, so the corner
						// pixel is not drawn twice.
						g.DrawLine(pen, new Point(vLineX + i, vLineY1), new Point(hLineX2 + i, vLineY2 + i - 1));
						pen.Dispose();
					}
				}
				else {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						// Without layered support, every shadow line uses the same opaque dark
						// color, so the shadow is a solid band rather than a fade.
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);
						g.DrawLine(pen, new Point(hLineX1, hLineY + i), new Point(hLineX2 + i, vLineY2 + i));
						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);
						g.DrawLine(pen, new Point(vLineX + i, vLineY1), new Point(hLineX2 + i, vLineY2 + i - 1));
						pen.Dispose();
					}
				}
			}
			else {
				// The child's own edges, computed as in the simple case.
				int vLine1X = childRect.Right, vLine1Y = childRect.Top + _shadowHeight;
				int hLine1X = childRect.Left + _shadowWidth, hLine1Y = childRect.Bottom;
				int hLine2X = childRect.Right, vLine2Y = childRect.Bottom;

				// The parent rectangle's top edge, left corner and right corner bound the parts of
				// the shadow that would run across the parent item.
				int vLine2X = parentRect.Left, vLine2Y2 = parentRect.Top;
				int hLine2X2 = parentRect.Right, hLine2Y2 = parentRect.Top;
				// A short vertical run beside the parent's right edge, starting _shadowHeight - 1
				// below the parent's top.
				int vLine3X = hLine2X2, vLine3Y = vLine2Y2 + _shadowHeight - 1;

				if (_supportLayered) {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowHeight, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);

						// The bottom shadow segment left of the parent runs from the child's
						// shadow start to the parent's left edge, and it is drawn only when that
						// span is non-empty.
						if (vLine2X > hLine1X) {
							g.DrawLine(pen, new Point(hLine1X, hLine1Y + i), new Point(vLine2X, vLine2Y2 + i));
						}
						// The segment right of the parent is drawn only when the child reaches
						// past the parent's right edge, and it ends in the same diagonal corner as
						// the simple case.
						if (hLine2X > hLine2X2) {
							g.DrawLine(pen, new Point(hLine2X2 + i, hLine2Y2 + i), new Point(hLine2X + i, vLine2Y + i));
						}
						
						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowWidth, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);

						// Gives the full vertical shadow on the child's right edge and the short
						// run beside the parent's right edge, with matching fade.
						g.DrawLine(pen, new Point(vLine1X + i, vLine1Y), new Point(hLine2X + i, vLine2Y + i - 1));
						g.DrawLine(pen, new Point(vLine3X + i, vLine3Y), new Point(hLine2X2 + i, hLine2Y2 + i - 1));

						pen.Dispose();
					}
				}
				else {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);

						if (vLine2X > hLine1X) {
							g.DrawLine(pen, new Point(hLine1X, hLine1Y + i), new Point(vLine2X, vLine2Y2 + i));
						}
						if (hLine2X > hLine2X2) {
							g.DrawLine(pen, new Point(hLine2X2 + i, hLine2Y2 + i), new Point(hLine2X + i, vLine2Y + i));
						}

						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);

						g.DrawLine(pen, new Point(vLine1X + i, vLine1Y), new Point(hLine2X + i, vLine2Y + i - 1));
						g.DrawLine(pen, new Point(vLine3X + i, vLine3Y), new Point(hLine2X2 + i, hLine2Y2 + i - 1));

						pen.Dispose();
					}
				}
			}
		}


		/// <summary>
		/// Draw the shadow effect of the vertical menu.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="parentRect"></param>
		/// <param name="childRect"></param>
		private void DrawShadowVer(Graphics g, Rectangle parentRect, Rectangle childRect) {
			// A child whose left edge is at or right of the parent's left edge gets the simple
			// L-shaped shadow; otherwise it opens to the left and the shadow must skirt the parent
			// menu's rectangle.
			if (parentRect.Left <= childRect.Left) {
				int vLineX = childRect.Right, vLineY1 = childRect.Top + _shadowHeight;
				int hLineX1 = childRect.Left + _shadowWidth, hLineY = childRect.Bottom;
				int hLineX2 = childRect.Right, vLineY2 = childRect.Bottom;
				if (_supportLayered) {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowHeight, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);
						g.DrawLine(pen, new Point(hLineX1, hLineY + i), new Point(hLineX2 + i, vLineY2 + i));
						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowWidth, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);
						g.DrawLine(pen, new Point(vLineX + i, vLineY1), new Point(hLineX2 + i, vLineY2 + i - 1));
						pen.Dispose();
					}
				}
				else {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);
						g.DrawLine(pen, new Point(hLineX1, hLineY + i), new Point(hLineX2 + i, vLineY2 + i));
						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);
						g.DrawLine(pen, new Point(vLineX + i, vLineY1), new Point(hLineX2 + i, vLineY2 + i - 1));
						pen.Dispose();
					}
				}
			}
			else {
				int vLine1X = childRect.Right, vLine1Y = childRect.Top + _shadowHeight;
				int hLine1X = childRect.Left + _shadowWidth, hLine1Y = childRect.Bottom;
				int hLine2X = childRect.Right, vLine2Y = childRect.Bottom;

				// Converts the parent menu's region from screen coordinates into this window's
				// client coordinates so it can be compared with the child rectangle.
				Rectangle screenRect = ScreenToClient(_parentMenu.Region);
				int vLine2X = screenRect.X, vLine2Y2 = screenRect.Y;
				// The parent's bottom minus _shadowHeight marks where the parent's drawn area
				// ends, excluding its own shadow band.
				int hLine2X2 = vLine2X, hLine2Y2 = vLine2Y2 + screenRect.Height - _shadowHeight;
				// A short run of the parent's shadow that this menu redraws one pixel inside the
				// parent's left shadow column.
				int vLine3X = hLine2X2 + _shadowWidth - 1, vLine3Y = hLine2Y2 - 1;

				if (_supportLayered) {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowHeight, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);

						// A bottom shadow line lying below the parent's drawn bottom gets the
						// diagonal extension to hLine2X + i; a line level with the parent stops at
						// the child's right edge.
						if (vLine2Y + i > hLine2Y2) {
							g.DrawLine(pen, new Point(hLine1X, hLine1Y + i), new Point(hLine2X + i, vLine2Y + i));
						}
						else {
							g.DrawLine(pen, new Point(hLine1X, hLine1Y + i), new Point(hLine2X, vLine2Y + i));
						}
						
						// Only when the child's bottom is lower than the parent's drawn bottom
						// does the extra corner piece next to the parent get drawn.
						if (vLine2Y > hLine2Y2) {
							g.DrawLine(pen, new Point(vLine3X, vLine3Y + i), new Point(hLine2X2 + i, hLine2Y2 + i - 1));
						}

						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = Color.FromArgb(100 - 100 * i / _shadowWidth, ControlPaint.Dark(_backColor));
						Pen pen = new Pen(cr);

						// The right-hand shadow runs down to one pixel above the parent's top, and
						// only when the parent starts below the shadow's first row.
						if (vLine2Y2 > vLine1Y) {
							g.DrawLine(pen, new Point(vLine1X + i, vLine1Y), new Point(vLine2X + i, vLine2Y2 - 1));
						}
						// Below the parent's drawn bottom, the right-hand shadow continues down to
						// the child's bottom.
						if (vLine2Y > hLine2Y2) {
							g.DrawLine(pen, new Point(hLine2X2 + i, hLine2Y2 + i), new Point(hLine2X + i, vLine2Y + i - 1));
						}
						
						pen.Dispose();
					}
				}
				else {
					//Horizontal shadow
					for (int i = 1; i <= _shadowHeight; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);

						if (vLine2Y + i > hLine2Y2) {
							g.DrawLine(pen, new Point(hLine1X, hLine1Y + i), new Point(hLine2X + i, vLine2Y + i));
						}
						else {
							g.DrawLine(pen, new Point(hLine1X, hLine1Y + i), new Point(hLine2X, vLine2Y + i));
						}

						if (vLine2Y > hLine2Y2) {
							g.DrawLine(pen, new Point(vLine3X, vLine3Y + i), new Point(hLine2X2 + i, hLine2Y2 + i - 1));
						}

						pen.Dispose();
					}
					//Vertica; shadow
					for (int i = 1; i <= _shadowWidth; i++) {
						Color cr = ControlPaint.Dark(_backColor);
						Pen pen = new Pen(cr);

						if (vLine2Y2 > vLine1Y) {
							g.DrawLine(pen, new Point(vLine1X + i, vLine1Y), new Point(vLine2X + i, vLine2Y2 - 1));
						}
						if (vLine2Y > hLine2Y2) {
							g.DrawLine(pen, new Point(hLine2X2 + i, hLine2Y2 + i), new Point(hLine2X + i, vLine2Y + i - 1));
						}

						pen.Dispose();
					}
				}
			}
		}


		/// <summary>
		/// Draw the background.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="winRect"></param>
		/// <param name="parentRect"></param>
		private void DrawBackground(Graphics g, Rectangle winRect, Rectangle parentRect) {
			// The rectangle is shrunk by the shadow size plus one, because DrawRectangle paints
			// Width + 1 pixels. For a 200x100 window with 4-pixel shadows it is 195x95, so the
			// outline covers columns 0..195 and the shadow fills 196..199.
			Rectangle rect = new Rectangle(0, 0, winRect.Width - 1 - _shadowWidth, winRect.Height - 1 - _shadowHeight);
			using (SolidBrush brush = new SolidBrush(ControlPaint.LightLight(_backColor))) {
				g.FillRectangle(brush, rect);
			}
			using (Pen pen = new Pen(ControlPaint.Dark(_backColor))) {
				g.DrawRectangle(pen, rect);
			}
			// With a parent bar, the border segment where the menu meets the parent item is
			// painted over so the two look joined; the checks below pick which side they touch.
			if (_parentBar != null) {
				Point vLinePoint1 = new Point();
				Point vLinePoint2 = new Point();
				// The menu lies below the parent item, so the parent's bottom edge is overdrawn,
				// inset one pixel at each end to keep the corner pixels.
				if (winRect.Y > parentRect.Y && winRect.Y >= parentRect.Bottom) {
					vLinePoint1.X = parentRect.X + 1;
					vLinePoint1.Y = parentRect.Bottom;
					vLinePoint2.X = parentRect.Right - 1;
					vLinePoint2.Y = parentRect.Bottom;
					using (Pen pen = new Pen(_backColor)) {
						g.DrawLine(pen, vLinePoint1, vLinePoint2);
					}
				}
				// The menu lies above the parent; the 5-pixel allowance lets its bottom, minus the
				// shadow band, come that close to the parent's top and still count as touching.
				if (winRect.Y < parentRect.Y && winRect.Bottom - _shadowHeight - 5 <= parentRect.Y) {
					vLinePoint1.X = parentRect.X + 1;
					vLinePoint1.Y = parentRect.Top;
					vLinePoint2.X = parentRect.Right - 1;
					vLinePoint2.Y = parentRect.Top;
					using (Pen pen = new Pen(_backColor)) {
						g.DrawLine(pen, vLinePoint1, vLinePoint2);
					}
				}

				// The menu opens to the right, so the parent's right edge is overdrawn in the
				// menu's fill color.
				if (winRect.X > parentRect.X && winRect.X >= parentRect.Right) {
					vLinePoint1.X = parentRect.Right;
					vLinePoint1.Y = parentRect.Top + 1;
					vLinePoint2.X = parentRect.Right;
					vLinePoint2.Y = parentRect.Bottom - 1;
					using (Pen pen = new Pen(ControlPaint.LightLight(_backColor))) {
						g.DrawLine(pen, vLinePoint1, vLinePoint2);
					}
				}
				// The menu opens to the left, with the same 5-pixel allowance against the parent's
				// left edge.
				if (winRect.X < parentRect.X && winRect.Right - _shadowWidth - 5 <= parentRect.X) {
					vLinePoint1.X = parentRect.X;
					vLinePoint1.Y = parentRect.Top + 1;
					vLinePoint2.X = parentRect.X;
					vLinePoint2.Y = parentRect.Bottom - 1;
					using (Pen pen = new Pen(ControlPaint.LightLight(_backColor))) {
						g.DrawLine(pen, vLinePoint1, vLinePoint2);
					}
				}
			}

			// The shadow receives the inner rectangle computed above as the child rectangle, so
			// shadow lines start just outside the drawn border.
			if (_direction == Common.Direction.Horizontal) {
				DrawShadowHor(g, parentRect, rect);
			}
			else {
				DrawShadowVer(g, parentRect, rect);
			}
		}


		/// <summary>
		/// Draw the extra of the menu.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="extraRect"></param>
		private void DrawExtra(Graphics g, Rectangle extraRect) {
			// Fills the band first so the text drawn next sits on _extraBackColor.
			SolidBrush backBrush = new SolidBrush(_extraBackColor);
			g.FillRectangle(backBrush, extraRect);
			backBrush.Dispose();

			StringFormat stringFormat = new StringFormat();
			stringFormat.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			// The text rectangle is the band rotated a quarter turn about its centre, with width
			// and height swapped. A band at (0,0,20,200) has centre (10,100) and becomes
			// (-90,90,200,20), which fits the band once the text is turned by -90 degrees.
			PointF pointCenter = new PointF(extraRect.X + extraRect.Width / 2.0f, extraRect.Y + extraRect.Height / 2.0f);
			RectangleF textRect = new RectangleF(
				pointCenter.X - extraRect.Height / 2.0f,
				pointCenter.Y - extraRect.Width / 2.0f, extraRect.Height, extraRect.Width);
			// Applies the four _extraRegionGap insets in the rotated frame: index 3 and index 0
			// move the origin, 1 and 3 trim the width, 0 and 2 trim the height.
			RectangleF stringRect = new RectangleF(
				textRect.X + _extraRegionGap[3],
				textRect.Y + _extraRegionGap[0],
				textRect.Width - _extraRegionGap[1] - _extraRegionGap[3],
				textRect.Height - _extraRegionGap[0] - _extraRegionGap[2]);
			// Passes -90 as the angle, which is what the swapped rectangle above was built for.
			Common.DrawHelper.DrawAngleString(g, _extraText, _extraFont, new SolidBrush(_extraForeColor), stringRect, stringFormat, -90);
		}


		/// <summary>
		/// Draw the background of the specified commander.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="itemRect"></param>
		private void DrawCommanderBackground(Graphics g, Commander c, Rectangle itemRect) {
			//Draw the item background
			if (c.Enabled && c.Selected && c.Text != "-") {
				//Backround
				Color borderColor = _highlightColor;
				Pen borderPen = new Pen(borderColor);
				Brush backBrush = new SolidBrush(Color.FromArgb(70, borderColor));
				Brush leftColumnBrush = new SolidBrush(ControlPaint.LightLight(_backColor));

				Rectangle borderRect1 = new Rectangle(
					itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
				// The light base goes down first and the 70-alpha highlight is laid over it, so
				// the highlight blends over a known color instead of over the left column or an
				// earlier frame.
				g.FillRectangle(leftColumnBrush, borderRect1);
				g.FillRectangle(backBrush, borderRect1);

				//Border
				Rectangle borderRect = new Rectangle(
					itemRect.X + 1, itemRect.Y, itemRect.Width - 2, itemRect.Height - 1);
				// The border is inset one pixel on the left and shortened by one in both sizes, so
				// DrawRectangle's extra pixel stays inside the item.
				g.DrawRectangle(borderPen, borderRect);

				borderPen.Dispose();
				backBrush.Dispose();
				leftColumnBrush.Dispose();
			}
			else {
				// Repaints the whole row to remove any earlier highlight before the left column is
				// drawn.
				Brush regionBack = new SolidBrush(ControlPaint.LightLight(_backColor));
				Rectangle repaintBack = new Rectangle(
						itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
				g.FillRectangle(regionBack, repaintBack);
				regionBack.Dispose();

				using (SolidBrush itemRegionBackBrush = new SolidBrush(_backColor)) {
					// _leftColumnRect is the value AjustCommanderLayout set for this row, covering
					// the check and image columns in _backColor.
					g.FillRectangle(itemRegionBackBrush, _leftColumnRect);
				}
			}
		}


		/// <summary>
		/// Draw the check of the specified commander.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="checkRect"></param>
		private void DrawCommanderCheck(Graphics g, Commander c, Rectangle checkRect) {
			// The mark is drawn only when the check column is shown; DrawCommanderImage draws it
			// around the image instead when the column is hidden.
			if (_showCheckColomn && c.Checked) {
				// Image 0 of _innerImages serves as the check mark.
				Image image = _innerImages.Images[0];
				Size imageSize = image.Size;
				// Centres the mark in the column using integer halves, so an odd leftover pixel
				// ends up on the right or bottom.
				Point imagePoint = new Point(
					checkRect.X + (checkRect.Width - imageSize.Width) / 2,
					checkRect.Y + (checkRect.Height - imageSize.Height) / 2);

				Pen edgePen;
				Brush backBrush;
				if (c.Enabled) {
					Color edgeColor = _highlightColor;
					edgePen = new Pen(edgeColor);
					backBrush = new SolidBrush(Color.FromArgb(40, edgeColor));
				}
				else {
					edgePen = new Pen(SystemColors.GrayText);
					backBrush = new SolidBrush(Color.FromArgb(20, SystemColors.GrayText));
				}

				// A frame one pixel larger than the image on every side, filled at alpha 40 when
				// enabled or 20 in gray text when disabled.
				Rectangle rect = new Rectangle(
						imagePoint.X - 1, imagePoint.Y - 1, imageSize.Width + 2, imageSize.Height + 2);
				g.FillRectangle(backBrush, rect);
				g.DrawRectangle(edgePen, rect);

				edgePen.Dispose();
				backBrush.Dispose();
				g.DrawImage(image, imagePoint);
			}
		}


		/// <summary>
		/// Draw the image of the specified commander.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="imageRect"></param>
		private void DrawCommanderImage(Graphics g, Commander c, Rectangle imageRect) {
			// The image comes from c.Image, from its ImageList entry, or from image 0 of
			// _innerImages, in that order.
			Bitmap image;
			if (c.Image != null) {
				image = new Bitmap((Image)c.Image);
			}
			else if (c.ImageList != null && c.ImageIndex > -1) {
				image = new Bitmap(c.ImageList.Images[c.ImageIndex]);
			}
			else {
				image = (Bitmap)_innerImages.Images[0];
			}

			// Two working copies: one becomes a flat silhouette, the other a lightened version.
			Bitmap grayImage = new Bitmap((Image)image);
			Bitmap grayImage2 = new Bitmap((Image)image);

			// Every pixel other than fully transparent black becomes the same half-transparent
			// dark color, giving a flat silhouette used as a drop shadow behind a selected image.
			Color middleColor = Color.FromArgb(100, ControlPaint.Dark(BackColor));
			Color keyColor = Color.FromArgb(0, 0, 0, 0);
			for (int x = 0; x < image.Width; x++) {
				for (int y = 0; y < image.Height; y++) {
					if (grayImage.GetPixel(x, y) != keyColor) {
						grayImage.SetPixel(x, y, middleColor);
					}
				}
			}

			for (int x = 0; x < image.Width; x++) {
				for (int y = 0; y < image.Height; y++) {
					Color pixel = grayImage2.GetPixel(x, y);
					if (pixel != keyColor) {
						// Each channel becomes c + 76 - round(c / 64) * 19, which lifts dark
						// values more than light ones: 0 becomes 76, 128 becomes 166, 223 becomes
						// 242 and 255 stays 255. The three-argument FromArgb also makes the pixel
						// fully opaque.
						int degree = 76;
						Color changed = Color.FromArgb(
							pixel.R + degree - ((int)pixel.R + 32) / 64 * 19,
							pixel.G + degree - ((int)pixel.G + 32) / 64 * 19,
							pixel.B + degree - ((int)pixel.B + 32) / 64 * 19);
						grayImage2.SetPixel(x, y, changed);
					}
				}
			}

			// Centres the image in its column by subtracting half the image size from the column
			// centre.
			Size imageSize = image.Size;
			Point imagePoint = new Point(
				imageRect.X + imageRect.Width / 2 - imageSize.Width / 2,
				imageRect.Y + imageRect.Height / 2 - imageSize.Height / 2);

			// A checked row with no check column shows the check state as a highlighted frame
			// around the image itself.
			if (c.Checked) {
				if (!_showCheckColomn) {
					Pen edgePen;
					Brush backBrush;
					if (c.Enabled) {
						Color edgeColor = _highlightColor;
						edgePen = new Pen(edgeColor);
						backBrush = new SolidBrush(Color.FromArgb(40, edgeColor));
					}
					else {
						edgePen = new Pen(SystemColors.GrayText);
						backBrush = new SolidBrush(Color.FromArgb(20, SystemColors.GrayText));
					}

					Rectangle rect = new Rectangle(
							imagePoint.X - 1, imagePoint.Y - 1, imageSize.Width + 2, imageSize.Height + 2);
					g.FillRectangle(backBrush, rect);
					g.DrawRectangle(edgePen, rect);

					edgePen.Dispose();
					backBrush.Dispose();

					if (c.Enabled) {
						g.DrawImage(image, imagePoint);
					}
					else {
						ControlPaint.DrawImageDisabled(
							g, image, imagePoint.X, imagePoint.Y, SystemColors.HighlightText);
					}
				}
				else if (c.Image != null || (c.ImageList != null && c.ImageIndex > -1)) {
					if (c.Enabled) {
						if (c.Selected) {
							// A selected row draws the silhouette one pixel down-right and the
							// image one pixel up-left, a 2-pixel offset that makes the icon look
							// raised.
							g.DrawImage(grayImage, imagePoint.X + 1, imagePoint.Y + 1);
							g.DrawImage(image, imagePoint.X - 1, imagePoint.Y - 1);
						}
						else {
							// An enabled row that is not selected shows the lightened copy rather
							// than the original image.
							g.DrawImage(grayImage2, imagePoint);
						}
					}
					else {
						ControlPaint.DrawImageDisabled(
							g, image, imagePoint.X, imagePoint.Y, SystemColors.HighlightText);
					}
				}
			}
			else if (c.Image != null || (c.ImageList != null && c.ImageIndex > -1)) {
				if (c.Enabled) {
					if (c.Selected) {
						g.DrawImage(grayImage, imagePoint.X + 1, imagePoint.Y + 1);
						g.DrawImage(image, imagePoint.X - 1, imagePoint.Y - 1);
					}
					else {
						g.DrawImage(grayImage2, imagePoint);
					}
				}
				else {
					ControlPaint.DrawImageDisabled(
						g, image, imagePoint.X, imagePoint.Y, SystemColors.HighlightText);
				}
			}

			// Releases both working copies and the chosen source image.
			grayImage.Dispose();
			grayImage2.Dispose();
			image.Dispose();
		}


		/// <summary>
		/// Draw the text of the specified commander.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="textRect"></param>
		private void DrawCommanderText(Graphics g, Commander c, Rectangle textRect) {
			StringFormat tStringFormat = new StringFormat();
			tStringFormat.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			// With HotkeyPrefix.Show, an ampersand in the text is not drawn and the character
			// after it is underlined as the mnemonic.
			tStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			// Centres the text vertically from its measured height; horizontally it starts
			// _textGap[0] into the text column.
			int height = (int)g.MeasureString(c.Text, c.Font).Height;
			Point textPoint = new Point(
				textRect.X + _textGap[0],
				textRect.Y + textRect.Height / 2 - height / 2);

			// Disabled text is drawn in plain gray, whereas a disabled shortcut below uses a
			// 100-alpha ForeColor.
			Color disableColor = Color.Gray;
			if (c.Enabled) {
				g.DrawString(c.Text, c.Font, new SolidBrush(_foreColor),
					(float)textPoint.X, (float)textPoint.Y, tStringFormat);
			}
			else {
				g.DrawString(c.Text, c.Font, new SolidBrush(disableColor),
					(float)textPoint.X, (float)textPoint.Y, tStringFormat);
			}
		}


		/// <summary>
		/// Draw the shortcut of the specified commander.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="shortcutRect"></param>
		private void DrawCommanderShortcut(Graphics g, Commander c, Rectangle shortcutRect) {
			// Nothing is drawn unless shortcuts are enabled for the menu and the commander has
			// one, the same test MeasureCommander uses to give the column width.
			if (c.Shortcut != Shortcut.None && _showShortcut) {
				StringFormat tStringFormat = new StringFormat();
				tStringFormat.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

				// The displayed key text comes from ResourceHelper, the same call MeasureCommander
				// measures, so the width and the drawn text agree.
				string shortcutKey = Common.ResourceHelper.GetShortcutText(c.Shortcut);
				int height = (int)g.MeasureString(shortcutKey, c.Font).Height;
				Point shortcutPoint = new Point(
					shortcutRect.X + _shortcutGap[0],
					shortcutRect.Y + shortcutRect.Height / 2 - height / 2);

				Color disableColor = Color.FromArgb(100, ForeColor);
				if (c.Enabled) {
					g.DrawString(shortcutKey, c.Font, new SolidBrush(_foreColor),
						(float)shortcutPoint.X, (float)shortcutPoint.Y, tStringFormat);
				}
				else {
					g.DrawString(shortcutKey, c.Font, new SolidBrush(disableColor),
						(float)shortcutPoint.X, (float)shortcutPoint.Y, tStringFormat);
				}
			}
		}


		/// <summary>
		/// Draw the extension of the specified commaner.
		/// </summary> 
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="expansionRect"></param>
		private void DrawCommanderExpansion(Graphics g, Commander c, Rectangle expansionRect) {
			// The arrow, image 2 of _innerImages, appears only for commanders with child
			// commanders, although MeasureCommander reserves the column for every row.
			if (c.Commanders != null && c.Commanders.Count > 0) {
				Image image = _innerImages.Images[2];
				Size imageSize = image.Size;
				Point imagePoint = new Point(
					expansionRect.X + expansionRect.Width / 2 - imageSize.Width / 2,
					expansionRect.Y + expansionRect.Height / 2 - imageSize.Height / 2);
				if (c.Enabled) {
					g.DrawImage(image, imagePoint);
				}
				else {
					ControlPaint.DrawImageDisabled(
						g, image, imagePoint.X, imagePoint.Y, SystemColors.HighlightText);
				}
			}
		}


		/// <summary>
		/// Draw the seperator of the specified commander.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="textRect"></param>
		/// <param name="itemRect"></param>
		private void DrawCommanderSeperator(Graphics g, Rectangle textRect, Rectangle itemRect) {
			Color linkColor = Color.DarkGray;
			using (Pen pen = new Pen(linkColor)) {
				// The line runs along the top of the text column, which AjustCommanderLayout
				// placed _itemGap[1] below the row top, from the text start to the item's right
				// edge, so it skips the left column.
				g.DrawLine(pen, textRect.X + _textGap[0], textRect.Y, itemRect.Right, textRect.Y);
			}
		}


		/// <summary>
		/// Ajust the layout of the menu.
		/// </summary>
		/// <param name="itemRect"></param>
		private void AjustCommanderLayout(Rectangle itemRect) {
			//Check
			Rectangle checkRect = _checkRect;
			//Image
			Rectangle imageRect = _imageRect;
			//Text
			Rectangle textRect = _textRect;
			//Shortcut
			Rectangle shortcutRect = _shortcutRect;
			//Expansion
			Rectangle expansionRect = _expansionRect;

			//Calculate the horizontal position
			checkRect.X = itemRect.X + _itemGap[0];
			// Check, image and text columns are packed left to right from itemRect.X +
			// _itemGap[0], while the expansion column is right-aligned at itemRect.Right -
			// _itemGap[2] and the shortcut sits just left of it. For an item at (0,20,180,22) with
			// gaps [2,1,2,1] and widths 20, 22, 40 and 20, this gives X = 2, 22, 44, 118 and 158.
			imageRect.X = checkRect.Right;
			textRect.X = imageRect.Right; 
			expansionRect.X = itemRect.Right - _itemGap[2] - expansionRect.Width;
			shortcutRect.X = expansionRect.X - shortcutRect.Width;

			//Calculate the vertical position
			checkRect.Y = itemRect.Y + _itemGap[1];
			// Every column shares the top inset by _itemGap[1] and the row height minus both
			// vertical gaps, 21 and 20 in the example above.
			imageRect.Y = checkRect.Y;
			textRect.Y = imageRect.Y;
			shortcutRect.Y = textRect.Y;
			expansionRect.Y = shortcutRect.Y;

			//Calculate the height size
			checkRect.Height = itemRect.Height - _itemGap[1] - _itemGap[3];
			imageRect.Height = checkRect.Height;
			textRect.Height = checkRect.Height;
			shortcutRect.Height = checkRect.Height;
			expansionRect.Height = checkRect.Height;

			// Writes the placed rectangles back so the Draw* helpers called next see this row's
			// positions.
			_checkRect = checkRect;
			_imageRect = imageRect;
			_textRect = textRect; 
			_shortcutRect = shortcutRect;
			_expansionRect = expansionRect;

			//Calculate the left column area
			_leftColumnRect.Location = itemRect.Location;
			// The left column starts at the item's left edge and spans the check and image widths
			// plus two horizontal gaps: 20 + 22 + 2 * 2 = 46 in the example.
			_leftColumnRect.Width = checkRect.Width + imageRect.Width + 2 * _itemGap[0];
			_leftColumnRect.Height = itemRect.Height;
		}


		/// <summary>
		/// Override the DrawCommander of the base class.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <param name="bounds"></param>
		protected override void DrawCommander(
			Graphics g, Commander c, Rectangle bounds) {
			// The returned size is not used. The call re-sizes the shared column fields for this
			// commander, because they still hold the previous row's values.
			MeasureCommander(g, c);
			AjustCommanderLayout(bounds);
			DrawCommanderBackground(g, c, bounds);

			// A separator row gets only the background and a line; no check, image, text, shortcut
			// or arrow is drawn.
			if (c.Text == "-") {
				DrawCommanderSeperator(g, _textRect, bounds);
				return;
			}

			DrawCommanderCheck(g, c, _checkRect);
			DrawCommanderImage(g, c, _imageRect);
			DrawCommanderText(g, c, _textRect);
			DrawCommanderShortcut(g, c, _shortcutRect);
			DrawCommanderExpansion(g, c, _expansionRect);
	   }

		/// <summary>
		/// Override the MeasureCommander of the base class.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		protected override Rectangle MeasureCommander(Graphics g, Commander c) {
			// Every rectangle starts empty, so a column that does not apply adds nothing to the
			// width or height.
			Rectangle rect = new Rectangle(0, 0, 0, 0);
			Rectangle checkRect = new Rectangle(0, 0, 0, 0);
			Rectangle imageRect = new Rectangle(0, 0, 0, 0);
			Rectangle textRect = new Rectangle(0, 0, 0, 0);
			Rectangle shortcutRect = new Rectangle(0, 0, 0, 0);
			Rectangle expansionRect = new Rectangle(0, 0, 0, 0);

			if (_showCheckColomn) {
				// The check column is sized from _innerImages' image size plus the _checkGap
				// insets, and only when the column is shown.
				checkRect.Width = _innerImages.ImageSize.Width + _checkGap[0] + _checkGap[2];
				checkRect.Height = _innerImages.ImageSize.Height + _checkGap[1] + _checkGap[3];
			}

			if (c.Image != null) {
				imageRect.Width = c.Image.Width + _imageGap[0] + _imageGap[2];
				imageRect.Height = c.Image.Height + _imageGap[1] + _imageGap[3];
			}
			else if (c.ImageList != null && c.ImageIndex > -1) {
				imageRect.Width = c.ImageList.ImageSize.Width + _imageGap[0] + _imageGap[2];
				imageRect.Height = c.ImageList.ImageSize.Height + _imageGap[1] + _imageGap[3];
			}
			else {
				// With no image, a 16x16 slot is still reserved, keeping the image column present
				// for every row.
				imageRect.Width = 16 + _imageGap[0] + _imageGap[2];
				imageRect.Height = 16 + _imageGap[1] + _imageGap[3];
			}

			// A separator contributes no text size, so its width comes from the other columns.
			if (c.Text != "-") {
				textRect.Width = (int)g.MeasureString(c.Text, c.Font).Width + _textGap[0] + _textGap[2];
				textRect.Height = (int)g.MeasureString(c.Text, c.Font).Height + _textGap[1] + _textGap[3];
			}

			if (_showShortcut && c.Shortcut != Shortcut.None) {
				string shortcutKey = Common.ResourceHelper.GetShortcutText(c.Shortcut);
				shortcutRect.Width = (int)g.MeasureString(shortcutKey, c.Font).Width + _shortcutGap[0] + _shortcutGap[2];
				shortcutRect.Height = (int)g.MeasureString(shortcutKey, c.Font).Height + _shortcutGap[1] + _shortcutGap[3];
			}

			// The expansion column is reserved for every row, whether or not the commander has
			// children.
			expansionRect.Width = _innerImages.ImageSize.Width + _expansionGap[0] + _expansionGap[2];
			expansionRect.Height = _innerImages.ImageSize.Height + _expansionGap[1] + _expansionGap[3];

			// Row width is both horizontal item gaps plus all five column widths; gaps 2 and 2
			// with columns 20, 22, 60, 40 and 20 give 166.
			rect.Width = _itemGap[0] + _itemGap[2] +
				checkRect.Width + imageRect.Width + textRect.Width + shortcutRect.Width + expansionRect.Width;

			// Row height is the tallest column plus the vertical item gaps.
			int height = checkRect.Height;
			if (height < imageRect.Height)
				height = imageRect.Height;
			if (height < textRect.Height)
				height = textRect.Height;
			if (height < shortcutRect.Height)
				height = shortcutRect.Height;
			if (height < expansionRect.Height)
				height = expansionRect.Height;

			if (c.Text == "-") {
				// A separator row is one pixel plus the vertical gaps, whatever its columns
				// measured.
				rect.Height = 1 + _itemGap[1] + _itemGap[3];
			}
			else {
				rect.Height = height + _itemGap[1] + _itemGap[3];
			}

			// Stores the sizes for AjustCommanderLayout, which keeps the widths and positions the
			// rectangles inside the item bounds.
			_checkRect = checkRect;
			_imageRect = imageRect;
			_textRect = textRect;
			_shortcutRect = shortcutRect;
			_expansionRect = expansionRect;

			return rect;
		}


		/// <summary>
		/// Override the OnPaint of the base class.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) {
			//Get the parent and window regions
			Rectangle winRect = e.ClipRectangle;
			// _parentRect is held in screen coordinates and is converted so DrawBackground can
			// compare it with the window's client area.
			Rectangle parentRect = ScreenToClient(_parentRect);
			// Window shaping is used only without layered support; with it, the faded alpha shadow
			// is drawn instead.
			if (!_supportLayered) {
				// Passes the paint clip rectangle as the window rectangle, as winRect does for
				// DrawBackground.
				SetWindowRegion(e.Graphics, e.ClipRectangle);
			}

			//Draw the commander background
			DrawBackground(e.Graphics, winRect, parentRect);
			// The extra region is likewise kept in screen coordinates and converted before the
			// band is drawn.
			DrawExtra(e.Graphics, ScreenToClient(_extraRegion));			   

			//Draw the commanders
			foreach (Commander c in _commanders) {
				// Hidden commanders are skipped and leave their stored region unpainted.
				if (!c.Visible)
					continue;

				// _itemRegions maps each commander to its screen rectangle stored as an object, so
				// it is cast and converted per item.
				Rectangle commanderRect = ScreenToClient((Rectangle)_itemRegions[c]);
				DrawCommander(e.Graphics, c, commanderRect);
			}
	   }


		/// <summary>
		/// Override the OnOperateChildMenu of the base class.
		/// </summary>
		/// <param name="commander"></param>
		protected override void OnOperateChildMenu(Commander commander) {
			// Only commanders with at least one child commander open a submenu.
			if (commander.Commanders != null && commander.Commanders.Count > 0) {
				//Initialize the menu rect
				Rectangle currentRect = _region;
				Rectangle itemRect = ScreenToClient((Rectangle)_itemRegions[commander]);
				// The anchor is this item's row in screen coordinates: this menu's X, its top plus
				// the item's client Y, the menu width minus the shadow and one pixel, and the item
				// height.
				Rectangle menuRect = new Rectangle(currentRect.X,
					currentRect.Y + itemRect.Y,
					currentRect.Width - _shadowWidth - 1,
					itemRect.Height);

				NetCommandMenu childMenu = new NetCommandMenu();
				// The child menu gets this menu's settings before it is shown.
				PropertiesToChildMenu(childMenu);

				// The child is tracked in the vertical direction, and whatever commander it
				// returns is stored in _returnCommander.
				_returnCommander = childMenu.TrackPopupMenu(null, this, menuRect, 
					Common.Direction.Vertical, commander.Commanders);
				// When the child returns a commander, both timers stop and _exitLoop is set, with
				// the choice held in _returnCommander.
				if (_returnCommander != null) {
					_dismissTimer.Stop();
					_operateTimer.Stop();
					_exitLoop = true;
				}
			}
	   }
	}
}
