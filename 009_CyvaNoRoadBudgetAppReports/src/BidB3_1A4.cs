/*
 * Builds a six-column ActiveReports report from the embedded BidB3_1A4.rpx layout, with a
 * project-range label in the page header. Construction order matters: InitializeReport loads the
 * layout and assigns every section and control by index, SetDataFields then binds the six detail
 * text boxes to data-source column names, and only after that is the footer print time stamped and
 * the detail BeforePrint handler attached. After construction, callers use SetProjectInfo to copy
 * the bag's Range into the header and apply the footer visibility, and use ReportTitle to change
 * the title label.
 */
namespace CyvaNo.RoadBudgetApp.Reports
{
	using System;
	using System.ComponentModel;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
    
	public class BidB3_1A4 : ActiveReportEx
	{
		//================================================================
		// Section Variables
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		/// <summary>
		/// Header title label from PageHeader.Controls[0]; read and written through ReportTitle.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Line Line5 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label22 = null;
		private DataDynamics.ActiveReports.Label Label23 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		/// <summary>
		/// Range label at PageHeader.Controls[15]; SetProjectInfo writes bag.Range into it.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblProjectRange = null;
		private DataDynamics.ActiveReports.Label Label27 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line9 = null;
		private DataDynamics.ActiveReports.Line Line10 = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Line Line13 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		/// <summary>
		/// First of six detail text boxes, fetched from Detail.Controls[6] to [11], after the six
		/// lines at [0] to [5].
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
		private DataDynamics.ActiveReports.TextBox _txtPrice = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line18 = null;
        
		public BidB3_1A4()
		{
			// Every field in this class stays null until this call, so it must precede
			// SetDataFields and the label assignment below.
			InitializeReport();
			// Safe to run only after InitializeReport, because it dereferences all six text box
			// fields.
			SetDataFields();
			// Captured once at construction in the current culture's format, so reprinting the
			// same instance repeats this time.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			((DataDynamics.ActiveReports.Section)Detail).BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}

		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag skips both assignments, leaving the range label and footer visibility at
			// their layout defaults.
			if(bag == null)	return;
			
			// Copies the bag's Range as-is; the label shows whatever that string holds, including
			// an empty value.
			_lblProjectRange.Text = bag.Range;
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}
		
		public string ReportName
		{
			// Reads always return an empty string and writes are dropped.
			get{return "";}
			set{}
		}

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


		private void SetDataFields()
		{
			// The six strings are column names looked up in the bound data source, so they must
			// match it exactly. Here the sum column uses the same name as the sum column in
			// BidB1A4.
			_txtID.DataField = "序号";
			_txtName.DataField = "名称";
			_txtUnit.DataField = "单位";
			_txtQuantity.DataField = "数量";
			_txtPrice.DataField = "单价";
			_txtSum.DataField = "金额(元)";
		}

		#region ActiveReport Designer generated code

		public void InitializeReport()
		{
			// After loading the embedded layout by manifest name, controls are taken by position:
			// 17 in the header, 12 in the detail section and 2 in the footer. Header index 12 is
			// Line16 and 13 is Line1, so the order follows the layout file rather than the numbers
			// in the names.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB3_1A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this._txtPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[1]));
		}

		#endregion
	}
}
