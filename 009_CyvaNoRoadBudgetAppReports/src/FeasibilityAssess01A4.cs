/*
 * Lays out an ActiveReports report from an embedded layout file, binds its detail row to fixed
 * column names plus four caller-chosen columns, and fills the header and footer with project data.
 * The constructor loads the layout, wires the controls, then binds the fields; callers set the
 * project info, name, title and grouping before the report runs. During the run, PageStart writes
 * each page number from the grouping fields, and ReportEnd stamps the total page count onto every
 * finished page, because that count is only known once layout is complete.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
	
namespace CyvaNo.RoadBudgetApp.Reports
{
	public class FeasibilityAssess01A4 : ActiveReportEx
	{
		/// <summary>
		/// One-based position of this report among _groupCount reports whose page numbers are
		/// interleaved; read on every PageStart.
		/// </summary>
		int _groupNo;
		/// <summary>
		/// Number of interleaved reports sharing one page sequence; multiplies both the page number
		/// step and the total count, so 1 gives plain sequential numbering.
		/// </summary>
		int _groupCount;

		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label Label1;
		private DataDynamics.ActiveReports.Label _lblProjectName;
		private DataDynamics.ActiveReports.Label _lblReportTitle;
		private DataDynamics.ActiveReports.Label _lblReportName;
		private DataDynamics.ActiveReports.TextBox _txtPageTotal;
		private DataDynamics.ActiveReports.Label Label15;
		private DataDynamics.ActiveReports.Label Label16;
		private DataDynamics.ActiveReports.Label Label17;
		private DataDynamics.ActiveReports.Label Label18;
		private DataDynamics.ActiveReports.TextBox _txtPageNo;
		private DataDynamics.ActiveReports.Label Label62;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line34;
		private DataDynamics.ActiveReports.Label Label8;
		private DataDynamics.ActiveReports.Label Label9;
		private DataDynamics.ActiveReports.Label Label10;
		private DataDynamics.ActiveReports.Label Label12;
		private DataDynamics.ActiveReports.Label Label14;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line12;
		private DataDynamics.ActiveReports.Line Line14;
		private DataDynamics.ActiveReports.Line Line16;
		private DataDynamics.ActiveReports.Label Label19;
		private DataDynamics.ActiveReports.Line Line20;
		private DataDynamics.ActiveReports.Line Line27;
		private DataDynamics.ActiveReports.Label Label63;
		private DataDynamics.ActiveReports.Line Line30;
		private DataDynamics.ActiveReports.Line Line32;
		private DataDynamics.ActiveReports.Label Label85;
		private DataDynamics.ActiveReports.Label _lblColumn2;
		private DataDynamics.ActiveReports.Label _lblColumn3;
		private DataDynamics.ActiveReports.Label _lblColumn4;
		private DataDynamics.ActiveReports.Label _lblColumn1;
		private DataDynamics.ActiveReports.Line Line35;
		private DataDynamics.ActiveReports.Line Line36;
		private DataDynamics.ActiveReports.Label Label86;
		private DataDynamics.ActiveReports.Label Label87;
		private DataDynamics.ActiveReports.Line Line49;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Line Line48;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.TextBox _txtName;
		private DataDynamics.ActiveReports.TextBox _txtUnit;
		private DataDynamics.ActiveReports.TextBox _txtQuantity;
		private DataDynamics.ActiveReports.TextBox _txtID;
		private DataDynamics.ActiveReports.Line Line33;
		private DataDynamics.ActiveReports.Line Line37;
		private DataDynamics.ActiveReports.Line Line38;
		private DataDynamics.ActiveReports.Line Line40;
		private DataDynamics.ActiveReports.Line Line42;
		private DataDynamics.ActiveReports.Line Line44;
		private DataDynamics.ActiveReports.Line Line45;
		private DataDynamics.ActiveReports.Line Line46;
		private DataDynamics.ActiveReports.TextBox _txtItem1;
		private DataDynamics.ActiveReports.TextBox _txtItem2;
		private DataDynamics.ActiveReports.TextBox _txtItem3;
		private DataDynamics.ActiveReports.TextBox _txtItem4;
		private DataDynamics.ActiveReports.TextBox _txtECIndex;
		private DataDynamics.ActiveReports.TextBox _txtScale;
		private DataDynamics.ActiveReports.Line Line50;
		private DataDynamics.ActiveReports.TextBox _txtNote;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label _lblMaker;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label _lblAuditor;
		private DataDynamics.ActiveReports.Label _lblPrintDate;
		private DataDynamics.ActiveReports.Line Line51;

		/// <summary>
		/// InitializeReport must run first, because SetDataFields writes to controls that are null
		/// until the layout has been loaded and wired.
		/// </summary>
		public FeasibilityAssess01A4(string[] dynamicFields)
		{
			InitializeReport();
			SetDataFields(dynamicFields);

			// Defaults of 1 and 1 make page N print as N, until GroupNo and GroupCount are
			// changed.
			_groupNo = 1;
			_groupCount = 1;

			// The timestamp is taken when the report object is built, not when it is run or
			// printed.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}
		/// <summary>
		/// Needs at least four names, or the indexing below throws. Names past the fourth are still
		/// registered as fields but bound to no control. Each of the first four names serves both
		/// as the bound field and as its column caption.
		/// </summary>
		private void SetDataFields(string[] dynamicFields)
		{
			// Registers every name as a report field so the four item text boxes below can bind to
			// them.
			foreach(string field in dynamicFields)
			{
				this.Fields.Add(field);
			}

			_txtItem1.DataField = dynamicFields[0];
			_txtItem2.DataField = dynamicFields[1];
			_txtItem3.DataField = dynamicFields[2];
			_txtItem4.DataField = dynamicFields[3];

			_lblColumn1.Text = dynamicFields[0];
			_lblColumn2.Text = dynamicFields[1];
			_lblColumn3.Text = dynamicFields[2];
			_lblColumn4.Text = dynamicFields[3];

			// The remaining detail columns are bound to fixed names, so the data source must
			// supply columns with exactly these names.
			_txtID.DataField = "项次";
			_txtName.DataField = "工程或费用名称";
			_txtUnit.DataField = "单位";
			_txtQuantity.DataField = "总数量";
            _txtECIndex.DataField = "技术经济指标";
			_txtScale.DataField = "各项费用比例(%)";
			_txtNote.DataField = "备注";
		}
		/// <summary>
		/// A null bag returns early and leaves the project name, maker, auditor and print-date
		/// visibility as they were.
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			if (bag == null) return;

			_lblProjectName.Text = bag.Name;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;

			_lblPrintDate.Visible = ShowPrintDate;
		}
		public string ReportName
		{
			get { return _lblReportName.Text; }
			set { _lblReportName.Text = value; }
		}
		public string ReportTitle
		{
			get { return _lblReportTitle.Text; }
			set { _lblReportTitle.Text = value; }
		}
		/// <summary>
		/// Not validated; it must be set before the report runs, since PageStart reads it for every
		/// page.
		/// </summary>
		public int GroupNo
		{
			get { return _groupNo; }
			set { _groupNo = value; }
		}

		/// <summary>
		/// Like GroupNo, this is read during the run; a value of 0 makes every page number equal
		/// GroupNo and the printed total 0.
		/// </summary>
		public int GroupCount
		{
			get { return _groupCount; }
			set { _groupCount = value; }
		}

		/// <summary>
		/// Page number = (PageNumber − 1) × _groupCount + _groupNo. For example, with GroupCount 3
		/// and GroupNo 2, local pages 1, 2, 3 print as 2, 5, 8, so three reports numbered this way
		/// fill one sequence between them.
		/// </summary>
		private void FeasibilityAssess01A4_PageStart(object sender, EventArgs eArgs)
		{
			_txtPageNo.Text = (((PageNumber - 1) * _groupCount) + _groupNo).ToString();
		}

		/// <summary>
		/// The page total cannot be bound like other fields, because the page count is unknown
		/// until every page has been laid out, so it is drawn onto each finished page here.
		/// </summary>
		private void FeasibilityAssess01A4_ReportEnd(object sender, EventArgs eArgs)
		{
			// For example, 5 pages with GroupCount 3 gives a total of 15, matching the interleaved
			// numbering from PageStart.
			int totalPage = Document.Pages.Count * _groupCount;

			// The text box position is relative to the page header section, so the page margins
			// are added to get page coordinates. This relies on the header starting at the top
			// margin.
			RectangleF totalPageRect = new RectangleF(new PointF(_txtPageTotal.Left + PageSettings.Margins.Left, _txtPageTotal.Top + PageSettings.Margins.Top), _txtPageTotal.Size);
			foreach (Page page in Document.Pages)
			{
				// Copies the text box's colour, alignment and font onto the page so the drawn
				// total looks as if the text box itself had printed it.
				page.ForeColor = _txtPageTotal.ForeColor;
				page.TextAlignment = _txtPageTotal.Alignment;
				page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
				page.Font = _txtPageTotal.Font;

				page.DrawText(totalPage.ToString(), totalPageRect);
			}
		}

		/// <summary>
		/// Controls are fetched by their index within each section of the layout, so adding,
		/// removing or reordering controls in the layout file mis-assigns these fields or throws
		/// InvalidCastException.
		/// </summary>
		public void InitializeReport()
		{
			// The layout is loaded as an embedded resource under this fully qualified name;
			// renaming or moving the layout file breaks this lookup.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.FeasibilityAssess.FeasibilityAssess01A4.rpx");
			this.PageHeader = (DataDynamics.ActiveReports.PageHeader)this.Sections["PageHeader"];
			this.Detail = (DataDynamics.ActiveReports.Detail)this.Sections["Detail"];
			this.PageFooter = (DataDynamics.ActiveReports.PageFooter)this.Sections["PageFooter"];
			this.Label1 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[0];
			this._lblProjectName = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[1];
			this._lblReportTitle = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[2];
			this._lblReportName = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[3];
			this._txtPageTotal = (DataDynamics.ActiveReports.TextBox)this.PageHeader.Controls[4];
			this.Label15 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[5];
			this.Label16 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[6];
			this.Label17 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[7];
			this.Label18 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[8];
			this._txtPageNo = (DataDynamics.ActiveReports.TextBox)this.PageHeader.Controls[9];
			this.Label62 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[10];
			this.Line1 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[11];
			this.Line34 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[12];
			this.Label8 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[13];
			this.Label9 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[14];
			this.Label10 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[15];
			this.Label12 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[16];
			this.Label14 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[17];
			this.Line6 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[18];
			this.Line12 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[19];
			this.Line14 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[20];
			this.Line16 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[21];
			this.Label19 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[22];
			this.Line20 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[23];
			this.Line27 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[24];
			this.Label63 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[25];
			this.Line30 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[26];
			this.Line32 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[27];
			this.Label85 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[28];
			this._lblColumn2 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[29];
			this._lblColumn3 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[30];
			this._lblColumn4 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[31];
			this._lblColumn1 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[32];
			this.Line35 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[33];
			this.Line36 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[34];
			this.Label86 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[35];
			this.Label87 = (DataDynamics.ActiveReports.Label)this.PageHeader.Controls[36];
			this.Line49 = (DataDynamics.ActiveReports.Line)this.PageHeader.Controls[37];
			this.Line48 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[0];
			this.Line7 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[1];
			this._txtName = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[2];
			this._txtUnit = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[3];
			this._txtQuantity = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[4];
			this._txtID = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[5];
			this.Line33 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[6];
			this.Line37 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[7];
			this.Line38 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[8];
			this.Line40 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[9];
			this.Line42 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[10];
			this.Line44 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[11];
			this.Line45 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[12];
			this.Line46 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[13];
			this._txtItem1 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[14];
			this._txtItem2 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[15];
			this._txtItem3 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[16];
			this._txtItem4 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[17];
			this._txtECIndex = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[18];
			this._txtScale = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[19];
			this.Line50 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[20];
			this._txtNote = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[21];
			this.Label3 = (DataDynamics.ActiveReports.Label)this.PageFooter.Controls[0];
			this._lblMaker = (DataDynamics.ActiveReports.Label)this.PageFooter.Controls[1];
			this.Label4 = (DataDynamics.ActiveReports.Label)this.PageFooter.Controls[2];
			this._lblAuditor = (DataDynamics.ActiveReports.Label)this.PageFooter.Controls[3];
			this._lblPrintDate = (DataDynamics.ActiveReports.Label)this.PageFooter.Controls[4];
			this.Line51 = (DataDynamics.ActiveReports.Line)this.PageFooter.Controls[5];
			// These handlers are attached here rather than in the constructor, so any code that
			// calls InitializeReport gets the page numbering and total-page drawing.
			this.PageStart += new EventHandler(FeasibilityAssess01A4_PageStart);
			this.ReportEnd += new EventHandler(FeasibilityAssess01A4_ReportEnd);
		}
	}
}
