/*
 * Builds a budget table report with ActiveReports by loading its layout from an embedded rpx
 * resource and binding the detail text boxes to seven fixed column names plus four column names
 * the caller supplies. The constructor first runs InitializeReport so every control field is set,
 * then binds the fields, resets the grouping state and stamps the print time. SetProjectInfo fills
 * the header and footer labels from a ProjectPropertyBag. GroupNo and GroupCount are shared by the
 * PageStart and ReportEnd handlers, which use them to number pages as one member of a group of
 * reports; set them before the report runs.
 */
using System;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Summary description for Budget01_1A4.
	/// </summary>
	public partial class Budget01_1A4 : ActiveReportEx
    {
        #region Custom variables
        /// <summary>
        /// One-based position of this report within its group, used to offset each page number in
        /// Budget01_1A4_PageStart.
        /// </summary>
        private int _groupNo;
        /// <summary>
        /// Number of reports in the group; multiplies both page numbers and the page total, so it
        /// must be at least 1 for the numbering to make sense.
        /// </summary>
        private int _groupCount;
        #endregion

        /// <summary>
        /// All control fields start null and are filled by InitializeReport from the loaded layout,
        /// so none may be used before it has run.
        /// </summary>
        private DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Label Label1 = null;
        private DataDynamics.ActiveReports.Label _lblProjectName = null;
        private DataDynamics.ActiveReports.Label _lblReportTitle = null;
	    private DataDynamics.ActiveReports.Label _lblReportName = null;
        private DataDynamics.ActiveReports.TextBox _txtPageTotal = null;
        private DataDynamics.ActiveReports.Label Label15 = null;
        private DataDynamics.ActiveReports.Label Label16 = null;
        private DataDynamics.ActiveReports.Label Label17 = null;
        private DataDynamics.ActiveReports.Label Label18 = null;
        private DataDynamics.ActiveReports.TextBox _txtPageNo = null;
        private DataDynamics.ActiveReports.Label Label62 = null;
        private DataDynamics.ActiveReports.Line Line1 = null;
        private DataDynamics.ActiveReports.Label Label8 = null;
        private DataDynamics.ActiveReports.Label Label9 = null;
        private DataDynamics.ActiveReports.Label Label10 = null;
        private DataDynamics.ActiveReports.Label Label12 = null;
        private DataDynamics.ActiveReports.Label Label14 = null;
        private DataDynamics.ActiveReports.Line Line6 = null;
        private DataDynamics.ActiveReports.Line Line12 = null;
        private DataDynamics.ActiveReports.Line Line14 = null;
        private DataDynamics.ActiveReports.Line Line16 = null;
        private DataDynamics.ActiveReports.Label Label19 = null;
        private DataDynamics.ActiveReports.Line Line20 = null;
        private DataDynamics.ActiveReports.Line Line27 = null;
        private DataDynamics.ActiveReports.Label Label63 = null;
        private DataDynamics.ActiveReports.Line Line30 = null;
        private DataDynamics.ActiveReports.Line Line32 = null;
        private DataDynamics.ActiveReports.Label Label85 = null;
        private DataDynamics.ActiveReports.Label _lblColumn2 = null;
        private DataDynamics.ActiveReports.Label _lblColumn3 = null;
        private DataDynamics.ActiveReports.Label _lblColumn4 = null;
        private DataDynamics.ActiveReports.Label _lblColumn1 = null;
        private DataDynamics.ActiveReports.Line Line34 = null;
        private DataDynamics.ActiveReports.Line Line35 = null;
        private DataDynamics.ActiveReports.Line Line36 = null;
        private DataDynamics.ActiveReports.Label Label86 = null;
        private DataDynamics.ActiveReports.Label Label87 = null;
        private DataDynamics.ActiveReports.Line Line49 = null;
        private DataDynamics.ActiveReports.Detail Detail = null;
        private DataDynamics.ActiveReports.Line Line7 = null;
        private DataDynamics.ActiveReports.TextBox _txtName = null;
        private DataDynamics.ActiveReports.TextBox _txtUnit = null;
        private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
        private DataDynamics.ActiveReports.TextBox _txtID = null;
        private DataDynamics.ActiveReports.Line Line33 = null;
        private DataDynamics.ActiveReports.Line Line37 = null;
        private DataDynamics.ActiveReports.Line Line38 = null;
        private DataDynamics.ActiveReports.Line Line40 = null;
        private DataDynamics.ActiveReports.Line Line42 = null;
        private DataDynamics.ActiveReports.Line Line44 = null;
        private DataDynamics.ActiveReports.Line Line45 = null;
        private DataDynamics.ActiveReports.Line Line46 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem1 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem2 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem3 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem4 = null;
        private DataDynamics.ActiveReports.TextBox _txtECIndex = null;
        private DataDynamics.ActiveReports.TextBox _txtScale = null;
        private DataDynamics.ActiveReports.Line Line48 = null;
        private DataDynamics.ActiveReports.Line Line50 = null;
        private DataDynamics.ActiveReports.TextBox _txtNote = null;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.Label _lblMaker = null;
        private DataDynamics.ActiveReports.Label Label4 = null;
        private DataDynamics.ActiveReports.Label _lblAuditor = null;
        private DataDynamics.ActiveReports.Label _lblPrintDate = null;
        private DataDynamics.ActiveReports.Line Line51 = null;

        /// <summary>
        /// The order matters: SetDataFields writes to controls that exist only after
        /// InitializeReport, and the BeforePrint subscription needs Detail to be set.
        /// </summary>
        public Budget01_1A4(string[] dynamicFields)
		{
            InitializeReport();
            SetDataFields(dynamicFields);

            // With both values at 1, the page number formula reduces to the plain page number, so
            // a report used on its own needs no extra setup.
            _groupNo = 1;
            _groupCount = 1;
            // The time is taken when the report object is built, not when it prints, and uses the
            // current culture's default date format.
            _lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();
            
            // Detail_BeforePrint runs before each detail section prints; subscribing after
            // InitializeReport avoids a NullReferenceException on Detail.
            Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

        /// <summary>
        /// dynamicFields must hold at least four names: fewer throws IndexOutOfRangeException, a
        /// null array throws at the foreach, and names after the fourth are added to Fields but
        /// bound to no control.
        /// </summary>
        private void SetDataFields(string[] dynamicFields)
        {
            // Each caller-supplied name is registered in the report's Fields collection so the
            // DataField settings below can refer to it.
            foreach (string var in dynamicFields)
            {
                Fields.Add(var);
            }
            
            _txtItem1.DataField = dynamicFields[0];
            _txtItem2.DataField = dynamicFields[1];
            _txtItem3.DataField = dynamicFields[2];
            _txtItem4.DataField = dynamicFields[3];

            // The same four strings serve as both field names and column header text, so the data
            // columns must be named exactly as they should appear in the header.
            _lblColumn1.Text = dynamicFields[0];
            _lblColumn2.Text = dynamicFields[1];
            _lblColumn3.Text = dynamicFields[2];
            _lblColumn4.Text = dynamicFields[3];

            // Fixed column names; the data source must provide columns with these exact names for
            // the matching text boxes to show values.
            _txtID.DataField = "项次";
            _txtName.DataField = "工程或费用名称";
            _txtUnit.DataField = "单位";
            _txtQuantity.DataField = "总数量";
            _txtECIndex.DataField = "技术经济指标";
            _txtScale.DataField = "各项费用比例(%)";
            _txtNote.DataField = "备注";
        }

        /// <summary>
        /// Pushes project name, maker and auditor into the header and footer labels and applies the
        /// inherited ShowPrintDate flag to the print time label.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            // A null bag returns early and changes nothing, so the print date label keeps the
            // visibility it has in the layout.
            if (null == bag)
            {
                return;
            }

            _lblProjectName.Text = bag.Name;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            _lblPrintDate.Visible = this.ShowPrintDate;
        }

        /// <summary>
        /// Holds no value of its own; reading and writing go straight to the header label's text.
        /// </summary>
        public string ReportName
        {
            set
            {
                this._lblReportName.Text = value;
            }
            get
            {
                return this._lblReportName.Text;
            }
        }

        /// <summary>
        /// Also backed only by a header label, so the title is whatever that label currently shows.
        /// </summary>
        public string ReportTitle
        {
            set
            {
                this._lblReportTitle.Text = value;
            }
            get
            {
                return this._lblReportTitle.Text;
            }
        }

        /// <summary>
        /// Set before running the report; PageStart reads it for every page, so changing it mid-run
        /// changes the numbers of the remaining pages.
        /// </summary>
        public int GroupNo
        {
            get
            {
                return _groupNo;
            }
            set
            {
                _groupNo = value;
            }
        }

        /// <summary>
        /// Set before running; both PageStart and ReportEnd read it, so it has to stay the same for
        /// the whole run to keep page numbers and the total consistent.
        /// </summary>
        public int GroupCount
        {
            get
            {
                return _groupCount;
            }
            set
            {
                _groupCount = value;
            }
        }

        /// <summary>
        /// Numbers pages as if the reports of a group were interleaved page by page, which lets
        /// each report show its place in the combined set.
        /// </summary>
        private void Budget01_1A4_PageStart(object sender, EventArgs eArgs)
        {
            // Example: GroupCount 3, GroupNo 2, PageNumber 4 gives (4 - 1) * 3 + 2 = 11, so this
            // report's pages are numbered 2, 5, 8, 11.
            int pageNo = (this.PageNumber - 1) * _groupCount + _groupNo;
            _txtPageNo.Text = pageNo.ToString();
        }

        /// <summary>
        /// The total is only known once every page has been rendered, so it is painted onto the
        /// finished pages here rather than set in PageStart.
        /// </summary>
        private void Budget01_1A4_ReportEnd(object sender, EventArgs eArgs)
        {
            // Example: 4 rendered pages and GroupCount 3 give 12; this equals the combined page
            // count only when every report in the group renders the same number of pages.
            int pageCount = this.Document.Pages.Count * _groupCount;

            // The text box position is relative to the page header, which starts at the top
            // margin, so adding the left and top margins gives its place on the rendered page.
            RectangleF rect = new RectangleF(new PointF(_txtPageTotal.Left + this.PageSettings.Margins.Left,
                                                        _txtPageTotal.Top + this.PageSettings.Margins.Top),
                                             _txtPageTotal.Size);

            // Every page receives the same total drawn in the same rectangle, so it appears
            // exactly where the page-total text box sits in the layout.
            foreach (Page page in this.Document.Pages)
            {
                // The drawing settings are copied from the page-total text box so the painted
                // number looks like a normal field in the header.
                page.ForeColor = _txtPageTotal.ForeColor;
                page.TextAlignment = _txtPageTotal.Alignment;
                page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
                page.Font = _txtPageTotal.Font;
                page.DrawText(pageCount.ToString(), rect);
            }
        }

        /// <summary>
        /// Public, but the constructor already calls it; a second call would reload the layout and
        /// subscribe PageStart and ReportEnd again, so the total would be drawn twice.
        /// </summary>
        public void InitializeReport()
		{
			// Load the layout at run time
            this.LoadLayout(this.GetType(), 
                            "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget01_1A4.rpx");

			// Retrieve controls from the layout
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            // Sections are looked up by the names used in the rpx layout; a renamed section would
            // make the cast fail or the field end up null.
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            // Controls are fetched by position, so these indices must follow the control order in
            // the rpx file; reordering the layout causes an InvalidCastException or silently binds
            // the wrong control.
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            // This text box acts as the position and style template for the total that ReportEnd
            // draws on each page.
            this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[4]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this._txtPageNo = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[9]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.Label14 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
            this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
            this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
            this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
            this.Line30 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
            this.Line32 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
            this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
            // The header labels for the caller-supplied columns sit at indices 28 to 31 in the
            // order 2, 3, 4, 1, not in column order.
            this._lblColumn2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
            this._lblColumn3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
            this._lblColumn4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
            this._lblColumn1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
            this.Line34 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
            this.Line35 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
            this.Line36 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
            this.Label86 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
            this.Label87 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
            this.Line49 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
            // Indices start again at zero because each section keeps its own Controls collection.
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.Line33 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
            this.Line37 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
            this.Line38 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this.Line40 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            this.Line42 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
            this.Line44 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
            this.Line45 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
            this.Line46 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
            // These four boxes receive the caller-supplied DataField names in SetDataFields, in
            // the same order as the header labels.
            this._txtItem1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this._txtItem2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this._txtItem3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this._txtItem4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this._txtECIndex = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this._txtScale = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this.Line48 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[19]));
            this.Line50 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[20]));
            this._txtNote = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
            // Footer controls: the maker, auditor and print date labels written by the constructor
            // and SetProjectInfo.
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
            this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
            this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
            this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));

            // Attach events
            this.PageStart += new EventHandler(this.Budget01_1A4_PageStart);
            // Both handlers are attached after the controls are resolved, because they read
            // _txtPageNo and _txtPageTotal.
            this.ReportEnd += new EventHandler(this.Budget01_1A4_ReportEnd);
        }   //  End of InitializeReport()
	}
}
