/*
 * Builds a two-column report that prints a name and an amount for each data row, with its look
 * loaded from a layout resource embedded in the assembly. The constructor loads that layout,
 * assigns the sections and controls to fields, binds the two detail text boxes to data columns,
 * stamps the footer with the current time and hooks a per-row handler. ReportTitle and
 * SetProjectInfo then fill the header title, the project range and the print date's visibility.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	public class BidB3A4 : ActiveReportEx
	{
		/// <summary>
		/// Every section and control field stays null until InitializeReport assigns it from the
		/// loaded layout.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		private DataDynamics.ActiveReports.Label _lblProjectRange = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line17 = null;

		public BidB3A4() : base()
		{
			// The layout must load first, because SetDataFields and the print-date line use
			// control fields that are null until InitializeReport runs.
			InitializeReport();
			SetDataFields();
			// The time is taken when the object is built, not when the report is printed.
			_lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			// Detail_BeforePrint is not declared in this class, so it comes from the base class.
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// 设置项目信息
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag leaves the range label and the print date's visibility as the layout
			// defined them.
			if (bag == null) return;
			_lblProjectRange.Text = bag.Range;
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		public string ReportName
		{
			get
			{
				return "";
			}
			set
			{
			}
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
			this._txtName.DataField = "名称";
			// These keys must match the data source's column names exactly.
			this._txtSum.DataField = "金额(元)";
		}

		#region ActiveReports Designer generated code
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB3A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are taken by position, so each index must follow the control order inside
			// its section of the .rpx. Reordering controls there makes a cast fail or ties a field
			// to the wrong control.
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[1]));
		}
		#endregion
	}
}
