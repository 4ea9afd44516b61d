/*
 * Builds a materials budget report on ActiveReports, with five pairs of columns whose field names
 * and header titles the caller supplies. The constructor loads the layout, binds each control to
 * its field by position, adds the caller's fields, binds the fixed columns and stamps the print
 * time. SetProjectInfo, ReportName and ReportTitle fill the header and footer text. During a run,
 * PageStart writes each page's number from PageNumber, GroupNo and GroupCount, and ReportEnd draws
 * the grand total onto every finished page. GroupNo and GroupCount must be set before the report
 * runs, because PageStart reads them on every page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{	
	/// <summary>
	/// A report whose page numbers can be spread across a set of reports: page numbers step by
	/// GroupCount, offset by GroupNo.
	/// </summary>
	public class Budget10A4 : ActiveReportEx
	{
		#region Groups & Records Define
		/// <summary>
		/// One-based offset added to every displayed page number; the constructor sets it to 1 and
		/// GroupNo can override it.
		/// </summary>
		private int _groupNo;
		/// <summary>
		/// Step between this report's displayed page numbers, and the multiplier for the drawn
		/// total; 1 gives plain numbering 1, 2, 3.
		/// </summary>
		private int _groupCount;
		#endregion
		
		#region Control Declarations
		/// <summary>
		/// Each control field below stays null until InitializeReport takes it from the loaded
		/// layout by its index in its section.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line23 = null;
		private DataDynamics.ActiveReports.Line Line24 = null;
		private DataDynamics.ActiveReports.Line Line25 = null;
		private DataDynamics.ActiveReports.Line Line26 = null;
		private DataDynamics.ActiveReports.Line Line27 = null;
		private DataDynamics.ActiveReports.Line Line28 = null;
		private DataDynamics.ActiveReports.Line Line29 = null;
		private DataDynamics.ActiveReports.Line Line30 = null;
		private DataDynamics.ActiveReports.Line Line31 = null;
		private DataDynamics.ActiveReports.Line Line32 = null;
		private DataDynamics.ActiveReports.Line Line33 = null;
		private DataDynamics.ActiveReports.Line Line34 = null;
		private DataDynamics.ActiveReports.Label Label64 = null;
		private DataDynamics.ActiveReports.Label Label65 = null;
		private DataDynamics.ActiveReports.Label Label66 = null;
		private DataDynamics.ActiveReports.Label Label67 = null;
		private DataDynamics.ActiveReports.Label Label68 = null;
		private DataDynamics.ActiveReports.Label Label69 = null;
		private DataDynamics.ActiveReports.Line Line36 = null;
		private DataDynamics.ActiveReports.Label Label70 = null;
		private DataDynamics.ActiveReports.Label Label71 = null;
		private DataDynamics.ActiveReports.Label Label72 = null;
		private DataDynamics.ActiveReports.Line Line37 = null;
		private DataDynamics.ActiveReports.Label Label73 = null;
		private DataDynamics.ActiveReports.Label Label74 = null;
		private DataDynamics.ActiveReports.Line Line38 = null;
		private DataDynamics.ActiveReports.Label Label75 = null;
		private DataDynamics.ActiveReports.Label Label76 = null;
		private DataDynamics.ActiveReports.Line Line39 = null;
		private DataDynamics.ActiveReports.Label Label77 = null;
		private DataDynamics.ActiveReports.Label Label78 = null;
		private DataDynamics.ActiveReports.Line Line40 = null;
		private DataDynamics.ActiveReports.Label Label79 = null;
		private DataDynamics.ActiveReports.Label _lblTitle1 = null;
		private DataDynamics.ActiveReports.Label _lblPrice1 = null;
		private DataDynamics.ActiveReports.Label _lblTitle2 = null;
		private DataDynamics.ActiveReports.Label _lblPrice2 = null;
		private DataDynamics.ActiveReports.Label _lblTitle3 = null;
		private DataDynamics.ActiveReports.Label _lblPrice3 = null;
		private DataDynamics.ActiveReports.Label _lblTitle4 = null;
		private DataDynamics.ActiveReports.Label _lblPrice4 = null;
		private DataDynamics.ActiveReports.Label _lblTitle5 = null;
		private DataDynamics.ActiveReports.Label _lblPrice5 = null;
		private DataDynamics.ActiveReports.Label _lblFeeRatio = null;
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
		private DataDynamics.ActiveReports.Label Label1 = null;
		private DataDynamics.ActiveReports.Label _lblProjectName = null;
		private DataDynamics.ActiveReports.Label Label63 = null;
		private DataDynamics.ActiveReports.Label Label85 = null;
		private DataDynamics.ActiveReports.Label Label86 = null;
		private DataDynamics.ActiveReports.Label Label87 = null;
		private DataDynamics.ActiveReports.Label Label88 = null;
		private DataDynamics.ActiveReports.Label Label89 = null;
		private DataDynamics.ActiveReports.Line Line58 = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line41 = null;
		private DataDynamics.ActiveReports.Line Line42 = null;
		private DataDynamics.ActiveReports.Line Line43 = null;
		private DataDynamics.ActiveReports.Line Line44 = null;
		private DataDynamics.ActiveReports.Line Line45 = null;
		private DataDynamics.ActiveReports.Line Line46 = null;
		private DataDynamics.ActiveReports.Line Line47 = null;
		private DataDynamics.ActiveReports.Line Line48 = null;
		private DataDynamics.ActiveReports.Line Line49 = null;
		private DataDynamics.ActiveReports.Line Line50 = null;
		private DataDynamics.ActiveReports.Line Line51 = null;
		private DataDynamics.ActiveReports.Line Line52 = null;
		private DataDynamics.ActiveReports.Line Line53 = null;
		private DataDynamics.ActiveReports.Line Line54 = null;
		private DataDynamics.ActiveReports.Line Line55 = null;
		private DataDynamics.ActiveReports.Line Line56 = null;
		private DataDynamics.ActiveReports.Line Line57 = null;
		private DataDynamics.ActiveReports.TextBox _txtRationSymbol = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtPrice = null;
		private DataDynamics.ActiveReports.TextBox _txtFieldFee = null;
		private DataDynamics.ActiveReports.TextBox _txtGYFee = null;
		private DataDynamics.ActiveReports.TextBox _txtR1 = null;
		private DataDynamics.ActiveReports.TextBox _txtM1 = null;
		private DataDynamics.ActiveReports.TextBox _txtR2 = null;
		private DataDynamics.ActiveReports.TextBox _txtM2 = null;
		private DataDynamics.ActiveReports.TextBox _txtR3 = null;
		private DataDynamics.ActiveReports.TextBox _txtM3 = null;
		private DataDynamics.ActiveReports.TextBox _txtR4 = null;
		private DataDynamics.ActiveReports.TextBox _txtM4 = null;
		private DataDynamics.ActiveReports.TextBox _txtR5 = null;
		private DataDynamics.ActiveReports.TextBox _txtM5 = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line59 = null;
		#endregion

		/// <summary>
		/// Both arrays need at least ten elements, indexed 0 to 9, or SetDataFields throws
		/// IndexOutOfRangeException; a null dynamicFields fails in its foreach.
		/// </summary>
		public Budget10A4(string[] dynamicFields, string[] dynamicTitles)
		{
			// 该调用是设计器所必需的。
			InitializeReport();

			// Must follow InitializeReport, since it writes to label and text box references that
			// are null until the layout is bound.
			SetDataFields(dynamicFields, dynamicTitles);

			//Groups & Records
			_groupNo = 1;
			// Defaults give plain numbering: with GroupNo 1 and GroupCount 1, page n shows n and
			// the total equals the page count.
			_groupCount = 1;

			// The time is captured once, when the report object is built, and is formatted by
			// DateTime.ToString in the current culture.
			this._lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			// Hooks Detail_BeforePrint to run for each detail row just before it prints.
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		//Dynamic Set
		private void SetDataFields(string[] dynamicFields, string[] dynamicTitles)
		{
			// Every name is registered as a report field, including any beyond the ten that are
			// bound to columns below.
			foreach (string curFld in dynamicFields)
			{
				this.Fields.Add(curFld);
			}

			// Titles alternate by index: even positions head the title columns and odd positions
			// head the price columns of the five pairs, so titles 0 and 1 go on pair 1 and titles
			// 8 and 9 on pair 5.
			this._lblTitle1.Text = dynamicTitles[0];
			this._lblPrice1.Text = dynamicTitles[1];
			this._lblTitle2.Text = dynamicTitles[2];
			this._lblPrice2.Text = dynamicTitles[3];
			this._lblTitle3.Text = dynamicTitles[4];
			this._lblPrice3.Text = dynamicTitles[5];
			this._lblTitle4.Text = dynamicTitles[6];
			this._lblPrice4.Text = dynamicTitles[7];
			this._lblTitle5.Text = dynamicTitles[8];
			this._lblPrice5.Text = dynamicTitles[9];

			// Field names follow the same even and odd pairing as the titles, so dynamicFields[i]
			// fills the column headed by dynamicTitles[i].
			this._txtR1.DataField = dynamicFields[0];
			this._txtM1.DataField = dynamicFields[1];
			this._txtR2.DataField = dynamicFields[2];
			this._txtM2.DataField = dynamicFields[3];
			this._txtR3.DataField = dynamicFields[4];
			this._txtM3.DataField = dynamicFields[5];
			this._txtR4.DataField = dynamicFields[6];
			this._txtM4.DataField = dynamicFields[7];
			this._txtR5.DataField = dynamicFields[8];
			this._txtM5.DataField = dynamicFields[9];

			// These columns use fixed field names, so the data source must supply columns with
			// exactly these names; the caller's arrays cannot rename them.
			this._txtID.DataField = "序号";
			this._txtRationSymbol.DataField = "定额代号";
			this._txtName.DataField = "材料规格名称";
			this._txtUnit.DataField = "单位";
			this._txtPrice.DataField = "料场价格";
			this._txtFieldFee.DataField = "现场经费";
			this._txtGYFee.DataField = "高原增加费";
		}

		//Set Project Info
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// With a null bag every label keeps its layout text, and the print date's visibility
			// is not touched.
			if (bag == null)
				return;

			this._lblProjectName.Text = bag.Name;
			this._lblProjectRange.Text = bag.Range;

			this._lblMaker.Text = bag.Maker;
			this._lblAuditor.Text = bag.Auditor;
			// Visibility comes from the inherited ShowPrintDate and is only applied here, so it
			// has no effect when the bag is null or SetProjectInfo is never called.
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}

		#region Public Properties

		//Report Name & Report Title
		public string ReportName
		{
			// Reads and writes the header label directly, so a value set before the run is what
			// prints.
			get { return this._lblReportName.Text; }
			set { this._lblReportName.Text = value; }
		}
		/// <summary>
		/// Same pass-through to the title label in the page header.
		/// </summary>
		public string ReportTitle
		{
			get { return this._lblReportTitle.Text; }
			set { this._lblReportTitle.Text = value; }
		}

		//Page Total
		public int GroupNo
		{
			// Read by PageStart on every page, so changing it after generation starts affects only
			// the pages that follow.
			get { return this._groupNo; }
			set { this._groupNo = value; }
		}

		/// <summary>
		/// Read by PageStart for each page number and by ReportEnd for the total, so it should not
		/// change during a run.
		/// </summary>
		public int GroupCount
		{
			get { return this._groupCount; }
			set { this._groupCount = value; }
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Runs at the start of each page and writes the displayed number into the header text box.
		/// </summary>
		private void Budget10A4_PageStart(object sender, EventArgs eArgs)
		{
			// The number is (PageNumber - 1) * GroupCount + GroupNo. With GroupCount 3 and GroupNo
			// 2, pages 1, 2 and 3 show 2, 5 and 8.
			this._txtPageNo.Text = ((this.PageNumber - 1) * this._groupCount + this._groupNo).ToString();
		}

		/// <summary>
		/// The total is only known once every page exists, so it is drawn straight onto the
		/// finished pages rather than bound through _txtPageTotal.
		/// </summary>
		private void Budget10A4_ReportEnd(object sender, EventArgs eArgs)
		{
			// The total is the page count times GroupCount: 4 pages with GroupCount 3 draws 12 on
			// each page, which matches the 3 and 12 the highest numbering reaches when GroupNo
			// equals GroupCount.
			int totalNo = this.Document.Pages.Count * this._groupCount; 
			// The control's position is relative to its section; adding the left and top margins
			// converts it to page coordinates, so the number lands where the _txtPageTotal control
			// sits in the page header.
			System.Drawing.RectangleF posRect = new RectangleF(new PointF(this._txtPageTotal.Left + this.PageSettings.Margins.Left, this._txtPageTotal.Top + this.PageSettings.Margins.Top),this._txtPageTotal.Size);

			// The same total and rectangle go onto every page, because the text box sits at the
			// same place in each page header.
			foreach (Page curPage in this.Document.Pages)
			{
				// Copies the text box's colour, alignment and font onto the page before drawing,
				// so the drawn number looks like the placeholder control it covers.
				curPage.ForeColor = this._txtPageTotal.ForeColor;
				curPage.TextAlignment = this._txtPageTotal.Alignment;
				curPage.VerticalTextAlignment = this._txtPageTotal.VerticalAlignment;
				curPage.Font = this._txtPageTotal.Font;
				curPage.DrawText(totalNo.ToString(), posRect);
			}
		}
		#endregion

		#region ActiveReports Designer generated code

		/// <summary>
		/// Controls are taken by index in each section, so adding, removing or reordering controls
		/// in the layout file shifts the indices. That either throws InvalidCastException or
		/// silently binds the wrong control.
		/// </summary>
		public void InitializeReport() 
		{
			// Loads the layout from a resource in this type's assembly; the resource name must
			// match exactly or no sections or controls exist to bind.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget10A4.rpx");
			// The section names must match those in the layout file; the casts fail if a section
			// has another type.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Page header controls, indices 0 to 64.
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line25 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Line26 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line28 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.Line29 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.Line30 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line31 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			this.Line32 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
			this.Line33 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.Line34 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Label64 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.Label65 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Label66 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Label67 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.Label68 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.Label69 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			this.Line36 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Label70 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
			this.Label71 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
			this.Label72 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this.Line37 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			this.Label73 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
			this.Label74 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
			this.Line38 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Label75 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
			this.Label76 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
			this.Line39 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
			this.Label77 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this.Label78 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			this.Line40 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			this.Label79 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[34]));
			this._lblTitle1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
			this._lblPrice1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
			this._lblTitle2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[37]));
			this._lblPrice2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[38]));
			this._lblTitle3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[39]));
			this._lblPrice3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[40]));
			this._lblTitle4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[41]));
			this._lblPrice4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[42]));
			this._lblTitle5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[43]));
			this._lblPrice5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[44]));
			this._lblFeeRatio = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[45]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[46]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[47]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[48]));
			// This text box is never given text; ReportEnd uses only its position, size and style
			// to draw the total.
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[49]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[50]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[51]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[52]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[53]));
			// PageStart writes the computed page number into this text box on each page.
			this._txtPageNo = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[54]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[55]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[56]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[57]));
			this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[58]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[59]));
			this.Label86 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[60]));
			this.Label87 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[61]));
			this.Label88 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[62]));
			this.Label89 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[63]));
			this.Line58 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[64]));
			// Detail controls, indices 0 to 33; the text boxes among them get their DataField
			// values in SetDataFields.
			this.Line41 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line42 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line43 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line44 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line45 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line46 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line47 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line48 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line49 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line50 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line52 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this.Line53 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
			this.Line54 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
			this.Line55 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
			this.Line56 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
			this.Line57 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
			this._txtRationSymbol = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
			this._txtPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
			this._txtFieldFee = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
			this._txtGYFee = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
			this._txtR1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[23]));
			this._txtM1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[24]));
			this._txtR2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[25]));
			this._txtM2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[26]));
			this._txtR3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[27]));
			this._txtM3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[28]));
			this._txtR4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[29]));
			this._txtM4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[30]));
			this._txtR5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[31]));
			this._txtM5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[32]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[33]));
			// Page footer controls, indices 0 to 5, holding the maker, auditor and print date
			// labels.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line59 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
			// Both handlers are wired here, so any code that calls InitializeReport again adds
			// them a second time and each then runs twice.
			this.PageStart += new System.EventHandler(this.Budget10A4_PageStart);
			this.ReportEnd += new System.EventHandler(this.Budget10A4_ReportEnd);
		}

		#endregion
	}
}
