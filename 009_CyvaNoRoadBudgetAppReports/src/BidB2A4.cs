/*
 * Builds a six-column ActiveReports detail report from the embedded BidB2A4.rpx layout, with a
 * title and a separate subtitle in the page header. The constructor loads the layout and fetches
 * every control by index, binds the six text boxes to data-source columns by name, stamps the
 * print time in the footer label and hooks the detail section's BeforePrint to the base class
 * handler. Unlike the other reports, SetProjectInfo reads nothing from the bag; it only sets the
 * footer visibility, and only when the bag is non-null. Callers set the header text through
 * ReportTitle and ReportSubtitle.
 */
namespace CyvaNo.RoadBudgetApp.Reports
{
	using System;
	using System.ComponentModel;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
    
	public class BidB2A4 : ActiveReportEx
	{
		//================================================================
		// Section Variables
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		/// <summary>
		/// Title label at PageHeader.Controls[0]; ReportTitle passes straight through to its Text.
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
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
		/// <summary>
		/// Subtitle label at PageHeader.Controls[15], the last header control. ReportSubtitle reads
		/// and writes its Text.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblSubtitle = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line9 = null;
		private DataDynamics.ActiveReports.Line Line10 = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Line Line13 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		/// <summary>
		/// First of six detail text boxes, at Detail.Controls[6] to [11] after the six divider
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
        
		public BidB2A4()
		{
			// All field assignments happen inside this call, so SetDataFields and the print-date
			// line depend on it running first.
			InitializeReport();
			// Binds columns only after the text boxes exist. Swapping these two calls would
			// dereference null fields.
			SetDataFields();
			// The time is captured at construction, not at print, in the current culture's default
			// format.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			((DataDynamics.ActiveReports.Section)Detail).BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}

		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// The bag's contents are never read. It only gates whether the visibility below is
			// applied, so passing null keeps the layout's default visibility.
			if(bag == null)	return;
			
			// Footer
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}
		
		public string ReportName
		{
			// Always yields an empty string and discards any assigned value.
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
		/// <summary>
		/// Has no backing field of its own; the value lives only in the subtitle label's Text.
		/// </summary>
		public string ReportSubtitle
		{
			get
			{
				return _lblSubtitle.Text;
			}
			set
			{
				_lblSubtitle.Text = value;
			}
		}

		private void SetDataFields()
		{
			// Each of the six names must match a column in the bound data source exactly. The
			// columns cover item number, name, unit, quantity, unit price and total.
			_txtID.DataField = "细目号";
			_txtName.DataField = "细目名称";
			_txtUnit.DataField = "单位";
			_txtQuantity.DataField = "数量";
			_txtPrice.DataField = "单价";
			_txtSum.DataField = "合价";
		}

		#region ActiveReport Designer generated code


		public void InitializeReport()
		{
			// Loads the embedded layout by manifest name. The header needs 16 controls, the detail
			// section 12 and the footer 2, each of the cast type at its index. Inserting a control
			// in the designer would, for example, move the subtitle off index 15 and make the
			// Label cast throw.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB2A4.rpx");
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
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
			this._lblSubtitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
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
