// A plain stand-in for the third-party reporting engine DataDynamics.ActiveReports: the report
// controls 009 takes from its layouts (labels, text boxes, lines), placed in inches within their
// section, each printing itself onto a page as text or a line.
using System.Drawing;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
    public abstract class ARControl
    {
        protected ARControl() { Visible = true; }

        internal string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; }
        internal ActiveReport Report { get; set; }

        internal abstract void Print(Page page, float x, float y);
    }

    /// <summary>What labels and text boxes share: text drawn in its box in the font of its style.</summary>
    public abstract class TextControl : ARControl
    {
        protected TextControl() { ForeColor = Color.Black; VerticalAlignment = VerticalTextAlignment.Middle; }

        public string Text { get; set; }
        public Color ForeColor { get; set; }
        public TextAlignment Alignment { get; set; }
        public VerticalTextAlignment VerticalAlignment { get; set; }
        public SizeF Size { get { return new SizeF(Width, Height); } }
        internal string Style { get; set; }

        public Font Font { get { return Report.StyleSheet.Find(Style)?.Font; } }

        internal override void Print(Page page, float x, float y)
        {
            page.ForeColor = ForeColor;
            page.TextAlignment = Alignment;
            page.VerticalTextAlignment = VerticalAlignment;
            page.Font = Font;
            page.DrawText(Text ?? "", new RectangleF(x + Left, y + Top, Width, Height));
        }
    }

    public class Label : TextControl
    {
    }

    public class TextBox : TextControl
    {
        /// <summary>The column of the DataSource whose value the box shows; null leaves it unbound.</summary>
        public string DataField { get; set; }

        /// <summary>The format of a number the box shows, from the layout; null shows it as it is.</summary>
        internal string OutputFormat { get; set; }

        /// <summary>PageNumber or PageCount where the layout marks the box so; null otherwise.</summary>
        internal string PageSummary { get; set; }

        /// <summary>A page-number box shows the page's number; a page-count box is filled once the run ends.</summary>
        internal override void Print(Page page, float x, float y)
        {
            if (PageSummary == "PageNumber")
                Text = Report.PageNumber.ToString();
            base.Print(page, x, y);
            if (PageSummary == "PageCount")
                page.Items[page.Items.Count - 1].PageCount = true;
        }
    }

    public class Line : ARControl
    {
        public float X1 { get; set; }
        public float Y1 { get; set; }
        public float X2 { get; set; }
        public float Y2 { get; set; }

        internal override void Print(Page page, float x, float y)
        {
            page.DrawLine(x + X1, y + Y1, x + X2, y + Y2);
        }
    }
}
