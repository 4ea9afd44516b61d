/*
 * Builds a printable report by loading a layout resource and then mapping its sections and
 * controls to typed fields by their position in each section's control collection. The constructor
 * runs its steps in a required order. It first loads the layout and maps the controls, then binds
 * the detail text boxes to named data columns, stamps the print time, and finally attaches the
 * per-row Format and BeforePrint handlers. Callers then fill the title, name and project labels
 * through the two properties and SetProjectInfo.
 */
using System;
using DataDynamics.ActiveReports;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Summary description for BidB4_4A4.
	/// </summary>
	public class BidB4_4A4 : ActiveReportEx
	{
        
        /// <summary>
        /// Every control field stays null until InitializeReport assigns it from the loaded layout,
        /// so no member that touches these fields may run before it.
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
        private DataDynamics.ActiveReports.Label _lblProjectName = null;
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
        /// These twelve text boxes are the row's data cells, and SetDataFields gives each one a
        /// column name that the data source must supply.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox _txtID = null;
        private DataDynamics.ActiveReports.TextBox _txtName = null;
        private DataDynamics.ActiveReports.TextBox _txtUnit = null;
        private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
        private DataDynamics.ActiveReports.TextBox _txtHuman = null;
        private DataDynamics.ActiveReports.TextBox _txtMaterial = null;
        private DataDynamics.ActiveReports.TextBox _txtMachine = null;
        private DataDynamics.ActiveReports.TextBox _txtSumOfDirect = null;
        private DataDynamics.ActiveReports.TextBox _txtTotalRatio = null;
        private DataDynamics.ActiveReports.TextBox _txtTotalFee = null;
        private DataDynamics.ActiveReports.TextBox _txtSum = null;
        private DataDynamics.ActiveReports.TextBox _txtPrice = null;
        /// <summary>
        /// The maker and auditor labels are filled by SetProjectInfo, while the print date label is
        /// set once in the constructor.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.Label _lblMaker = null;
        private DataDynamics.ActiveReports.Label Label4 = null;
        private DataDynamics.ActiveReports.Label _lblAuditor = null;
        private DataDynamics.ActiveReports.Label _lblPrintDate = null;
        private DataDynamics.ActiveReports.Line Line51 = null;

		public BidB4_4A4()
		{
            // This call must come first, because SetDataFields and the print-date line dereference
            // control fields that stay null until the layout is loaded and mapped.
            InitializeReport();
            SetDataFields();
           // The timestamp is taken when the report object is constructed, not when it is run or
           // printed, so an instance kept and rendered later still shows the earlier time.
           // DateTime.ToString uses the current culture's date format.
           _lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();
            // The handlers are attached only after the controls exist, since Detail is null before
            // InitializeReport. Each construction attaches them once to its own Detail section.
            Detail.Format += new EventHandler(Detail_Format);
            Detail.BeforePrint += new EventHandler(Detail_BeforePrint);

		}
        
        /// <summary>
        /// Copies the project name, maker and auditor into the header and footer labels. A null bag
        /// returns at once, leaving those labels and the print date's visibility as the layout and
        /// constructor left them. Otherwise the print date's visibility follows ShowPrintDate as
        /// read during this call, so changing ShowPrintDate afterwards has no effect unless this
        /// method runs again.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag) 
        {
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
        /// Binds each detail text box to a data column by name. The names must match the data
        /// source's column names exactly, including the parenthesised percent suffix on the rate
        /// column, for the boxes to receive values.
        /// </summary>
        private void SetDataFields()
        {
            _txtID.DataField = "编号";
            _txtName.DataField = "项目名称";
            _txtUnit.DataField = "单位";
            _txtQuantity.DataField = "工程量";
            _txtHuman.DataField = "人工费";
            _txtMaterial.DataField = "材料费";
            _txtMachine.DataField = "机械使用费";
            _txtSumOfDirect.DataField = "工料机合计";
            _txtTotalRatio.DataField = "综合费率(%)";
            _txtTotalFee.DataField = "综合费";
            _txtSum.DataField = "合计";
            _txtPrice.DataField = "单价";


        }

        /// <summary>
        /// Passes straight through to the header label mapped from PageHeader.Controls[1]. Nothing
        /// is stored elsewhere, so the getter returns whatever the label currently holds.
        /// </summary>
        public string ReportName
        {
            get { return _lblReportName.Text; }
            set { _lblReportName.Text = value; }
        }

        /// <summary>
        /// Works the same way for the header label mapped from PageHeader.Controls[0].
        /// </summary>
        public string ReportTitle
        {
            get { return _lblReportTitle.Text; }
            set { _lblReportTitle.Text = value; }
        }

        /// <summary>
        /// Loads the layout from the named resource, located through this object's runtime type,
        /// and then maps the sections and controls.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Bid.BidB4_4A4.rpx");

            // Sections are fetched by name, so these three names must match the section names in
            // the layout.
            PageHeader = (DataDynamics.ActiveReports.PageHeader)this.Sections["PageHeader"];

            Detail = (DataDynamics.ActiveReports.Detail)this.Sections["Detail"];

            PageFooter = (DataDynamics.ActiveReports.PageFooter)this.Sections["PageFooter"];

            // The indexes below follow the order of controls inside each section of the layout. If
            // controls are added, removed or reordered there, a cast here throws
            // InvalidCastException, or, when the types happen to match, a field quietly refers to
            // the wrong control. For example, if another label took position 12, _lblProjectName
            // would hold that label and SetProjectInfo would write the project name into it.
            _lblReportTitle = (DataDynamics.ActiveReports.Label)PageHeader.Controls[0];

            _lblReportName = (DataDynamics.ActiveReports.Label)PageHeader.Controls[1];

            _txtPageTotal = (DataDynamics.ActiveReports.TextBox)PageHeader.Controls[2];

            Label15 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[3];

            Label16 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[4];

            Label17 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[5];

            Label18 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[6];

            TextBox1 = (DataDynamics.ActiveReports.TextBox)PageHeader.Controls[7];

            Line1 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[8];

            Line24 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[9];

            Label62 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[10];

            Label2 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[11];

            _lblProjectName = (DataDynamics.ActiveReports.Label)PageHeader.Controls[12];

            Line2 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[13];

            Line3 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[14];

            Line4 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[15];

            Line5 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[16];

            Line6 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[17];

            Line7 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[18];

            Line8 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[19];

            Line12 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[20];

            Line15 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[21];

            Line17 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[22];

            Line23 = (DataDynamics.ActiveReports.Line)PageHeader.Controls[23];

            Label19 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[24];

            Label20 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[25];

            Label21 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[26];

            Label22 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[27];

            Label26 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[28];

            Label27 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[29];

            Label28 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[30];

            Label99 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[31];

            Label33 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[32];

            Label34 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[33];

            Label39 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[34];

            Label40 = (DataDynamics.ActiveReports.Label)PageHeader.Controls[35];

            // Detail indexes restart at zero: positions 0 to 11 are lines, and positions 12 to 23
            // are the data text boxes that SetDataFields binds.
            Line43 = (DataDynamics.ActiveReports.Line)Detail.Controls[0];

            Line25 = (DataDynamics.ActiveReports.Line)Detail.Controls[1];

            Line27 = (DataDynamics.ActiveReports.Line)Detail.Controls[2];

            Line28 = (DataDynamics.ActiveReports.Line)Detail.Controls[3];

            Line30 = (DataDynamics.ActiveReports.Line)Detail.Controls[4];

            Line31 = (DataDynamics.ActiveReports.Line)Detail.Controls[5];

            Line32 = (DataDynamics.ActiveReports.Line)Detail.Controls[6];

            Line33 = (DataDynamics.ActiveReports.Line)Detail.Controls[7];

            Line39 = (DataDynamics.ActiveReports.Line)Detail.Controls[8];

            Line40 = (DataDynamics.ActiveReports.Line)Detail.Controls[9];

            Line41 = (DataDynamics.ActiveReports.Line)Detail.Controls[10];

            Line42 = (DataDynamics.ActiveReports.Line)Detail.Controls[11];

            _txtID = (DataDynamics.ActiveReports.TextBox)Detail.Controls[12];

            _txtName = (DataDynamics.ActiveReports.TextBox)Detail.Controls[13];

            _txtUnit = (DataDynamics.ActiveReports.TextBox)Detail.Controls[14];

            _txtQuantity = (DataDynamics.ActiveReports.TextBox)Detail.Controls[15];

            _txtHuman = (DataDynamics.ActiveReports.TextBox)Detail.Controls[16];

            _txtMaterial = (DataDynamics.ActiveReports.TextBox)Detail.Controls[17];

            _txtMachine = (DataDynamics.ActiveReports.TextBox)Detail.Controls[18];

            _txtSumOfDirect = (DataDynamics.ActiveReports.TextBox)Detail.Controls[19];

            _txtTotalRatio = (DataDynamics.ActiveReports.TextBox)Detail.Controls[20];

            _txtTotalFee = (DataDynamics.ActiveReports.TextBox)Detail.Controls[21];

            _txtSum = (DataDynamics.ActiveReports.TextBox)Detail.Controls[22];

            _txtPrice = (DataDynamics.ActiveReports.TextBox)Detail.Controls[23];

            // The footer holds positions 0 to 5. Positions 1, 3 and 4 are the labels written by
            // SetProjectInfo and the constructor.
            Label3 = (DataDynamics.ActiveReports.Label)PageFooter.Controls[0];

            _lblMaker = (DataDynamics.ActiveReports.Label)PageFooter.Controls[1];

            Label4 = (DataDynamics.ActiveReports.Label)PageFooter.Controls[2];

            _lblAuditor = (DataDynamics.ActiveReports.Label)PageFooter.Controls[3];

            _lblPrintDate = (DataDynamics.ActiveReports.Label)PageFooter.Controls[4];

            Line51 = (DataDynamics.ActiveReports.Line)PageFooter.Controls[5];

        }

        /// <summary>
        /// Runs for every detail row, after the fields are bound and before the row is rendered.
        /// The quantity, the three cost columns, the direct cost total, the rate, the fee, the total
        /// and the unit price pass through FormatNumberField. The ID, name and unit columns do not.
        /// </summary>
        private void Detail_Format(object sender, EventArgs e)
        {
            // The same control objects are reused for every row, so each call works on the values
            // just bound for the current row rather than on a per-row copy.
            FormatNumberField(_txtQuantity);
            FormatNumberField(_txtHuman);
            FormatNumberField(_txtMaterial);
            FormatNumberField(_txtMachine);
            FormatNumberField(_txtSumOfDirect);
            FormatNumberField(_txtTotalRatio);
            FormatNumberField(_txtTotalFee);
            FormatNumberField(_txtSum);
            FormatNumberField(_txtPrice);
        }
		
	}
}
