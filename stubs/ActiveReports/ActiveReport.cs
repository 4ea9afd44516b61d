// A plain stand-in for the third-party reporting engine DataDynamics.ActiveReports, which no
// registry serves. Written from the calls that 009 makes, with only those types and members: a
// report loads its sections and controls from an embedded layout (see Layout.cs), Run() walks the
// DataSource table and lays the sections onto pages of its paper size. Nothing finer is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
    public enum TextAlignment { Left, Center, Right }

    public enum VerticalTextAlignment { Top, Middle, Bottom }

    public enum ColumnDirection { DownAcross, AcrossDown }

    public class ActiveReport
    {
        private readonly Document.Document _document = new Document.Document();

        public ActiveReport()
        {
            Sections = new SectionCollection();
            PageSettings = new PageSettings();
            StyleSheet = new StyleSheet();
            Fields = new FieldCollection();
        }

        public SectionCollection Sections { get; }
        public PageSettings PageSettings { get; }
        public StyleSheet StyleSheet { get; }
        public FieldCollection Fields { get; }
        public float PrintWidth { get; set; }
        public object DataSource { get; set; }
        public Document.Document Document { get { return _document; } }

        /// <summary>1-based number of the page being laid out.</summary>
        public int PageNumber { get; private set; }

        /// <summary>
        /// The page header is printed without raising its Format or BeforePrint events, and the
        /// footer gets Format but not BeforePrint; ActiveReports raises both events for page header
        /// and page footer sections.
        /// </summary>
        public event EventHandler PageStart;
        public event EventHandler PageEnd;
        public event EventHandler ReportEnd;
        public event FetchEventHandler FetchData;

        public class FetchEventArgs : EventArgs
        {
            public FetchEventArgs(bool eof) { EOF = eof; }
            /// <summary>
            /// EOF is read-only here and set by the stub; in ActiveReports a FetchData handler sets
            /// EOF itself to feed rows in unbound mode.
            /// </summary>
            public bool EOF { get; }
        }

        public delegate void FetchEventHandler(object sender, FetchEventArgs eArgs);

        /// <summary>Builds the sections and controls from the layout embedded in type's assembly.</summary>
        public void LoadLayout(Type type, string resourceName)
        {
            using (var stream = type.Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new ArgumentException("No layout resource " + resourceName);
                Layout.Read(this, stream);
            }
        }

        /// <summary>
        /// Lays the report onto pages: per page PageStart, the page header, as many detail rows
        /// (a FetchData, the DataField values, Format and BeforePrint each) as fit above the page
        /// footer, the footer and PageEnd; then a last FetchData with EOF, the page count in the
        /// page-count boxes and, once all pages are in Document.Pages, ReportEnd.
        /// </summary>
        public void Run()
        {
            Document.Pages.Clear();
            PageNumber = 0;
            // Only a DataTable DataSource gives rows, so any other source or an unbound report
            // prints no detail rows, while ActiveReports also binds other sources and reads
            // unbound rows through FetchData.
            var rows = DataSource is DataTable table ? table.Rows : null;
            int count = rows == null ? 0 : rows.Count;
            Section header = Sections["PageHeader"], footer = Sections["PageFooter"];
            var detail = (Detail)Sections["Detail"];
            PageMargins m = PageSettings.Margins;
            float footerTop = PageSettings.PaperHeight - m.Bottom - (footer == null ? 0 : footer.Height);
            int columns = Math.Max(1, detail.ColumnCount);
            float columnWidth = PrintWidth / columns;
            int next = 0;
            do
            {
                PageNumber++;
                var page = new Page(PageSettings.PaperWidth, PageSettings.PaperHeight);
                Document.Pages.Add(page);
                PageStart?.Invoke(this, EventArgs.Empty);
                float y = m.Top;
                if (header != null)
                {
                    header.Print(page, m.Left, y);
                    y += header.Height;
                }
                int perColumn = detail.Height > 0 ? Math.Max(1, (int)((footerTop - y + 0.001f) / detail.Height)) : count;
                int onPage = Math.Min(perColumn * columns, count - next);
                for (int k = 0; k < onPage; k++, next++)
                {
                    FetchData?.Invoke(this, new FetchEventArgs(false));
                    detail.Fill(rows[next]);
                    detail.RaiseFormat();
                    detail.RaiseBeforePrint();
                    bool down = detail.ColumnDirection == ColumnDirection.DownAcross;
                    int row = down ? k % perColumn : k / columns, column = down ? k / perColumn : k % columns;
                    detail.Print(page, m.Left + column * columnWidth, y + row * detail.Height);
                }
                if (footer != null)
                {
                    footer.RaiseFormat();
                    footer.Print(page, m.Left, footerTop);
                }
                PageEnd?.Invoke(this, EventArgs.Empty);
            } while (next < count);
            FetchData?.Invoke(this, new FetchEventArgs(true));
            foreach (Page page in Document.Pages)
                foreach (Page.Item item in page.Items)
                    if (item.PageCount)
                        item.Text = PageNumber.ToString();
            ReportEnd?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Section
    {
        internal Section(string name) { Name = name; Controls = new ControlCollection(); }

        internal string Name { get; }
        public float Height { get; set; }
        public ControlCollection Controls { get; }
        public event EventHandler Format;
        public event EventHandler BeforePrint;

        internal void RaiseFormat() { Format?.Invoke(this, EventArgs.Empty); }
        internal void RaiseBeforePrint() { BeforePrint?.Invoke(this, EventArgs.Empty); }

        internal void Print(Page page, float x, float y)
        {
            foreach (ARControl c in Controls)
                if (c.Visible)
                    c.Print(page, x, y);
        }
    }

    public class PageHeader : Section { internal PageHeader() : base("PageHeader") { } }

    public class PageFooter : Section { internal PageFooter() : base("PageFooter") { } }

    public class Detail : Section
    {
        internal Detail() : base("Detail") { ColumnCount = 1; }

        public int ColumnCount { get; set; }
        public ColumnDirection ColumnDirection { get; set; }

        /// <summary>
        /// Puts the record's values into the text boxes bound by DataField, numbers in the box's
        /// output format where the layout gives one; an unknown field gives blank text.
        /// </summary>
        internal void Fill(DataRow row)
        {
            foreach (ARControl c in Controls)
            {
                var box = c as TextBox;
                if (box == null || box.DataField == null)
                    continue;
                object value = row.Table.Columns.Contains(box.DataField) ? row[box.DataField] : "";
                var number = value as IFormattable;
                box.Text = number != null && box.OutputFormat != null && !(value is DateTime) ? number.ToString(box.OutputFormat, null) : Convert.ToString(value);
            }
        }
    }

    public class SectionCollection : IEnumerable
    {
        private readonly List<Section> _list = new List<Section>();

        public Section this[string name] { get { return _list.Find(s => s.Name == name); } }
        internal void Add(Section s) { _list.Add(s); }
        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }

    public class ControlCollection : IEnumerable
    {
        private readonly List<ARControl> _list = new List<ARControl>();

        public ARControl this[int index] { get { return _list[index]; } }
        public int Count { get { return _list.Count; } }
        internal void Add(ARControl c) { _list.Add(c); }
        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }

    public class FieldCollection
    {
        private readonly List<string> _names = new List<string>();

        /// <summary>A null name stands for an unused column and is kept as such.</summary>
        public void Add(string name) { _names.Add(name); }
    }

    /// <summary>Paper, margins and orientation in inches.</summary>
    public class PageSettings
    {
        private System.Drawing.Printing.PaperKind _kind = System.Drawing.Printing.PaperKind.Custom;

        public PageSettings() { Margins = new PageMargins(); }

        public float PaperWidth { get; set; }
        public float PaperHeight { get; set; }
        public PageMargins Margins { get; }
        public PageOrientation Orientation { get; internal set; }

        /// <summary>A standard kind brings its paper size (swapped in landscape); Custom keeps the size.</summary>
        public System.Drawing.Printing.PaperKind PaperKind
        {
            get { return _kind; }
            set
            {
                _kind = value;
                float w, h;
                switch (value)
                {
                    case System.Drawing.Printing.PaperKind.A3: w = 11.69f; h = 16.54f; break;
                    case System.Drawing.Printing.PaperKind.A4: w = 8.27f; h = 11.69f; break;
                    case System.Drawing.Printing.PaperKind.A5: w = 5.83f; h = 8.27f; break;
                    case System.Drawing.Printing.PaperKind.B4: w = 10.12f; h = 14.33f; break;
                    case System.Drawing.Printing.PaperKind.B5: w = 7.17f; h = 10.12f; break;
                    case System.Drawing.Printing.PaperKind.Letter: w = 8.5f; h = 11f; break;
                    case System.Drawing.Printing.PaperKind.Legal: w = 8.5f; h = 14f; break;
                    default: return;
                }
                bool landscape = Orientation == PageOrientation.Landscape;
                PaperWidth = landscape ? h : w;
                PaperHeight = landscape ? w : h;
            }
        }
    }

    public class PageMargins
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    public class StyleSheet
    {
        private readonly List<StyleRule> _rules = new List<StyleRule>();

        public int Count { get { return _rules.Count; } }
        public StyleRule this[int index] { get { return _rules[index]; } }
        internal void Add(StyleRule rule) { _rules.Add(rule); }
        internal StyleRule Find(string name) { return _rules.Find(r => r.Name == name) ?? (_rules.Count > 0 ? _rules[0] : null); }
    }

    public class StyleRule
    {
        private System.Drawing.Font _font;

        internal StyleRule(string name) { Name = name; }

        public string Name { get; }
        public float FontSize { get { return _size; } set { _size = value; _font = null; } }
        public string FontName { set { _name = value; _font = null; } }
        public bool FontBold { set { SetStyle(System.Drawing.FontStyle.Bold, value); } }
        public bool FontItalic { set { SetStyle(System.Drawing.FontStyle.Italic, value); } }
        public bool FontStrikeThrough { set { SetStyle(System.Drawing.FontStyle.Strikeout, value); } }
        public bool FontUnderline { set { SetStyle(System.Drawing.FontStyle.Underline, value); } }

        private float _size = 9;
        private string _name = "宋体";
        private System.Drawing.FontStyle _style;

        private void SetStyle(System.Drawing.FontStyle flag, bool on)
        {
            _style = on ? _style | flag : _style & ~flag;
            _font = null;
        }

        internal System.Drawing.Font Font
        {
            get { return _font ?? (_font = new System.Drawing.Font(_name, Math.Max(_size, 0.1f), _style, System.Drawing.GraphicsUnit.Point)); }
        }
    }
}
