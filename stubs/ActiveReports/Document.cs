// A plain stand-in for the third-party reporting engine DataDynamics.ActiveReports: a document is
// a named list of pages; a page keeps what was drawn on it (text in its box, lines), in inches
// from the paper's top left corner, so it can be moved to another document, drawn on after the
// run, shown, saved and read back as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DataDynamics.ActiveReports.Document
{
    public enum PageOrientation { Portrait, Landscape }

    public class Document
    {
        public Document() { Pages = new PagesCollection(); }

        public string Name { get; set; }
        public PagesCollection Pages { get; }

        /// <summary>Writes the pages as tab-separated records: Page, then its T(ext) and L(ine) items.</summary>
        public void Save(string fileName)
        {
            using (var w = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
            {
                w.WriteLine("Document\t" + Name);
                foreach (Page p in Pages)
                {
                    w.WriteLine(string.Format(CultureInfo.InvariantCulture, "Page\t{0}\t{1}", p.Width, p.Height));
                    foreach (Page.Item i in p.Items)
                        w.WriteLine(i.Text == null
                            ? string.Format(CultureInfo.InvariantCulture, "L\t{0}\t{1}\t{2}\t{3}\t{4}", i.Box.Left, i.Box.Top, i.Box.Right, i.Box.Bottom, i.PenWidth)
                            : string.Format(CultureInfo.InvariantCulture, "T\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}", i.Box.X, i.Box.Y, i.Box.Width, i.Box.Height, i.Font?.Name, i.Font?.SizeInPoints, i.Text.Replace('\t', ' ').Replace('\n', ' ')));
                }
            }
        }
    }

    public class PagesCollection : IEnumerable
    {
        private readonly List<Page> _list = new List<Page>();

        public int Count { get { return _list.Count; } }
        public Page this[int index] { get { return _list[index]; } }
        public void Add(Page page) { _list.Add(page); }
        public void AddRange(PagesCollection pages) { _list.AddRange(pages._list); }
        internal void Clear() { _list.Clear(); }
        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }

    public class Page
    {
        internal class Item
        {
            public string Text;
            public RectangleF Box;
            public Font Font;
            public Color Color;
            public DataDynamics.ActiveReports.TextAlignment Align;
            public DataDynamics.ActiveReports.VerticalTextAlignment VAlign;
            public float PenWidth;
            public bool PageCount;
        }

        internal readonly List<Item> Items = new List<Item>();

        internal Page(float width, float height)
        {
            Width = width;
            Height = height;
            ForeColor = Color.Black;
            PenWidth = 1;
        }

        public float Width { get; }
        public float Height { get; }

        // Drawing state, applied to the DrawText and DrawLine calls that follow.
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public DataDynamics.ActiveReports.TextAlignment TextAlignment { get; set; }
        public DataDynamics.ActiveReports.VerticalTextAlignment VerticalTextAlignment { get; set; }
        public float PenWidth { get; set; }

        /// <summary>Draws text in rect on one line, in a smaller size of the font where it is wider than rect.</summary>
        public void DrawText(string text, RectangleF rect)
        {
            Font font = Font;
            if (font != null)
                lock (Measure)
                {
                    float size = FitSize(Measure, 96, text ?? "", font, rect.Width);
                    if (size < font.SizeInPoints)
                        font = new Font(font.FontFamily, size, font.Style, GraphicsUnit.Point);
                }
            Items.Add(new Item { Text = text ?? "", Box = rect, Font = font, Color = ForeColor, Align = TextAlignment, VAlign = VerticalTextAlignment });
        }

        private static readonly Graphics Measure = Graphics.FromImage(new Bitmap(1, 1));

        /// <summary>The size in points, at most font's, in which text is no wider than width inches as g draws it at ppi pixels an inch.</summary>
        private static float FitSize(Graphics g, float ppi, string text, Font font, float width)
        {
            float size = font.SizeInPoints;
            for (int i = 0; i < 5 && width > 0 && text.Length > 0; i++)
            {
                float wide;
                using (var scaled = new Font(font.FontFamily, Math.Max(1f, size * ppi / 72f), font.Style, GraphicsUnit.Pixel))
                using (var format = new StringFormat(StringFormatFlags.NoWrap))
                    wide = g.MeasureString(text, scaled, PointF.Empty, format).Width / ppi;
                if (wide <= width)
                    break;
                size *= width / wide * 0.98f;
            }
            return size;
        }

        public void DrawLine(float x1, float y1, float x2, float y2)
        {
            Items.Add(new Item { Box = RectangleF.FromLTRB(x1, y1, x2, y2), Color = ForeColor, PenWidth = PenWidth });
        }

        /// <summary>The page's texts, a line per row (same top), left to right, blanks left out.</summary>
        public string GetText()
        {
            return string.Join(Environment.NewLine, Items.Where(i => !string.IsNullOrWhiteSpace(i.Text))
                .GroupBy(i => Math.Round(i.Box.Top, 2)).OrderBy(g => g.Key)
                .Select(g => string.Join("  ", g.OrderBy(i => i.Box.Left).Select(i => i.Text.Trim()))));
        }

        /// <summary>Draws the page at the graphics' origin in pixels, pixelsPerInch of them to an inch.</summary>
        public void Draw(Graphics g, float pixelsPerInch)
        {
            float k = pixelsPerInch;
            g.FillRectangle(Brushes.White, 0, 0, Width * k, Height * k);
            foreach (Item i in Items)
            {
                if (i.Text == null)
                {
                    using (var pen = new Pen(i.Color, Math.Max(1f, i.PenWidth * k / 96f)))
                        g.DrawLine(pen, i.Box.Left * k, i.Box.Top * k, i.Box.Right * k, i.Box.Bottom * k);
                    continue;
                }
                Font font = i.Font ?? SystemFonts.DefaultFont;
                // Fitted again at this resolution, where glyphs may come out wider than at 96 pixels an inch.
                using (var scaled = new Font(font.FontFamily, Math.Max(1f, FitSize(g, k, i.Text, font, i.Box.Width) * k / 72f), font.Style, GraphicsUnit.Pixel))
                using (var brush = new SolidBrush(i.Color))
                using (var format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    format.Alignment = (StringAlignment)(int)i.Align;
                    format.LineAlignment = (StringAlignment)(int)i.VAlign;
                    g.DrawString(i.Text, scaled, brush, new RectangleF(i.Box.X * k, i.Box.Y * k, i.Box.Width * k, i.Box.Height * k), format);
                }
            }
        }
    }
}
