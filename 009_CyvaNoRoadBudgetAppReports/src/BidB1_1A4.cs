/*
 * Builds a three-column ActiveReports report from the embedded BidB1_1A4.rpx layout. It follows
 * the same construction order as BidB1A4: the layout is loaded and its controls are fetched by
 * index, DataField names are then assigned, and finally the print time is stamped. SetProjectInfo
 * later fills the range label and footer visibility.
 */
namespace CyvaNo.RoadBudgetApp.Reports
{
	using System;
	using System.ComponentModel;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
    
	public class BidB1_1A4 : ActiveReportEx
	{
		//================================================================
		// Section Variables
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		/// <summary>
		/// Header title label, taken from PageHeader.Controls[0]. ReportTitle reads and writes its
		/// Text.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		private DataDynamics.ActiveReports.Label _lblProjectRange = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line10 = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		/// <summary>
		/// Detail text box at index 3. It carries the list number column instead of the sequence
		/// column used by the four-column report.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtNo = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
        
		public BidB1_1A4()
		{
			// Must run before SetDataFields and the print-date line, because both dereference
			// fields that this call assigns.
			InitializeReport();
			SetDataFields();
			// Fixed prefix plus the local time at construction, formatted by the current culture.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			((DataDynamics.ActiveReports.Section)Detail).BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}

		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// With a null bag nothing changes, including the footer visibility.
			if(bag == null)	return;
			
			_lblProjectRange.Text = bag.Range;
			// ShowPrintDate comes from ActiveReportEx and only toggles visibility here; the label
			// text was already set in the constructor.
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}
		
		public string ReportName
		{
			// Always returns an empty string; the setter ignores its value.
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
			// Only three columns are bound here. The names must match the bound data source's
			// column names exactly.
			_txtNo.DataField = "清单编号";
			_txtName.DataField = "项目名称";
			_txtSum.DataField = "估计金额(元)";
		}


		#region ActiveReport Designer generated code



		public void InitializeReport()
		{
			// Header controls occupy indices 0 through 10 and detail controls 0 through 5, so the
			// .rpx must keep exactly these types in this order for the casts to succeed.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB1_1A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this._txtNo = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[1]));
		}

		#endregion
	}
}
