/*
 * Extends an ActiveReport with helpers that rescale the page, margins, print width, section
 * heights, control geometry and style font sizes. It also blanks numeric fields that are zero or
 * unparseable, and stretches lines in each section to the section's height. Zoom(PaperKind)
 * measures the ratios between the current and the target paper size, restores the original page,
 * then hands the ratios to Zoom(float, float), which applies them everywhere. SetMargins derives
 * its own X and Y ratios from the margin change and reuses ZoomControl and ZoomFont the same way.
 * Fonts always scale by the smaller of the two ratios.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
    public class ActiveReportEx : ActiveReport
    {
        /// <summary>
        /// Set to true by the constructor.
        /// </summary>
        private bool _showPrintDate;


        public ActiveReportEx()
        {
            _showPrintDate = true;
        }

        public bool ShowPrintDate
        {
            get
            {
                return _showPrintDate;
            }
            set
            {
                _showPrintDate = value;
            }
        }

        /// <summary>
        /// 按指定纸张设置缩放页面
        /// </summary>
        /// <param name="paperKind"></param>
        public void Zoom(System.Drawing.Printing.PaperKind paperKind)
        {
            // The old size is captured first, because the ratios below are read from PaperWidth
            // and PaperHeight after PaperKind has been switched.
            float oldWidth = this.PageSettings.PaperWidth;
            float oldHeight = this.PageSettings.PaperHeight;

            System.Drawing.Printing.PaperKind oldPaperKind = this.PageSettings.PaperKind;

            this.PageSettings.PaperKind = paperKind;
            // Example: going from 8.5 x 11 to 11 x 17 gives zoomX = 11 / 8.5 ≈ 1.29 and zoomY = 17
            // / 11 ≈ 1.55.
            float zoomX = this.PageSettings.PaperWidth / oldWidth;
            float zoomY = this.PageSettings.PaperHeight / oldHeight;

            // The original page is restored so that Zoom(float, float) multiplies the old
            // dimensions by the ratios; without this the new size would be scaled a second time.
            this.PageSettings.PaperKind = oldPaperKind;
            this.PageSettings.PaperWidth = oldWidth;
            this.PageSettings.PaperHeight = oldHeight;
            Zoom(zoomX, zoomY);
        }

        /// <summary>
        /// 按指定大小缩放打印宽度、页边距、控件(按XY轴单独缩放)用于动态改变报表样式
        /// </summary>
        /// <param name="zoomX">X轴缩放量</param>
        /// <param name="zoomY">Y轴缩放量</param>
        public void Zoom(float zoomX, float zoomY)
        {
            // Zero passes this check, and a zero ratio collapses every scaled size to zero.
            if (zoomX < 0 || zoomY < 0)
                throw new ArgumentOutOfRangeException();

            // The paper kind becomes Custom because the scaled dimensions no longer describe a
            // named paper kind.
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.PageSettings.PaperWidth *= zoomX;
            this.PageSettings.PaperHeight *= zoomY;

            this.PageSettings.Margins.Left *= zoomX;
            this.PageSettings.Margins.Top *= zoomY;
            this.PageSettings.Margins.Right *= zoomX;
            this.PageSettings.Margins.Bottom *= zoomY;

            if (this.PageSettings.Orientation == PageOrientation.Landscape)//如果为横向纸张则应用Y缩放量
                this.PrintWidth *= zoomY;
            else
                this.PrintWidth *= zoomX;

            // Left and Width use zoomX while Top, Height and section height use zoomY, so controls
            // keep their relative layout within each section.
            foreach (Section sec in this.Sections)
            {
                sec.Height *= zoomY;
                foreach (ARControl ctrl in sec.Controls)
                {
                    ZoomControl(ctrl, zoomX, zoomY);
                }
            }
            // With zoomX 1.29 and zoomY 1.55 this yields 1.29, so text grows no more than the
            // narrower direction allows.
            float minzoom = zoomX > zoomY ? zoomY : zoomX;  //统一采用的字体缩放量
            ZoomFont(minzoom);

        }
        /// <summary>
        /// 按指定大小缩放报表中控件(按XY轴单独缩放)
        /// </summary>
        /// <param name="c">被缩放的控件</param>
        /// <param name="zoomX">X轴缩放量</param>
        /// <param name="zoomY">Y轴缩放量</param>
        public void ZoomControl(ARControl c, float zoomX, float zoomY)
        {
            if (c == null || zoomX < 0 || zoomY < 0)
                throw new ArgumentException();

            // Lines are placed by endpoints rather than by Left, Top, Width and Height, so their
            // coordinates are scaled directly and the method returns early.
            Line ln = c as Line;
            if (ln != null)
            {
                ln.X1 *= zoomX;
                ln.X2 *= zoomX;
                ln.Y1 *= zoomY;
                ln.Y2 *= zoomY;
                return;
            }

            c.Left *= zoomX;
            c.Top *= zoomY;
            c.Width *= zoomX;
            c.Height *= zoomY;
        }

        /// <summary>
        /// 按指定大小缩放报表中Style的字体
        /// </summary>
        /// <param name="zoom">缩放量</param>
        public void ZoomFont(float zoom)
        {
            if (zoom < 0)
                throw new ArgumentOutOfRangeException();

            // Every style in the sheet is scaled, whether or not any control uses it.
            for (int i = 0; i < this.StyleSheet.Count; i++)
            {
                float size = (float)this.StyleSheet[i].FontSize;
                this.StyleSheet[i].FontSize = size * zoom;
            }
        }

        /// <summary>
        /// 设置报表中Style为styleName的字体
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="font"></param>
        public void SetFont(string styleName, System.Drawing.Font font)
        {
            if (font == null)
                throw new ArgumentNullException();

            // Only the first style whose name matches is changed; an unknown name leaves the sheet
            // untouched and raises no error.
            for (int i = 0; i < this.StyleSheet.Count; i++)
            {
                if (this.StyleSheet[i].Name == styleName)
                {
                    this.StyleSheet[i].FontName = font.Name;
                    this.StyleSheet[i].FontSize = font.Size;
                    this.StyleSheet[i].FontBold = font.Bold;
                    this.StyleSheet[i].FontItalic = font.Italic;
                    this.StyleSheet[i].FontStrikeThrough = font.Strikeout;
                    this.StyleSheet[i].FontUnderline = font.Underline;
                    return;
                }
            }
        }

        /// <summary>
        /// 设置页边距
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public void SetMargins(float left, float top, float right, float bottom)
        {
            // The old print width is kept because zoomX compares the new print width against it.
            float width = this.PageSettings.PaperWidth;
            float height = this.PageSettings.PaperHeight;
            float printWidth = this.PrintWidth;
            // Margins that leave no printable width or height are rejected; for example, on paper
            // 8.5 wide, left 4 plus right 4.5 throws.
            if (left + right >= width || top + bottom >= height)
                throw new ArgumentOutOfRangeException();

            float oldLeft = this.PageSettings.Margins.Left;
            float oldTop = this.PageSettings.Margins.Top;
            float oldRight = this.PageSettings.Margins.Right;
            float oldBottom = this.PageSettings.Margins.Bottom;

            this.PageSettings.Margins.Left = left;
            this.PageSettings.Margins.Top = top;
            this.PageSettings.Margins.Right = right;
            this.PageSettings.Margins.Bottom = bottom;

            // The print width shrinks by however much the horizontal margins grew. With old
            // margins 1 and 1, new margins 1.5 and 1.5 and a print width of 6.5, the result is
            // 5.5, so zoomX = 5.5 / 6.5 ≈ 0.85.
            this.PrintWidth -= left + right - oldLeft - oldRight;

            float zoomX = this.PrintWidth / printWidth;
            // zoomY is the new printable height over the old one; for height 11, with top and
            // bottom going from 1 to 0.5 each, zoomY = 10 / 9 ≈ 1.11.
            float zoomY = (height - top - bottom) / (height - oldTop - oldBottom);
            //单独缩放控件在XY轴上的大小
            foreach (Section sec in this.Sections)
            {
                sec.Height *= zoomY;
                foreach (ARControl ctrl in sec.Controls)
                {
                    ZoomControl(ctrl, zoomX, zoomY);
                }
            }
            float minzoom = zoomX > zoomY ? zoomY : zoomX;     //统一采用的字体缩放量
            ZoomFont(minzoom);
        }

        /// <summary>
        /// fomat a (text) number field's text
        /// </summary>
        /// <param name="textBox"></param>
        public void FormatNumberField(TextBox textBox)
        {
            if (textBox == null)
                return;

            double value = 0.0;

            // NumberStyles.Any with a null provider accepts currency symbols, group separators and
            // exponents under the current culture.
            if (double.TryParse(textBox.Text, System.Globalization.NumberStyles.Any, null, out value))
            {
                // Zero, infinity and NaN are blanked; any other parsed number keeps its original
                // text, which is not reformatted.
                if ((value == 0 || double.IsInfinity(value) || double.IsNaN(value)))
                {
                    textBox.Text = string.Empty;
                    return;
                }
            }
            else
            {
                // Text that does not parse, including empty text, is also cleared.
                textBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// fomat a number field's text
        /// </summary>
        /// <param name="label"></param>
        public void FormatNumberField(Label label)
        {
            // Applies the same rules as the TextBox overload, but to a Label's text.
            if (label == null)
                return;

            double value = 0.0;

            if (double.TryParse(label.Text, System.Globalization.NumberStyles.Any, null, out value))
            {
                if ((value == 0 || double.IsInfinity(value) || double.IsNaN(value)))
                {
                    label.Text = string.Empty;
                    return;
                }
            }
            else
            {
                label.Text = string.Empty;
            }
        }

        /// <summary>
        /// Any line that starts at Y 0 and ends elsewhere gets Y2 set to its section's height,
        /// whatever its X coordinates, so diagonal lines are stretched too.
        /// </summary>
        private void SizeDetailLineControl()
        {
            foreach (Section sec in this.Sections)
            {
                foreach (ARControl ctrl in sec.Controls)
                {
                    Line ln = ctrl as Line;
                    if (ln != null)
                    {
                        // size vertical line to whole row height.
                        if (ln.Y1 == 0 && ln.Y2 != 0)
                            ln.Y2 = sec.Height;
                    }
                }
            }
        }

        #region report event handlers
        /// <summary>
        /// Recomputes lines in every section, not only the detail section, each time the handler
        /// runs.
        /// </summary>
        protected void Detail_BeforePrint(object sender, EventArgs e)
        {
            SizeDetailLineControl();
        }
        #endregion
    }
}
