/*
 * Builds a tabular report from an embedded ActiveReports layout whose eight middle columns are
 * named at run time. The constructor loads the layout, picks up each control by its position in
 * its section, binds the detail text boxes to data fields, sets the column headings and stamps the
 * print time. Before the report runs, callers fill the header and footer through SetProjectInfo
 * and the name and title properties. While it renders, each page start writes a page number offset
 * by GroupNo and GroupCount, and at report end a page total is drawn onto every finished page.
 */
using System.ComponentModel;
using System.Drawing;

namespace CyvaNo.RoadBudgetApp.Reports
{
	public partial class Budget02A4 : ActiveReportEx
	{
		/// <summary>
		/// Position of this report within a group of GroupCount reports. It is used as the offset
		/// in the page-number formula in Budget02A4_PageStart. The constructor sets it to 1.
		/// </summary>
		private int _groupNo;
		/// <summary>
		/// Number of reports whose pages share one numbering sequence. It scales both the per-page
		/// number and the drawn total. The constructor sets it to 1, which makes the numbering
		/// plain 1, 2, 3.
		/// </summary>
		private int _groupCount;

        /// <summary>
        /// Each control field below stays null until InitializeReport takes it from the loaded
        /// layout. Any use before that call throws a NullReferenceException.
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

		public Budget02A4(string[] dynamicFields)
		{
			// The layout has to be loaded first. SetDataFields, the print date label and the
			// Detail event subscription all work on controls that are still null before this call.
			InitializeReport();
			SetDataFields(dynamicFields);

			// These defaults make the page number equal the real page number and the total equal
			// the real page count. Callers that print several reports in one sequence override
			// them through GroupNo and GroupCount.
			_groupNo = 1;
			_groupCount = 1;
		    // The text is captured once, when the report is built, not when it prints.
		    // SetProjectInfo may later hide this label, depending on ShowPrintDate.
		    _lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
		    Detail.BeforePrint += Detail_BeforePrint;
		}

        /// <summary>
        /// Every name in dynamicFields becomes a data field, but only the first eight appear in the
        /// report. The array must hold at least eight entries, or the indexing below throws
        /// IndexOutOfRangeException. A null array throws at the foreach. Names beyond the eighth
        /// are registered but not shown.
        /// </summary>
        void SetDataFields(string[] dynamicFields)
        {
            // Registering the names in Fields lets the data source supply values for these
            // columns, because they are not declared in the layout.
            foreach (var field in dynamicFields)
            {
                Fields.Add(field);
            }

            // The dynamic columns map by position. For example, dynamicFields[2] feeds the third
            // item text box and also becomes the third heading, so headings and values stay
            // aligned as long as both lists use the same index.
            _txtItem1.DataField = dynamicFields[0];
            _txtItem2.DataField = dynamicFields[1];
            _txtItem3.DataField = dynamicFields[2];
            _txtItem4.DataField = dynamicFields[3];
            _txtItem5.DataField = dynamicFields[4];
            _txtItem6.DataField = dynamicFields[5];
            _txtItem7.DataField = dynamicFields[6];
            _txtItem8.DataField = dynamicFields[7];

            // Each heading shows the raw field name, so the strings passed in double as the
            // visible column titles.
            _lblItem1.Text = dynamicFields[0];
            _lblItem2.Text = dynamicFields[1];
            _lblItem3.Text = dynamicFields[2];
            _lblItem4.Text = dynamicFields[3];
            _lblItem5.Text = dynamicFields[4];
            _lblItem6.Text = dynamicFields[5];
            _lblItem7.Text = dynamicFields[6];
            _lblItem8.Text = dynamicFields[7];

			// The remaining detail columns bind to fixed field names. The data source must supply
			// columns with exactly these names, or those boxes print empty.
			_txtID.DataField = "序号";
			_txtName.DataField = "规格名称";
			_txtUnit.DataField = "单位";
			_txtQuantity.DataField = "总数量";
            _txtWastageRatio.DataField = "场外运输损耗率(%)";
            _txtWastageQuantity.DataField = "场外运输损耗量";
        }

        /// <summary>
        /// A null bag returns at once and changes nothing, so the project labels keep their layout
        /// text and the print date keeps its current visibility. A non-null bag overwrites all four
        /// labels, including with null values, and sets the print date visibility from
        /// ShowPrintDate.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            if (bag == null)
            {
                return;
            }
            _lblProjectName.Text = bag.Name;
            _lblProjectRange.Text = bag.Range;
            _lblMaker.Text = bag.Maker;
            _lblAuditor.Text = bag.Auditor;
            _lblPrintDate.Visible = ShowPrintDate;
        }

        /// <summary>
        /// Wraps the header label directly, so reading it returns whatever the label currently
        /// shows, including the layout's own text if the property was never set.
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

        /// <summary>
        /// Same pass-through pattern as ReportName, but for the title label in the page header.
        /// </summary>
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

        /// <summary>
        /// Must be set before the report runs. Budget02A4_PageStart reads it for every page, so a
        /// change during rendering affects only the pages that come after it.
        /// </summary>
        public int GroupNo
        {
            get
            {
                return _groupNo;
            }
            set
            {
                _groupNo = value;
            }
        }

        /// <summary>
        /// Also used by Budget02A4_ReportEnd to scale the total. A value of 0 makes every page
        /// number equal GroupNo and makes the drawn total 0.
        /// </summary>
        public int GroupCount
        {
            get
            {
                return _groupCount;
            }
            set
            {
                _groupCount = value;
            }
        }

        /// <summary>
        /// Runs at the start of every page, through the PageStart hookup in InitializeReport. The
        /// formula assigns this report every GroupCount-th number, starting at GroupNo. For
        /// example, with GroupCount 3 and GroupNo 2, pages 1, 2 and 3 show 2, 5 and 8; with the
        /// defaults of 1 and 1, page 4 shows 4.
        /// </summary>
        private void Budget02A4_PageStart(object sender, System.EventArgs eArgs)
        {
            int backPageNo = (this.PageNumber - 1) * _groupCount + _groupNo;
            _txtPageNo.Text = backPageNo.ToString();
        }

        /// <summary>
        /// The page total can only be known after every page is rendered. So instead of binding a
        /// text box, this handler paints the number onto each finished page. For example, 4
        /// rendered pages with GroupCount 3 give a total of 12 on every page.
        /// </summary>
        private void Budget02A4_ReportEnd(object sender, System.EventArgs eArgs)
        {
            int totalPage = this.Document.Pages.Count * _groupCount;
            // The text box's position is relative to the page header section. Adding the page
            // margins turns it into a position on the physical page, which assumes the header
            // begins at the top margin. If the header is moved or the margins change in the
            // layout, the drawn total shifts with them.
            RectangleF loRectF = new RectangleF(
                new PointF(_txtPageTotal.Left + this.PageSettings.Margins.Left, _txtPageTotal.Top + this.PageSettings.Margins.Top),
                _txtPageTotal.Size);

            foreach (DataDynamics.ActiveReports.Document.Page page in this.Document.Pages)
            {
                // The page's drawing state is copied from the text box before each DrawText call,
                // so the painted total matches the designed box in color, font and alignment.
                page.ForeColor = _txtPageTotal.ForeColor;
                page.TextAlignment = _txtPageTotal.Alignment;
                page.VerticalTextAlignment = _txtPageTotal.VerticalAlignment;
                page.Font = _txtPageTotal.Font;
                page.DrawText(totalPage.ToString(), loRectF);
            }
        }
		#region ActiveReports Designer generated code
        /// <summary>
        /// Controls are taken from each section by index, not by name. Their order in the embedded
        /// .rpx file must therefore match these indices exactly. Reordering or adding controls in
        /// the designer shifts the indices, which either throws InvalidCastException or silently
        /// binds the wrong control.
        /// </summary>
        public void InitializeReport() {
            // The layout is read from an embedded resource found by this type's assembly and the
            // given resource name. If the resource is renamed or moved, the load fails before any
            // control is bound.
            this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget02A4.rpx");

            // Sections are looked up by name. The three section fields must be assigned before the
            // control lookups below, which index into them.
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Label14 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[18]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
            this._txtPageNo = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[23]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
            this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
            this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
            this.Label64 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
            this.Line26 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
            this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
            this.Line28 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
            this.Line29 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
            this.Line30 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
            this.Line31 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
            this.Line32 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
            this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
            this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[37]));
            // The item headings do not follow their numbers in the layout's control order. For
            // example, index 38 is the eighth heading and index 44 is the first, so the
            // name-to-index pairing here is what keeps each heading above its matching column.
            this._lblItem8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[38]));
            this._lblItem3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[39]));
            this._lblItem4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[40]));
            this._lblItem6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[41]));
            this._lblItem5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[42]));
            this._lblItem7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[43]));
            this._lblItem1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[44]));
            this._lblItem2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[45]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.Line25 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
            this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.Line33 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
            this.Line34 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this.Line35 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            this.Line36 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
            this.Line37 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
            this.Line38 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
            this.Line39 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
            this.Line40 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
            this.Line41 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
            this.Line42 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
            this.Line43 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
            this.Line44 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[17]));
            this._txtItem1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this._txtItem2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this._txtItem3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
            this._txtItem4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
            this._txtItem5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
            this._txtItem6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[23]));
            this._txtItem7 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[24]));
            this._txtItem8 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[25]));
            this._txtWastageRatio = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[26]));
            this._txtWastageQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[27]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
            this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
            this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
            this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
            // The page-number and page-total handlers are attached only here. A report built
            // without calling InitializeReport would show neither the per-page number nor the
            // drawn total.
            this.PageStart += new System.EventHandler(this.Budget02A4_PageStart);
            this.ReportEnd += new System.EventHandler(this.Budget02A4_ReportEnd);
        }
		#endregion
	}
}
