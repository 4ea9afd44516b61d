/*
 * Defines an A4 budget report that lists expense and recovery items, with columns for serial
 * number, item name, explanation or formula, amount and remarks. The flow follows the equipment
 * report: build the layout, bind the controls by index, map the data columns, stamp the print
 * time. Callers then set the header and footer through SetProjectInfo, ReportName and ReportTitle.
 * Only the base-class BeforePrint handler is attached to the detail section, so no per-row Format
 * step reshapes any value.
 */
using System;
using System.ComponentModel;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Uses LoadLayout, ShowPrintDate and Detail_BeforePrint from ActiveReportEx.
	/// </summary>
	public class Budget06A4 : ActiveReportEx
	{
		/// <summary>
		/// These fields are null until InitializeReport binds them, so every later use depends on
		/// that call having run.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
		private DataDynamics.ActiveReports.Label Label29 = null;
		private DataDynamics.ActiveReports.Label Label30 = null;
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
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Label Label63 = null;
		/// <summary>
		/// Detail controls repeat once per data row. Three of them are lines and two more lines sit
		/// between and after the text boxes.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.Line Line8 = null;
		private DataDynamics.ActiveReports.Line Line9 = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		/// <summary>
		/// _txtNote carries the explanation or formula column, which takes the place of the unit,
		/// quantity and price columns of the equipment report.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtNote = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.TextBox _txtMemo = null;
		private DataDynamics.ActiveReports.Line Line14 = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;

		/// <summary>
		/// InitializeReport must precede SetDataFields and the print-date assignment, since both
		/// dereference fields it sets.
		/// </summary>
		public Budget06A4()
		{
			InitializeReport();
			SetDataFields();

			// Captured at construction in the current culture's format, not at print time.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			// No Format handler is attached here, so bound values print as the layout formats
			// them.
			this.Detail.BeforePrint+=new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// Copies the project properties into header and footer labels, and it needs to run before
		/// the report is generated.
		/// </summary>
		public void SetProjectInfo( ProjectPropertyBag bag )
		{
			// With a null bag the method changes nothing, the print-date visibility included.
			if( bag == null )
			{
				return;
			}
			_lblProjectName.Text = bag.Name;
			_lblProjectRange.Text = bag.Range;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;

			// Print-date visibility is set only here, and it follows the base class's
			// ShowPrintDate flag.
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		/// <summary>
		/// Pass-through to the report-name label in the header.
		/// </summary>
		public string ReportName
		{
			get
			{
				return _lblReportName.Text;
			}
			set
			{
				_lblReportName.Text = value;
			}
		}

		/// <summary>
		/// Pass-through to the title label at header index 0.
		/// </summary>
		public string ReportTitle
		{
			get
			{
				return _lblReportTitle.Text;
			}
			set
			{
				_lblReportTitle.Text = value;
			}
		}

		/// <summary>
		/// Column names must match the data source exactly, or the cell prints empty without any
		/// error.
		/// </summary>
		private void SetDataFields()
		{
			_txtID.DataField = "序号";
			// Columns: expense name and recovery amount item, explanation and calculation formula,
			// amount, remarks.
			_txtName.DataField = "费用名称及回收金额项目";
			_txtNote.DataField = "说明及计算式";
			_txtSum.DataField = "金额";
			_txtMemo.DataField = "备注";
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// 生成报表框架代码
        /// </summary>
		public void InitializeReport()
		{
            // The embedded resource name must match the compiled .rpx path, or the layout fails to
            // load.
            this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget06A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Binding is positional. This header has fewer lines and labels than the equipment
			// report, so its indices differ (for example, _lblReportName is at 13 here), and
			// editing the .rpx means renumbering them.
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label29 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[14]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[19]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this._txtNote = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this._txtMemo = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			// _txtID sits at detail index 8, after the other text boxes, so control order in the
			// collection does not follow column order on the page.
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			// Footer indices 0–5 match the equipment report's footer one for one.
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
