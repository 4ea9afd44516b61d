/*
 * Paints a command bar in a flat style on top of CommandBar, reading the base class's shared
 * fields (gap arrays, shadow size, direction, active status, item regions and the image, text and
 * drop-down rectangles). OnPaint fills the background, draws the gripper if shown, then hands each
 * commander that has a recorded region to DrawCommander. DrawCommander measures the commander,
 * moves the image, text and drop-down rectangles inside its bounds for the bar's direction, and
 * paints the highlight before the option image, separator or image/text/arrow parts. The layout
 * methods write back into the shared _imageRect, _textRect and _dropDownRect fields, so drawing
 * must follow layout for the same commander. Opening a child menu shows a NetCommandMenu and, when
 * it returns a choice, resets the bar's tracking state before raising that commander's Click.
 */
using System;
using Common = CyvaNo.Command.Common;
using System.Drawing;
using System.Windows.Forms;

namespace CyvaNo.Command.Controls
{
    public class NetCommandBar : CommandBar
    {
        #region constructors
        public NetCommandBar()
            : base()
        {
            // Each gap array holds four entries read as left, top, right, bottom: the drawing code
            // adds [0] to Left and [1] to Top, and subtracts [2] from Right and [3] from Bottom.
            this._regionGap = new int[4] { 1, 1, 5, 3 };
            this._gripperGap = new int[4] { 2, 2, 2, 2 };
            this._itemGap = new int[4] { 2, 1, 2, 1 };
            this._imageGap = new int[4] { 2, 2, 2, 2 };
            this._textGap = new int[4] { 1, 1, 1, 1 };
            this._dropDownGap = new int[4] { 1, 1, 1, 1 };
            // With layered support the shadow is 5 px and drawn with fading alpha; without it the
            // shadow is 3 px of solid dark colour, because the two branches of DrawShadow treat
            // these sizes differently.
            if (!CommandBar._supportLayered)
            {
                this._shadowWidth = 3;
                this._shadowHeight = 3;
            }
            else
            {
                this._shadowWidth = 5;
                this._shadowHeight = 5;
            }
        }
        #endregion
        #region helper methods
        /// <summary>
        /// Draws a shadow just outside the bottom and right edges of itemRect. The right strip
        /// starts _shadowHeight below the top and the bottom strip starts _shadowWidth in from the
        /// left, which offsets the shadow like a light from the top left.
        /// </summary>
        private void DrawShadow(Graphics g, Rectangle itemRect)
        {
            #region check operate model
            // net style
            int sx, sy, ex, ey, cx, cy;
            sx = itemRect.Right - 1;
            sy = itemRect.Top + this._shadowHeight;
            cx = itemRect.Left + this._shadowWidth;
            cy = itemRect.Bottom - 1;
            ex = itemRect.Right - 1;
            ey = itemRect.Bottom - 1;
            if (CommandBar._supportLayered)
            {
                // Layered loop runs i from 1 to size - 1 with alpha 100 - 100*i/size; for size 5
                // that gives 80, 60, 40, 20, so four lines fade out away from the item.
                for (int i = 1; i < this._shadowHeight; i++)
                {
                    Color color = Color.FromArgb(100 - 100 * i / this._shadowHeight, ControlPaint.Dark(this.BackColor));
                    using (Pen pen = new Pen(color))
                    {
                        // The bottom line's end point moves right with i, so each row reaches the
                        // matching column of the right strip and the corner has no gap.
                        g.DrawLine(pen, new Point(cx, cy + i), new Point(ex + i, ey + i));
                    }
                }
                for (int i = 1; i < this._shadowWidth; i++)
                {
                    Color color = Color.FromArgb(100 - 100 * i / this._shadowWidth, ControlPaint.Dark(this.BackColor));
                    using (Pen pen = new Pen(color))
                    {
                        // The right strip ends at ey + i - 1, one pixel above the bottom row for
                        // the same i, so the two strips do not paint the same corner pixel twice
                        // at that alpha.
                        g.DrawLine(pen, new Point(sx + i, sy), new Point(ex + i, ey + i - 1));
                    }
                }
            }
            else
            {
                // Without layering the loops run up to and including the size, so the 3 px setting
                // gives three solid dark lines on each side.
                for (int i = 1; i <= this._shadowHeight; i++)
                {
                    Color color = ControlPaint.Dark(this.BackColor);
                    using (Pen pen = new Pen(color))
                    {
                        g.DrawLine(pen, new Point(cx, cy + i), new Point(ex + i, ey + i));
                    }
                }
                for (int i = 1; i <= this._shadowWidth; i++)
                {
                    Color color = ControlPaint.Dark(this.BackColor);
                    using (Pen pen = new Pen(color))
                    {
                        g.DrawLine(pen, new Point(sx + i, sy), new Point(ex + i, ey + i - 1));
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Fills winRect with BackColor, then for toolbar style overlays a slightly lighter band.
        /// Each channel is raised by 7, 8 and 9 and clamped at 255, so an R of 250 becomes 255 and
        /// not 257.
        /// </summary>
        private void DrawBackground(Graphics g, Rectangle winRect)
        {
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                g.FillRectangle(brush, winRect);
            }
            if (this.BarStyle == Common.CommandBarStyle.ToolBar)
            {
                int r = this.BackColor.R + 7 > 255 ? 255 : this.BackColor.R + 7;
                int gg = this.BackColor.G + 8 > 255 ? 255 : this.BackColor.G + 8;
                int b = this.BackColor.B + 9 > 255 ? 255 : this.BackColor.B + 9;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(r, gg, b)))
                {
                    // With _regionGap {1,1,5,3} the band starts at Y + 1 - 1 = Y and its height is
                    // H - 1 - 3 + 2 = H - 2.
                    Rectangle region = new Rectangle(winRect.X, winRect.Y + this._regionGap[1] - 1, winRect.Width, winRect.Height - this._regionGap[1] - this._regionGap[3] + 2);
                    g.FillRectangle(brush, region);
                }
            }
        }
        /// <summary>
        /// Draws the gripper as 1 px lines two pixels apart in 150-alpha dark colour, inset by
        /// _gripperGap on all four sides.
        /// </summary>
        private void DrawGripper(Graphics g, Rectangle gripperRect)
        {
            int startX, startY, endX, endY;
            startX = gripperRect.Left + this._gripperGap[0];
            startY = gripperRect.Top + this._gripperGap[1];
            endX = gripperRect.Right - this._gripperGap[2];
            endY = gripperRect.Bottom - this._gripperGap[3];
            Color color = Color.FromArgb(150, ControlPaint.Dark(this.BackColor));
            // A horizontal bar stacks horizontal lines down the gripper; a vertical bar lays
            // vertical lines across it.
            if (this._direction == Common.Direction.Horizontal)
            {
                // Horizontal
                for (int i = startY; i < endY; i += 2)
                {
                    g.DrawLine(new Pen(color, 1), startX, i, endX, i);
                }
            }
            else
            {
                // Vertical
                for (int i = startX; i < endX; i += 2)
                {
                    g.DrawLine(new Pen(color, 1), i, startY, i, endY);
                }
            }
        }
        /// <summary>
        /// Paints the box behind one commander. Nothing is drawn for a disabled item, for an item
        /// that is neither selected nor checked, or for a separator whose text is "-".
        /// </summary>
        private void DrawCommanderBackground(Graphics g, Commander c, Rectangle itemRect)
        {
            if (!c.Enabled)
                return;
            if (c.Selected == false && c.Checked == false)
                return;
            if (c.Text == "-")
                return;
            // Same clamped lighter tint as the toolbar band, so an active item's fill matches the
            // band behind it.
            int r = this.BackColor.R + 7 > 255 ? 255 : this.BackColor.R + 7;
            int gg = this.BackColor.G + 8 > 255 ? 255 : this.BackColor.G + 8;
            int b = this.BackColor.B + 9 > 255 ? 255 : this.BackColor.B + 9;
            // When _activeStatus is set the item is drawn as a solid box with a dark border and a
            // shadow. Otherwise it gets a translucent highlight in _highlightColor.
            if (this._activeStatus)
            {
                using (Pen pen = new Pen(ControlPaint.Dark(this.BackColor)))
                using (Brush brush = this.BarStyle == Common.CommandBarStyle.ToolBar ? new SolidBrush(Color.FromArgb(r, gg, b)) as Brush : new SolidBrush(this.BackColor))
                {
                    Rectangle region = new Rectangle(itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
                    g.FillRectangle(brush, region);
                    // Width and height are reduced by 1 because DrawRectangle draws one pixel
                    // beyond the given size, and this keeps the border inside itemRect.
                    Rectangle outsideBorder = new Rectangle(itemRect.X, itemRect.Y, itemRect.Width - 1, itemRect.Height - 1);
                    g.DrawRectangle(pen, outsideBorder);
                    this.DrawShadow(g, itemRect);
                }

            }
            else
            {
                // The highlight fill uses alpha 50 for a selected item and 25 for an item that is
                // only checked, so hover shows stronger than the checked state.
                using (Pen pen = new Pen(this._highlightColor))
                using (Brush highLightBrush = c.Selected ? new SolidBrush(Color.FromArgb(50, this._highlightColor)) as Brush : new SolidBrush(Color.FromArgb(25, this._highlightColor)), insideBrush = this.BarStyle == Common.CommandBarStyle.ToolBar ? new SolidBrush(Color.FromArgb(r, gg, b)) as Brush : new SolidBrush(this.BackColor))
                {
                    Rectangle region = new Rectangle(itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
                    g.FillRectangle(highLightBrush, region);
                    Rectangle outsideBorder = new Rectangle(itemRect.X, itemRect.Y, itemRect.Width - 1, itemRect.Height - 1);
                    g.DrawRectangle(pen, outsideBorder);
                    // The divider splitting off the drop-down part sits _dropDownGap[2] +
                    // _itemGap[2] + _dropDownWidth from the right edge; with gaps 1 and 2 that is
                    // Right - 3 - _dropDownWidth.
                    if (c.DropDown)
                    {
                        Point start = new Point(itemRect.Right - this._dropDownGap[2] - this._itemGap[2] - this._dropDownWidth, itemRect.Top);
                        Point end = new Point(itemRect.Right - this._dropDownGap[2] - this._itemGap[2] - this._dropDownWidth, itemRect.Bottom - 1);
                        g.DrawLine(pen, start, end);
                    }
                }
            }
        }
        /// <summary>
        /// Draws a commander's image centred in imageRect. The source is the commander's Image,
        /// then its ImageList entry, then shared inner image 8. Two recoloured copies are built,
        /// one as a dark silhouette and one lightened, and the item's state picks which copy is
        /// drawn.
        /// </summary>
        private void DrawCommanderImage(Graphics g, Commander c, Rectangle imageRect)
        {
            // net style
            Image inimg;
            // ownsImage is true only when a new Bitmap copy is made below, so only that copy is
            // disposed at the end and the shared inner image stays alive.
            bool ownsImage = c.Image != null || (c.ImageList != null && c.ImageIndex > -1);
            if (c.Image != null)
                inimg = new Bitmap(c.Image);
            else if (c.ImageList != null && c.ImageIndex > -1)
                inimg = new Bitmap(c.ImageList.Images[c.ImageIndex]);
            else
                inimg = CommandBar._innerImages.Images[8];
            Bitmap img = new Bitmap(inimg);
            Bitmap imgEx = new Bitmap(inimg);
            Color color = Color.FromArgb(100, ControlPaint.Dark(this.BackColor));
            Color colorTrans = Color.FromArgb(0, 0, 0, 0);
            for (int i = 0; i < inimg.Width; i++)
                for (int j = 0; j < inimg.Height; j++)
                {
                    // Only pixels whose ARGB is exactly zero are skipped; every other pixel, even
                    // a partly transparent one, becomes the 100-alpha dark colour, giving a flat
                    // silhouette used as a drop shadow.
                    if (img.GetPixel(i, j) != colorTrans)
                        img.SetPixel(i, j, color);
                }
            for (int i = 0; i < inimg.Width; i++)
                for (int j = 0; j < inimg.Height; j++)
                {
                    Color tmp = imgEx.GetPixel(i, j);
                    if (tmp != colorTrans)
                    {
                        // Lightens each channel by 76 minus 19 for every 64-step band: 0 becomes
                        // 76, 100 becomes 100 + 76 - 38 = 138, 223 becomes 242 and 255 stays 255.
                        // The result never goes past 255. Because the three-argument FromArgb is
                        // used, the lightened pixels come out fully opaque.
                        Color colorEx = Color.FromArgb(tmp.R + 76 - (tmp.R + 32) / 64 * 19, tmp.G + 76 - (tmp.G + 32) / 64 * 19, tmp.B + 76 - (tmp.B + 32) / 64 * 19);
                        imgEx.SetPixel(i, j, colorEx);
                    }
                }
            Size size = inimg.Size;
            // Centres the image in the rectangle; a 20 px wide rect and a 16 px image give X + 10
            // - 8 = X + 2.
            Point pot = new Point(imageRect.X + imageRect.Width / 2 - size.Width / 2, imageRect.Y + imageRect.Height / 2 - size.Height / 2);
            // Checked items always show the original image, or the greyed version if disabled,
            // whatever the selection or active state.
            if (c.Checked)
            {
                if (c.Enabled)
                {
                    g.DrawImage(inimg, pot);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, inimg, pot.X, pot.Y, SystemColors.HighlightText);
                }
            }
            else
            {
                if (c.Enabled)
                {
                    // When _activeStatus is set, the selected item shows the original image and
                    // other items show the lightened copy.
                    if (this._activeStatus)
                    {
                        if (c.Selected)
                        {
                            g.DrawImage(inimg, pot);
                        }
                        else
                        {
                            g.DrawImage(imgEx, pot);
                        }
                    }
                    else
                    {
                        if (c.Selected)
                        {
                            // optionbar is very careful, while button is rude
                            if (this._mouseDown || c == this._optionCommander)
                            {
                                g.DrawImage(inimg, pot);
                            }
                            else
                            {
                                // The silhouette is drawn one pixel down-right and the original
                                // one pixel up-left, so a hovered button looks raised over its
                                // shadow.
                                g.DrawImage(img, pot.X + 1, pot.Y + 1);
                                g.DrawImage(inimg, pot.X - 1, pot.Y - 1);
                            }
                        }
                        else
                        {
                            g.DrawImage(imgEx, pot);
                        }
                    }
                }
                else
                {
                    // Disabled, unchecked items are greyed by ControlPaint from the original
                    // image.
                    ControlPaint.DrawImageDisabled(g, inimg, pot.X, pot.Y, SystemColors.HighlightText);
                }
            }
            // The two recoloured copies are always created and disposed here, even when only inimg
            // was drawn.
            img.Dispose();
            imgEx.Dispose();
            if (ownsImage)
                inimg.Dispose();
        }
        /// <summary>
        /// Draws the commander's text centred in textRect on one unclipped line. HotkeyPrefix.Show
        /// draws an "&amp;" prefix as an underline under the next character.
        /// </summary>
        private void DrawCommanderText(Graphics g, Commander c, Rectangle textRect)
        {
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoClip | StringFormatFlags.NoWrap;
            sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            sf.Alignment = StringAlignment.Center;
            // Disabled text uses ForeColor at alpha 100 so it appears faded against the bar.
            Color color = Color.FromArgb(100, this.ForeColor);
            // The text is shifted by the left and top text gaps, but the width and height are kept
            // in full and not reduced by the gaps.
            RectangleF region = new RectangleF(textRect.X + this._textGap[0], textRect.Y + this._textGap[1], textRect.Width, textRect.Height);
            if (c.Enabled)
            {
                g.DrawString(c.Text, c.Font, new SolidBrush(this.ForeColor), region, sf);
            }
            else
            {
                g.DrawString(c.Text, c.Font, new SolidBrush(color), region, sf);
            }
        }
        /// <summary>
        /// Centres shared inner image 5 in the drop-down rectangle, drawn plain when enabled and
        /// greyed by ControlPaint when disabled.
        /// </summary>
        private void DrawCommanderDropDown(Graphics g, Commander c, Rectangle dropDownRect)
        {
            Size size = CommandBar._innerImages.Images[5].Size;
            Point pot = new Point(dropDownRect.X + (dropDownRect.Width - size.Width) / 2, dropDownRect.Y + (dropDownRect.Height - size.Height) / 2);
            if (c.Enabled)
            {
                g.DrawImage(CommandBar._innerImages.Images[5], pot);
            }
            else
            {
                ControlPaint.DrawImageDisabled(g, CommandBar._innerImages.Images[5], pot.X, pot.Y, SystemColors.HighlightText);
            }
        }
        /// <summary>
        /// Draws a separator as one 100-alpha dark line: vertical at _itemGap[0] from the left on a
        /// horizontal bar, horizontal at _itemGap[1] from the top on a vertical bar, inset by the
        /// item gaps at both ends.
        /// </summary>
        private void DrawCommanderSeperator(Graphics g, Rectangle itemRect)
        {
            Color color = Color.FromArgb(100, ControlPaint.Dark(this.BackColor));
            using (Pen pen = new Pen(color))
            {
                if (this._direction == Common.Direction.Horizontal)
                {
                    g.DrawLine(pen, itemRect.X + this._itemGap[0], itemRect.Y + this._itemGap[1], itemRect.X + this._itemGap[0], itemRect.Bottom - this._itemGap[3]);
                }
                else
                {
                    g.DrawLine(pen, itemRect.X + this._itemGap[0], itemRect.Y + this._itemGap[1], itemRect.Right - this._itemGap[2], itemRect.Y + this._itemGap[1]);
                }
            }
        }

        // net style
        private void AjustCommanderLayoutHor(Rectangle itemRect)
        {
            // Places the image, text and drop-down rectangles for a horizontal bar. Only X and Y
            // change; widths and heights stay as MeasureCommander left them just before in
            // DrawCommander. If _commanderLook matches no case, the rectangles are written back
            // unchanged.
            Rectangle srcImageRect = this._imageRect;
            Rectangle srcTextRect = this._textRect;
            Rectangle srcDropDownRect = this._dropDownRect;
            switch (this._commanderLook)
            {
                case Common.CommanderLook.Text:
                    srcTextRect.X = itemRect.X + this._itemGap[0];
                    // Vertical centring: an item 22 px high at Y 0 with text 14 px high puts the
                    // text at Y 4.
                    srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height) / 2;

                    // In the single-part looks the drop-down follows directly after the text or
                    // image, so its position depends on that part's measured width.
                    srcDropDownRect.X = srcTextRect.Right;
                    srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;

                    break;
                case Common.CommanderLook.Image:
                    srcImageRect.X = itemRect.X + this._itemGap[0];
                    srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height) / 2;

                    srcDropDownRect.X = srcImageRect.Right;
                    srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;

                    break;
                case Common.CommanderLook.TextAndImage:
                    switch (this._textAlign)
                    {
                        case Common.CommanderTextAlign.Left:
                            srcTextRect.X = itemRect.X + this._itemGap[0];
                            srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height) / 2;

                            srcImageRect.X = srcTextRect.Right;
                            srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height) / 2;

                            srcDropDownRect.X = srcImageRect.Right;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                        case Common.CommanderTextAlign.Top:
                            // Top alignment stacks text over image. Both are centred horizontally
                            // in the width left after the drop-down, and the pair is centred
                            // vertically; with height 40, text 14 and image 16, the text gets Y 5
                            // and the image Y 19.
                            srcTextRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcTextRect.Width) / 2;
                            srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height - srcImageRect.Height) / 2;
                            srcImageRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcImageRect.Width) / 2;
                            srcImageRect.Y = srcTextRect.Bottom;
                            // In the stacked alignments the drop-down is pinned to the right edge,
                            // inset by _itemGap[2], so it stays outside the centred text and
                            // image.
                            srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                        case Common.CommanderTextAlign.Right:
                            srcImageRect.X = itemRect.X + this._itemGap[0];
                            srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height) / 2;

                            srcTextRect.X = srcImageRect.Right;
                            srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height) / 2;

                            srcDropDownRect.X = srcTextRect.Right;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                        case Common.CommanderTextAlign.Bottom:
                            srcImageRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcImageRect.Width) / 2;
                            srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height - srcTextRect.Height) / 2;
                            srcTextRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcTextRect.Width) / 2;
                            srcTextRect.Y = srcImageRect.Bottom;
                            srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                    }
                    break;
            }
            this._imageRect = srcImageRect;
            this._textRect = srcTextRect;
            this._dropDownRect = srcDropDownRect;
        }
        private void AjustCommanderLayoutVer(Rectangle itemRect)
        {
            // Places the parts for a vertical bar, where items share one width. Single-part looks
            // centre the part in the width left after the drop-down and pin the drop-down to the
            // right edge. TextAndImage keeps the text-left, image-right order but also pins the
            // drop-down right.
            Rectangle srcImageRect = this._imageRect;
            Rectangle srcTextRect = this._textRect;
            Rectangle srcDropDownRect = this._dropDownRect;
            switch (this._commanderLook)
            {
                case Common.CommanderLook.Text:
                    srcTextRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcTextRect.Width) / 2;
                    srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height) / 2;

                    srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                    srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;

                    break;
                case Common.CommanderLook.Image:
                    srcImageRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcImageRect.Width) / 2;
                    srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height) / 2;

                    srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                    srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                    break;
                case Common.CommanderLook.TextAndImage:
                    switch (this._textAlign)
                    {
                        case Common.CommanderTextAlign.Left:
                            srcTextRect.X = itemRect.X + this._itemGap[0];
                            srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height) / 2;

                            // Left alignment pushes the image against the drop-down at the right,
                            // leaving the text at the left gap, so images line up in a column
                            // across items.
                            srcImageRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width - srcImageRect.Width;
                            srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height) / 2;

                            srcDropDownRect.X = srcImageRect.Right;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                        case Common.CommanderTextAlign.Top:
                            srcTextRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcTextRect.Width) / 2;
                            srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height - srcImageRect.Height) / 2;
                            srcImageRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcImageRect.Width) / 2;
                            srcImageRect.Y = srcTextRect.Bottom;
                            srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                        case Common.CommanderTextAlign.Right:
                            srcImageRect.X = itemRect.X + this._itemGap[0];
                            srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height) / 2;

                            srcTextRect.X = srcImageRect.Right;
                            srcTextRect.Y = itemRect.Y + (itemRect.Height - srcTextRect.Height) / 2;

                            // Right alignment puts the image at the left gap and the text right
                            // after it, while the drop-down stays pinned to the right edge.
                            srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                        case Common.CommanderTextAlign.Bottom:
                            srcImageRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcImageRect.Width) / 2;
                            srcImageRect.Y = itemRect.Y + (itemRect.Height - srcImageRect.Height - srcTextRect.Height) / 2;
                            srcTextRect.X = itemRect.X + (itemRect.Width - srcDropDownRect.Width - srcTextRect.Width) / 2;
                            srcTextRect.Y = srcImageRect.Bottom;
                            srcDropDownRect.X = itemRect.Right - this._itemGap[2] - srcDropDownRect.Width;
                            srcDropDownRect.Y = itemRect.Y + (itemRect.Height - srcDropDownRect.Height) / 2;
                            break;
                    }
                    break;
            }
            this._imageRect = srcImageRect;
            this._textRect = srcTextRect;
            this._dropDownRect = srcDropDownRect;
        }
        #endregion
        #region overrides
        /// <summary>
        /// Order matters: measuring then layout updates the shared rectangles, and the background
        /// is painted before any part so the parts lie on top of it.
        /// </summary>
        protected override void DrawCommander(Graphics g, Commander c, Rectangle bounds)
        {
            this.MeasureCommander(g, c);
            if (this._direction == Common.Direction.Horizontal)
            {
                this.AjustCommanderLayoutHor(bounds);
            }
            else
            {
                this.AjustCommanderLayoutVer(bounds);
            }
            this.DrawCommanderBackground(g, c, bounds);
            // The option commander is drawn as an image over its full bounds and skips the text,
            // separator and drop-down handling.
            if (c == this._optionCommander)
            {
                // Commander is show in OptionBar, based on Image, do special dealing
                this.DrawCommanderImage(g, c, bounds);
                return;
            }
            // Commander is not show in OptionBar
            if (c.Text == "-")
            {
                // Commander is show as a seperator
                this.DrawCommanderSeperator(g, bounds);
                return;
            }
            if (this._commanderLook == Common.CommanderLook.Image || this._commanderLook == Common.CommanderLook.TextAndImage)
            {
                this.DrawCommanderImage(g, c, this._imageRect);
            }
            if (this._commanderLook == Common.CommanderLook.Text || this._commanderLook == Common.CommanderLook.TextAndImage)
            {
                this.DrawCommanderText(g, c, this._textRect);
            }
            if (c.DropDown)
            {
                this.DrawCommanderDropDown(g, c, this._dropDownRect);
            }
        }
        /// <summary>
        /// Fills the background and the gripper first, then draws each commander in _commanders
        /// order, so later items paint over earlier ones if they overlap. base.OnPaint runs last,
        /// so whatever it draws lies on top of the bar's drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawBackground(e.Graphics, e.ClipRectangle);
            if (this._showGripper)
            {
                this.DrawGripper(e.Graphics, this._gripperRegion);
            }
            foreach (Commander c in this._commanders)
            {
                // Commanders with no entry in _itemRegions have no laid-out bounds and are not
                // drawn.
                if (!this._itemRegions.ContainsKey(c)) // make sure that commander is available
                    continue;
                Rectangle bounds = (Rectangle)this._itemRegions[c];
                this.DrawCommander(e.Graphics, c, bounds);
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Opens the drop-down menu of a commander; commanders with a null or empty child list do
        /// nothing.
        /// </summary>
        protected override void OnOperateChildMenu(Commander commander)
        {
            if (commander.Commanders == null || commander.Commanders.Count == 0)
                return;
            //net style
            Rectangle bounds = base.RectangleToScreen((Rectangle)this._itemRegions[commander]);
            bounds.Width = bounds.Width - 1;
            bounds.Height = bounds.Height - 1;
            NetCommandMenu ncm = new NetCommandMenu();
            // The child menu takes its properties from this bar before tracking starts.
            this.PropertiesToChildMenu(ncm);
            Commander result = ncm.TrackPopupMenu(this, (CommandMenu)null, bounds, this._direction, commander.Commanders);
            // Application.DoEvents processes pending messages after the popup returns, before the
            // bar clears _childMenu and changes its own state.
            Application.DoEvents();
            this._childMenu = null;
            // On a choice the bar leaves active status, releases mouse capture, clears the tracked
            // selection and stops both timers; only then does it raise Click, so handlers run
            // against a reset bar. With no choice the state is left as it was.
            if (result != null)
            {
                this._activeStatus = false;
                base.Capture = false;
                if (this._trackCommander != null)
                {
                    this.SwitchSelection(this._trackCommander, null);
                }
                this._dismissTimer.Stop();
                this._operateTimer.Stop();
                result.OnClick(EventArgs.Empty);
            }
        }
        #endregion
    }
}
