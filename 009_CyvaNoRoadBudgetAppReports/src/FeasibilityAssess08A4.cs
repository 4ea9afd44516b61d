/*
 * Builds a printable report whose layout is loaded from an embedded .rpx resource and whose detail
 * rows are bound to material-cost columns: original price, supply point, transport mode, gross
 * weight, freight, off-site transport loss, procurement and storage charges, and budget unit
 * price. The constructor loads the layout and pulls each section control into a field, binds the
 * detail text boxes to data-source column names, stamps the print time, and hooks the detail
 * section's Format and BeforePrint events. Callers then fill the header and footer through
 * SetProjectInfo and the ReportName and ReportTitle properties before the report runs. While
 * rendering, Detail_Format passes eight numeric boxes through FormatNumberField for each detail
 * record.
 */
using System;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Every control field below stays null until InitializeReport runs, so nothing in this class
	/// may touch a control before the constructor has called it.
	/// </summary>
	public class FeasibilityAssess08A4 : ActiveReportEx
	{
        public FeasibilityAssess08A4()
		{
			// Windows 窗体设计器支持所必需的
			InitializeReport();

            // SetDataFields must follow InitializeReport: the text boxes it binds are only
            // assigned there, and swapping the two calls would throw a NullReferenceException on
            // the first DataField assignment.
            SetDataFields();
            // The timestamp is taken when the report object is constructed, not when it is
            // printed, so a report built now and printed later shows the construction time;
            // DateTime.ToString() uses the current culture's format. The prefix reads "print
            // time:".
            this._lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
            // The detail section raises Format once for each data record, which is where the
            // numeric boxes are reformatted.
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            // BeforePrint is raised on the same section for each record after Format, so work done
            // in Detail_BeforePrint sees values already changed by Detail_Format.
            this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
        }

        /// <summary>
        /// Copies four project strings into labels: the name and range go to page-header labels,
        /// while the maker and auditor go to page-footer labels, so they repeat on every page. Call
        /// it after construction and before the report runs.
        /// </summary>
        public void SetProjectInfo(ProjectPropertyBag bag)
        {
            // A null bag leaves every label with its text from the layout, and it also skips the
            // print-date visibility step below.
            if (bag == null)
            {
                return;
            }

            this._lblProjectName.Text = bag.Name;
            this._lblProjectRange.Text = bag.Range;
            this._lblMaker.Text = bag.Maker;
            this._lblAuditor.Text = bag.Auditor;
            // ShowPrintDate is read only at this moment, so it must be set before SetProjectInfo
            // is called; changing it afterwards does not affect the label unless this method is
            // called again.
            this._lblPrintDate.Visible = ShowPrintDate;
        }

        #region Properties

        /// <summary>
        /// Reads and writes the page-header label directly with no stored copy, so the getter
        /// returns whatever the label holds, initially the text saved in the layout.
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
        /// Same pass-through as ReportName but for a separate page-header label, so the title is
        /// repeated on every printed page.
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

        #endregion

        /// <summary>
        /// Each string must match a column name in the bound data source exactly. Renaming a column
        /// on the data side means changing it here too, otherwise that box is not tied to the
        /// column.
        /// </summary>
        private void SetDataFields()
        {
            // Sequence number, specification name, unit, original price, supply location,
            // transport mode, unit gross weight, and a note or formula explaining how the freight
            // was made up.
            _txtID.DataField = "序号";
            _txtName.DataField = "规格名称";
            _txtUnit.DataField = "单位";
            _txtOrgPrice.DataField = "原价";
            _txtAddr.DataField = "供应地点";
            _txtMethod.DataField = "运输方式";
            _txtWeight.DataField = "单位毛重";
            _txtNote.DataField = "运杂费构成说明或计算式";
            // Freight and miscellaneous charges, then original price plus those charges.
            _txtYF.DataField = "运杂费";
            _txtYJYF.DataField = "原价运杂费";

            // Off-site transport loss rate and its amount, then the procurement and storage rate
            // and its fee; each rate box sits beside the amount it produces.
            _txtSHFL.DataField = "场外运输损耗率";
            _txtSHJE.DataField = "场外运输损耗费";
            _txtBGFL.DataField = "采购及保管率";
            _txtBGJE.DataField = "采购及保管费";
            // Budget unit price; this box is left out of Detail_Format's list, so it prints
            // exactly as bound.
            _txtPrice.DataField = "预算单价";
        }

        #region ActiveReport Designer generated code
		/// <summary>
		/// Maps the loaded layout onto typed fields by section name and by position within each
		/// section; the constructor calls it first, and every other member relies on the fields it
		/// fills.
		/// </summary>
		public void InitializeReport()
		{
			// The layout comes from an embedded resource, looked up by this full name in the
			// assembly of this report type. Renaming or moving the .rpx file requires updating the
			// string.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.FeasibilityAssess.FeasibilityAssess08A4.rpx");
			// Section names must match those saved in the layout; these three fields are the ones
			// the constructor and SetProjectInfo work through.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are taken by index, so each field depends on the control order saved in the
			// .rpx: the page header holds 62 controls (0 to 61), the detail section 30 (0 to 29)
			// and the page footer 6 (0 to 5). Inserting, deleting or reordering a control in the
			// designer shifts every later index. Where the type differs this throws
			// InvalidCastException, and where it matches the wrong control is bound without any
			// error.
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
			this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Line19 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
			this.Label26 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this.Label28 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
			this.Label29 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
			this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
			this.Label32 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
			this._lblWastageRatio = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
			this._lblStockRatio = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[33]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[34]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[37]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[38]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[39]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[40]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[41]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[42]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[43]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[44]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[45]));
			this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[46]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[47]));
			this.Label86 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[48]));
			this.Label87 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[49]));
			this.Label88 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[50]));
			this.Label89 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[51]));
			this.Label90 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[52]));
			this.Label91 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[53]));
			this.Label92 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[54]));
			this.Label93 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[55]));
			this.Label94 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[56]));
			this.Label95 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[57]));
			this.Label96 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[58]));
			this.Line38 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[59]));
			this.Label97 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[60]));
			this.Label98 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[61]));
			// The detail section lists its 14 grid lines first (0 to 13), then the text boxes (14
			// to 28) and one more line at 29; _txtID sits at index 28 even though it is the first
			// column bound in SetDataFields.
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line25 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line26 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line27 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line28 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line29 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line30 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line31 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line32 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line33 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line34 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this.Line35 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
			this.Line36 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
			// The order of these detail boxes does not follow the column order in SetDataFields;
			// for example _txtSHJE is at 23 and _txtSHFL at 26. Check any layout edit against
			// these indexes, not against the binding list.
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
			this._txtOrgPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
			this._txtAddr = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
			this._txtMethod = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
			this._txtWeight = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
			this._txtNote = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
			this._txtYF = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
			this._txtYJYF = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
			this._txtSHJE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[23]));
			this._txtBGJE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[24]));
			this._txtPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[25]));
			this._txtSHFL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[26]));
			this._txtBGFL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[27]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[28]));
			this.Line39 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[29]));
			// The footer's six controls include the maker, auditor and print-date labels that
			// SetProjectInfo and the constructor write to.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
		}

		#endregion

        #region Report Logic
        
        /// <summary>
        /// Runs once per detail record. It passes eight numeric boxes, covering price, weight,
        /// freight, loss and storage amounts and their rates. The budget unit price, the sequence
        /// number and the text columns are not passed and print as bound.
        /// </summary>
        private void Detail_Format(object sender, EventArgs e)
        {
            FormatNumberField(_txtOrgPrice);
            FormatNumberField(_txtWeight);
            FormatNumberField(_txtYF);
            FormatNumberField(_txtYJYF);
            FormatNumberField(_txtSHJE);
            FormatNumberField(_txtBGJE);
            // The two rate boxes are sent through the same formatter as the money amounts, so any
            // change to FormatNumberField affects both rates and amounts.
            FormatNumberField(_txtSHFL);
            FormatNumberField(_txtBGFL);
        }

        /// <summary>
        /// These fields start as null and are assigned only by InitializeReport; the section fields
        /// PageHeader, Detail and PageFooter must be set before any control is pulled out of them.
        /// </summary>
        private DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Line Line6 = null;
        private DataDynamics.ActiveReports.Line Line7 = null;
        private DataDynamics.ActiveReports.Line Line8 = null;
        private DataDynamics.ActiveReports.Line Line9 = null;
        private DataDynamics.ActiveReports.Line Line10 = null;
        private DataDynamics.ActiveReports.Line Line11 = null;
        private DataDynamics.ActiveReports.Line Line12 = null;
        private DataDynamics.ActiveReports.Line Line13 = null;
        private DataDynamics.ActiveReports.Line Line14 = null;
        private DataDynamics.ActiveReports.Line Line15 = null;
        private DataDynamics.ActiveReports.Line Line16 = null;
        private DataDynamics.ActiveReports.Line Line17 = null;
        private DataDynamics.ActiveReports.Line Line18 = null;
        private DataDynamics.ActiveReports.Line Line20 = null;
        private DataDynamics.ActiveReports.Label Label20 = null;
        private DataDynamics.ActiveReports.Label Label21 = null;
        private DataDynamics.ActiveReports.Label Label22 = null;
        private DataDynamics.ActiveReports.Line Line19 = null;
        private DataDynamics.ActiveReports.Line Line22 = null;
        private DataDynamics.ActiveReports.Label Label23 = null;
        private DataDynamics.ActiveReports.Label Label24 = null;
        private DataDynamics.ActiveReports.Label Label25 = null;
        private DataDynamics.ActiveReports.Label Label26 = null;
        private DataDynamics.ActiveReports.Label Label27 = null;
        private DataDynamics.ActiveReports.Label Label28 = null;
        private DataDynamics.ActiveReports.Label Label29 = null;
        private DataDynamics.ActiveReports.Label Label30 = null;
        private DataDynamics.ActiveReports.Label Label31 = null;
        private DataDynamics.ActiveReports.Label Label32 = null;
        private DataDynamics.ActiveReports.Label _lblWastageRatio = null;
        private DataDynamics.ActiveReports.Label _lblStockRatio = null;
        private DataDynamics.ActiveReports.Label Label36 = null;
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
        private DataDynamics.ActiveReports.Line Line1 = null;
        private DataDynamics.ActiveReports.Label Label63 = null;
        private DataDynamics.ActiveReports.Label Label85 = null;
        private DataDynamics.ActiveReports.Label Label86 = null;
        private DataDynamics.ActiveReports.Label Label87 = null;
        private DataDynamics.ActiveReports.Label Label88 = null;
        private DataDynamics.ActiveReports.Label Label89 = null;
        private DataDynamics.ActiveReports.Label Label90 = null;
        private DataDynamics.ActiveReports.Label Label91 = null;
        private DataDynamics.ActiveReports.Label Label92 = null;
        private DataDynamics.ActiveReports.Label Label93 = null;
        private DataDynamics.ActiveReports.Label Label94 = null;
        private DataDynamics.ActiveReports.Label Label95 = null;
        private DataDynamics.ActiveReports.Label Label96 = null;
        private DataDynamics.ActiveReports.Line Line38 = null;
        private DataDynamics.ActiveReports.Label Label97 = null;
        private DataDynamics.ActiveReports.Label Label98 = null;
        /// <summary>
        /// This is the section whose Format and BeforePrint events the constructor subscribes to,
        /// so it must be assigned by InitializeReport before those subscriptions run.
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail = null;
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
        private DataDynamics.ActiveReports.Line Line35 = null;
        private DataDynamics.ActiveReports.Line Line36 = null;
        private DataDynamics.ActiveReports.TextBox _txtName = null;
        private DataDynamics.ActiveReports.TextBox _txtUnit = null;
        private DataDynamics.ActiveReports.TextBox _txtOrgPrice = null;
        private DataDynamics.ActiveReports.TextBox _txtAddr = null;
        private DataDynamics.ActiveReports.TextBox _txtMethod = null;
        private DataDynamics.ActiveReports.TextBox _txtWeight = null;
        private DataDynamics.ActiveReports.TextBox _txtNote = null;
        private DataDynamics.ActiveReports.TextBox _txtYF = null;
        private DataDynamics.ActiveReports.TextBox _txtYJYF = null;
        private DataDynamics.ActiveReports.TextBox _txtSHJE = null;
        private DataDynamics.ActiveReports.TextBox _txtBGJE = null;
        private DataDynamics.ActiveReports.TextBox _txtPrice = null;
        private DataDynamics.ActiveReports.TextBox _txtSHFL = null;
        private DataDynamics.ActiveReports.TextBox _txtBGFL = null;
        private DataDynamics.ActiveReports.TextBox _txtID = null;
        private DataDynamics.ActiveReports.Line Line39 = null;
        /// <summary>
        /// The footer section field, resolved by name in InitializeReport; its controls are indexed
        /// from zero within this section alone, separate from the header and detail numbering.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.Label _lblMaker = null;
        private DataDynamics.ActiveReports.Label Label4 = null;
        private DataDynamics.ActiveReports.Label _lblAuditor = null;
        private DataDynamics.ActiveReports.Label _lblPrintDate = null;
        private DataDynamics.ActiveReports.Line Line51 = null;
        #endregion
	}
}
