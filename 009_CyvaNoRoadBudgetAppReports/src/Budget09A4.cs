/*
 * Builds a printable ActiveReports table of priced items, one row per data record, whose layout
 * comes from an embedded .rpx resource. The constructor loads that layout, binds each field to the
 * control at a fixed position in its section, maps fifteen row text boxes to named data columns,
 * stamps a print time and subscribes to detail-section events. Callers then fill the header and
 * footer through SetProjectInfo and the ReportName and ReportTitle properties. As each row is
 * formatted, nine numeric boxes go through FormatNumberField.
 */
using System;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports
{
	public class Budget09A4 : ActiveReportEx
	{
		#region Controls
		/// <summary>
		/// The header, detail and footer section fields are read from the loaded layout by section
		/// name. The control fields below them are read by index within their section, so each
		/// field's type must match the control stored at that position.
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
		/// <summary>
		/// The shown code only assigns these two header labels in InitializeReport and never sets
		/// their text, so they show whatever the layout defines.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblWastageRatio = null;
		private DataDynamics.ActiveReports.Label _lblStockRatio = null;
		private DataDynamics.ActiveReports.Label Label36 = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Label Label1 = null;
		private DataDynamics.ActiveReports.Label _lblProjectName = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		private DataDynamics.ActiveReports.Label _lblProjectRange = null;
		private DataDynamics.ActiveReports.Label _lblReportName = null;
		/// <summary>
		/// The shown code only assigns this header text box and never sets its text or data field,
		/// so its content comes from the layout.
		/// </summary>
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
		/// The detail section repeats once per data record. The constructor attaches the Format
		/// handler and the BeforePrint handler to it, so they only fire if InitializeReport has
		/// already assigned this field.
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
		/// <summary>
		/// These fifteen detail text boxes are the only controls given data fields in
		/// SetDataFields. Every other line and label in the layout is static.
		/// </summary>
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
		/// The page footer holds the maker, auditor and print-time labels. SetProjectInfo sets the
		/// first two, and the constructor and SetProjectInfo both touch the third.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;
		#endregion

		#region "Ctor"
		/// <summary>
		/// The order matters: InitializeReport must run first because every control field stays
		/// null until the layout is loaded and indexed. Without it, SetDataFields, the print-date
		/// assignment and the event subscriptions would all throw NullReferenceException.
		/// </summary>
		public Budget09A4()
		{
			InitializeReport();
			SetDataFields();

			 // The timestamp is taken once, when the report object is built, not when pages are
			 // rendered. A report built and printed later still shows its construction time.
			 // ToString uses the current culture's date format.
			 _lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			// The handlers are attached after the layout load because Detail is only assigned
			// there. Each new instance adds its own handler to its own Detail section.
			this.Detail.Format +=new EventHandler(Detail_Format);
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// This copies project details into the header and footer labels. It should be called after
		/// construction and before the report runs, because the labels are only read when pages are
		/// generated.
		/// </summary>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// With a null bag the method returns early and changes nothing. The labels keep their
			// layout text, and the print-date label keeps the visibility it had in the layout.
			if(bag == null)
			{
				return;
			}

			_lblProjectName.Text = bag.Name;
			_lblProjectRange.Text = bag.Range;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;
			// Visibility is only switched here, from the ShowPrintDate value at call time. If
			// ShowPrintDate changes later, this label does not follow it unless SetProjectInfo is
			// called again.
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		/// <summary>
		/// This property reads and writes the header label directly. It holds no value of its own,
		/// so the getter returns the layout's text until a caller sets it.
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
		/// This works like ReportName but on the title label. Both properties work on any
		/// constructed instance, because the constructor always assigns the labels.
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
		/// Each DataField must equal a column name in the bound data source character for
		/// character. A name that does not match leaves that box without a bound value, and nothing
		/// here checks for it. Renaming a column in the data means changing the string here too.
		/// </summary>
		private void SetDataFields()
		{
			// The row number and the five text columns (name, unit, supply place, transport method
			// and the note) are bound here but left out of Detail_Format, so they print as the
			// data supplies them.
			_txtID.DataField = "序号";
			_txtName.DataField = "规格名称";
			_txtUnit.DataField = "单位";
			_txtOrgPrice.DataField = "原价";
			_txtAddr.DataField = "供应地点";
			_txtMethod.DataField = "运输方式";
			_txtWeight.DataField = "单位毛重";
			_txtNote.DataField = "运杂费构成说明或计算式";
			_txtYF.DataField = "运杂费";
			_txtYJYF.DataField = "原价运杂费";
			// Both rate columns are bound to boxes that Detail_Format also formats, like the
			// amount columns.
			_txtSHFL.DataField = "场外运输损耗率";
			_txtSHJE.DataField = "场外运输损耗费";
			_txtBGFL.DataField = "采购及保管率";
			_txtBGJE.DataField = "采购及保管费";
			_txtPrice.DataField = "预算单价";
		}
		#endregion

		#region Initializer

		/// <summary>
		/// LoadLayout receives this type together with the resource name, and the name must match
		/// the embedded .rpx resource exactly. After the load, controls are found by section name
		/// and then by position.
		/// </summary>
		public  void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget09A4.rpx");
			// The section names must match those in the .rpx. A missing name or another section
			// type makes the cast or a later access fail.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// The indices follow the order in which controls are stored in the .rpx. Adding,
			// deleting or reordering a control in the layout designer shifts every later index. A
			// shift can throw InvalidCastException when a Line and a Label swap places, or
			// silently bind the wrong control when both are the same type. The header holds 62
			// controls, indices 0 through 61.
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
			// The wastage-ratio and stock-ratio labels sit at indices 29 and 30, between ordinary
			// labels. Changing the controls before them moves these as well.
			this._lblWastageRatio = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[29]));
			this._lblStockRatio = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[31]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[33]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[34]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[35]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[37]));
			// The header mixes TextBox controls in with the labels, at 38 and 43. These two casts
			// fail if a label ends up at either position.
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
			// Indexing starts again at 0 for the detail section, which holds 30 controls: lines at
			// 0–13 and 29, and the bound text boxes at 14–28.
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
			// The text boxes are not stored in the same order as SetDataFields binds them. _txtID
			// is last, at index 28, and the SHJE and BGJE boxes come before the SHFL and BGFL
			// boxes. Each field is tied to a position, not to a column order.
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
			// The footer holds six controls. The maker and auditor labels at 1 and 3 are filled by
			// SetProjectInfo, and the print-time label at 4 is filled by the constructor.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
		}

		#endregion

		/// <summary>
		/// This runs for every detail record once its bound values are in the boxes and before the
		/// row is laid out. It sends exactly nine numeric columns through FormatNumberField:
		/// original price, unit gross weight, the two freight amounts, both loss and storage
		/// amounts, budget unit price, and both rates.
		/// </summary>
		private void Detail_Format(object sender, System.EventArgs e)
		{
			// The six text boxes left out of this list are the row number, name, unit, supply
			// place, transport method and note. None of them gets numeric formatting. A new
			// numeric column added to SetDataFields also needs a line here to be formatted the
			// same way.
			FormatNumberField(this._txtOrgPrice);
			FormatNumberField(this._txtWeight);
			FormatNumberField(this._txtYF);
			FormatNumberField(this._txtYJYF);
			FormatNumberField(this._txtSHJE);
			FormatNumberField(this._txtBGJE);
			FormatNumberField(this._txtPrice);
			FormatNumberField(this._txtSHFL);
			FormatNumberField(this._txtBGFL);
		}
	}
}
