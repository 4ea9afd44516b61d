/*
 * Builds a cost breakdown report with thirteen bound columns per row, from a code, item name, unit
 * and quantity through labour, material and machine costs and a composite rate and fee to a total
 * and a unit price. The constructor loads an embedded layout, maps sections and controls to fields
 * by position, binds the detail boxes to data columns, stamps the footer with the current time and
 * hooks two per-row handlers. ReportTitle, ReportName and SetProjectInfo fill the header and
 * footer labels. As each detail row is formatted, Detail_Format passes the rate and unit price
 * boxes to the inherited FormatNumberField.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	public class BidB4_1A4 : ActiveReportEx
	{
		/// <summary>
		/// Every section and control field starts null and is set only in InitializeReport, so any
		/// code that runs before that call would dereference null.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Label _lblReportName = null;
		private DataDynamics.ActiveReports.TextBox _txtPageTotal = null;
		private DataDynamics.ActiveReports.Label Label15 = null;
		private DataDynamics.ActiveReports.Label Label16 = null;
		private DataDynamics.ActiveReports.Label Label17 = null;
		private DataDynamics.ActiveReports.Label Label18 = null;
		private DataDynamics.ActiveReports.TextBox TextBox1 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line24 = null;
		private DataDynamics.ActiveReports.Label Label62 = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		/// <summary>
		/// Header label filled from ProjectPropertyBag.Range by SetProjectInfo.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblProjectRange = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Line Line5 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.Line Line8 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
		private DataDynamics.ActiveReports.Line Line23 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label22 = null;
		private DataDynamics.ActiveReports.Label Label26 = null;
		private DataDynamics.ActiveReports.Label Label27 = null;
		private DataDynamics.ActiveReports.Label Label28 = null;
		private DataDynamics.ActiveReports.Label Label99 = null;
		private DataDynamics.ActiveReports.Label Label33 = null;
		private DataDynamics.ActiveReports.Label Label34 = null;
		private DataDynamics.ActiveReports.Label Label39 = null;
		private DataDynamics.ActiveReports.Label Label40 = null;
		private DataDynamics.ActiveReports.Line Line44 = null;
		private DataDynamics.ActiveReports.Label Label100 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line43 = null;
		private DataDynamics.ActiveReports.Line Line25 = null;
		private DataDynamics.ActiveReports.Line Line27 = null;
		private DataDynamics.ActiveReports.Line Line28 = null;
		private DataDynamics.ActiveReports.Line Line30 = null;
		private DataDynamics.ActiveReports.Line Line31 = null;
		private DataDynamics.ActiveReports.Line Line32 = null;
		private DataDynamics.ActiveReports.Line Line33 = null;
		private DataDynamics.ActiveReports.Line Line39 = null;
		private DataDynamics.ActiveReports.Line Line40 = null;
		private DataDynamics.ActiveReports.Line Line41 = null;
		private DataDynamics.ActiveReports.Line Line42 = null;
		/// <summary>
		/// The thirteen detail text boxes from here to _txtShareFee get their data columns in
		/// SetDataFields and are refilled for each record of the data source.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
		private DataDynamics.ActiveReports.TextBox _txtHuman = null;
		private DataDynamics.ActiveReports.TextBox _txtMaterial = null;
		private DataDynamics.ActiveReports.TextBox _txtMachine = null;
		private DataDynamics.ActiveReports.TextBox _txtSumOfDirect = null;
		/// <summary>
		/// Besides its binding, this box and _txtPrice go through FormatNumberField on every Format
		/// event of the detail section.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtTotalRatio = null;
		private DataDynamics.ActiveReports.TextBox _txtTotalFee = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.TextBox _txtPrice = null;
		private DataDynamics.ActiveReports.Line Line45 = null;
		private DataDynamics.ActiveReports.TextBox _txtShareFee = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		/// <summary>
		/// The footer labels for maker and auditor receive the bag's Maker and Auditor values, and
		/// because they sit in the page footer they repeat on each page.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		/// <summary>
		/// Its text is set in the constructor and its visibility in SetProjectInfo.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;

		public BidB4_1A4() : base()
		{
			// The layout must load first, because SetDataFields and the print-date line use
			// control fields that are null until InitializeReport assigns them.
			InitializeReport();
			SetDataFields();
			// The timestamp is fixed when the object is built, so a report built now and run later
			// shows the construction time.
			_lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			// In ActiveReports, Format fires for each detail record after its fields are bound and
			// before the section is laid out, so changes made there can affect layout. BeforePrint
			// comes later, just before the section is drawn.
			this.Detail.Format += new EventHandler(Detail_Format);
			// Detail_BeforePrint is not declared in this class, so it comes from the base class.
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// 设置项目信息
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag returns at once and leaves the range, maker, auditor and print-date
			// settings as the layout defined them.
			if (bag == null) return;
			_lblProjectRange.Text = bag.Range;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;
			// Visibility is copied from the inherited ShowPrintDate at the moment of this call, so
			// that flag should be set before SetProjectInfo runs.
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		private void SetDataFields()
		{
			// Each key must match a column name of the data source exactly, including the
			// parenthesised suffix on the rate column.
			this._txtID.DataField = "编号";
			this._txtName.DataField = "项目名称";
			this._txtUnit.DataField = "单位";
			this._txtQuantity.DataField = "工程量";
			this._txtHuman.DataField = "人工费";
			this._txtMaterial.DataField = "材料费";
			this._txtMachine.DataField = "机械使用费";
			this._txtSumOfDirect.DataField = "工料机合计";
			this._txtTotalRatio.DataField = "综合费率(%)";
			this._txtTotalFee.DataField = "综合费";
			// This binding sits out of step with the control order, because _txtShareFee is the
			// last control in the detail section, after Line45.
			this._txtShareFee.DataField = "摊销费";
			this._txtSum.DataField = "建安合计";
			this._txtPrice.DataField = "建安单价";
		}

		/// <summary>
		/// Both ReportName and ReportTitle read and write the header label text directly. Reading
		/// either one before any set returns the text stored in the .rpx.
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

		#region ActiveReports Designer generated code
		public void InitializeReport()
		{
			// Reads the layout from a resource in the assembly of this type, using the full
			// resource name given here. Renaming or moving the .rpx means changing this string.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB4_1A4.rpx");
			// Sections are looked up by name, so the .rpx must contain sections called PageHeader,
			// Detail and PageFooter, or these casts get nothing to work with.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are taken by position within each section's Controls collection, so every
			// index must follow the order in the .rpx. Inserting or reordering a control there
			// makes a cast throw or ties a field to the wrong control.
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[2]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[7]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
			this.Label26 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
			this.Label28 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
			this.Label99 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this.Label33 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			this.Label34 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[33]));
			this.Label39 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[34]));
			this.Label40 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
			this.Line44 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[36]));
			this.Label100 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[37]));
			// Indexes start again at zero here because the detail section has its own Controls
			// collection.
			this.Line43 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line25 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line27 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line28 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line30 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line31 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line32 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line33 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line39 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line40 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line41 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line42 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
			this._txtHuman = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
			this._txtMaterial = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
			this._txtMachine = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
			this._txtSumOfDirect = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
			this._txtTotalRatio = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
			this._txtTotalFee = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
			this._txtPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[23]));
			this.Line45 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[24]));
			// Index 25 belongs to _txtShareFee even though its field is declared after Line45, so
			// the field order is no guide to control order.
			this._txtShareFee = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[25]));
			// The footer holds six controls in this order: label, maker, label, auditor, print
			// date, line.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
		}
		#endregion

		/// <summary>
		/// Runs once per detail record. Only the rate and unit price boxes go through
		/// FormatNumberField, and the other columns are left as the layout and their bindings
		/// produce them.
		/// </summary>
		private void Detail_Format(object sender, System.EventArgs e)
		{
			FormatNumberField(this._txtTotalRatio);
			FormatNumberField(this._txtPrice);
		}
	}
}
