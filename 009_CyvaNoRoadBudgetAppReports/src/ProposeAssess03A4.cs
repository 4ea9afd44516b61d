/*
 * Fills a fixed report layout, loaded from an embedded resource, with rows of name, unit,
 * quantity, wastage ratio, wastage quantity and eight more columns whose headings and data fields
 * are chosen by the caller. The constructor loads the layout and takes its controls, binds the
 * caller's column names and the fixed column names, stamps the print time and hooks the events.
 * Callers then set the project details, the report name and title, and GroupNo and GroupCount
 * before the report runs. Each page start computes that page's number from the grouping values,
 * and when the report ends the total page count is drawn onto every finished page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// 工程数量汇总表
	/// </summary>
	public class ProposeAssess03A4 : ActiveReportEx
	{
		/// <summary>
		/// Section and control references, all null until InitializeReport fills them by position
		/// from the loaded layout.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label Label8 = null;
		private DataDynamics.ActiveReports.Label Label9 = null;
		private DataDynamics.ActiveReports.Label Label10 = null;
		private DataDynamics.ActiveReports.Label Label12 = null;
		private DataDynamics.ActiveReports.Label Label14 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Line Line14 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Line Line18 = null;
		private DataDynamics.ActiveReports.Line Line20 = null;
		private DataDynamics.ActiveReports.Line Line22 = null;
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
		private DataDynamics.ActiveReports.TextBox _txtPageNo = null;
		private DataDynamics.ActiveReports.Label Label62 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line24 = null;
		private DataDynamics.ActiveReports.Label Label63 = null;
		private DataDynamics.ActiveReports.Label Label64 = null;
		private DataDynamics.ActiveReports.Line Line26 = null;
		private DataDynamics.ActiveReports.Line Line27 = null;
		private DataDynamics.ActiveReports.Line Line28 = null;
		private DataDynamics.ActiveReports.Line Line29 = null;
		private DataDynamics.ActiveReports.Line Line30 = null;
		private DataDynamics.ActiveReports.Line Line31 = null;
		private DataDynamics.ActiveReports.Line Line32 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label85 = null;
		private DataDynamics.ActiveReports.Label _lblItem8 = null;
		private DataDynamics.ActiveReports.Label _lblItem3 = null;
		private DataDynamics.ActiveReports.Label _lblItem4 = null;
		private DataDynamics.ActiveReports.Label _lblItem6 = null;
		private DataDynamics.ActiveReports.Label _lblItem5 = null;
		private DataDynamics.ActiveReports.Label _lblItem7 = null;
		private DataDynamics.ActiveReports.Label _lblItem1 = null;
		private DataDynamics.ActiveReports.Label _lblItem2 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
		private DataDynamics.ActiveReports.Line Line25 = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.Line Line33 = null;
		private DataDynamics.ActiveReports.Line Line34 = null;
		private DataDynamics.ActiveReports.Line Line35 = null;
		private DataDynamics.ActiveReports.Line Line36 = null;
		private DataDynamics.ActiveReports.Line Line37 = null;
		private DataDynamics.ActiveReports.Line Line38 = null;
		private DataDynamics.ActiveReports.Line Line39 = null;
		private DataDynamics.ActiveReports.Line Line40 = null;
		private DataDynamics.ActiveReports.Line Line41 = null;
		private DataDynamics.ActiveReports.Line Line42 = null;
		private DataDynamics.ActiveReports.Line Line43 = null;
		private DataDynamics.ActiveReports.Line Line44 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem1 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem2 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem3 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem4 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem5 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem6 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem7 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem8 = null;
		private DataDynamics.ActiveReports.TextBox _txtWastageRatio = null;
		private DataDynamics.ActiveReports.TextBox _txtWastageQuantity = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;
		/// <summary>
		/// Offset added to every page number; the constructor sets it to 1 so a single report
		/// numbers its pages 1, 2, 3.
		/// </summary>
		private int _groupNo;
		/// <summary>
		/// Multiplier for both page numbers and the page total; the default of 1 leaves them as the
		/// report's own page count.
		/// </summary>
		private int _groupCount;
		
		/// <summary>
		/// dynamicFields must hold at least eight names, because SetDataFields reads indexes 0 to 7
		/// without a length check. A shorter array throws IndexOutOfRangeException, and a null
		/// array fails in its foreach.
		/// </summary>
		public ProposeAssess03A4(string[] dynamicFields)
		{
			// Required for Windows Form Designer support
			InitializeReport();
			// Must follow InitializeReport, since the text boxes and labels it sets are only
			// assigned there.
			SetDataFields(dynamicFields);
			_groupNo = 1;
			_groupCount = 1;
			// Captures the time the report object is built, not when it prints, in the current
			// culture's default format. SetProjectInfo later decides whether the label is visible.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			// Subscribes the Detail section's per-row print handler.
			Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// Registers every name as a report field, including any beyond the eighth. It then binds
		/// only the first eight to the item columns in array order.
		/// </summary>
		private void SetDataFields(string[] dynamicFields)
		{
			foreach( string s in dynamicFields )
			{
				Fields.Add(s);
			}
			// Position in the array decides the column, so dynamicFields[0] fills _txtItem1 and is
			// also shown as the heading of _lblItem1.
			_txtItem1.DataField		= dynamicFields[0];
			_txtItem2.DataField		= dynamicFields[1];
			_txtItem3.DataField		= dynamicFields[2];
			_txtItem4.DataField		= dynamicFields[3];
			_txtItem5.DataField		= dynamicFields[4];
			_txtItem6.DataField		= dynamicFields[5];
			_txtItem7.DataField		= dynamicFields[6];
			_txtItem8.DataField		= dynamicFields[7];

			// The column headings show the field names exactly as given, so a caller wanting a
			// different caption must pass it as the field name.
			_lblItem1.Text			= dynamicFields[0];
			_lblItem2.Text			= dynamicFields[1];
			_lblItem3.Text			= dynamicFields[2];
			_lblItem4.Text			= dynamicFields[3];
			_lblItem5.Text			= dynamicFields[4];
			_lblItem6.Text			= dynamicFields[5];
			_lblItem7.Text			= dynamicFields[6];
			_lblItem8.Text			= dynamicFields[7];

			// These fixed names must match the column names in the data source, or the columns
			// print empty.
			_txtID.DataField		= "序号";
			_txtName.DataField		= "规格名称";
			_txtUnit.DataField		= "单位";
			_txtQuantity.DataField	= "总数量";
			_txtWastageRatio.DataField = "场外运输损耗率(%)";
			_txtWastageQuantity.DataField = "场外运输损耗量";
		}

		/// <summary>
		/// A null bag returns at once and leaves the project labels as laid out and the print date
		/// visibility unchanged.
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			if( bag == null) return;
			_lblProjectName.Text = bag.Name;
			_lblProjectRange.Text= bag.Range;
			_lblMaker.Text		 = bag.Maker;
			_lblAuditor.Text	 = bag.Auditor;
			// Visibility comes from the inherited ShowPrintDate flag and is applied only when a
			// bag is given.
			_lblPrintDate.Visible = ShowPrintDate;
		}

		public string ReportName
		{
			get { return _lblReportName.Text; }
			set { _lblReportName.Text = value; }
		}

		public string  ReportTitle
		{
			get { return _lblReportTitle.Text; }
			set { _lblReportTitle.Text = value; }
		}	
	
		/// <summary>
		/// Together with GroupCount it interleaves page numbers. With GroupNo 2 and GroupCount 3,
		/// pages print as 2, 5, 8. Set both before the report runs.
		/// </summary>
		public int GroupNo
		{
			get { return _groupNo;}
			set { _groupNo = value; }
		}

		/// <summary>
		/// Also scales the total drawn in ReportEnd, so with 4 rendered pages and GroupCount 3
		/// every page shows 12.
		/// </summary>
		public int GroupCount
		{
			get { return _groupCount;}
			set { _groupCount = value;}
		}


		
		/// <summary>
		/// Runs as each page begins, so it reads the current PageNumber and the grouping values in
		/// force at that time.
		/// </summary>
		private void ProposeAssess03A4_PageStart(object sender, System.EventArgs eArgs)
		{
			// PageNumber is 1-based. For page 3 with GroupCount 2 and GroupNo 1, index is
			// (3-1)*2+1 = 5.
			int index = (this.PageNumber-1) * _groupCount + _groupNo;
			this._txtPageNo.Text = index.ToString();
		}

		/// <summary>
		/// 报表结束后，补充绘制前面页码的PageTotal
		/// </summary>
		private void ProposeAssess03A4_ReportEnd(object sender, System.EventArgs eArgs)
		{
			// 报表的总页数
			int pageCount  = this.Document.Pages.Count * _groupCount;

			// 绘制位置
			RectangleF pageTotalRect = new RectangleF(
				new PointF(this._txtPageTotal.Left + PageSettings.Margins.Left, this._txtPageTotal.Top + PageSettings.Margins.Top),
				this._txtPageTotal.Size );

			// 从第一页起始
			foreach( Page page in Document.Pages)
			{
				// DrawText uses the page's current colour, alignment and font, so copying them
				// from _txtPageTotal makes the drawn total look like the text box it covers.
				page.ForeColor			= _txtPageTotal.ForeColor;
				page.TextAlignment		= _txtPageTotal.Alignment;
				page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
				page.Font				= _txtPageTotal.Font;
				// The rectangle is the text box's position shifted by the left and top margins, so
				// the number lands where _txtPageTotal sits on each page. The same total is drawn
				// on every page, including the last one.
				page.DrawText(pageCount.ToString(), pageTotalRect);
			}
		}

		/// <summary>
		/// Called from the constructor before anything touches the control fields. It also attaches
		/// the page start and report end handlers.
		/// </summary>
		public void InitializeReport() 
		{
			// The resource name must match the embedded layout file exactly, or the section
			// lookups that follow have no layout to read.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.ProposeAssess.ProposeAssess03A4.rpx");
			// Load the report layout and get references to all of the report's sections and controls
			PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			// Sections are looked up by the names defined in the layout, so renaming a section
			// there breaks these casts.
			Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are taken by index in layout order. Reordering, adding or removing a
			// control in the layout shifts every later index, which leads to an
			// InvalidCastException or binds a field to the wrong control.
			Label8 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[0]));
			Label9 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[1]));
			Label10 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[2]));
			Label12 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[3]));
			Label14 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[4]));
			Line6 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[5]));
			Line12 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[6]));
			Line14 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[7]));
			Line16 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[8]));
			Line18 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[9]));
			Line20 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[10]));
			Line22 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[11]));
			_lblReportTitle = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[12]));
			Label1 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[13]));
			_lblProjectName = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[14]));
			Label2 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[15]));
			_lblProjectRange = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[16]));
			_lblReportName = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[17]));
			_txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(PageHeader.Controls[18]));
			Label15 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[19]));
			Label16 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[20]));
			Label17 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[21]));
			Label18 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[22]));
			_txtPageNo = ((DataDynamics.ActiveReports.TextBox)(PageHeader.Controls[23]));
			Label62 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[24]));
			Line1 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[25]));
			Line24 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[26]));
			Label63 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[27]));
			Label64 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[28]));
			Line26 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[29]));
			Line27 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[30]));
			Line28 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[31]));
			Line29 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[32]));
			Line30 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[33]));
			Line31 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[34]));
			Line32 = ((DataDynamics.ActiveReports.Line)(PageHeader.Controls[35]));
			Label19 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[36]));
			Label85 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[37]));
			// The item heading labels are stored out of numeric order in the layout, so each index
			// here matches its own label name rather than the position in the sequence.
			_lblItem8 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[38]));
			_lblItem3 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[39]));
			_lblItem4 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[40]));
			_lblItem6 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[41]));
			_lblItem5 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[42]));
			_lblItem7 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[43]));
			_lblItem1 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[44]));
			_lblItem2 = ((DataDynamics.ActiveReports.Label)(PageHeader.Controls[45]));
			// Detail controls repeat once per data row, and the text boxes among them receive
			// DataField values in SetDataFields.
			Line7 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[0]));
			_txtName = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[1]));
			_txtUnit = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[2]));
			_txtQuantity = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[3]));
			Line25 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[4]));
			_txtID = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[5]));
			Line33 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[6]));
			Line34 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[7]));
			Line35 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[8]));
			Line36 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[9]));
			Line37 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[10]));
			Line38 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[11]));
			Line39 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[12]));
			Line40 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[13]));
			Line41 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[14]));
			Line42 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[15]));
			Line43 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[16]));
			Line44 = ((DataDynamics.ActiveReports.Line)(Detail.Controls[17]));
			// Indexes 18 to 25 are the eight caller-bound item columns, matched to
			// dynamicFields[0] to dynamicFields[7].
			_txtItem1 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[18]));
			_txtItem2 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[19]));
			_txtItem3 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[20]));
			_txtItem4 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[21]));
			_txtItem5 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[22]));
			_txtItem6 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[23]));
			_txtItem7 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[24]));
			_txtItem8 = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[25]));
			_txtWastageRatio = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[26]));
			_txtWastageQuantity = ((DataDynamics.ActiveReports.TextBox)(Detail.Controls[27]));
			// Footer controls hold the maker, auditor and print date labels that SetProjectInfo
			// and the constructor fill.
			Label3 = ((DataDynamics.ActiveReports.Label)(PageFooter.Controls[0]));
			_lblMaker = ((DataDynamics.ActiveReports.Label)(PageFooter.Controls[1]));
			Label4 = ((DataDynamics.ActiveReports.Label)(PageFooter.Controls[2]));
			_lblAuditor = ((DataDynamics.ActiveReports.Label)(PageFooter.Controls[3]));
			_lblPrintDate = ((DataDynamics.ActiveReports.Label)(PageFooter.Controls[4]));
			Line51 = ((DataDynamics.ActiveReports.Line)(PageFooter.Controls[5]));
			// PageStart numbers each page as it begins. ReportEnd runs after all pages exist,
			// which is when the total page count is first known.
			this.PageStart += new System.EventHandler(this.ProposeAssess03A4_PageStart);
			this.ReportEnd += new System.EventHandler(this.ProposeAssess03A4_ReportEnd);
		}
	}
}
