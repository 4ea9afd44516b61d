using System;
using System.Data;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>
    /// The shape the table reports 03, 03-1, 04, 04-1 and 08 (with their FA and PA kin) share. The
    /// page header starts with title, report name, project name and range, then 第 _txtPageNo 页
    /// 共 _txtPageTotal 页 (controls 0-11), followed by the column captions in field order. The
    /// detail row starts with one text box per field, bound in order. The page footer starts with
    /// maker, auditor and print date (controls 0-5).
    /// </summary>
    public class TableReportA4 : ActiveReportEx
    {
        protected PageHeader PageHeader = null;
        protected Detail Detail = null;
        protected PageFooter PageFooter = null;
        private Label _lblReportTitle = null;
        private Label _lblReportName = null;
        private Label _lblProjectName = null;
        private Label _lblProjectRange = null;
        private TextBox _txtPageNo = null;
        private TextBox _txtPageTotal = null;
        private Label _lblMaker = null;
        private Label _lblAuditor = null;
        private Label _lblPrintDate = null;
        private readonly int _firstNumberField;
        private readonly int _fieldCount;

        /// <summary>
        /// fields name the data columns of the detail text boxes in order (a null leaves its box
        /// unbound); boxes from firstNumberField on hold numbers and print blank for zero. With
        /// numberPages the report prints its own page number and total, as a report run alone does.
        /// </summary>
        protected TableReportA4(string layout, string[] fields, int firstNumberField, bool numberPages)
        {
            InitializeReport(layout);
            _firstNumberField = firstNumberField;
            _fieldCount = fields.Length;
            for (int i = 0; i < fields.Length; i++)
            {
                Fields.Add(fields[i]);
                ((TextBox)Detail.Controls[i]).DataField = fields[i];
            }
            _lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();
            Detail.Format += new EventHandler(Detail_Format);
            Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
            if (numberPages)
            {
                PageStart += new EventHandler(TableReportA4_PageStart);
                ReportEnd += new EventHandler(TableReportA4_ReportEnd);
            }
        }

        /// <summary>The column names of table, in order, as the fields of the detail row.</summary>
        protected static string[] ColumnNames(DataTable table)
        {
            string[] names = new string[table.Columns.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = table.Columns[i].ColumnName;
            return names;
        }

        /// <summary>The header caption of the column of field index.</summary>
        protected Label Caption(int index)
        {
            return (Label)PageHeader.Controls[12 + index];
        }

        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            if (bag == null)
                return;
            _lblProjectName.Text = bag.Name;
            _lblProjectRange.Text = bag.Range;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            _lblPrintDate.Visible = this.ShowPrintDate;
        }

        public string ReportName
        {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        public string ReportTitle
        {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        /// <summary>Where the page total prints, relative to the page's top left corner.</summary>
        public RectangleF PageTotalRect
        {
            get { return new RectangleF(new PointF(_txtPageTotal.Left + PageSettings.Margins.Left, _txtPageTotal.Top + PageSettings.Margins.Top), _txtPageTotal.Size); }
        }

        /// <summary>Where the page number prints, relative to the page's top left corner.</summary>
        public RectangleF PageNoRect
        {
            get { return new RectangleF(new PointF(_txtPageNo.Left + PageSettings.Margins.Left, _txtPageNo.Top + PageSettings.Margins.Top), _txtPageNo.Size); }
        }

        /// <summary>The font of the page number.</summary>
        public Font Font
        {
            get { return _txtPageNo.Font; }
        }

        private void Detail_Format(object sender, EventArgs e)
        {
            for (int i = _firstNumberField; i < _fieldCount; i++)
                FormatNumberField((TextBox)Detail.Controls[i]);
        }

        private void TableReportA4_PageStart(object sender, EventArgs e)
        {
            _txtPageNo.Text = PageNumber.ToString();
        }

        private void TableReportA4_ReportEnd(object sender, EventArgs e)
        {
            // The total is known only once every page exists, so it is drawn onto the pages.
            foreach (Page page in Document.Pages)
            {
                page.ForeColor = _txtPageTotal.ForeColor;
                page.TextAlignment = _txtPageTotal.Alignment;
                page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
                page.Font = _txtPageTotal.Font;
                page.DrawText(Document.Pages.Count.ToString(), PageTotalRect);
            }
        }

        private void InitializeReport(string layout)
        {
            LoadLayout(this.GetType(), layout);
            PageHeader = (PageHeader)Sections["PageHeader"];
            Detail = (Detail)Sections["Detail"];
            PageFooter = (PageFooter)Sections["PageFooter"];
            _lblReportTitle = (Label)PageHeader.Controls[0];
            _lblReportName = (Label)PageHeader.Controls[1];
            _lblProjectName = (Label)PageHeader.Controls[3];
            _lblProjectRange = (Label)PageHeader.Controls[5];
            _txtPageNo = (TextBox)PageHeader.Controls[7];
            _txtPageTotal = (TextBox)PageHeader.Controls[10];
            _lblMaker = (Label)PageFooter.Controls[1];
            _lblAuditor = (Label)PageFooter.Controls[3];
            _lblPrintDate = (Label)PageFooter.Controls[4];
        }
    }
}
