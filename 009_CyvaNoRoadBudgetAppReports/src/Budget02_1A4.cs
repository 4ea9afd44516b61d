/*
 * Builds a table report whose first five detail columns are chosen at run time. The constructor
 * loads the .rpx layout and takes an array of field names. It registers those names as report
 * fields, binds them to five text boxes and shows the same names as header captions. Page
 * numbering treats this report as one of GroupCount outputs interleaved page by page, at position
 * GroupNo. The PageStart handler computes each page's number, and the ReportEnd handler draws the
 * grand total onto every finished page at the position of _txtPageTotal. GroupNo and GroupCount
 * default to 1, so callers change them before the report runs to get interleaved numbers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Budget02_1A4 的摘要说明。
	/// </summary>
	public class Budget02_1A4 : ActiveReportEx 
	{
		/// <summary>
		/// Position of this output among GroupCount interleaved outputs, counted from 1. It is read
		/// on every PageStart.
		/// </summary>
		private int _groupNo;
		/// <summary>
		/// Number of interleaved outputs. It scales both the per-page number and the grand total.
		/// </summary>
		private int _groupCount;

		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Label _lblProjectName = null;
		private DataDynamics.ActiveReports.Label _lblReportName = null;
		private DataDynamics.ActiveReports.TextBox _txtPageTotal = null;
		private DataDynamics.ActiveReports.Label Label15 = null;
		private DataDynamics.ActiveReports.Label Label16 = null;
		private DataDynamics.ActiveReports.Label Label17 = null;
		private DataDynamics.ActiveReports.Label Label18 = null;
		private DataDynamics.ActiveReports.TextBox _txtPageNo = null;
		private DataDynamics.ActiveReports.Label Label62 = null;
		private DataDynamics.ActiveReports.Label Label12 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Line Line14 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Line Line22 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line24 = null;
		private DataDynamics.ActiveReports.Line Line20 = null;
		private DataDynamics.ActiveReports.Line Line27 = null;
		private DataDynamics.ActiveReports.Line Line29 = null;
		private DataDynamics.ActiveReports.Line Line31 = null;
		private DataDynamics.ActiveReports.Label _lblColumn2 = null;
		private DataDynamics.ActiveReports.Label _lblColumn3 = null;
		private DataDynamics.ActiveReports.Label _lblColumn4 = null;
		private DataDynamics.ActiveReports.Label _lblColumn1 = null;
		private DataDynamics.ActiveReports.Label Label85 = null;
		private DataDynamics.ActiveReports.Label Label8 = null;
		private DataDynamics.ActiveReports.Label Label9 = null;
		private DataDynamics.ActiveReports.Label Label10 = null;
		private DataDynamics.ActiveReports.Label _lblColumn5 = null;
		private DataDynamics.ActiveReports.Label Label1 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.Line Line33 = null;
		private DataDynamics.ActiveReports.Line Line34 = null;
		private DataDynamics.ActiveReports.Line Line35 = null;
		private DataDynamics.ActiveReports.Line Line37 = null;
		private DataDynamics.ActiveReports.Line Line39 = null;
		private DataDynamics.ActiveReports.Line Line41 = null;
		private DataDynamics.ActiveReports.Line Line43 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem1 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem2 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem3 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem4 = null;
		private DataDynamics.ActiveReports.TextBox _txtItem5 = null;
		private DataDynamics.ActiveReports.Line Line25 = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;

		/// <summary>
		/// dynamicFields needs at least five entries. A shorter array throws
		/// IndexOutOfRangeException inside SetDataFields, and a null array throws when the foreach
		/// starts. InitializeReport must run before SetDataFields, because the latter writes into
		/// control fields that start as null.
		/// </summary>
		public Budget02_1A4(string[] dynamicFields)
		{
			// Windows 窗体设计器支持所必需的
			InitializeReport();

			//绑定数据的源字段到控件
			SetDataFields(dynamicFields);

			// With both values at 1 the numbering collapses to plain 1, 2, 3 and the total equals
			// the real page count.
			_groupNo=1;
			_groupCount=1;
			
			// The time is captured at construction, not at rendering, in the current culture's
			// default DateTime.ToString format.
			_lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			//添加明细处理
			Detail.BeforePrint +=new EventHandler(Detail_BeforePrint);
		}

		//绑定数据的源字段到控件
		private void SetDataFields(string[] dynamicFields)
		{
			// Each name is added to the report's Fields collection before any text box references
			// it. Entries past the fifth are registered too, but no control is bound to them.
			foreach(string field in dynamicFields)
			{
				Fields.Add(field);
			}

			// The first five names bind to the five dynamic text boxes in order, so array position
			// decides column position.
			_txtItem1.DataField= dynamicFields[0];
			_txtItem2.DataField= dynamicFields[1];
			_txtItem3.DataField= dynamicFields[2];
			_txtItem4.DataField= dynamicFields[3];
			_txtItem5.DataField= dynamicFields[4];

			// The same five names become the header captions, so each column's title is exactly
			// its field name.
			_lblColumn1.Text= dynamicFields[0];
			_lblColumn2.Text= dynamicFields[1];
			_lblColumn3.Text= dynamicFields[2];
			_lblColumn4.Text= dynamicFields[3];
			_lblColumn5.Text= dynamicFields[4];

			// These four columns have fixed names, and the data source must supply them alongside
			// the dynamic ones.
			_txtID.DataField  = "序号";
			_txtName.DataField  = "规格名称";
			_txtUnit.DataField  = "单位";
			_txtQuantity.DataField  = "总数量";
		}

        /// <summary>
        /// 设置工程信息
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            // A null bag returns before anything is written, leaving the print-date label's layout
            // visibility in place. Unlike the fixed-column report, this one has no project-range
            // label to fill.
            if (bag == null)
            {
                return;
            }
            _lblProjectName.Text = bag.Name;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            _lblPrintDate.Visible = ShowPrintDate;
        }

        /// <summary>
        /// 报表名称
        /// </summary>
        public string ReportName
        {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        /// <summary>
        /// 报表标题
        /// </summary>
        public string ReportTitle
        {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        /// <summary>
        /// 输出序号
        /// </summary>
        public int GroupNo
        {
            // No range check is made. A value outside 1..GroupCount still flows into the
            // page-number formula unchanged.
            get { return _groupNo; }
            set { _groupNo = value; }
        }

        /// <summary>
        /// 表格数
        /// </summary>
        public int GroupCount
        {
            get { return _groupCount; }
            set { _groupCount = value; }
        }

		private void Budget02_1A4_PageStart(object sender, System.EventArgs eArgs)
		{
			// PageNumber counts from 1. For example, with GroupCount 3 and GroupNo 2, page 1 shows
			// (0*3)+2 = 2 and page 2 shows (1*3)+2 = 5, leaving the slots in between to the other
			// outputs.
			int page=(PageNumber-1) * _groupCount + _groupNo;
			_txtPageNo.Text= page.ToString();
		}

		private void Budget02_1A4_ReportEnd(object sender, System.EventArgs eArgs)
		{
			// Document.Pages.Count is final only once every page has rendered, which is why the
			// total is drawn here rather than bound to a field. For example, 4 pages with
			// GroupCount 3 gives 12, which assumes every interleaved output has the same page
			// count.
			int pageCount=Document.Pages.Count*_groupCount;
			// Control coordinates are relative to the printable area, so the page margins are
			// added to place the text at the text box's spot on the physical page. Because the box
			// sits in the page header, the same rectangle fits every page.
			RectangleF pagePosition= new RectangleF(new PointF( _txtPageTotal.Left + PageSettings.Margins.Left, _txtPageTotal.Top + PageSettings.Margins.Top ), _txtPageTotal.Size );

			// Each page's drawing state is copied from the text box before DrawText, so the
			// overlaid number matches that box's color, alignment and font. Setting these after
			// the call would not change text already drawn.
			foreach(Page page in Document.Pages )
			{
				page.ForeColor=_txtPageTotal.ForeColor;
				page.TextAlignment=_txtPageTotal.Alignment;
				page.VerticalTextAlignment=_txtPageTotal.VerticalAlignment;
				page.Font=_txtPageTotal.Font;
				page.DrawText(pageCount.ToString(),pagePosition );
			}
		}

		#region ActiveReports 设计器生成的代码

		/// <summary>
		/// Loads the .rpx resource, then casts controls by their index within each section. The
		/// indices must follow the layout's control order, or casts fail or fields point at the
		/// wrong control. The page events are wired last, so numbering only works once this method
		/// has run.
		/// </summary>
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget02_1A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Header controls occupy indices 0 through 32. The five column captions sit at 23 to
			// 26 and 31, and the layout order puts column 1 after columns 2 to 4.
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[3]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this._txtPageNo = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[8]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Label12 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
			this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
			this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line29 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line31 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this._lblColumn2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this._lblColumn3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
			this._lblColumn4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
			this._lblColumn1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
			this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
			this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
			this._lblColumn5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			// Detail controls occupy indices 0 through 17. The five dynamic text boxes sit at 12
			// through 16.
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.Line33 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line34 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line35 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line37 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line39 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line41 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line43 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this._txtItem1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this._txtItem2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			this._txtItem3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this._txtItem4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
			this._txtItem5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
			this.Line25 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[17]));
			// Footer controls occupy indices 0 through 5, matching the footer of the fixed-column
			// report.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
			// PageStart fires before each page renders, so the page-number text box is updated per
			// page. ReportEnd fires once after all pages exist, which the total needs.
			this.PageStart += new EventHandler(this.Budget02_1A4_PageStart);
			this.ReportEnd += new EventHandler(this.Budget02_1A4_ReportEnd);
		}

		#endregion

	}
}
