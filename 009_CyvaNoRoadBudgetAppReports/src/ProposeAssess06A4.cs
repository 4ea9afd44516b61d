/*
 * Prints a two-column budget table from rows with the columns 序号, 名称, 单位, 代号, 预算金额 and 备注, using a
 * layout loaded from an embedded .rpx resource. The constructor loads that layout, binds the
 * detail text boxes to those column names and sets the detail band to two columns filled across,
 * then down. While the report runs, FetchData counts the records on the current page. PageEnd
 * turns that count into a row count and stores one per page. ReportEnd then uses the stored counts
 * to draw a vertical divider between the two columns on each finished page. SetProjectInfo,
 * ReportName and ReportTitle fill the header and footer labels.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports {
	/// <summary>
	///	工料机人、材、机预算表　人工表用
	/// </summary>
	public class ProposeAssess06A4 : ActiveReportEx	{
		/// <summary>
		/// Records fetched since the last page ended; FetchData raises it and PageEnd reads and
		/// clears it.
		/// </summary>
		private int _dataLines;
		/// <summary>
		/// One boxed int per finished page, in page order, holding that page's detail row count;
		/// ReportEnd reads entry i for Document.Pages[i], so entry i must describe page i.
		/// </summary>
		private System.Collections.ArrayList _pageLines;
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Line Line5 = null;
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
		private DataDynamics.ActiveReports.TextBox TextBox1 = null;
		private DataDynamics.ActiveReports.Label Label62 = null;
		private DataDynamics.ActiveReports.Line Line22 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label22 = null;
		private DataDynamics.ActiveReports.Label Label23 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Label Label63 = null;
		private DataDynamics.ActiveReports.Line Line23 = null;
		/// <summary>
		/// The end point (X2, Y2) of this page header line is where ReportEnd starts the column
		/// divider.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line26 = null;
		private DataDynamics.ActiveReports.Line Line27 = null;
		private DataDynamics.ActiveReports.Label Label64 = null;
		private DataDynamics.ActiveReports.Label Label65 = null;
		private DataDynamics.ActiveReports.Label Label66 = null;
		private DataDynamics.ActiveReports.Label Label67 = null;
		private DataDynamics.ActiveReports.Label Label68 = null;
		private DataDynamics.ActiveReports.Label Label69 = null;
		private DataDynamics.ActiveReports.Line Line28 = null;
		private DataDynamics.ActiveReports.Line Line29 = null;
		private DataDynamics.ActiveReports.Line Line30 = null;
		private DataDynamics.ActiveReports.Line Line31 = null;
		private DataDynamics.ActiveReports.Line Line32 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
		private DataDynamics.ActiveReports.Line Line18 = null;
		private DataDynamics.ActiveReports.Line Line19 = null;
		private DataDynamics.ActiveReports.Line Line21 = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtSymbol = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.TextBox _txtMemo = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;

		public ProposeAssess06A4() {
			// InitializeReport must run first, because it loads the layout and assigns the control
			// fields, which are null until then; SetDataFields and the Detail settings below use
			// those fields.
			InitializeReport();
			SetDataFields();
			
			// With two columns filled across then down, records 1 and 2 share the first row and
			// records 3 and 4 the second, which is why PageEnd halves the record count.
			Detail.ColumnCount = 2;
			Detail.ColumnDirection = DataDynamics.ActiveReports.ColumnDirection.AcrossDown;

			_dataLines = 0;
			_pageLines = new System.Collections.ArrayList();

			// The time is fixed when the report object is built, not when it prints.
			this._lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			// Detail_BeforePrint runs each time a detail band is about to print.
			this.Detail.BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}		

		public void SetProjectInfo(ProjectPropertyBag bag) {
			// A null bag leaves every label as it was, including the visibility of the print date.
			if(bag == null) {
				return;
			}
			this._lblProjectName.Text = bag.Name;
			this._lblProjectRange.Text = bag.Range;
			this._lblMaker.Text = bag.Maker;
			this._lblAuditor.Text = bag.Auditor;
			// ShowPrintDate reaches the footer's print date only through this method, so a report
			// that never gets project info keeps the layout's own visibility for it.
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}
	
		/// <summary>
		///	报表名称
		/// </summary>
		public string ReportName {
			get {
				// The value lives only in the header label, with no separate field behind it.
				return this._lblReportName.Text;
			}
			set {
				this._lblReportName.Text = value;
			}
		}
		/// <summary>
		/// 报表标题
		/// </summary>
		public string ReportTitle {
			get {
				return this._lblReportTitle.Text;
			}
			set {
				this._lblReportTitle.Text = value;
			}
		}			

		/// <summary>
		/// 设置报表数据列
		/// </summary>
		private void SetDataFields() {
			// These names tie the report to its data: the bound source must supply columns with
			// exactly these names for the text boxes to be filled.
			this._txtID.DataField = "序号";
			this._txtName.DataField = "名称";
			this._txtUnit.DataField = "单位";
			this._txtSymbol.DataField = "代号";
			this._txtSum.DataField = "预算金额";
			this._txtMemo.DataField = "备注";
		}

		/// <summary>
		/// 报表已经提取的行数
		/// </summary>
		private void ProposeAssess06A4_FetchData(object sender, DataDynamics.ActiveReports.ActiveReport.FetchEventArgs eArgs) {
			// A call with EOF set marks the end of the data rather than a record, so it is not
			// counted.
			if(!eArgs.EOF) {
				this._dataLines += 1;
			}
		}

		/// <summary>
		/// 按页统计的数据行数
		/// </summary>
		private void ProposeAssess06A4_PageEnd(object sender, System.EventArgs eArgs) {
			// Rounds up to whole rows: 7 records on a page give (7 + 2 - 1) / 2 = 4 rows, the last
			// row holding one record. The divisor is fixed at 2, so this is a ceiling only while
			// ColumnCount is 2.
			int dataLine = ((_dataLines + this.Detail.ColumnCount -1)/2);
			this._pageLines.Add(dataLine);
			// Reset so the next page starts counting from zero.
			this._dataLines = 0;
		}

		/// <summary>
		/// 根据统计的数据行数绘制 2 列数据的分界线。
		/// </summary>
		private void ProposeAssess06A4_ReportEnd(object sender, System.EventArgs e) {
			// Line26's coordinates are relative to the page header section, so the margins are
			// added to get a position on the printed page; the divider keeps this x and this
			// starting y on every page.
			float x = this.PageSettings.Margins.Left + this.Line26.X2;
			float startY = this.PageSettings.Margins.Top + this.Line26.Y2;
			float endY;
			for(int i = 0; i<this._pageLines.Count; i++) {
				int n = (int)this._pageLines[i];
				// The first page's row count is lowered by one and the last page's raised by one;
				// with a single page both adjustments apply and cancel out.
				if(i == 0) {
					n--;
				}
				if(i == this._pageLines.Count -1) {
					n++;
				}
				// The divider ends below the header after n detail rows; for example, top margin
				// 1, header height 1.5, detail height 0.25 and n = 4 give endY = 1 + 1.5 + 0.25 ×
				// 4 = 3.5.
				endY = this.PageSettings.Margins.Top + this.PageHeader.Height + this.Detail.Height * n;
				// Draws onto a page that has already been rendered, which is why this runs at
				// ReportEnd, once every page and its row count exist.
				this.Document.Pages[i].DrawLine(x, startY, x, endY);
			}
		}

		#region ActiveReport Designer generated code
		
		/// <summary>
		/// 初始化报表
		/// </summary>
		public void InitializeReport() {
			// The layout is read from a resource in the assembly of the running type, so the .rpx
			// must be embedded under exactly this name.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.ProposeAssess.ProposeAssess06A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));			
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));			
			// Controls are taken by position, so this order must match the order of controls in
			// the .rpx; reordering them in the layout makes a cast fail or binds a field to the
			// wrong control.
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[9]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[14]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
			this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			this.Line26 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Label64 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
			this.Label65 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
			this.Label66 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
			this.Label67 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
			this.Label68 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this.Label69 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			this.Line28 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			this.Line29 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
			this.Line30 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
			this.Line31 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[36]));
			this.Line32 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
			// Indices start again at 0 because each section has its own Controls collection.
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line18 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line19 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line21 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this._txtSymbol = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this._txtMemo = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
			// 初始化事件
			this.FetchData += new DataDynamics.ActiveReports.ActiveReport.FetchEventHandler(this.ProposeAssess06A4_FetchData);
			// These handlers are added each time InitializeReport runs; the constructor calls it
			// once, and a second call would make each event run its handler twice, doubling the
			// per-page counts.
			this.PageEnd += new System.EventHandler(this.ProposeAssess06A4_PageEnd);
			this.ReportEnd += new System.EventHandler(this.ProposeAssess06A4_ReportEnd);
		}
		#endregion
		
	}		
}
