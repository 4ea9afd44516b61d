/*
 * Lays out an A4 bid report whose detail row shows an item's number, name, unit and unit price
 * beside four pairs of process name and sub-price. Construction loads the embedded rpx layout,
 * copies its sections and controls into fields by position, binds the detail boxes to named
 * columns, stamps the print time and hooks two detail events. That order matters because every
 * step after the first uses fields that are null until the layout has been read. For each detail
 * row, the Format handler passes all five price boxes to FormatNumberField. SetProjectInfo,
 * ReportName and ReportTitle fill in the header and footer text before the report runs.
 */
#region

using System;
using System.Drawing.Drawing2D;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Toc;

#endregion

namespace CyvaNo.RoadBudgetApp.Reports
{
	public class BidB4_3A4 : ActiveReportEx
	{
		#region Fields

		private PageHeader PageHeader = null; 
		private Label _lblReportTitle = null;
		private Label _lblReportName = null;
		private TextBox _txtPageTotal = null;
		private Label Label15 = null;
		private Label Label16 = null;
		private Label Label17 = null;
		private Label Label18 = null;
		private TextBox _txtPageNo = null;
		private Label Label20 = null;
		private Line Line6 = null;
		private Line Line12 = null;
		private Line Line16 = null;
		private Label Label19 = null;
		private Line Line1 = null;
		private Line Line24 = null;
		private Line Line20 = null;
		private Line Line27 = null;
		private Line Line29 = null;
		private Line Line31 = null;
		private Label Label29 = null;
		private Label Label8 = null;
		private Label Label9 = null;
		private Label Label2 = null;
		private Label _lblProjectRange = null;
		private Line Line44 = null;
		private Label Label21 = null;
		private Label Label22 = null;
		private Label Label23 = null;
		private Label Label24 = null;
		private Label Label25 = null;
		private Label Label26 = null;
		private Label Label27 = null;
		private Label Label28 = null;
		private Detail Detail = null;
		private Line Line7 = null;
		private TextBox _txtName = null;
		private TextBox _txtUnit = null;
		private TextBox _txtID = null;
		private Line Line33 = null;
		private Line Line35 = null;
		private Line Line37 = null;
		private Line Line39 = null;
		private Line Line41 = null;
		private TextBox _txtItem1 = null;
		private TextBox _txtItem2 = null;
		private TextBox _txtItem3 = null;
		private TextBox _txtItem4 = null;
		private Line Line25 = null;
		private TextBox _txtPrice = null;
		private TextBox _txtPrice1 = null;
		private TextBox _txtPrice2 = null;
		private TextBox _txtPrice3 = null;
		private TextBox _txtPrice4 = null;
		private Line Line45 = null;
		private Line Line46 = null;
		private PageFooter PageFooter = null;
		private Label Label3 = null;
		private Label _lblMaker = null;
		private Label Label4 = null;
		private Label _lblAuditor = null;
		private Label _lblPrintDate = null;
		private Line Line51 = null;

		#endregion
		

		#region Constructor

		/// <summary>
		/// The two handlers do not depend on the order of subscription: for each detail row, the
		/// engine raises Format while laying out the section and raises BeforePrint afterwards,
		/// before rendering it.
		/// </summary>
		public BidB4_3A4()
		{
			InitializeReport();
			SetDataFields();
			//设置报表的打印时间
			this._lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			// Detail is set only by InitializeReport, so these subscriptions have to follow that
			// call or they throw a NullReferenceException.
			this.Detail.Format += new EventHandler(Detail_Format);
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}		

		/// <summary>
		/// Each box is bound by exact column name, so the data source must supply every name listed
		/// here. Each process box and price box share the suffix 1 to 4, so _txtItemN and
		/// _txtPriceN show the same process's name and price. Keeping those suffixes aligned is
		/// what keeps the columns paired.
		/// </summary>
		private void SetDataFields() 
		{		
			_txtID.DataField		= "编号";
			_txtName.DataField		= "项目名称";
			_txtPrice.DataField		= "单价";
			_txtUnit.DataField		= "单位";

			_txtItem1.DataField		= "工序1";
			_txtPrice1.DataField	= "分项单价1";

			_txtItem2.DataField		= "工序2";
			_txtPrice2.DataField	= "分项单价2";

			_txtItem3.DataField		= "工序3";
			_txtPrice3.DataField	= "分项单价3";

			_txtItem4.DataField		= "工序4";
			_txtPrice4.DataField	= "分项单价4";
		}

		/// <summary>
		/// A null bag returns early, leaving the labels with their layout text and the print-date
		/// visibility unchanged. Otherwise the bag's Name goes into the header label held in
		/// _lblProjectRange, the maker and auditor go into the footer, and ShowPrintDate decides
		/// whether the print time is shown.
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			if(bag == null) { return; }

			//设置项目基本信息			
			this._lblProjectRange.Text = bag.Name;
			this._lblMaker.Text = bag.Maker;
			this._lblAuditor.Text = bag.Auditor;
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}

		#endregion


		#region ReportName Property

		/// <summary>
		/// The value is stored only in the header label's Text and is readable as soon as the
		/// constructor has loaded the layout.
		/// </summary>
		public string ReportName
		{
			get { return this._lblReportName.Text; }
			set { this._lblReportName.Text = value; }
		}

		#endregion
		#region ReportTitle Property

		public string ReportTitle
		{
			get { return this._lblReportTitle.Text; }
			set{this._lblReportTitle.Text = value;}
		}

		#endregion

		private void PageFooter_Format(object sender, EventArgs eArgs)
		{

		}

		#region 布局初始化

		/// <summary>
		/// The resource name must match the embedded rpx file, and each index must follow that
		/// file's control order: the page header has 33 controls (0 to 32), the detail section 21
		/// (0 to 20) and the footer 6 (0 to 5). A layout change that shifts a control causes an
		/// InvalidCastException, or wires the wrong control of the same type into a field.
		/// </summary>
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB4_3A4.rpx");
			this.PageHeader = ((PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((Detail)(this.Sections["Detail"]));
			this.PageFooter = ((PageFooter)(this.Sections["PageFooter"]));
			this._lblReportTitle = ((Label)(this.PageHeader.Controls[0]));
			this._lblReportName = ((Label)(this.PageHeader.Controls[1]));
			this._txtPageTotal = ((TextBox)(this.PageHeader.Controls[2]));
			this.Label15 = ((Label)(this.PageHeader.Controls[3]));
			this.Label16 = ((Label)(this.PageHeader.Controls[4]));
			this.Label17 = ((Label)(this.PageHeader.Controls[5]));
			this.Label18 = ((Label)(this.PageHeader.Controls[6]));
			this._txtPageNo = ((TextBox)(this.PageHeader.Controls[7]));
			this.Label20 = ((Label)(this.PageHeader.Controls[8]));
			this.Line6 = ((Line)(this.PageHeader.Controls[9]));
			this.Line12 = ((Line)(this.PageHeader.Controls[10]));
			this.Line16 = ((Line)(this.PageHeader.Controls[11]));
			this.Label19 = ((Label)(this.PageHeader.Controls[12]));
			this.Line1 = ((Line)(this.PageHeader.Controls[13]));
			this.Line24 = ((Line)(this.PageHeader.Controls[14]));
			this.Line20 = ((Line)(this.PageHeader.Controls[15]));
			this.Line27 = ((Line)(this.PageHeader.Controls[16]));
			this.Line29 = ((Line)(this.PageHeader.Controls[17]));
			this.Line31 = ((Line)(this.PageHeader.Controls[18]));
			this.Label29 = ((Label)(this.PageHeader.Controls[19]));
			this.Label8 = ((Label)(this.PageHeader.Controls[20]));
			this.Label9 = ((Label)(this.PageHeader.Controls[21]));
			this.Label2 = ((Label)(this.PageHeader.Controls[22]));
			this._lblProjectRange = ((Label)(this.PageHeader.Controls[23]));
			this.Line44 = ((Line)(this.PageHeader.Controls[24]));
			this.Label21 = ((Label)(this.PageHeader.Controls[25]));
			this.Label22 = ((Label)(this.PageHeader.Controls[26]));
			this.Label23 = ((Label)(this.PageHeader.Controls[27]));
			this.Label24 = ((Label)(this.PageHeader.Controls[28]));
			this.Label25 = ((Label)(this.PageHeader.Controls[29]));
			this.Label26 = ((Label)(this.PageHeader.Controls[30]));
			this.Label27 = ((Label)(this.PageHeader.Controls[31]));
			this.Label28 = ((Label)(this.PageHeader.Controls[32]));
			// Detail indexes restart at 0. The assignments follow the layout's control order
			// rather than the order of the field declarations, which is why _txtID comes third, at
			// index 3.
			this.Line7 = ((Line)(this.Detail.Controls[0]));
			this._txtName = ((TextBox)(this.Detail.Controls[1]));
			this._txtUnit = ((TextBox)(this.Detail.Controls[2]));
			this._txtID = ((TextBox)(this.Detail.Controls[3]));
			this.Line33 = ((Line)(this.Detail.Controls[4]));
			this.Line35 = ((Line)(this.Detail.Controls[5]));
			this.Line37 = ((Line)(this.Detail.Controls[6]));
			this.Line39 = ((Line)(this.Detail.Controls[7]));
			this.Line41 = ((Line)(this.Detail.Controls[8]));
			// Process boxes 1 to 4 sit at indexes 9 to 12 and their prices at 15 to 18. The suffix
			// pairing in SetDataFields depends on these indexes pointing at the intended boxes.
			this._txtItem1 = ((TextBox)(this.Detail.Controls[9]));
			this._txtItem2 = ((TextBox)(this.Detail.Controls[10]));
			this._txtItem3 = ((TextBox)(this.Detail.Controls[11]));
			this._txtItem4 = ((TextBox)(this.Detail.Controls[12]));
			this.Line25 = ((Line)(this.Detail.Controls[13]));
			this._txtPrice = ((TextBox)(this.Detail.Controls[14]));
			this._txtPrice1 = ((TextBox)(this.Detail.Controls[15]));
			this._txtPrice2 = ((TextBox)(this.Detail.Controls[16]));
			this._txtPrice3 = ((TextBox)(this.Detail.Controls[17]));
			this._txtPrice4 = ((TextBox)(this.Detail.Controls[18]));
			this.Line45 = ((Line)(this.Detail.Controls[19]));
			this.Line46 = ((Line)(this.Detail.Controls[20]));
			this.Label3 = ((Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((Line)(this.PageFooter.Controls[5]));
			this.PageFooter.Format += new EventHandler(this.PageFooter_Format);
		}
		#endregion



		/// <summary>
		/// This runs once per detail row while the section is being formatted, after the bound
		/// boxes have taken that row's values, so each price is formatted from the current record.
		/// The unit price and all four sub-prices go through the same FormatNumberField call, while
		/// the number, name, unit and process boxes keep their bound text unchanged.
		/// </summary>
		private void Detail_Format(object sender, EventArgs e)
		{
			FormatNumberField(_txtPrice);
			FormatNumberField(_txtPrice1);
			FormatNumberField(_txtPrice2);
			FormatNumberField(_txtPrice3);
			FormatNumberField(_txtPrice4);
		}
	}
}
