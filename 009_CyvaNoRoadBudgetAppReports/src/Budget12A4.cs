/*
 * Builds a budget table report with seven dynamic quantity columns, loading its layout from an
 * embedded .rpx resource and binding the layout's controls to fields by position. The constructor
 * runs InitializeReport first, because that step fills every control field, and then sets the data
 * columns and the caption text. Callers can then set the project info, the report name and title,
 * and the group numbering. GroupNo and GroupCount are read by the PageStart handler to number
 * pages, and by the ReportEnd handler to stamp a grand total on each finished page, so several
 * group reports can share one page sequence.
 */
using System;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using CyvaNo.RoadBudgetApp;

namespace CyvaNo.RoadBudgetApp.Reports {
    public class Budget12A4 : ActiveReportEx {
        /// <summary>
        /// dynamicFields supplies the data column names and dynamicTitles their matching unit
        /// captions. Both need at least seven entries, as SetDataFields reads indexes 0 to 6.
        /// </summary>
        public Budget12A4(string[] dynamicFields, string[] dynamicTitles) {
            // Must come first: until InitializeReport runs, every control field and the Detail
            // section are null, so SetDataFields and the handler hookup below would throw.
            InitializeReport();

            SetDataFields(dynamicFields, dynamicTitles);

            // With both set to 1, the page formula in Budget12A4_PageStart gives (PageNumber - 1)
            // * 1 + 1, which is just PageNumber, and the total is just the page count, until a
            // caller changes GroupNo or GroupCount.
            _groupNo = 1;
            _groupCount = 1;

            // The time is taken once, when the report object is built, not when each page prints.
            _lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

            // Detail is the section pulled from the loaded layout in InitializeReport, so this
            // hookup depends on the order above.
            this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
        }

        /// <summary>
        /// Binds the three fixed Chinese-named columns, then the seven dynamic columns. A data
        /// column name goes to both its header label and its detail text box; the title at the same
        /// index goes to the unit label. Arrays shorter than seven throw IndexOutOfRangeException.
        /// Extra entries are added to Fields but get no column.
        /// </summary>
        private void SetDataFields(string[] fields, string[] titles) {
            _txtID.DataField = "序号";
            _txtName.DataField = "规格名称";
            _txtUnit.DataField = "单位";

            // Every name, including any past the seventh, is registered as a report field so the
            // data source can supply it. A null array throws here, before any label is set.
            foreach(string str in fields) {
                this.Fields.Add(str);
            }

            // Header label N shows fields[N-1] and its unit label shows titles[N-1]. For example,
            // fields[0] = "A" and titles[0] = "m" put "A" over "m" in the first column.
            _lblName1.Text = fields[0];
            _lblUnit1.Text = titles[0];

            _lblName2.Text = fields[1];
            _lblUnit2.Text = titles[1];

            _lblName3.Text = fields[2];
            _lblUnit3.Text = titles[2];

            _lblName4.Text = fields[3];
            _lblUnit4.Text = titles[3];

            _lblName5.Text = fields[4];
            _lblUnit5.Text = titles[4];

            _lblName6.Text = fields[5];
            _lblUnit6.Text = titles[5];

            _lblName7.Text = fields[6];
            _lblUnit7.Text = titles[6];

            // Each text box is bound to the same name its header shows, so the header and the data
            // in a column always match.
            _txtQ1.DataField = fields[0];
            _txtQ2.DataField = fields[1];
            _txtQ3.DataField = fields[2];
            _txtQ4.DataField = fields[3];
            _txtQ5.DataField = fields[4];
            _txtQ6.DataField = fields[5];
            _txtQ7.DataField = fields[6];
        }

        /// <summary>
        /// Copies the project name, range, maker and auditor into the header and footer labels. A
        /// null bag returns at once, leaving those labels and the print date's visibility as the
        /// layout set them.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag) {
            if (bag == null) return;

            _lblProjectName.Text = bag.Name;
            _lblProjectRange.Text = bag.Range;

            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;

            // The print date label is hidden or shown only when project info is applied, following
            // the inherited ShowPrintDate value.
            this._lblPrintDate.Visible = this.ShowPrintDate;
        }

        public string ReportName {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        public string ReportTitle {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        /// <summary>
        /// Position of this report within a set of GroupCount reports that share page numbering.
        /// The constructor starts it at 1.
        /// </summary>
        private int _groupNo;
        public int GroupNo {
            get { return _groupNo; }
            set { _groupNo = value; }
        }

        /// <summary>
        /// Number of reports whose pages are numbered together. It scales both the per-page number
        /// and the total.
        /// </summary>
        private int _groupCount;
        public int GroupCount {
            get { return _groupCount; }
            set { _groupCount = value; }
        }

        /// <summary>
        /// Numbers pages so that several group reports interleave into one sequence. With
        /// GroupCount 3 and GroupNo 2, page 4 of this report gets (4 - 1) * 3 + 2 = 11, and pages 1
        /// to 3 get 2, 5 and 8.
        /// </summary>
        private void Budget12A4_PageStart(object sender, EventArgs eArgs) {
            int page = (this.PageNumber - 1) * _groupCount + _groupNo;
            _txtPageNo.Text = page.ToString();
        }

        /// <summary>
        /// The total is known only once every page is rendered, so it is drawn onto each finished
        /// page here, not bound during layout. It counts this report's page count times GroupCount:
        /// 5 pages with GroupCount 3 shows 15.
        /// </summary>
        private void Budget12A4_ReportEnd(object sender, EventArgs eArgs) {
            int count = this.Document.Pages.Count * _groupCount;
            // The text box's position is offset by the page margins to get the spot for drawing on
            // the page. Its size is kept, so the total lands in the box's header area.
            RectangleF rf = new RectangleF(new PointF(_txtPageTotal.Left + this.PageSettings.Margins.Left,
                _txtPageTotal.Top + this.PageSettings.Margins.Top), _txtPageTotal.Size);
            // The page's drawing state takes the text box's colour, alignment and font before each
            // DrawText, so the stamped number looks like the box's own text.
            foreach (Page page in this.Document.Pages) {
                page.ForeColor = _txtPageTotal.ForeColor;
                page.TextAlignment = _txtPageTotal.Alignment;
                page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
                page.Font = _txtPageTotal.Font;
                page.DrawText(count.ToString(), rf);
            }
        }

        /// <summary>
        /// Loads the layout resource and then casts each section's controls by index. The indexes
        /// must follow the control order in the .rpx: reordering or inserting controls there shifts
        /// every later index, causing an InvalidCastException or binding text to the wrong control.
        /// The method also attaches the page start and report end handlers that do the numbering.
        /// </summary>
        public void InitializeReport() {
            LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget12A4.rpx");
            // Sections are looked up by name, so the layout must define sections named PageHeader,
            // Detail and PageFooter.
            PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[6]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this._txtPageNo = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[11]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Line76 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
            this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.Line77 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
            this.Line78 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
            this.Line79 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
            this.Line80 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
            this.Line81 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
            // Header labels for the dynamic columns are stored in reverse, from column 7 down to
            // 1, matching their order in the layout.
            this._lblName7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
            this._lblUnit7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
            this._lblName6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
            this._lblUnit6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
            this._lblName5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
            this._lblUnit5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
            this._lblName4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[33]));
            this._lblUnit4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[34]));
            this._lblName3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
            this._lblUnit3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
            this._lblName2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[37]));
            this._lblUnit2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[38]));
            this._lblName1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[39]));
            this._lblUnit1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[40]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
            this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            // In Detail, the column text boxes alternate with the separator lines, except that
            // _txtQ6 and _txtQ7 sit next to each other at indexes 17 and 18.
            this._txtQ1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.Line82 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            this._txtQ2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.Line83 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
            this._txtQ3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.Line84 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
            this._txtQ4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.Line85 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
            this._txtQ5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.Line86 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
            this._txtQ6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this._txtQ7 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this.Line87 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[19]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
            this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
            this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
            this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
            // Without these handlers the page number box and the total are never filled.
            this.PageStart += new System.EventHandler(this.Budget12A4_PageStart);
            this.ReportEnd += new System.EventHandler(this.Budget12A4_ReportEnd);
        }

        /// <summary>
        /// Every control field stays null until InitializeReport assigns it from the loaded layout.
        /// </summary>
        private DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Label _lblReportTitle = null;
        private DataDynamics.ActiveReports.Label Label1 = null;
        private DataDynamics.ActiveReports.Label _lblProjectName = null;
        private DataDynamics.ActiveReports.Label Label2 = null;
        private DataDynamics.ActiveReports.Label _lblProjectRange = null;
        private DataDynamics.ActiveReports.Label _lblReportName = null;
        private DataDynamics.ActiveReports.TextBox _txtPageTotal = null;
        private DataDynamics.ActiveReports.Label Label15 = null;
        private DataDynamics.ActiveReports.Label Label16 = null;
        private DataDynamics.ActiveReports.Label Label17 = null;
        private DataDynamics.ActiveReports.Label Label18 = null;
        private DataDynamics.ActiveReports.TextBox _txtPageNo = null;
        private DataDynamics.ActiveReports.Label Label62 = null;
        private DataDynamics.ActiveReports.Line Line76 = null;
        private DataDynamics.ActiveReports.Line Line2 = null;
        private DataDynamics.ActiveReports.Line Line3 = null;
        private DataDynamics.ActiveReports.Line Line4 = null;
        private DataDynamics.ActiveReports.Line Line5 = null;
        private DataDynamics.ActiveReports.Line Line6 = null;
        private DataDynamics.ActiveReports.Label Label19 = null;
        private DataDynamics.ActiveReports.Label Label20 = null;
        private DataDynamics.ActiveReports.Label Label21 = null;
        private DataDynamics.ActiveReports.Line Line77 = null;
        private DataDynamics.ActiveReports.Line Line78 = null;
        private DataDynamics.ActiveReports.Line Line79 = null;
        private DataDynamics.ActiveReports.Line Line80 = null;
        private DataDynamics.ActiveReports.Line Line81 = null;
        private DataDynamics.ActiveReports.Label _lblName7 = null;
        private DataDynamics.ActiveReports.Label _lblUnit7 = null;
        private DataDynamics.ActiveReports.Label _lblName6 = null;
        private DataDynamics.ActiveReports.Label _lblUnit6 = null;
        private DataDynamics.ActiveReports.Label _lblName5 = null;
        private DataDynamics.ActiveReports.Label _lblUnit5 = null;
        private DataDynamics.ActiveReports.Label _lblName4 = null;
        private DataDynamics.ActiveReports.Label _lblUnit4 = null;
        private DataDynamics.ActiveReports.Label _lblName3 = null;
        private DataDynamics.ActiveReports.Label _lblUnit3 = null;
        private DataDynamics.ActiveReports.Label _lblName2 = null;
        private DataDynamics.ActiveReports.Label _lblUnit2 = null;
        private DataDynamics.ActiveReports.Label _lblName1 = null;
        private DataDynamics.ActiveReports.Label _lblUnit1 = null;
        private DataDynamics.ActiveReports.Detail Detail = null;
        private DataDynamics.ActiveReports.Line Line9 = null;
        private DataDynamics.ActiveReports.Line Line10 = null;
        private DataDynamics.ActiveReports.Line Line12 = null;
        private DataDynamics.ActiveReports.Line Line13 = null;
        private DataDynamics.ActiveReports.TextBox _txtID = null;
        private DataDynamics.ActiveReports.TextBox _txtName = null;
        private DataDynamics.ActiveReports.TextBox _txtUnit = null;
        private DataDynamics.ActiveReports.TextBox _txtQ1 = null;
        private DataDynamics.ActiveReports.Line Line82 = null;
        private DataDynamics.ActiveReports.TextBox _txtQ2 = null;
        private DataDynamics.ActiveReports.Line Line83 = null;
        private DataDynamics.ActiveReports.TextBox _txtQ3 = null;
        private DataDynamics.ActiveReports.Line Line84 = null;
        private DataDynamics.ActiveReports.TextBox _txtQ4 = null;
        private DataDynamics.ActiveReports.Line Line85 = null;
        private DataDynamics.ActiveReports.TextBox _txtQ5 = null;
        private DataDynamics.ActiveReports.Line Line86 = null;
        private DataDynamics.ActiveReports.TextBox _txtQ6 = null;
        private DataDynamics.ActiveReports.TextBox _txtQ7 = null;
        private DataDynamics.ActiveReports.Line Line87 = null;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.Label _lblMaker = null;
        private DataDynamics.ActiveReports.Label Label4 = null;
        private DataDynamics.ActiveReports.Label _lblAuditor = null;
        private DataDynamics.ActiveReports.Label _lblPrintDate = null;
        private DataDynamics.ActiveReports.Line Line51 = null;

    }
}
