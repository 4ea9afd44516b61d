/*
 * Builds a printable table report from a layout loaded out of an embedded .rpx resource, then
 * binds each detail-row text box to a named column of the data source. The constructor must load
 * the layout first, because every control field is null until InitializeReport pulls it from the
 * loaded sections by position. After construction, callers fill the header and footer through
 * SetProjectInfo, ReportName and ReportTitle. The print-time label is stamped once, when the
 * report object is created.
 */
using System;

namespace CyvaNo.RoadBudgetApp.Reports
{
    public class ProposeAssess02A4 : ActiveReportEx
    {
        /// <summary>
        /// Every control field starts as null and is assigned only by InitializeReport, so none of
        /// them may be touched before that call. Many of them are static labels and lines that the
        /// code never reads again.
        /// </summary>
        private DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Label Label5 = null;
        private DataDynamics.ActiveReports.Label Label6 = null;
        private DataDynamics.ActiveReports.Label Label7 = null;
        private DataDynamics.ActiveReports.Label Label8 = null;
        private DataDynamics.ActiveReports.Label Label9 = null;
        private DataDynamics.ActiveReports.Label Label10 = null;
        private DataDynamics.ActiveReports.Label Label11 = null;
        private DataDynamics.ActiveReports.Label Label12 = null;
        private DataDynamics.ActiveReports.Label Label13 = null;
        private DataDynamics.ActiveReports.Label Label14 = null;
        private DataDynamics.ActiveReports.Line Line6 = null;
        private DataDynamics.ActiveReports.Line Line8 = null;
        private DataDynamics.ActiveReports.Line Line10 = null;
        private DataDynamics.ActiveReports.Line Line12 = null;
        private DataDynamics.ActiveReports.Line Line14 = null;
        private DataDynamics.ActiveReports.Line Line16 = null;
        private DataDynamics.ActiveReports.Line Line18 = null;
        private DataDynamics.ActiveReports.Line Line20 = null;
        private DataDynamics.ActiveReports.Line Line22 = null;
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
        private DataDynamics.ActiveReports.TextBox TextBox1 = null;
        private DataDynamics.ActiveReports.Label Label62 = null;
        private DataDynamics.ActiveReports.Line Line1 = null;
        private DataDynamics.ActiveReports.Line Line24 = null;
        private DataDynamics.ActiveReports.Detail Detail = null;
        private DataDynamics.ActiveReports.Line Line7 = null;
        private DataDynamics.ActiveReports.Line Line9 = null;
        private DataDynamics.ActiveReports.Line Line11 = null;
        private DataDynamics.ActiveReports.Line Line13 = null;
        private DataDynamics.ActiveReports.Line Line15 = null;
        private DataDynamics.ActiveReports.Line Line17 = null;
        private DataDynamics.ActiveReports.Line Line19 = null;
        private DataDynamics.ActiveReports.Line Line21 = null;
        private DataDynamics.ActiveReports.Line Line23 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem1 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem2 = null;
        private DataDynamics.ActiveReports.TextBox _txtItem3 = null;
        private DataDynamics.ActiveReports.TextBox _txtName = null;
        private DataDynamics.ActiveReports.TextBox _txtUnit = null;
        private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
        private DataDynamics.ActiveReports.TextBox _txtMoney = null;
        private DataDynamics.ActiveReports.TextBox _txtGuidLine = null;
        private DataDynamics.ActiveReports.TextBox _txtScale = null;
        private DataDynamics.ActiveReports.TextBox _txtMemo = null;
        private DataDynamics.ActiveReports.Line Line25 = null;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.Label _lblMaker = null;
        private DataDynamics.ActiveReports.Label Label4 = null;
        private DataDynamics.ActiveReports.Label _lblAuditor = null;
        private DataDynamics.ActiveReports.Label _lblPrintDate = null;
        private DataDynamics.ActiveReports.Line Line51 = null;

        /// <summary>
        /// The order of steps matters: SetDataFields and the print-date line both dereference
        /// fields that InitializeReport assigns, so calling either one first would throw a
        /// NullReferenceException.
        /// </summary>
        public ProposeAssess02A4()
        {
            InitializeReport();
            SetDataFields();

            // The time is taken here, when the object is constructed, and uses DateTime's default
            // current-culture format. A report built now and run later still shows the
            // construction time.
            _lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();
            // The handler can only be attached after InitializeReport, because Detail is null
            // until the layout's "Detail" section has been fetched.
            Detail.BeforePrint += Detail_BeforePrint;
        }

        /// <summary>
        /// Binds each detail text box to a column by its exact name, so each row shows the matching
        /// value from the current record. These strings must match the column names of the data
        /// source the caller supplies.
        /// </summary>
        private void SetDataFields()
        {
            _txtItem1.DataField = "项";
            _txtItem2.DataField = "目";
            _txtItem3.DataField = "节";

            _txtName.DataField = "工程或费用名称";
            _txtUnit.DataField = "单位";
            _txtQuantity.DataField = "总数量";

            _txtMoney.DataField = "预算金额";
            _txtGuidLine.DataField = "技术经济指标";
            _txtScale.DataField = "各项费用比例";
            _txtMemo.DataField = "备注";
        }

        /// <summary>
        /// A null bag returns at once, leaving the project name, range, maker and auditor labels
        /// with their layout text and the print-date visibility unchanged.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            if (bag == null) { return; }

            _lblProjectName.Text = bag.Name;
            _lblProjectRange.Text = bag.Range;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            // Print-date visibility is applied only on this path, so it takes effect only when a
            // non-null bag is passed.
            _lblPrintDate.Visible = ShowPrintDate;
        }
        /// <summary>
        /// Reads and writes the header label's text directly, so a value set before the report runs
        /// appears on every page header.
        /// </summary>
        public string ReportName
        {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }
        /// <summary>
        /// Like ReportName, this writes straight to a page-header label and keeps no separate copy
        /// of the value.
        /// </summary>
        public string ReportTitle
        {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        #region ActiveReport Designer 生成的代码
        /// <summary>
        /// Loads the layout and then wires each field to a control by section name and position.
        /// The casts depend entirely on the control order stored in the .rpx file. If controls are
        /// reordered, added or removed in the designer, a cast can throw InvalidCastException, or a
        /// field can silently point at a different control of the same type.
        /// </summary>
        public void InitializeReport()
        {
            // The layout is looked up as a manifest resource through the type passed in, so this
            // resource path must match the embedded resource name exactly, or loading fails.
            this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.ProposeAssess.ProposeAssess02A4.rpx");
            // The section names must exist in the loaded layout. A missing name makes the cast
            // produce null, and later uses of that field then fail.
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            // Page-header controls run from index 0 to 33: labels, then column-divider lines, then
            // the title, project and page fields, and finally two more lines.
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label13 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Label14 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
            this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
            this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
            this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
            this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
            this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[25]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
            // Positions 30 to 33 follow the header labels. Each cast still has to match the actual
            // control type stored at that index.
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[30]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
            this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
            // Detail controls run from index 0 to 19: nine divider lines come first, then the ten
            // bound text boxes in the order SetDataFields expects, and one closing line.
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
            this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
            this.Line17 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
            this.Line19 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
            this.Line21 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this.Line23 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            // These text boxes are the targets that SetDataFields binds, so the indices 9 to 18
            // must keep pointing at these text boxes for the column bindings to land on the right
            // cells.
            this._txtItem1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this._txtItem2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this._txtItem3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this._txtMoney = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this._txtGuidLine = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this._txtScale = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this._txtMemo = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this.Line25 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[19]));
            // Page-footer controls run from index 0 to 5. The maker, auditor and print-date labels
            // here are the ones that SetProjectInfo and the constructor write to.
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
            this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
            this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
            this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
        }
        #endregion
    }
}
