/*
 * Lays out a budget table with two records per row, fills its header and footer labels from a
 * project's properties, and after rendering draws a vertical rule on each page whose length
 * depends on how many rows that page holds. The constructor binds the controls from the layout
 * resource, sets the data field names and switches the detail section to two columns. While the
 * report runs, FetchData counts records and PageEnd turns each page's count into a row count
 * stored in _pageLines, resetting the counter. ReportEnd then walks that list alongside the
 * rendered pages in the same order.
 */
using System;
using System.Collections;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Summary description for Budget07A4.
	/// </summary>
	public class Budget07A4 : ActiveReportEx
	{
		/// <summary>
		/// Records fetched since the last page ended; Budget07A4_PageEnd resets it to zero.
		/// </summary>
		private int _dataLines;
		/// <summary>
		/// One boxed int per finished page, holding the row count from Budget07A4_PageEnd; entry i
		/// is paired with Document.Pages[i] in Budget07A4_ReportEnd.
		/// </summary>
		private ArrayList _pageLines;

		/// <summary>
		/// These controls stay null until InitializeReport binds them from the loaded layout, so
		/// none may be used before it runs.
		/// </summary>
		private PageHeader PageHeader=null;
		private Line Line3=null;
		private Line Line4=null;
		private Line Line5=null;
		private Label _lblReportTitle=null;
		private Label Label1=null;
		private Label _lblProjectName=null;
		private Label Label2=null;
		private Label _lblProjectRange=null;
		private Label _lblReportName=null;
		private TextBox _txtPageTotal=null;
		private Label Label15=null;
		private Label Label16=null;
		private Label Label17=null;
		private Label Label18=null;
		private TextBox TextBox1=null;
		private Label Label62=null;
		private Line Line22=null;
		private Line Line6=null;
		private Label Label20=null;
		private Label Label21=null;
		private Label Label22=null;
		private Label Label23=null;
		private Label Label24=null;
		private Label Label63=null;
		private Line Line23=null;
		private Line Line26=null;
		private Line Line27=null;
		private Label Label64=null;
		private Label Label65=null;
		private Label Label66=null;
		private Label Label67=null;
		private Label Label68=null;
		private Label Label69=null;
		private Line Line28=null;
		private Line Line29=null;
		private Line Line30=null;
		private Line Line31=null;
		private Line Line32=null;
		private Detail Detail=null;
		private Line Line15=null;
		private Line Line16=null;
		private Line Line17=null;
		private Line Line18=null;
		private Line Line19=null;
		private Line Line21=null;
		private TextBox _txtName=null;
		private TextBox _txtUnit=null;
		private TextBox _txtSymbol=null;
		private TextBox _txtSum=null;
		private TextBox _txtMemo=null;
		private TextBox _txtID=null;
		private PageFooter PageFooter=null;
		private Label Label3=null;
		private Label _lblMaker=null;
		private Label Label4=null;
		private Label _lblAuditor=null;
		private Label _lblPrintDate=null;
		private Line Line51=null;

		public Budget07A4()
		{
			// InitializeReport must come first: SetDataFields and the lines after it use Detail,
			// the text boxes and _lblPrintDate, which are null until bound.
			InitializeReport();
			SetDataFields();
			// Two columns filled AcrossDown: records go left, right, then the next row. The row
			// count in Budget07A4_PageEnd assumes this pairing.
			Detail.ColumnCount = 2;
			Detail.ColumnDirection = ColumnDirection.AcrossDown;

			_dataLines = 0;
			_pageLines = new ArrayList();

			// The print time is fixed when the report object is built, not when it runs or prints;
			// SetProjectInfo may hide it.
			_lblPrintDate.Text = "打印时间："+DateTime.Now.ToString();
			Detail.BeforePrint += new EventHandler(Detail_BeforePrint);

		}

		/// <summary>
		/// Copies the bag's values into header and footer labels; call it before the report runs so
		/// the text is rendered.
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag leaves every label as the layout defined it and also leaves the print
			// date visibility unchanged.
			if(bag == null)
				return;
			_lblProjectName.Text = bag.Name;
			_lblProjectRange.Text = bag.Range;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		/// <summary>
		/// Reads and writes the header label directly, so a value set here shows on every page
		/// header.
		/// </summary>
		public string ReportName
		{
			get{return _lblReportName.Text;}
			set{_lblReportName.Text = value;}
		}
		public string ReportTitle
		{
			get{return _lblReportTitle.Text;}
			set{_lblReportTitle.Text = value;}
		}

		/// <summary>
		/// The data source must supply columns with exactly these names for the detail text boxes
		/// to be filled.
		/// </summary>
		private void SetDataFields()
		{
			this._txtID.DataField		= "序号";
			this._txtName.DataField		= "名称";
			this._txtUnit.DataField		= "单位";
			this._txtSymbol.DataField	= "代号";
			this._txtSum.DataField		= "预算金额";
			this._txtMemo.DataField		= "备注";
		}

		#region ActiveReports 样式应和

		private void Budget07A4_FetchData(object sender, FetchEventArgs eArgs)
		{
			// The final FetchData call with EOF set carries no record, so it is not counted.
			if(!eArgs.EOF)
			{
				_dataLines++;
			}
		}

		/// <summary>
		/// Converts the page's record count to table rows, the count halved and rounded up while
		/// ColumnCount is 2; for example, 7 records give (7 + 2 - 1) / 2 = 4 rows.
		/// </summary>
		private void Budget07A4_PageEnd(object sender, EventArgs eArgs)
		{
			//一行是两列
			int lines = (_dataLines + Detail.ColumnCount - 1) / 2;
			_pageLines.Add(lines);
			// Reset so the next page counts only its own records.
			_dataLines = 0;
		}

		#endregion

		/// <summary>
		/// Runs once after all pages are rendered and draws one vertical rule per page straight
		/// onto the finished document pages.
		/// </summary>
		private void Budget07A4_ReportEnd(object sender, EventArgs e)
		{
			// The rule starts at Line26's end point, shifted by the left and top margins to turn
			// section coordinates into page coordinates.
			float x1 = PageSettings.Margins.Left + Line26.X2;
			float y1 = PageSettings.Margins.Top + Line26.Y2;
			for(int i=0;i<_pageLines.Count;i++)
			{
				// Cast back from the boxed int stored by Budget07A4_PageEnd.
				int lines = (int)_pageLines[i];
				// The first page's rule is one detail row shorter and the last page's one row
				// longer; with a single page both adjustments apply and cancel, so 5 rows stay 5.
				if( i == 0)
					lines -= 1;
				if(i == _pageLines.Count-1)
					lines += 1;

				// The rule ends below the page header, that many detail heights down; for example,
				// 4 rows with a detail height of 0.3 end 1.2 under the header. This assumes the
				// header has the same height on every page and each row takes exactly one
				// Detail.Height.
				float y2 = PageSettings.Margins.Top + PageHeader.Height + Detail.Height * lines;
				// Indexing the pages by i assumes Document.Pages holds at least as many pages as
				// _pageLines has entries.
				Document.Pages[i].PenWidth = 1;
				Document.Pages[i].DrawLine(x1,y1,x1,y2);
			}
		}

		#region Initial ActiveReports 报表定义代码

		/// <summary>
		/// Loads the layout resource and binds each section and control by its position. The
		/// indices must match the control order in that layout; otherwise a cast throws or a field
		/// points at the wrong control.
		/// </summary>
		public void InitializeReport()
		{
			LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget07A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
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
			// Hooks the three handlers that build and consume _pageLines: FetchData runs per
			// record, PageEnd per page, and ReportEnd once at the end.
			this.FetchData += new DataDynamics.ActiveReports.ActiveReport.FetchEventHandler(this.Budget07A4_FetchData);
			this.PageEnd +=new EventHandler(Budget07A4_PageEnd);
			this.ReportEnd += new EventHandler(Budget07A4_ReportEnd);
		}

		#endregion
	}
}
