/*
 * Lays out an A4 bid report with one table row per record. The layout is loaded from an embedded
 * rpx resource, its sections and controls are copied into fields by position, and six detail boxes
 * are bound to named columns of the data source. The constructor fixes the order of these steps:
 * InitializeReport, then SetDataFields, then the print-time stamp. That order matters because the
 * later steps use fields that stay null until the layout has been read. Callers then fill the
 * header and footer through SetProjectInfo, ReportName and ReportTitle, while PageTotalRect,
 * PageNoRect and Font describe where the page-number boxes sit on the printed page and how they
 * look.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Toc;

#endregion

namespace CyvaNo.RoadBudgetApp.Reports
{
	public class BidB4_2A4 : ActiveReportEx
	{
		#region Fields

		private PageHeader PageHeader = null; 
		private Label _lblReportTitle = null;
		private Line Line2 = null;
		private Line Line3 = null;
		private Line Line4 = null;
		private Line Line5 = null;
		private Line Line6 = null;
		private Label Label19 = null;
		private Label Label20 = null;
		private Label Label21 = null;
		private Label Label22 = null;
		private Label Label23 = null;
		private Label Label24 = null;
		private Line Line1 = null;
		private Line Line16 = null;
		private Label Label2 = null;
		private Label _lblProjectName = null;
		private Label Label25 = null;
		private Line Line17 = null;
		private Label _lblReportName = null;
		private TextBox _txtPageTotal = null;
		private Label Label15 = null;
		private Label Label16 = null;
		private Label Label17 = null;
		private Label Label18 = null;
		private TextBox _txtPageNo = null;
		private Label Label62 = null;
		private Detail Detail = null;
		private Line Line9 = null;
		private Line Line10 = null;
		private Line Line11 = null;
		private Line Line12 = null;
		private Line Line13 = null;
		private Line Line15 = null;
		private TextBox _txtID = null;
		private TextBox _txtName = null;
		private TextBox _txtUnit = null;
		private TextBox _txtQuantity = null;
		private TextBox _txtPrice = null;
		private TextBox _txtSum = null;
		private Line Line18 = null;
		private TextBox _txtNote = null;
		private PageFooter PageFooter = null;
		private Label Label3 = null;
		private Label _lblMaker = null;
		private Label Label4 = null;
		private Label _lblAuditor = null;
		private Label _lblPrintDate = null;
		private Line Line19 = null;
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// The print-time text uses DateTime.Now in the current culture's format, taken once when
		/// the object is built, so a report that is run later still shows the time it was created.
		/// </summary>
		public BidB4_2A4()
		{
			InitializeReport();

			// This must come after InitializeReport, because the text boxes it binds are null
			// until the layout has been loaded.
			SetDataFields();

			//设置报表的打印时间
			this._lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			// Detail is assigned only by InitializeReport, so subscribing before that call would
			// throw a NullReferenceException.
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// Each box is bound by exact column name, so these strings must match the data source's
		/// column names character for character. _txtNote gets no binding here, so its content
		/// comes only from the layout.
		/// </summary>
		private void SetDataFields() 
		{
			_txtID.DataField		= "序号";
			_txtName.DataField		= "工料机或费用名称";
			_txtUnit.DataField		= "单位";
			_txtQuantity.DataField	= "数量";
			_txtPrice.DataField		= "单价";
			_txtSum.DataField		= "合价";
		}

		/// <summary>
		/// A null bag returns at once, which leaves the project name, maker and auditor labels with
		/// their layout text and leaves the print-date visibility as the layout set it. Otherwise
		/// the three labels take the bag's values, and ShowPrintDate decides whether the print date
		/// is shown. Call it before the report runs so that the header and footer carry these
		/// values.
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			if(bag == null) { return; }

			//设置项目基本信息			
			this._lblProjectName.Text = bag.Name;
			this._lblMaker.Text = bag.Maker;
			this._lblAuditor.Text = bag.Auditor;
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}

		#endregion

		#region ReportName Property

		/// <summary>
		/// The value is stored only in the header label's Text, so reading it returns whatever the
		/// layout or the last assignment left there.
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

		#region 页面打印信息属性PageNoRect PageTotalRect

		/// <summary>
		/// 取得报表显示总页数控件在打印页面中相对于页面左上角的矩形区域
		/// </summary>
		public RectangleF PageTotalRect
		{
			// The control's Left and Top are measured within its section, and adding the page
			// margins gives a point relative to the page's top-left corner. For example, Left 6.0
			// and Top 0.2 with margins of 0.5 give (6.5, 0.7). No section offset is added, which
			// matches the box's place in the page header.
			get { return new RectangleF( new PointF( (this._txtPageTotal.Left + this.PageSettings.Margins.Left),(this._txtPageTotal.Top + this.PageSettings.Margins.Top)),this._txtPageTotal.Size); }
		}

		/// <summary>
		/// 取得报表显示页码空间在打印页面中相对于页面左上角的矩形区域
		/// </summary>
		public RectangleF PageNoRect
		{
			// This repeats the PageTotalRect calculation for the page-number box.
			get { return new RectangleF( new PointF( (this._txtPageNo.Left + this.PageSettings.Margins.Left),(this._txtPageNo.Top + this.PageSettings.Margins.Top)),this._txtPageNo.Size); }
		}

		/// <summary>
		/// 页码的字体
		/// </summary>
		public Font Font
		{
			// Exposes the page-number box's font so that text drawn into PageNoRect or
			// PageTotalRect can match it.
			get { return this._txtPageNo.Font; }
		}
		#endregion
		#region 布局初始化

		/// <summary>
		/// Loads the layout from the named resource of this type's assembly, then casts each
		/// section's controls by index. The indexes and types must follow the control order in the
		/// rpx file. Moving, adding or removing a control there makes a cast throw
		/// InvalidCastException, or silently picks up the wrong control of the same type.
		/// </summary>
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB4_2A4.rpx");
			this.PageHeader = ((PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((Detail)(this.Sections["Detail"]));
			this.PageFooter = ((PageFooter)(this.Sections["PageFooter"]));
			this._lblReportTitle = ((Label)(this.PageHeader.Controls[0]));
			this.Line2 = ((Line)(this.PageHeader.Controls[1]));
			this.Line3 = ((Line)(this.PageHeader.Controls[2]));
			this.Line4 = ((Line)(this.PageHeader.Controls[3]));
			this.Line5 = ((Line)(this.PageHeader.Controls[4]));
			this.Line6 = ((Line)(this.PageHeader.Controls[5]));
			this.Label19 = ((Label)(this.PageHeader.Controls[6]));
			this.Label20 = ((Label)(this.PageHeader.Controls[7]));
			this.Label21 = ((Label)(this.PageHeader.Controls[8]));
			this.Label22 = ((Label)(this.PageHeader.Controls[9]));
			this.Label23 = ((Label)(this.PageHeader.Controls[10]));
			this.Label24 = ((Label)(this.PageHeader.Controls[11]));
			this.Line1 = ((Line)(this.PageHeader.Controls[12]));
			this.Line16 = ((Line)(this.PageHeader.Controls[13]));
			this.Label2 = ((Label)(this.PageHeader.Controls[14]));
			this._lblProjectName = ((Label)(this.PageHeader.Controls[15]));
			this.Label25 = ((Label)(this.PageHeader.Controls[16]));
			this.Line17 = ((Line)(this.PageHeader.Controls[17]));
			this._lblReportName = ((Label)(this.PageHeader.Controls[18]));
			this._txtPageTotal = ((TextBox)(this.PageHeader.Controls[19]));
			this.Label15 = ((Label)(this.PageHeader.Controls[20]));
			this.Label16 = ((Label)(this.PageHeader.Controls[21]));
			this.Label17 = ((Label)(this.PageHeader.Controls[22]));
			this.Label18 = ((Label)(this.PageHeader.Controls[23]));
			this._txtPageNo = ((TextBox)(this.PageHeader.Controls[24]));
			this.Label62 = ((Label)(this.PageHeader.Controls[25]));
			// Indexes restart at 0 because each section has its own Controls collection.
			this.Line9 = ((Line)(this.Detail.Controls[0]));
			this.Line10 = ((Line)(this.Detail.Controls[1]));
			this.Line11 = ((Line)(this.Detail.Controls[2]));
			this.Line12 = ((Line)(this.Detail.Controls[3]));
			this.Line13 = ((Line)(this.Detail.Controls[4]));
			this.Line15 = ((Line)(this.Detail.Controls[5]));
			this._txtID = ((TextBox)(this.Detail.Controls[6]));
			this._txtName = ((TextBox)(this.Detail.Controls[7]));
			this._txtUnit = ((TextBox)(this.Detail.Controls[8]));
			this._txtQuantity = ((TextBox)(this.Detail.Controls[9]));
			this._txtPrice = ((TextBox)(this.Detail.Controls[10]));
			this._txtSum = ((TextBox)(this.Detail.Controls[11]));
			this.Line18 = ((Line)(this.Detail.Controls[12]));
			this._txtNote = ((TextBox)(this.Detail.Controls[13]));
			// The maker, auditor and print-date labels taken from the footer here are the ones
			// that the constructor and SetProjectInfo write to.
			this.Label3 = ((Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((Label)(this.PageFooter.Controls[4]));
			this.Line19 = ((Line)(this.PageFooter.Controls[5]));
		}
		#endregion
	}


}
