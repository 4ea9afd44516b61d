/*
 * Produces a tabular budget report whose layout is loaded from an embedded layout resource and
 * whose detail rows are bound by column name to a data source. The constructor first binds the
 * section and control fields to the loaded layout by position. It then points each detail text box
 * at a named column, stamps the footer with the current time and hooks the detail section's
 * BeforePrint event. After construction, callers fill the header and footer labels through
 * SetProjectInfo and the ReportName and ReportTitle properties, all of which write straight into
 * control fields set up by InitializeReport.
 */
using System;
using CyvaNo.SystemTracer;

namespace CyvaNo.RoadBudgetApp.Reports {
    public class FeasibilityAssess02A4 : ActiveReportEx {

        /// <summary>
        /// The setup steps run in a fixed order. Every control field is null until InitializeReport
        /// has run, so SetDataFields, the print date assignment or the event subscription would
        /// throw a NullReferenceException if moved ahead of it.
        /// </summary>
        public FeasibilityAssess02A4() {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeReport();
            SetDataFields();

            // The timestamp is taken once, when the report object is constructed rather than when
            // a page is rendered, and uses the current culture's default date and time format. A
            // report built now and printed later therefore shows the construction time.
            _lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
            // Detail is only assigned inside InitializeReport, so this subscription must stay
            // after that call.
            this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
        }

        /// <summary>
        /// 设置字段和projectDataSource的映射关系
        /// </summary>
        private void SetDataFields() {
            //项
            _txtItem1.DataField = "项";
            //目
            _txtItem2.DataField = "目";
            //节             
            _txtItem3.DataField = "节";
            //工程或费用名称
            _txtName.DataField = "工程或费用名称";
            //单位
            _txtUnit.DataField = "单位";
            //总数量
            _txtQuantity.DataField = "总数量";
            //预算金额
            _txtMoney.DataField = "预算金额";
            //技术经济指标
            _txtGuidLine.DataField = "技术经济指标";
            //各项费用比例
            _txtScale.DataField = "各项费用比例";
            //备注
            _txtMemo.DataField = "备注";
        }

        /// <summary>
        /// Copies the project name, range, maker and auditor from the bag into header and footer
        /// labels. A null bag returns at once, leaving those labels with whatever text the layout
        /// gave them and leaving the print date label's visibility untouched.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag) {

            if (bag == null) {
                return;
            }
            _lblProjectName.Text = bag.Name;
            _lblProjectRange.Text = bag.Range;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            // Print date visibility is applied here rather than in the constructor, so it follows
            // ShowPrintDate only when a non-null bag is passed. Calling this method again after
            // ShowPrintDate changes brings the label back in line.
            _lblPrintDate.Visible = this.ShowPrintDate;

        }

        /// <summary>
        /// Reads and writes the header label directly, so the value set here is exactly what
        /// prints. Reading it before anything is assigned returns the text the layout resource gave
        /// the label.
        /// </summary>
        public string ReportName {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        /// <summary>
        /// Same pass-through as ReportName, but for the title label in the page header.
        /// </summary>
        public string ReportTitle {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        #region ActiveReport 设计器生成的代码
        /// <summary>
        /// Loads the layout, then resolves every control by its position in its section's Controls
        /// collection. The indexes below must match the order of controls in the layout resource.
        /// An added or reordered control either makes a cast throw InvalidCastException or silently
        /// binds a field to a different control of the same type.
        /// </summary>
        public void InitializeReport() {
            // The resource name is a string literal paired with this type, so renaming or moving
            // the layout resource breaks loading at run time rather than at compile time.
            LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.FeasibilityAssess.FeasibilityAssess02A4.rpx");
            // Sections are looked up by name, unlike the controls inside them, so these names must
            // match the section names stored in the layout.
            PageHeader = (DataDynamics.ActiveReports.PageHeader)Sections["PageHeader"];
            Detail = (DataDynamics.ActiveReports.Detail)Sections["Detail"];
            PageFooter = (DataDynamics.ActiveReports.PageFooter)Sections["PageFooter"];
            // The page header holds 34 controls, indexes 0 through 33, which the following lines
            // bind in order.
            Label5 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[0];
            Label6 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[1];
            Label7 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[2];
            Label8 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[3];
            Label9 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[4];
            Label10 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[5];
            Label11 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[6];
            Label12 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[7];
            Label13 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[8];
            Label14 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[9];
            Line6 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[10];
            Line8 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[11];
            Line10 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[12];
            Line12 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[13];
            Line14 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[14];
            Line16 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[15];
            Line18 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[16];
            Line20 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[17];
            Line22 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[18];
            _lblReportTitle = (DataDynamics.ActiveReports.Label)PageHeader.Controls[19];
            Label1 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[20];
            _lblProjectName = (DataDynamics.ActiveReports.Label)PageHeader.Controls[21];
            Label2 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[22];
            _lblProjectRange = (DataDynamics.ActiveReports.Label)PageHeader.Controls[23];
            _lblReportName = (DataDynamics.ActiveReports.Label)PageHeader.Controls[24];
            _txtPageTotal = (DataDynamics.ActiveReports.TextBox)PageHeader.Controls[25];
            Label15 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[26];
            Label16 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[27];
            Label17 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[28];
            Label18 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[29];
            TextBox1 = (DataDynamics.ActiveReports.TextBox)PageHeader.Controls[30];
            Label62 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[31];
            Line1 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[32];
            Line24 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[33];
            // The detail section holds 20 controls, indexes 0 through 19. Text boxes 9 through 18
            // are the ones SetDataFields binds to data columns.
            Line7 = (DataDynamics.ActiveReports.Line)Detail.Controls[0];
            Line9 = (DataDynamics.ActiveReports.Line)Detail.Controls[1];
            Line11 = (DataDynamics.ActiveReports.Line)Detail.Controls[2];
            Line13 = (DataDynamics.ActiveReports.Line)Detail.Controls[3];
            Line15 = (DataDynamics.ActiveReports.Line)Detail.Controls[4];
            Line17 = (DataDynamics.ActiveReports.Line)Detail.Controls[5];
            Line19 = (DataDynamics.ActiveReports.Line)Detail.Controls[6];
            Line21 = (DataDynamics.ActiveReports.Line)Detail.Controls[7];
            Line23 = (DataDynamics.ActiveReports.Line)Detail.Controls[8];
            _txtItem1 = (DataDynamics.ActiveReports.TextBox)Detail.Controls[9];
            _txtItem2 = (DataDynamics.ActiveReports.TextBox)Detail.Controls[10];
            _txtItem3 = (DataDynamics.ActiveReports.TextBox)Detail.Controls[11];
            _txtName = (DataDynamics.ActiveReports.TextBox)Detail.Controls[12];
            _txtUnit = (DataDynamics.ActiveReports.TextBox)Detail.Controls[13];
            _txtQuantity = (DataDynamics.ActiveReports.TextBox)Detail.Controls[14];
            _txtMoney = (DataDynamics.ActiveReports.TextBox)Detail.Controls[15];
            _txtGuidLine = (DataDynamics.ActiveReports.TextBox)Detail.Controls[16];
            _txtScale = (DataDynamics.ActiveReports.TextBox)Detail.Controls[17];
            _txtMemo = (DataDynamics.ActiveReports.TextBox)Detail.Controls[18];
            Line25 = (DataDynamics.ActiveReports.Line)Detail.Controls[19];
            // The page footer holds 6 controls, indexes 0 through 5. The maker, auditor and print
            // date labels written by the constructor and SetProjectInfo come from here.
            Label3 = (DataDynamics.ActiveReports.Label)PageFooter.Controls[0];
            _lblMaker = (DataDynamics.ActiveReports.Label)PageFooter.Controls[1];
            Label4 = (DataDynamics.ActiveReports.Label)PageFooter.Controls[2];
            _lblAuditor = (DataDynamics.ActiveReports.Label)PageFooter.Controls[3];
            _lblPrintDate = (DataDynamics.ActiveReports.Label)PageFooter.Controls[4];
            Line51 = (DataDynamics.ActiveReports.Line)PageFooter.Controls[5];
        }
        #endregion

        /// <summary>
        /// Section and control fields start as null and are only assigned by InitializeReport. They
        /// are grouped below by the section whose Controls collection supplies them, beginning with
        /// the page header.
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

        /// <summary>
        /// Detail section fields. The ten _txt text boxes are the data-bound cells of each printed
        /// row.
        /// </summary>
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

        /// <summary>
        /// Page footer fields, whose labels receive the maker, auditor and print time.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.Label _lblMaker = null;
        private DataDynamics.ActiveReports.Label Label4 = null;
        private DataDynamics.ActiveReports.Label _lblAuditor = null;
        private DataDynamics.ActiveReports.Label _lblPrintDate = null;
        private DataDynamics.ActiveReports.Line Line51 = null;
    }
}
