/*
 * Defines a printable ActiveReports table report whose layout is loaded from an embedded layout
 * resource, with four caller-named columns alongside a fixed set of columns. The constructor loads
 * and binds the layout, then maps the four dynamic column names onto both data fields and header
 * captions. Callers then set project info, titles and the group values before running the report.
 * During rendering, PageStart writes an interleaved page number into each header from GroupNo and
 * GroupCount. ReportEnd then draws the grand total of pages onto every finished page, because that
 * total is only known once rendering has completed.
 */
using System;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
    public partial class ProposeAssess01A4 : ActiveReportEx
    {
        #region 报表中的控件

        /// <summary>
        /// Section and control references, all null until InitializeReport pulls them out of the
        /// loaded layout by position; any member that touches them before that call throws a
        /// NullReferenceException.
        /// </summary>
        private PageHeader PageHeader = null;
        private Label Label1 = null;
        private Label _lblProjectName = null;
        private Label _lblReportTitle = null;
        private Label _lblReportName = null;
        private TextBox _txtPageTotal = null;
        private Label Label15 = null;
        private Label Label16 = null;
        private Label Label17 = null;
        private Label Label18 = null;
        private TextBox _txtPageNo = null;
        private Label Label62 = null;
        private Line Line1 = null;
        private Line Line34 = null;
        private Label Label8 = null;
        private Label Label9 = null;
        private Label Label10 = null;
        private Label Label12 = null;
        private Label Label14 = null;
        private Line Line6 = null;
        private Line Line12 = null;
        private Line Line14 = null;
        private Line Line16 = null;
        private Label Label19 = null;
        private Line Line20 = null;
        private Line Line27 = null;
        private Label Label63 = null;
        private Line Line30 = null;
        private Line Line32 = null;
        private Label Label85 = null;
        private Label _lblColumn2 = null;
        private Label _lblColumn3 = null;
        private Label _lblColumn4 = null;
        private Label _lblColumn1 = null;
        private Line Line35 = null;
        private Line Line36 = null;
        private Label Label86 = null;
        private Label Label87 = null;
        private Line Line49 = null;
        private Detail Detail = null;
        private Line Line48 = null;
        private Line Line7 = null;
        private TextBox _txtName = null;
        private TextBox _txtUnit = null;
        private TextBox _txtQuantity = null;
        private TextBox _txtID = null;
        private Line Line33 = null;
        private Line Line37 = null;
        private Line Line38 = null;
        private Line Line40 = null;
        private Line Line42 = null;
        private Line Line44 = null;
        private Line Line45 = null;
        private Line Line46 = null;
        private TextBox _txtItem1 = null;
        private TextBox _txtItem2 = null;
        private TextBox _txtItem3 = null;
        private TextBox _txtItem4 = null;
        private TextBox _txtECIndex = null;
        private TextBox _txtScale = null;
        private Line Line50 = null;
        private TextBox _txtNote = null;
        private PageFooter PageFooter = null;
        private Label Label3 = null;
        private Label _lblMaker = null;
        private Label Label4 = null;
        private Label _lblAuditor = null;
        private Label _lblPrintDate = null;
        private Line Line51 = null;

        #endregion

        /// <summary>
        /// One-based position of this report within a set of reports printed together; PageStart
        /// uses it as the page-number offset.
        /// </summary>
        private int _groupNo;
        /// <summary>
        /// Number of reports in that set; it is the step between page numbers and the multiplier
        /// for the page total.
        /// </summary>
        private int _groupCount;

        /// <summary>
        /// dynamicFields must hold at least four names, since SetDataFields indexes positions 0 to
        /// 3 directly.
        /// </summary>
        public ProposeAssess01A4(string[] dynamicFields)
        {            
            // Must run first: SetDataFields and the print-date line below write to controls that
            // exist only after the layout is loaded.
            InitializeReport();
            SetDataFields(dynamicFields);

            // Defaults of 1 and 1 make page numbering plain sequential, since (PageNumber - 1) * 1
            // + 1 equals PageNumber, until a caller changes GroupNo or GroupCount.
            _groupNo = 1;
            _groupCount = 1;

            // Captured once at construction, so the footer shows when the report object was built,
            // not when each page renders.
            _lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();
            // Attaches Detail_BeforePrint to run before each detail row is printed;
            // InitializeReport hooks only the page and report events.
            Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
        }


        /// <summary>
        /// Registers every supplied name as a report field, binds the first four to the item text
        /// boxes and also uses them as the column header captions. Names beyond the fourth are
        /// added to Fields but shown by no control. An array shorter than four throws
        /// IndexOutOfRangeException partway through, after all names are already registered.
        /// </summary>
        private void SetDataFields(string[] dynamicFields)
        {
            foreach (string field in dynamicFields)
            {
                this.Fields.Add(field);
            }

            // Each name serves as both the bound field and the header caption, so the source data
            // must carry columns whose names are exactly the text to be displayed.
            _txtItem1.DataField = dynamicFields[0];
            _txtItem2.DataField = dynamicFields[1];
            _txtItem3.DataField = dynamicFields[2];
            _txtItem4.DataField = dynamicFields[3];

            _lblColumn1.Text = dynamicFields[0];
            _lblColumn2.Text = dynamicFields[1];
            _lblColumn3.Text = dynamicFields[2];
            _lblColumn4.Text = dynamicFields[3];

            // The remaining columns are bound to fixed source column names, so any data source
            // must supply columns with exactly these names.
            _txtID.DataField = "项次";
            _txtName.DataField = "工程或费用名称";
            _txtUnit.DataField = "单位";
            _txtQuantity.DataField = "总数量";
            _txtECIndex.DataField = "技术经济指标";
            _txtScale.DataField = "各项费用比例(%)";
            _txtNote.DataField = "备注";
        }

        /// <summary>
        /// 设置项目信息
        /// </summary>
        /// <param name="bag"></param>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            // A null bag leaves the name, maker, auditor and print-date visibility unchanged from
            // their layout defaults.
            if (bag == null)
                return;

            _lblProjectName.Text = bag.Name;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;

            // Print-date visibility is applied only here, so ShowPrintDate from the base class has
            // effect only if it is set before this call.
            _lblPrintDate.Visible = this.ShowPrintDate;

        }

        /// <summary>
        /// 设置表格名称，将显示在表格右上角
        /// </summary>
        public string ReportName
        {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        /// <summary>
        /// Caption text of the title label; it is read and written directly on the layout control.
        /// </summary>
        public string ReportTitle
        {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        /// <summary>
        /// Must be set before the report runs, since PageStart reads the value for every page.
        /// </summary>
        public int GroupNo
        {
            get { return _groupNo; }
            set { _groupNo = value; }
        }

        /// <summary>
        /// Affects both the per-page numbers and the total drawn in ReportEnd; set it before
        /// running.
        /// </summary>
        public int GroupCount
        {
            get { return _groupCount; }
            set { _groupCount = value; }
        }


        /// <summary>
        /// 当PageNumber发生变化时
        /// 设置当前页的编号，以便可以顺序打印分组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        private void ProposeAssess01A4_PageStart(object sender, EventArgs eArgs)
        {
            // Interleaves page numbers across the group. For example, with GroupCount 3 and
            // GroupNo 2, pages 1, 2 and 3 become 2, 5 and 8, while the report with GroupNo 1 gets
            // 1, 4 and 7.
            int page = (PageNumber - 1) * _groupCount + _groupNo;
            _txtPageNo.Text = page.ToString();
        }


        /// <summary>
        /// 报表绘制完成，统一输出页码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        private void ProposeAssess01A4_ReportEnd(object sender, EventArgs eArgs)
        {
            // Assumes every report in the group produces the same number of pages. For example, 4
            // rendered pages with GroupCount 3 gives 12.
            int maxPage = this.Document.Pages.Count * _groupCount;

            // Control positions are measured within their section, while DrawText uses page
            // coordinates, so the margins are added to place the text over the _txtPageTotal box
            // in the page header.
            RectangleF rect = new RectangleF(
                new PointF(_txtPageTotal.Left + PageSettings.Margins.Left, _txtPageTotal.Top + this.PageSettings.Margins.Top)
                , _txtPageTotal.Size);

            // Drawing onto the finished pages is how a total unknown during PageStart still
            // appears on every page; the total box itself is never filled through data binding.
            foreach (Page page in this.Document.Pages)
            {
                // Copies the text box's colour, alignment and font onto the page drawing state so
                // the drawn total looks like the text box it overlays.
                page.ForeColor = _txtPageTotal.ForeColor;
                page.TextAlignment = _txtPageTotal.Alignment;
                page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
                page.Font = _txtPageTotal.Font;
                page.DrawText(maxPage.ToString(), rect);
            }
        }

        #region ActiveReports Designer generated code



        /// <summary>
        /// Loads the layout resource, then takes each section and control by its index in the
        /// Controls collection. The index order must match the control order stored in the layout.
        /// Reordering, adding or removing a control there makes a cast throw InvalidCastException,
        /// or quietly binds a field to the wrong control of the same type.
        /// </summary>
        public void InitializeReport()
        {
		        // The resource name is resolved through this type's assembly; if it does not match
		        // the embedded resource, every section lookup below fails.
		        base.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.ProposeAssess.ProposeAssess01A4.rpx");
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[4]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this._txtPageNo = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[9]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Line34 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.Label14 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
            this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
            this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
            this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
            this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
            this.Line30 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
            this.Line32 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
            this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
            this._lblColumn2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
            this._lblColumn3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
            this._lblColumn4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
            this._lblColumn1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
            this.Line35 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
            this.Line36 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
            this.Label86 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
            this.Label87 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
            this.Line49 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
            this.Line48 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
            this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.Line33 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
            this.Line37 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this.Line38 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            this.Line40 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
            this.Line42 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
            this.Line44 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
            this.Line45 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
            this.Line46 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
            this._txtItem1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this._txtItem2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this._txtItem3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this._txtItem4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this._txtECIndex = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this._txtScale = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this.Line50 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[20]));
            this._txtNote = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
            this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
            this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
            this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
            // Hooks the numbering handlers only after all controls are bound, since both handlers
            // read _txtPageNo and _txtPageTotal.
            base.PageStart += new EventHandler(ProposeAssess01A4_PageStart);
            base.ReportEnd += new EventHandler(ProposeAssess01A4_ReportEnd);
        }
        #endregion


    }
}
