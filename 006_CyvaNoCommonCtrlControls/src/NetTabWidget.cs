/*
 * Paints a tab strip control derived from TabWidget in three looks (MultiBox, MultiTab and
 * MultiVTab), each for all four TabAlignment values. OnPaint draws the strip background, clips to
 * _tabsRect and calls DrawTab for every sheet that has a rectangle in _tabRects. DrawTab runs
 * MeasureTab, AjustTabLayout, DrawTabBackground, DrawTabImage and DrawTabText in that order.
 * MeasureTab sizes the shared _imageRect and _textRect fields, AjustTabLayout positions them
 * inside the tab, and the image and text painters read them back, so the fields only hold valid
 * values for the tab being drawn. SetRectangleGaps resets the gap arrays per alignment, and in
 * MultiVTab it sizes them from the strip's thickness.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyvaNo.CommonCtrl.Controls
{
	#region NetTabWidget
	public class NetTabWidget : TabWidget
	{
		#region constructor

		public NetTabWidget()
			: base()
		{
			// Each inert button is built over the shared _innerImages with its own number; the
			// constructor creates all five buttons and hooks their Click events to the base
			// navigation handlers.
			_closeButton = new NetInertButton(_innerImages, 4);

			_firstButton = new NetInertButton(_innerImages, 6);
			_prevButton = new NetInertButton(_innerImages, 0);
			_nextButton = new NetInertButton(_innerImages, 2);
			_lastButton = new NetInertButton(_innerImages, 8);

			_closeButton.Click += new EventHandler(OnCloseClick);

			_firstButton.Click += new EventHandler(OnFirstClick);
			_prevButton.Click += new EventHandler(OnPrevClick);
			_nextButton.Click += new EventHandler(OnNextClick);
			_lastButton.Click += new EventHandler(OnLastClick);

			// Each gap array holds four entries in the order left, top, right, bottom, as
			// MeasureTab and AjustTabLayout read them (0 and 2 across, 1 and 3 down).
			// SetRectangleGaps later replaces _tabGap and _tabsRectGap.
			_tabsRectGap = new int[] { 3, 0, 3, 3 };
			_buttonGap = new int[] { 2, 2, 2, 2 };
			_tabGap = new int[] { 2, 2, 2, 2 };
			_imageGap = new int[] { 1, 1, 1, 1 };
			_textGap = new int[] { 1, 1, 1, 1 };
		}

		#endregion constructor

		#region painting

		private void DrawBackground(Graphics g, Rectangle winRect, Rectangle tabsRect)
		{
			Color lightLight = ControlPaint.LightLight(this.BackColor);
			// darkDark is ControlPaint.Dark of the back color. The shadow edges use it and
			// lightLight the lit edges throughout this class.
			Color darkDark = ControlPaint.Dark(this.BackColor);

			// MultiBox paints the whole window flat in the back color and gives the inert buttons
			// that same color, so they blend into it.
			if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiBox)
			{
				using (SolidBrush brush = new SolidBrush(this.BackColor))
				{
					g.FillRectangle(brush, winRect);
				}

				foreach (Control ctrl in this.Controls)
				{
					if (ctrl is InertButton)
					{
						ctrl.BackColor = this.BackColor;
					}
				}
			}

			// MultiTab shades only the strip with ControlPaint.Light and draws one separator line
			// along the strip's inner edge. The separator is light for Top and Left alignment and
			// dark for Bottom and Right, giving a raised look.
			if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiTab)
			{
				//button's backcolor
				foreach (Control ctrl in this.Controls)
				{
					if (ctrl is InertButton)
					{
						ctrl.BackColor = ControlPaint.Light(this.BackColor);
					}
				}

				//box
				if (_alignment == TabAlignment.Top)
				{
					using (SolidBrush brush = new SolidBrush(ControlPaint.Light(this.BackColor)))
					{
						g.FillRectangle(brush, 0, 0, winRect.Width, tabsRect.Height);
					}

					using (Pen pen = new Pen(lightLight))
					{
						g.DrawLine(pen, 0, tabsRect.Height - 1, winRect.Width, tabsRect.Height - 1);
					}
				}

				if (_alignment == TabAlignment.Bottom)
				{
					using (SolidBrush brush = new SolidBrush(ControlPaint.Light(this.BackColor)))
					{
						g.FillRectangle(brush, 0, winRect.Height - tabsRect.Height, winRect.Width, winRect.Height - tabsRect.Height);
					}

					using (Pen pen = new Pen(darkDark))
					{
						g.DrawLine(pen, 0, winRect.Height - tabsRect.Height, winRect.Width, winRect.Height - tabsRect.Height);
					}
				}

				if (_alignment == TabAlignment.Left)
				{
					using (SolidBrush brush = new SolidBrush(ControlPaint.Light(this.BackColor)))
					{
						g.FillRectangle(brush, 0, 0, tabsRect.Width, winRect.Height);
					}

					using (Pen pen = new Pen(lightLight))
					{
						g.DrawLine(pen, tabsRect.Width - 1, 0, tabsRect.Width - 1, winRect.Height);
					}
				}

				if (_alignment == TabAlignment.Right)
				{
					using (SolidBrush brush = new SolidBrush(ControlPaint.Light(this.BackColor)))
					{
						g.FillRectangle(brush, winRect.Width - tabsRect.Width, 0, tabsRect.Width, winRect.Height);
					}

					using (Pen pen = new Pen(darkDark))
					{
						g.DrawLine(pen, winRect.Width - tabsRect.Width, 0, winRect.Width - tabsRect.Width, winRect.Height);
					}
				}
			}

			// MultiVTab leaves the background unfilled and draws a dark line on the strip's inner
			// edge. With forward buttons shown it also draws a line at the leading edge of
			// tabsRect, vertical for horizontal strips and horizontal for side strips.
			if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab)
			{
				foreach (Control ctrl in this.Controls)
				{
					if (ctrl is InertButton)
					{
						ctrl.BackColor = this.BackColor;
					}
				}

				if (_alignment == TabAlignment.Top)
				{
					using (Pen pen = new Pen(darkDark))
					{
						g.DrawLine(pen, 0, tabsRect.Height - 1, winRect.Width, tabsRect.Height - 1);

						if (_forwardButtons)
						{
							g.DrawLine(pen, tabsRect.X, tabsRect.Top, tabsRect.X, tabsRect.Bottom);
						}
					}
				}

				if (_alignment == TabAlignment.Bottom)
				{
					using (Pen pen = new Pen(darkDark))
					{
						g.DrawLine(pen, 0, winRect.Height - tabsRect.Height, winRect.Width, winRect.Height - tabsRect.Height);

						if (_forwardButtons)
						{
							g.DrawLine(pen, tabsRect.X, tabsRect.Top, tabsRect.X, tabsRect.Bottom);
						}
					}
				}

				if (_alignment == TabAlignment.Left)
				{
					using (Pen pen = new Pen(darkDark))
					{
						g.DrawLine(pen, tabsRect.Width - 1, 0, tabsRect.Width - 1, winRect.Height);

						if (_forwardButtons)
						{
							g.DrawLine(pen, tabsRect.X, tabsRect.Top, tabsRect.Right, tabsRect.Top);
						}
					}
				}

				if (_alignment == TabAlignment.Right)
				{
					using (Pen pen = new Pen(darkDark))
					{
						g.DrawLine(pen, winRect.Width - tabsRect.Width, 0, winRect.Width - tabsRect.Width, winRect.Height);

						if (_forwardButtons)
						{
							g.DrawLine(pen, tabsRect.X, tabsRect.Top, tabsRect.Right, tabsRect.Top);
						}
					}
				}
			}

			//out border
			{
				{
					if (_showBorder)
					{
						Color borderColor = Color.Gray;

						using (Pen pen = new Pen(borderColor))
						{
							// Width and height are reduced by 1 because DrawRectangle covers one
							// extra pixel on the right and bottom. Without this the border would
							// fall outside the client area.
							g.DrawRectangle(pen, 0, 0, winRect.Width - 1, winRect.Height - 1);
						}
					}
				}
			}
		}

		private void DrawTabBackground(Graphics g, TabSheet t, Rectangle tabRect)
		{
			Color lightLight = ControlPaint.LightLight(this.BackColor);
			Color darkDark = ControlPaint.Dark(this.BackColor);

			if (t.Selected)
			{
				switch (_style)
				{
					// The selected box is filled light and outlined in _highlightColor. The
					// outline uses a rectangle 1 pixel smaller so it stays inside tabRect.
					case CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiBox:
						//back
						using (SolidBrush brush = new SolidBrush(lightLight))
						{
							g.FillRectangle(brush, tabRect);
						}

						//box
						Rectangle tab = new Rectangle(tabRect.X, tabRect.Y, tabRect.Width - 1, tabRect.Height - 1);
						using (Pen pen = new Pen(_highlightColor))
						{
							g.DrawRectangle(pen, tab);
						}

						break;
					// The selected MultiTab tab is filled with the plain back color, set against
					// the lighter strip. Three edges are drawn and the edge facing the content is
					// left open: light on lit sides, dark on shadow sides.
					case CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiTab:
						//back
						using (SolidBrush brush = new SolidBrush(this.BackColor))
						{
							g.FillRectangle(brush, tabRect);
						}

						//box
						if (_alignment == TabAlignment.Top)
						{
							using (Pen pen = new Pen(lightLight))
							{
								g.DrawLine(pen, tabRect.Left, tabRect.Top, tabRect.Right, tabRect.Top);
								g.DrawLine(pen, tabRect.Left, tabRect.Top, tabRect.Left, tabRect.Bottom);
							}

							using (Pen pen = new Pen(darkDark))
							{
								// The dark right edge starts at Top + 1 so it does not overwrite
								// the light top-right corner pixel.
								g.DrawLine(pen, tabRect.Right, tabRect.Top + 1, tabRect.Right, tabRect.Bottom);
							}
						}

						if (_alignment == TabAlignment.Bottom)
						{
							using (Pen pen = new Pen(lightLight))
							{
								g.DrawLine(pen, tabRect.Left, tabRect.Top, tabRect.Left, tabRect.Bottom);
							}

							using (Pen pen = new Pen(darkDark))
							{
								g.DrawLine(pen, tabRect.Left + 1, tabRect.Bottom, tabRect.Right, tabRect.Bottom);
								g.DrawLine(pen, tabRect.Right, tabRect.Top, tabRect.Right, tabRect.Bottom);
							}
						}

						if (_alignment == TabAlignment.Left)
						{
							using (Pen pen = new Pen(lightLight))
							{
								g.DrawLine(pen, tabRect.Left, tabRect.Top, tabRect.Left, tabRect.Bottom);
								g.DrawLine(pen, tabRect.Left, tabRect.Top, tabRect.Right, tabRect.Top);
							}

							using (Pen pen = new Pen(darkDark))
							{
								g.DrawLine(pen, tabRect.Left + 1, tabRect.Bottom, tabRect.Right, tabRect.Bottom);
							}
						}

						if (_alignment == TabAlignment.Right)
						{
							using (Pen pen = new Pen(lightLight))
							{
								g.DrawLine(pen, tabRect.Left, tabRect.Top, tabRect.Right, tabRect.Top);
							}

							using (Pen pen = new Pen(darkDark))
							{
								g.DrawLine(pen, tabRect.Right, tabRect.Top + 1, tabRect.Right, tabRect.Bottom);
								g.DrawLine(pen, tabRect.Left, tabRect.Bottom, tabRect.Right, tabRect.Bottom);
							}
						}
						break;

					// The selected MultiVTab tab is a trapezoid. Its outer edge is pulled in by
					// _tabGap, which SetRectangleGaps sets to half the strip thickness, so the
					// sides slant. For example, with a Top strip 20 high the top corners sit 10 px
					// in from each side.
					case CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab:
						Point topLeft = new Point(0, 0), topRight = new Point(0, 0), bottomRight = new Point(0, 0), bottomLeft = new Point(0, 0);

						if (_alignment == TabAlignment.Top)
						{
							topLeft = new Point(tabRect.X + _tabGap[0], tabRect.Y);
							topRight = new Point(tabRect.Right - _tabGap[2], tabRect.Y);
							// Bottom - 1 keeps the base inside the tab for Top alignment, as Right
							// - 1 does for Left alignment.
							bottomRight = new Point(tabRect.Right, tabRect.Bottom - 1);
							bottomLeft = new Point(tabRect.X, tabRect.Bottom - 1);
						}

						if (_alignment == TabAlignment.Bottom)
						{
							topLeft = new Point(tabRect.X, tabRect.Y);
							topRight = new Point(tabRect.Right, tabRect.Y);
							bottomRight = new Point(tabRect.Right - _tabGap[2], tabRect.Bottom);
							bottomLeft = new Point(tabRect.X + _tabGap[0], tabRect.Bottom);
						}

						if (_alignment == TabAlignment.Left)
						{
							topLeft = new Point(tabRect.X, tabRect.Y + _tabGap[1]);
							topRight = new Point(tabRect.Right - 1, tabRect.Y);
							bottomRight = new Point(tabRect.Right - 1, tabRect.Bottom);
							bottomLeft = new Point(tabRect.X, tabRect.Bottom - _tabGap[3]);
						}

						if (_alignment == TabAlignment.Right)
						{
							topLeft = new Point(tabRect.X, tabRect.Y);
							topRight = new Point(tabRect.Right, tabRect.Y + _tabGap[1]);
							bottomRight = new Point(tabRect.Right, tabRect.Bottom - _tabGap[3]);
							bottomLeft = new Point(tabRect.X, tabRect.Bottom);
						}

						//back
						using (SolidBrush brush = new SolidBrush(lightLight))
						{
							g.FillPolygon(brush, new Point[] { topLeft, topRight, bottomRight, bottomLeft });
						}

						using (Pen pen = new Pen(this.ForeColor))
						{
							g.DrawPolygon(pen, new Point[] { topLeft, topRight, bottomRight, bottomLeft });
						}

						break;

					default:
						break;
				}
			}
			else
			{
				switch (_style)
				{
					// Unselected MultiBox and MultiTab tabs get only a gray separator. It sits on
					// the right edge for horizontal strips and the bottom edge for side strips,
					// shortened at both ends by the tab gap plus the image gap. With the default
					// gaps of 2 and 1 and a tab spanning y 0 to 24, it runs from y 3 to 21.
					case CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiBox:
					case CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiTab:

						//box
						Color color = Color.Gray;
						using (Pen pen = new Pen(color))
						{
							if (_alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom)
							{
								g.DrawLine(pen, tabRect.Right, tabRect.Top + _tabGap[1] + _imageGap[1], tabRect.Right, tabRect.Bottom - _tabGap[3] - _imageGap[3]);
							}
							else
							{
								g.DrawLine(pen, tabRect.Left + _tabGap[0] + _imageGap[0], tabRect.Bottom, tabRect.Right - _tabGap[2] - _imageGap[2], tabRect.Bottom);
							}
						}

						break;

					// The unselected MultiVTab outline is an open polyline starting at ahead, a
					// point about halfway along the leading slanted side. Only the outer half of
					// that side is drawn. For example, with a Top tab 20 high and gap 10, the
					// slant runs from (X, Bottom) to (X+10, Y), and ahead is (X+6, Y+10), one
					// pixel inside its midpoint.
					case CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab:
						Point ahead = new Point(0, 0), topLeft = new Point(0, 0), topRight = new Point(0, 0), bottomRight = new Point(0, 0), bottomLeft = new Point(0, 0);

						if (_alignment == TabAlignment.Top)
						{
							ahead = new Point(tabRect.X + tabRect.Height / 4 + 1, tabRect.Y + tabRect.Height / 2);
							topLeft = new Point(tabRect.X + _tabGap[0], tabRect.Y);
							topRight = new Point(tabRect.Right - _tabGap[2], tabRect.Y);
							bottomRight = new Point(tabRect.Right, tabRect.Bottom);
							bottomLeft = new Point(tabRect.X, tabRect.Bottom);
						}

						if (_alignment == TabAlignment.Bottom)
						{
							ahead = new Point(tabRect.X + tabRect.Height / 4 + 1, tabRect.Y + tabRect.Height / 2);
							topLeft = new Point(tabRect.X + _tabGap[0], tabRect.Bottom);
							topRight = new Point(tabRect.Right - _tabGap[2], tabRect.Bottom);
							bottomRight = new Point(tabRect.Right, tabRect.Y);
							bottomLeft = new Point(tabRect.X, tabRect.Y);
						}

						if (_alignment == TabAlignment.Left)
						{
							ahead = new Point(tabRect.X + tabRect.Width / 2, tabRect.Y + tabRect.Width / 4 + 1);
							topLeft = new Point(tabRect.X, tabRect.Y + _tabGap[1]);
							topRight = new Point(tabRect.X, tabRect.Bottom - _tabGap[3]);
							bottomRight = new Point(tabRect.Right, tabRect.Bottom);
							bottomLeft = new Point(tabRect.Right, tabRect.Y);
						}

						if (_alignment == TabAlignment.Right)
						{
							ahead = new Point(tabRect.X + tabRect.Width / 2, tabRect.Y + tabRect.Width / 4 + 1);
							topLeft = new Point(tabRect.Right, tabRect.Y + _tabGap[1]);
							topRight = new Point(tabRect.Right, tabRect.Bottom - _tabGap[3]);
							bottomRight = new Point(tabRect.X, tabRect.Bottom);
							bottomLeft = new Point(tabRect.X, tabRect.Y);
						}

						//box
						if (_tabSheets.IndexOf(t) != _startIndex)
						{
							using (Pen pen = new Pen(this.ForeColor))
							{
								g.DrawLines(pen, new Point[] { ahead, topLeft, topRight, bottomRight, bottomLeft });
							}
						}
						else
						{
							using (Pen pen = new Pen(this.ForeColor))
							{
								g.DrawLines(pen, new Point[] { topLeft, topRight, bottomRight, bottomLeft, topLeft });
							}
						}

						break;

					default:
						break;
				}
			}
		}

		private void DrawTabImage(Graphics g, TabSheet t, Rectangle imageRect)
		{
			if (_imageList != null && t.ImageIndex != -1)
			{
				// The list image is copied into a new bitmap, and a faded version is made from it
				// for unselected tabs. Both bitmaps are disposed at the end, whether or not
				// anything was drawn.
				Bitmap bmp = new Bitmap(_imageList.Images[t.ImageIndex]);
				Bitmap fadedbmp = CyvaNo.CommonCtrl.Common.DrawHelper.MakeFadedImage(bmp);

				Size size = bmp.Size;
				// Centers the image in imageRect. When AjustTabLayout made the rect narrower than
				// the image, the offset is negative and the image overhangs on both sides.
				Point point = new Point(imageRect.X + (imageRect.Width - size.Width) / 2, imageRect.Y + (imageRect.Height - size.Height) / 2);

				bool display = false;
				// The image is skipped once its rect along the strip is no longer than the font
				// height. This hides images in tabs that layout has squeezed.
				if (_alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom)
				{
					if (this.Font.Height < imageRect.Width)
					{
						display = true;
					}
				}
				else
				{
					if (this.Font.Height < imageRect.Height)
					{
						display = true;
					}
				}

				if (display)
				{
					if (this.Enabled)
					{
						if (t.Selected)
						{
							g.DrawImage(bmp, point);
						}
						else
						{
							g.DrawImage(fadedbmp, point);
						}
					}
					else
					{
						// A disabled control draws the original bitmap through
						// ControlPaint.DrawImageDisabled regardless of selection.
						ControlPaint.DrawImageDisabled(g, bmp, point.X, point.Y, SystemColors.HighlightText);
					}
				}

				fadedbmp.Dispose();
				bmp.Dispose();
			}
		}

		private void DrawTabText(Graphics g, TabSheet t, Rectangle textRect)
		{
			//String layout
			StringFormat sf = new StringFormat();

			//StringFormat property
			sf.Trimming = StringTrimming.EllipsisCharacter;
			sf.Alignment = StringAlignment.Center;
			// HotkeyPrefix.Show underlines the character after an ampersand in the tab text
			// instead of printing the ampersand.
			sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			//String fontColor
			Color unselectedColor = Color.Gray;

			//Measure the string
			SizeF stringSize = g.MeasureString(t.Text, this.Font);

			//String measure
			bool display = false;
			if (_alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom)
			{
				// On horizontal strips the measured width is replaced by textRect.Width, so the X
				// offset below becomes 0 and only vertical centering applies. Side strips do the
				// reverse and draw the text with DirectionVertical.
				stringSize = new SizeF(textRect.Width, stringSize.Height);
				sf.FormatFlags = StringFormatFlags.NoClip | StringFormatFlags.NoWrap;

				if (this.Font.Height < textRect.Width)
				{
					display = true;
				}
			}
			else
			{
				stringSize = new SizeF(stringSize.Height, textRect.Height);
				sf.FormatFlags = StringFormatFlags.NoClip | StringFormatFlags.NoWrap | StringFormatFlags.DirectionVertical;

				if (this.Font.Height < textRect.Height)
				{
					display = true;
				}
			}

			// Example: a horizontal textRect of (10, 5, 60, 20) and a string 14 high give point
			// (10, 8). The layout rect keeps textRect's size, so long text ends in an ellipsis.
			PointF point = new PointF(textRect.X + (textRect.Width - stringSize.Width) / 2, textRect.Y + (textRect.Height - stringSize.Height) / 2);
			RectangleF stringRect = new RectangleF(point, textRect.Size);

			if (display)
			{
				if (t.Selected)
				{
					g.DrawString(t.Text, this.Font, new SolidBrush(this.ForeColor), stringRect, sf);
				}
				else
				{
					g.DrawString(t.Text, this.Font, new SolidBrush(unselectedColor), stringRect, sf);
				}

				//draw the highlight string
				if (_hotTrack && _trackTab == t)
				{
					g.DrawString(t.Text, this.Font, new SolidBrush(_highlightColor), stringRect, sf);
				}
			}
		}

		private void DrawTab(Graphics g, TabSheet t, Rectangle itemRect)
		{
			// Order matters: MeasureTab resets _imageRect and _textRect to this sheet's sizes at
			// the origin, and AjustTabLayout moves them into itemRect. Only then do the image and
			// text painters read them. MeasureTab's returned size is not used here.
			MeasureTab(g, t);

			AjustTabLayout(itemRect);

			DrawTabBackground(g, t, itemRect);

			if (_tabLook == CyvaNo.CommonCtrl.Common.TabLook.Image || _tabLook == CyvaNo.CommonCtrl.Common.TabLook.TextAndImage)
			{
				DrawTabImage(g, t, _imageRect);
			}

			if (_tabLook == CyvaNo.CommonCtrl.Common.TabLook.Text || _tabLook == CyvaNo.CommonCtrl.Common.TabLook.TextAndImage)
			{
				// With _selectedTextOnly set, unselected tabs get no text. MeasureTab also gives
				// them an empty text size, so they stay narrow.
				if (_selectedTextOnly)
				{
					if (t.Selected)
					{
						DrawTabText(g, t, _textRect);
					}
				}
				else
				{
					DrawTabText(g, t, _textRect);
				}
			}
		}

		private void AjustTabLayout(Rectangle itemRect)
		{
			// Works on copies and writes both rects back at the end. Only the extent along the
			// strip and the positions change, and the cross-strip size from MeasureTab is kept.
			Rectangle image = _imageRect;
			Rectangle text = _textRect;

			if (_alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom)
			{
				switch (_tabLook)
				{
					case CyvaNo.CommonCtrl.Common.TabLook.Text:
						text.Width = itemRect.Width - (_tabGap[0] + _tabGap[2]);

						text.X = itemRect.X + (itemRect.Width - text.Width) / 2;
						text.Y = itemRect.Y + (itemRect.Height - text.Height) / 2;
						break;

					case CyvaNo.CommonCtrl.Common.TabLook.Image:
						image.Width = itemRect.Width - (_tabGap[0] + _tabGap[2]);

						image.X = itemRect.X + (itemRect.Width - image.Width) / 2;
						image.Y = itemRect.Y + (itemRect.Height - image.Height) / 2;
						break;

					case CyvaNo.CommonCtrl.Common.TabLook.TextAndImage:
						// Text gets what remains after the image and the tab gaps, clamped at 0.
						// The image then takes the rest. Example: itemRect (0, 0, 100, 24), gaps 2
						// and 2, image 18 wide: text is 78 wide, image stays 18, image.X is 2 and
						// text.X is 20.
						text.Width = itemRect.Width - image.Width - (_tabGap[0] + _tabGap[2]);
						if (text.Width < 0)
						{
							text.Width = 0;
						}

						image.Width = itemRect.Width - text.Width - (_tabGap[0] + _tabGap[2]);
						if (image.Width < 0)
						{
							image.Width = 0;
						}

						image.X = itemRect.X + (itemRect.Width - text.Width - image.Width) / 2;
						image.Y = itemRect.Y + (itemRect.Height - image.Height) / 2;

						text.X = image.Right;
						text.Y = itemRect.Y + (itemRect.Height - text.Height) / 2;
						break;

					default:
						break;
				}
			}
			else
			{
				switch (_tabLook)
				{
					case CyvaNo.CommonCtrl.Common.TabLook.Text:
						text.Height = itemRect.Height - (_tabGap[1] + _tabGap[3]);

						text.X = itemRect.X + (itemRect.Width - text.Width) / 2;
						text.Y = itemRect.Y + (itemRect.Height - text.Height) / 2;
						break;

					case CyvaNo.CommonCtrl.Common.TabLook.Image:
						image.Height = itemRect.Height - (_tabGap[1] + _tabGap[3]);

						image.X = itemRect.X + (itemRect.Width - image.Width) / 2;
						image.Y = itemRect.Y + (itemRect.Height - image.Height) / 2;
						break;

					case CyvaNo.CommonCtrl.Common.TabLook.TextAndImage:
						// Side strips mirror the horizontal case with heights and place the text
						// directly below the image.
						text.Height = itemRect.Height - image.Height - (_tabGap[1] + _tabGap[3]);
						if (text.Height < 0)
						{
							text.Height = 0;
						}

						image.Height = itemRect.Height - text.Height - (_tabGap[1] + _tabGap[3]);
						if (image.Height < 0)
						{
							image.Height = 0;
						}

						image.X = itemRect.X + (itemRect.Width - image.Width) / 2;
						image.Y = itemRect.Y + (itemRect.Height - image.Height - text.Height) / 2;

						text.X = itemRect.X + (itemRect.Width - text.Width) / 2;
						text.Y = image.Bottom;
						break;

					default:
						break;
				}
			}

			_imageRect = image;
			_textRect = text;
		}

		#endregion painting

		#region internal operating

		protected override Rectangle MeasureTab(Graphics g, TabSheet t)
		{
			// Sizes _imageRect and _textRect for this sheet (each with its gaps), which DrawTab
			// positions afterwards, and returns the tab's size at (0, 0). Side tabs stack image and
			// text and draw the text vertically, so its measured width runs along the strip.
			Size image = Size.Empty;
			if (_tabLook != CyvaNo.CommonCtrl.Common.TabLook.Text && _imageList != null && t.ImageIndex != -1)
			{
				// The image contributes only when the look is not text-only and the sheet has an
				// image index. The image gaps are added around the list's image size.
				image = _imageList.ImageSize + new Size(_imageGap[0] + _imageGap[2], _imageGap[1] + _imageGap[3]);
			}

			Size text = Size.Empty;
			if (_tabLook != CyvaNo.CommonCtrl.Common.TabLook.Image && (t.Selected || !_selectedTextOnly))
			{
				// Size.Ceiling rounds the float measurement up, so the text gets whole pixels and
				// is not cut short.
				text = Size.Ceiling(g.MeasureString(t.Text, this.Font)) + new Size(_textGap[0] + _textGap[2], _textGap[1] + _textGap[3]);
			}

			if (_alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom)
			{
				_imageRect = new Rectangle(Point.Empty, image);
				_textRect = new Rectangle(Point.Empty, text);
				// Example: a 16x16 image with gaps of 1 gives 18x18, and text of 40x13 with gaps
				// of 1 gives 42x15. With tab gaps of 2 the tab is 2+18+42+2 = 64 wide and max(18,
				// 15)+4 = 22 high.
				return new Rectangle(0, 0, _tabGap[0] + image.Width + text.Width + _tabGap[2], Math.Max(image.Height, text.Height) + _tabGap[1] + _tabGap[3]);
			}

			text = new Size(text.Height, text.Width);
			_imageRect = new Rectangle(Point.Empty, image);
			_textRect = new Rectangle(Point.Empty, text);
			// Side tabs take the wider of image and text across the strip and add the two heights
			// along it.
			return new Rectangle(0, 0, Math.Max(image.Width, text.Width) + _tabGap[0] + _tabGap[2], _tabGap[1] + image.Height + text.Height + _tabGap[3]);
		}

		protected override void SetRectangleGaps(TabAlignment alignment, Rectangle tabsRect)
		{
			switch (alignment)
			{
				case TabAlignment.Top:
					// MultiVTab sets the end gaps to half the strip thickness, which produces the
					// slanted tab sides drawn in DrawTabBackground. The other looks use 2 on each
					// side.
					if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab)
					{
						_tabGap = new int[] { tabsRect.Height / 2, 0, tabsRect.Height / 2, 0 };
					}
					else
					{
						_tabGap = new int[] { 2, 2, 2, 2 };
					}
					// _tabsRectGap is 3 on every edge except the one facing the content, which is
					// 0. The constructor's defaults match the Bottom case.
					_tabsRectGap = new int[] { 3, 3, 3, 0 };

					break;

				case TabAlignment.Left:
					if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab)
					{
						_tabGap = new int[] { 0, tabsRect.Width / 2, 0, tabsRect.Width / 2 };
					}
					else
					{
						_tabGap = new int[] { 2, 2, 2, 2 };
					}
					_tabsRectGap = new int[] { 3, 3, 0, 3 };

					break;

				case TabAlignment.Bottom:
					if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab)
					{
						_tabGap = new int[] { tabsRect.Height / 2, 0, tabsRect.Height / 2, 0 };
					}
					else
					{
						_tabGap = new int[] { 2, 2, 2, 2 };
					}
					_tabsRectGap = new int[] { 3, 0, 3, 3 };

					break;

				case TabAlignment.Right:
					if (_style == CyvaNo.CommonCtrl.Common.TabWidgetStyle.MultiVTab)
					{
						_tabGap = new int[] { 0, tabsRect.Width / 2, 0, tabsRect.Width / 2 };
					}
					else
					{
						_tabGap = new int[] { 2, 2, 2, 2 };
					}
					_tabsRectGap = new int[] { 0, 3, 3, 3 };

					break;

				default:
					break;
			}
		}
		#endregion internal operating

		#region event
		protected override void OnPaint(PaintEventArgs e)
		{
			// The background covers the whole client area before clipping, so the border and
			// separators are drawn outside the strip as well.
			DrawBackground(e.Graphics, this.ClientRectangle, _tabsRect);

			// Clipping to _tabsRect cuts off tabs that extend beyond the strip. The clip is still
			// set when base.OnPaint runs.
			e.Graphics.Clip = new Region(_tabsRect);

			foreach (TabSheet t in _tabSheets)
			{
				// Only sheets with an entry in _tabRects are painted. The rectangle is stored per
				// sheet, so each value is cast back to Rectangle.
				if (_tabRects.ContainsKey(t))
				{
					Rectangle rect = ((Rectangle)_tabRects[t]);
					DrawTab(e.Graphics, t, rect);
				}
			}
			base.OnPaint(e);
		}
		#endregion event
	}

	#endregion NetTabWidget
}
