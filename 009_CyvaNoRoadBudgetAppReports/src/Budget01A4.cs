/*
 * Builds a fixed-column budget table report. The constructor first calls InitializeReport, which
 * loads the layout from an embedded .rpx resource and fills every control field by its position in
 * its section. It then binds each detail text box to a named source column, stamps the print time
 * into the footer, and hooks the detail section's BeforePrint event. Callers fill the header and
 * footer labels through SetProjectInfo, ReportName and ReportTitle. These write straight into the
 * loaded labels, so they rely on the constructor having finished.
 */
using System;
using DataDynamics.ActiveReports;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Budget01A4 的摘要说明。
	/// </summary>
	public class Budget01A4 : ActiveReportEx
	{
		/// <summary>
		/// Every control field below stays null until InitializeReport assigns it, so no member may
		/// touch these before that call.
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
		/// <summary>
		/// Backs the ReportTitle property; it has no separate string field, so the label text is
		/// the only copy of the title.
		/// </summary>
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
		/// <summary>
		/// The detail text boxes from here to _txtMemo print one source row each; their columns are
		/// chosen in SetDataFields, not in the layout.
		/// </summary>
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
		/// <summary>
		/// The maker and auditor labels are filled only by SetProjectInfo; without that call they
		/// keep whatever text the layout file holds.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		/// <summary>
		/// Its text is set once in the constructor, while its visibility is decided later in
		/// SetProjectInfo.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;

        /// <summary>
        /// The order matters: InitializeReport must run first, because SetDataFields and the
        /// print-date assignment dereference control fields that are null until the layout is
        /// loaded.
        /// </summary>
        public Budget01A4() 
        {
            // Windows 窗体设计器支持所必需的
            InitializeReport();

			//绑定数据的源字段到控件
			SetDataFields();

			// The timestamp is taken when the report object is constructed, not when pages render.
			// It is formatted with the current culture's default DateTime.ToString pattern.
			_lblPrintDate.Text = "打印时间："+ System.DateTime.Now.ToString();
			//添加明细处理
			Detail.BeforePrint +=new EventHandler(Detail_BeforePrint);
        }

		//绑定数据的源字段到控件
		private void SetDataFields()
		{
			// Each name must match a column name of the bound data source exactly. The text box
			// prints that column's value for every detail row.
			_txtItem1.DataField  = "项";
			_txtItem2.DataField  = "目";
			_txtItem3.DataField  = "节";
			_txtName.DataField  = "工程或费用名称";
			_txtUnit.DataField  = "单位";
			_txtQuantity.DataField  = "总数量";
			_txtMoney.DataField  = "预算金额";
			_txtGuidLine.DataField  = "技术经济指标";
			_txtScale.DataField  = "各项费用比例";
			_txtMemo.DataField  = "备注";
		}

        /// <summary>
        /// 设置工程信息
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            // A null bag returns early and leaves every label as laid out, including the
            // print-date visibility that the last statement would otherwise set.
            if (bag == null)
            {
                return;
            }
            _lblProjectName.Text = bag.Name;
            _lblProjectRange.Text = bag.Range;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            // ShowPrintDate is read at call time. Changing it after SetProjectInfo has run does
            // not affect the label.
            _lblPrintDate.Visible = ShowPrintDate;
        }

        /// <summary>
        /// 报表名称
        /// </summary>
        public string ReportName
        {
            // Reads and writes the header label's text directly, so the value shown is exactly
            // what was last assigned here or loaded from the layout.
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        /// <summary>
        /// 报表标题
        /// </summary>
        public string ReportTitle
        {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

		#region ActiveReports 设计器生成的代码

		/// <summary>
		/// Loads the .rpx layout named by the resource string, passing the runtime type along with
		/// it, then casts each control out of its section's Controls collection by index. The
		/// indices must follow the control order in the .rpx file. Reordering controls there either
		/// throws an InvalidCastException, when the types differ, or silently wires a field to the
		/// wrong control, when they match.
		/// </summary>
		public void InitializeReport()
		{
			this.LoadLayout( this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget01A4.rpx");
			// Sections are looked up by name, so the names PageHeader, Detail and PageFooter must
			// exist in the layout or the casts yield null and later accesses fail.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Page header controls occupy indices 0 through 33 in layout order.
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
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[30]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			// Detail controls occupy indices 0 through 19. The text boxes used by SetDataFields
			// sit at 9 through 18.
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line19 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line21 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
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
			// Page footer controls occupy indices 0 through 5. The maker, auditor and print-date
			// labels are the ones code writes to.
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
