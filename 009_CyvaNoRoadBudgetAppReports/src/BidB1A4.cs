/*
 * Builds a printable ActiveReports report whose layout comes from an embedded .rpx resource, with
 * detail rows showing four columns bound by name to the data source. The constructor runs
 * InitializeReport before SetDataFields, because the text boxes that receive DataField names exist
 * only after the layout is loaded and each control is fetched by position. SetProjectInfo then
 * fills the header range label and sets the footer print-date visibility from a
 * ProjectPropertyBag, and ReportTitle reads and writes the header title label directly.
 */
namespace CyvaNo.RoadBudgetApp.Reports
{
	using System;
	using System.ComponentModel;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
    
	public class BidB1A4 : ActiveReportEx
	{
		//================================================================
		// Section Variables
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		/// <summary>
		/// Assigned from PageHeader.Controls[0] in InitializeReport and null before that, so
		/// ReportTitle only works once the layout has been loaded.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		private DataDynamics.ActiveReports.Label _lblProjectRange = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line9 = null;
		private DataDynamics.ActiveReports.Line Line10 = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.TextBox _txtChapter = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
        
		public BidB1A4()
		{
			// Must come first: every section and control field below is null until this call
			// assigns it from the loaded layout.
			InitializeReport();
			// Runs after InitializeReport, since _txtID, _txtName, _txtChapter and _txtSum are
			// only assigned there.
			SetDataFields();
			// The timestamp is taken once, when the report object is constructed, in the current
			// culture's default format, so a report printed later still shows its creation time.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();
			
			((DataDynamics.ActiveReports.Section)Detail).BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}
		
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag leaves both the range label and the print-date visibility as the layout
			// set them.
			if(bag == null)	return;
			
			this._lblProjectRange.Text = bag.Range;
			// Footer
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}
		
		public string ReportName
		{
			// Reads always give an empty string and assignments are discarded, so this property
			// has no effect on the report.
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
			// Each string is used as a column name in the data source bound to the report, so it
			// must match that source's column names exactly.
			_txtID.DataField = "序号";
			_txtName.DataField = "科目名称";
			_txtChapter.DataField = "章次";
			_txtSum.DataField = "金额(元)";
		}


		#region ActiveReport Designer generated code



		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx manifest name. The controls below are
			// then fetched by index, so reordering controls in the layout shifts every index and
			// either makes a cast throw or binds the wrong control. For example,
			// Detail.Controls[6] must stay the sum text box.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB1A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this._txtChapter = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[1]));
		}

		#endregion
	}
}
