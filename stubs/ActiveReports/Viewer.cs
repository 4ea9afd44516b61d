// A plain stand-in for the third-party reporting engine DataDynamics.ActiveReports: a Windows
// Forms control that shows a document's pages one under the other, with a toolbar of tools that a
// subclass may add to, hide and handle (zoom and page stepping work; the other stock tools only
// raise ToolClick).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Toolbar;

namespace DataDynamics.ActiveReports.Toc
{
    /// <summary>Stands for the table-of-contents namespace, which 009 imports but does not use.</summary>
    internal class TocEntry
    {
    }
}

namespace DataDynamics.ActiveReports.Toolbar
{
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public enum ButtonStyle { Push }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(Tool tool) { Tool = tool; }
        public Tool Tool { get; }
    }

    public class Tool
    {
        public Tool() { Visible = true; ImageIndex = -1; }
        public long Id { get; set; }
        public bool Visible { get; set; }
        public int ImageIndex { get; set; }
        public string Caption { get; set; }
        public string ToolTip { get; set; }
    }

    public class Button : Tool
    {
        public ButtonStyle ButtonStyle { get; set; }
    }

    public class ToolsCollection
    {
        private readonly List<Tool> _list = new List<Tool>();
        public int Count { get { return _list.Count; } }
        public Tool this[int index] { get { return _list[index]; } }
        public void Insert(int index, Tool tool) { _list.Insert(index, tool); }
        internal void Add(Tool tool) { _list.Add(tool); }
        internal IEnumerable<Tool> All { get { return _list; } }
    }

    public class ViewerToolbar
    {
        internal ViewerToolbar()
        {
            Images = new ImageList();
            Tools = new ToolsCollection();
        }

        public ImageList Images { get; }
        public ToolsCollection Tools { get; }
        public Font Font { get; set; }
    }
}

namespace DataDynamics.ActiveReports.Viewer
{
    public class ReportView
    {
        public int CurrentPage { get; set; }
        /// <summary>
        /// MultiplePageCols and MultiplePageRows are only stored here and never read, so pages
        /// always stand in one column; ActiveReports lays pages out in the grid these set.
        /// </summary>
        public int MultiplePageCols { get; set; }
        public int MultiplePageRows { get; set; }
    }

    public class TableOfContents
    {
        public string Text { get; set; }
        public int Width { get; set; }
    }

    public class Viewer : UserControl
    {
        // Ids of the stock tools that do something here.
        private const long ZoomOut = 5, ZoomIn = 6, FirstPage = 7, PreviousPage = 8, NextPage = 9, LastPage = 10;
        private static readonly string[] StockTools = { "目录", "打印", "复制", "查找", "缩小", "放大", "首页", "上一页", "下一页", "末页", "后退", "前进" };
        private readonly ToolStrip _strip = new ToolStrip();
        private readonly Panel _pages = new DoubleBufferedPanel();
        private Document.Document _document;
        private float _zoom = 1f;

        public Viewer()
        {
            Toolbar = new ViewerToolbar();
            ReportViewer = new ReportView();
            TableOfContents = new TableOfContents();
            for (int i = 0; i < StockTools.Length; i++)
            {
                // Each stock tool gets a blank 16 by 16 bitmap in this stub, while ActiveReports
                // gives its stock tools drawn icons.
                Toolbar.Images.Images.Add(new Bitmap(16, 16));
                Toolbar.Tools.Add(new Tool { Id = i + 1, Caption = StockTools[i], ImageIndex = i });
            }
            _pages.Dock = DockStyle.Fill;
            _pages.AutoScroll = true;
            _pages.BackColor = Color.Gray;
            _pages.Paint += PaintPages;
            Controls.Add(_pages);
            Controls.Add(_strip);
            _strip.Dock = DockStyle.Top;
        }

        public ViewerToolbar Toolbar { get; }
        public ReportView ReportViewer { get; }
        public TableOfContents TableOfContents { get; }
        public event ToolClickEventHandler ToolClick;

        /// <summary>The document shown; the host sets it, 009 reads it.</summary>
        public Document.Document Document
        {
            get { return _document; }
            set { _document = value; ReportViewer.CurrentPage = 0; Relayout(); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            BuildStrip();
        }

        /// <summary>The tool strip mirrors Toolbar.Tools as they stand when the control is created.</summary>
        private void BuildStrip()
        {
            _strip.Items.Clear();
            if (Toolbar.Font != null)
                _strip.Font = Toolbar.Font;
            foreach (Tool tool in Toolbar.Tools.All)
            {
                if (!tool.Visible)
                    continue;
                var item = new ToolStripButton(tool.Caption) { ToolTipText = tool.ToolTip, Tag = tool };
                if (tool.ImageIndex >= 0 && tool.ImageIndex < Toolbar.Images.Images.Count)
                    item.Image = Toolbar.Images.Images[tool.ImageIndex];
                item.Click += (s, e) => OnToolClick((Tool)((ToolStripItem)s).Tag);
                _strip.Items.Add(item);
            }
        }

        private void OnToolClick(Tool tool)
        {
            int last = _document == null ? 0 : _document.Pages.Count - 1;
            switch (tool.Id)
            {
                case ZoomOut: _zoom /= 1.25f; break;
                case ZoomIn: _zoom *= 1.25f; break;
                case FirstPage: ReportViewer.CurrentPage = 0; break;
                case PreviousPage: ReportViewer.CurrentPage = Math.Max(0, ReportViewer.CurrentPage - 1); break;
                case NextPage: ReportViewer.CurrentPage = Math.Min(last, ReportViewer.CurrentPage + 1); break;
                case LastPage: ReportViewer.CurrentPage = last; break;
            }
            Relayout();
            ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
        }

        private const float Gap = 0.2f;

        private float PageTop(int index)
        {
            float top = Gap;
            for (int i = 0; i < index; i++)
                top += _document.Pages[i].Height + Gap;
            return top;
        }

        private void Relayout()
        {
            float dpi = 96 * _zoom;
            if (_document == null || _document.Pages.Count == 0)
                _pages.AutoScrollMinSize = Size.Empty;
            else
            {
                float width = 0;
                foreach (Document.Page p in _document.Pages)
                    width = Math.Max(width, p.Width);
                _pages.AutoScrollMinSize = new Size((int)((width + 2 * Gap) * dpi), (int)(PageTop(_document.Pages.Count) * dpi));
                _pages.AutoScrollPosition = new Point(0, (int)(PageTop(ReportViewer.CurrentPage) * dpi));
            }
            _pages.Invalidate();
        }

        private void PaintPages(object sender, PaintEventArgs e)
        {
            if (_document == null)
                return;
            Graphics g = e.Graphics;
            float dpi = 96 * _zoom;
            var scroll = _pages.AutoScrollPosition;
            for (int i = 0; i < _document.Pages.Count; i++)
            {
                var state = g.Save();
                g.TranslateTransform(scroll.X + Gap * dpi, scroll.Y + PageTop(i) * dpi);
                _document.Pages[i].Draw(g, dpi);
                g.Restore(state);
            }
        }

        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel() { DoubleBuffered = true; ResizeRedraw = true; }
        }
    }
}
