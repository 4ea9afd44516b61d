/*
 * Builds an ActiveReports page layout from an embedded layout resource and binds its detail text
 * boxes to named data columns, so each data row prints as one detail band. The constructor sets
 * everything up in a fixed order. InitializeReport loads the layout and picks every section and
 * control out of it by name or position. SetDataFields then maps the detail text boxes to column
 * names, and the detail section's Format and BeforePrint events are hooked. Callers fill the
 * header and footer afterwards through SetProjectInfo, SetPowerPrice, ReportName and ReportTitle,
 * which only write label text. Detail_Format then runs per row and passes the numeric text boxes
 * to FormatNumberField.
 */
using System;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Summary description for Budget11A4.
	/// </summary>
	public class Budget11A4 : ActiveReportEx
	{
		/// <summary>
		/// All three section fields (PageHeader, Detail, PageFooter) and every control field below
		/// start out null and are assigned only in InitializeReport, by lookup in the loaded
		/// layout. Reading any of them before that call throws a NullReferenceException.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		/// <summary>
		/// These numbered Line and Label fields are taken by position from the header's control
		/// collection. Which drawn control each one refers to depends on the control order saved in
		/// the layout resource, not on the field's name.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line22 = null;
		private DataDynamics.ActiveReports.Line Line23 = null;
		private DataDynamics.ActiveReports.Line Line24 = null;
		private DataDynamics.ActiveReports.Line Line26 = null;
		private DataDynamics.ActiveReports.Line Line27 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label22 = null;
		private DataDynamics.ActiveReports.Line Line28 = null;
		private DataDynamics.ActiveReports.Line Line29 = null;
		private DataDynamics.ActiveReports.Line Line30 = null;
		private DataDynamics.ActiveReports.Label Label23 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
		private DataDynamics.ActiveReports.Label Label26 = null;
		private DataDynamics.ActiveReports.Line Line31 = null;
		private DataDynamics.ActiveReports.Line Line32 = null;
		private DataDynamics.ActiveReports.Label Label27 = null;
		private DataDynamics.ActiveReports.Label Label28 = null;
		private DataDynamics.ActiveReports.Label Label29 = null;
		private DataDynamics.ActiveReports.Label Label30 = null;
		private DataDynamics.ActiveReports.Line Line33 = null;
		private DataDynamics.ActiveReports.Label Label31 = null;
		private DataDynamics.ActiveReports.Line Line34 = null;
		private DataDynamics.ActiveReports.Label Label32 = null;
		private DataDynamics.ActiveReports.Line Line35 = null;
		private DataDynamics.ActiveReports.Label Label33 = null;
		private DataDynamics.ActiveReports.Line Line36 = null;
		private DataDynamics.ActiveReports.Label Label34 = null;
		private DataDynamics.ActiveReports.Line Line37 = null;
		private DataDynamics.ActiveReports.Label Label35 = null;
		private DataDynamics.ActiveReports.Line Line38 = null;
		private DataDynamics.ActiveReports.Label Label36 = null;
		private DataDynamics.ActiveReports.Line Line39 = null;
		private DataDynamics.ActiveReports.Label Label37 = null;
		private DataDynamics.ActiveReports.Line Line40 = null;
		private DataDynamics.ActiveReports.Label Label38 = null;
		private DataDynamics.ActiveReports.Line Line41 = null;
		private DataDynamics.ActiveReports.Label Label39 = null;
		private DataDynamics.ActiveReports.Line Line42 = null;
		private DataDynamics.ActiveReports.Label Label40 = null;
		private DataDynamics.ActiveReports.Line Line43 = null;
		private DataDynamics.ActiveReports.Label Label41 = null;
		private DataDynamics.ActiveReports.Line Line44 = null;
		private DataDynamics.ActiveReports.Label Label44 = null;
		private DataDynamics.ActiveReports.Line Line47 = null;
		private DataDynamics.ActiveReports.Label Label45 = null;
		private DataDynamics.ActiveReports.Line Line50 = null;
		private DataDynamics.ActiveReports.Line Line51 = null;
		private DataDynamics.ActiveReports.Label Label48 = null;
		private DataDynamics.ActiveReports.Label Label49 = null;
		private DataDynamics.ActiveReports.Label Label50 = null;
		private DataDynamics.ActiveReports.Label Label51 = null;
		private DataDynamics.ActiveReports.Label Label52 = null;
		private DataDynamics.ActiveReports.Label Label53 = null;
		private DataDynamics.ActiveReports.Label Label54 = null;
		private DataDynamics.ActiveReports.Label Label55 = null;
		private DataDynamics.ActiveReports.Label Label56 = null;
		private DataDynamics.ActiveReports.Label Label57 = null;
		/// <summary>
		/// These nine header labels receive the members of a POWER_PRICE value in SetPowerPrice,
		/// one member per label. Every label except _lblTZXS also gets a unit suffix.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblTZXS = null;
		private DataDynamics.ActiveReports.Label _lblRGDJ = null;
		private DataDynamics.ActiveReports.Label _lblZYDJ = null;
		private DataDynamics.ActiveReports.Label _lblQYDJ = null;
		private DataDynamics.ActiveReports.Label _lblCYDJ = null;
		private DataDynamics.ActiveReports.Label _lblMDJ = null;
		private DataDynamics.ActiveReports.Label _lblDDJ = null;
		private DataDynamics.ActiveReports.Label _lblSDJ = null;
		private DataDynamics.ActiveReports.Label _lblMCDJ = null;
		/// <summary>
		/// _lblReportTitle and _lblReportName are the only storage behind the ReportTitle and
		/// ReportName properties. Until a property is set, its getter returns whatever text the
		/// layout gave the label.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Label Label1 = null;
		/// <summary>
		/// _lblProjectName and _lblProjectRange are written only by SetProjectInfo, from the bag's
		/// Name and Range.
		/// </summary>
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
		private DataDynamics.ActiveReports.Line Line76 = null;
		private DataDynamics.ActiveReports.Label Label63 = null;
		private DataDynamics.ActiveReports.Label Label85 = null;
		private DataDynamics.ActiveReports.Label Label86 = null;
		private DataDynamics.ActiveReports.Label Label87 = null;
		private DataDynamics.ActiveReports.Label Label88 = null;
		private DataDynamics.ActiveReports.Label Label89 = null;
		private DataDynamics.ActiveReports.Line Line77 = null;
		private DataDynamics.ActiveReports.Label Label90 = null;
		private DataDynamics.ActiveReports.Label Label91 = null;
		/// <summary>
		/// Detail is the band repeated once per data row. The constructor subscribes its Format
		/// event to Detail_Format and its BeforePrint event to Detail_BeforePrint.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line52 = null;
		private DataDynamics.ActiveReports.Line Line53 = null;
		private DataDynamics.ActiveReports.Line Line54 = null;
		private DataDynamics.ActiveReports.Line Line55 = null;
		private DataDynamics.ActiveReports.Line Line56 = null;
		private DataDynamics.ActiveReports.Line Line57 = null;
		private DataDynamics.ActiveReports.Line Line58 = null;
		private DataDynamics.ActiveReports.Line Line59 = null;
		private DataDynamics.ActiveReports.Line Line60 = null;
		private DataDynamics.ActiveReports.Line Line61 = null;
		private DataDynamics.ActiveReports.Line Line62 = null;
		private DataDynamics.ActiveReports.Line Line63 = null;
		private DataDynamics.ActiveReports.Line Line64 = null;
		private DataDynamics.ActiveReports.Line Line65 = null;
		private DataDynamics.ActiveReports.Line Line66 = null;
		private DataDynamics.ActiveReports.Line Line67 = null;
		private DataDynamics.ActiveReports.Line Line68 = null;
		private DataDynamics.ActiveReports.Line Line69 = null;
		private DataDynamics.ActiveReports.Line Line70 = null;
		private DataDynamics.ActiveReports.Line Line71 = null;
		private DataDynamics.ActiveReports.Line Line72 = null;
		private DataDynamics.ActiveReports.Line Line73 = null;
		private DataDynamics.ActiveReports.Line Line74 = null;
		/// <summary>
		/// The detail text boxes are not filled by code. SetDataFields gives each one a column
		/// name, and the report engine copies that column's value for every row.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtSymbol = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtPrice = null;
		private DataDynamics.ActiveReports.TextBox _txtBFDE = null;
		private DataDynamics.ActiveReports.TextBox _txtBFTZ = null;
		private DataDynamics.ActiveReports.TextBox _txtRGDE = null;
		private DataDynamics.ActiveReports.TextBox _txtRGFY = null;
		private DataDynamics.ActiveReports.TextBox _txtZYDE = null;
		private DataDynamics.ActiveReports.TextBox _txtZYFY = null;
		private DataDynamics.ActiveReports.TextBox _txtQYDE = null;
		private DataDynamics.ActiveReports.TextBox _txtQYFY = null;
		private DataDynamics.ActiveReports.TextBox _txtCYDE = null;
		private DataDynamics.ActiveReports.TextBox _txtCYFY = null;
		private DataDynamics.ActiveReports.TextBox _txtMDE = null;
		private DataDynamics.ActiveReports.TextBox _txtMFY = null;
		private DataDynamics.ActiveReports.TextBox _txtDDE = null;
		private DataDynamics.ActiveReports.TextBox _txtDFY = null;
		private DataDynamics.ActiveReports.TextBox _txtSDE = null;
		private DataDynamics.ActiveReports.TextBox _txtSFY = null;
		private DataDynamics.ActiveReports.TextBox _txtMCDE = null;
		private DataDynamics.ActiveReports.TextBox _txtMCFY = null;
		private DataDynamics.ActiveReports.TextBox _txtYLF = null;
		private DataDynamics.ActiveReports.TextBox _txtKBF = null;
		/// <summary>
		/// _txtID is last in the detail control collection (index 46) even though SetDataFields
		/// binds it first; the two orders are unrelated.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.Line Line78 = null;
		/// <summary>
		/// The footer labels are filled from two places: _lblMaker and _lblAuditor by
		/// SetProjectInfo, and _lblPrintDate's text by the constructor, with its visibility set by
		/// SetProjectInfo.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line79 = null;

		/// <summary>
		/// The order of the steps matters. The layout must be loaded and the fields assigned before
		/// any field is used. The print date is stamped from DateTime.Now once, here, using the
		/// current culture's default format. A report built well before it is run therefore shows
		/// when it was constructed, not when it printed.
		/// </summary>
		public Budget11A4()
		{
			// InitializeReport must come first. SetDataFields, the print-date assignment and both
			// event subscriptions all dereference fields that stay null until this call assigns
			// them.
			InitializeReport();

			// 绑定数据
			SetDataFields();

			// 打印时间
			this._lblPrintDate.Text = "打印时间：" +System.DateTime.Now.ToString();

			// 动态改变数字的格式
			this.Detail.Format += new EventHandler(Detail_Format);
			// The handlers are attached to Detail only after InitializeReport has assigned it.
			// Subscribing earlier would dereference a null section.
			this.Detail.BeforePrint += new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// 设置项目信息
		/// </summary>
		/// <param name="bag"></param>
		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag returns at once and changes nothing. The project name, range, maker and
			// auditor keep their current text, and the print-date label's visibility is not
			// touched.
			if (null == bag)
			{
				return;
			}

			// 建立单位名称
			this._lblProjectName.Text = bag.Name;
			// 范围
			this._lblProjectRange.Text = bag.Range;

			// 制表人
			this._lblMaker.Text = bag.Maker;
			// 审核人
			this._lblAuditor.Text = bag.Auditor;

			// Print-date visibility follows ShowPrintDate as it is when this method runs; changing
			// ShowPrintDate later has no effect unless SetProjectInfo is called again. The date
			// text was already fixed in the constructor.
			this._lblPrintDate.Visible = this.ShowPrintDate;
		}

		/// <summary>
		/// 表名
		/// </summary>
		public string ReportName
		{
			// The setter writes straight to the header label, so a value assigned here is what
			// prints. No separate copy is kept.
			set
			{
				this._lblReportName.Text = value;
			}
			get
			{
				// Returns the label's current text, which is the layout's text until the setter
				// has been used.
				return this._lblReportName.Text;
			}
		}

		/// <summary>
		/// 报告标题
		/// </summary>
		public string ReportTitle
		{
			// Like ReportName, this passes through to a header label with no backing field of its
			// own.
			set
			{
				this._lblReportTitle.Text = value;
			}
			get
			{
				// Returns the title label's current text, which reflects the last assignment or
				// the layout default.
				return this._lblReportTitle.Text;
			}
		}

		/// <summary>
		/// POWER_PRICE is a value type of nine doubles, passed to SetPowerPrice by copy. Members
		/// left unset keep the default 0 and print as 0 with their unit. For example, new
		/// POWER_PRICE() makes _lblQYDJ show "0元/kg".
		/// </summary>
		public struct POWER_PRICE
		{
			public double TZXS;
			public double QY;
			public double CY;
			public double ZY;
			public double SUI;
			public double DIAN;
			public double MC;
			public double MEI;
			public double RG;
		}

		/// <summary>
		/// 设置能源价格
		/// </summary>
		/// <param name="prc"></param>
		public void SetPowerPrice(POWER_PRICE prc)
		{
			// TZXS is printed as a bare number with no unit appended, unlike the other eight
			// members.
			this._lblTZXS.Text = prc.TZXS.ToString();

			// double.ToString() uses the current culture and the general format, so the text is
			// not rounded. QY = 6.85 prints "6.85元/kg", a culture with a comma decimal separator
			// prints "6,85元/kg", and 1.0/3 prints all its significant digits.
			this._lblQYDJ.Text = prc.QY.ToString()+ "元/kg";
			this._lblCYDJ.Text = prc.CY.ToString()+ "元/kg";
			this._lblZYDJ.Text = prc.ZY.ToString()+ "元/kg";
			// The pairing of struct members to labels is by code, not by declaration order: SUI
			// goes to _lblSDJ, MEI to _lblMDJ, DIAN to _lblDDJ, RG to _lblRGDJ and MC to _lblMCDJ.
			// Swapping a line here moves a value under the wrong heading without any error.
			this._lblSDJ.Text = prc.SUI.ToString()+ "元/m3";
			this._lblMDJ.Text = prc.MEI.ToString()+ "元/t";
			this._lblDDJ.Text = prc.DIAN.ToString()+ "元/kW.h";
			this._lblRGDJ.Text = prc.RG.ToString()+ "元/工日";
			this._lblMCDJ.Text = prc.MC.ToString()+ "元/kg";
		}

		#region 数据绑定

		/// <summary>
		/// 绑定字段
		/// </summary>
		public void SetDataFields()
		{
			// Each string must match a column name of the data source the report is run against,
			// character for character. The constructor calls this once after the layout loads.
			// Calling it again only reassigns the same names.
			_txtID.DataField = "序号";
			_txtSymbol.DataField = "定额代号";
			_txtName.DataField = "机械规格名称";
			this._txtPrice.DataField = "台班单价";
			this._txtBFDE.DataField = "不变费用";
			this._txtBFTZ.DataField = "不变费用调整值";
			// Each resource kind has a pair of text boxes bound to two columns, for example
			// _txtRGDE to "人工定额" and _txtRGFY to "人工费用". Detail_Format formats both boxes of every
			// pair.
			this._txtRGDE.DataField = "人工定额";
			this._txtRGFY.DataField = "人工费用";
			this._txtZYDE.DataField = "重油定额";
			this._txtZYFY.DataField = "重油费用";
			this._txtCYDE.DataField = "柴油定额";
			this._txtCYFY.DataField = "柴油费用";
			this._txtQYDE.DataField = "汽油定额";
			this._txtQYFY.DataField = "汽油费用";
			this._txtMDE.DataField = "煤定额";
			this._txtMFY.DataField = "煤费用";
			this._txtDDE.DataField = "电定额";
			this._txtDFY.DataField = "电费用";
			// _txtSFY is bound before _txtSDE, unlike the other pairs. Each assignment is
			// independent, so the order of these lines has no effect.
			this._txtSFY.DataField = "水费用";
			this._txtSDE.DataField = "水定额";
			this._txtMCDE.DataField = "木柴定额";
			this._txtMCFY.DataField = "木柴费用";
			// _txtYLF is the only one of these last two boxes that Detail_Format passes to
			// FormatNumberField. _txtKBF is bound but not reformatted by that handler.
			this._txtYLF.DataField = "养路费和车船使用税";
			this._txtKBF.DataField = "可变费用";
		}
		#endregion

		#region Active Reports 设计器生成的代码
		/// <summary>
		/// Control fields are assigned by position, not by name. The header holds 91 controls
		/// (0–90), the detail 48 (0–47) and the footer 6 (0–5), in the order the layout resource
		/// stores them. If the layout is edited and the order changes, a cast to the wrong control
		/// type throws InvalidCastException. A swap between two controls of the same type instead
		/// binds the wrong control silently.
		/// </summary>
		public void InitializeReport()
		{
			// The resource string names the embedded layout file and is resolved together with
			// this type. Renaming or moving the resource breaks loading before any field is
			// assigned.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget11A4.rpx");
			// Sections are looked up by their names in the layout, so those three names must stay
			// as they are in the resource.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Header indexes 0–58 are the drawn grid lines and fixed caption labels. No code in
			// this class changes them after assignment.
			this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line26 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line27 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Line28 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.Line29 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line30 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.Label26 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.Line31 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
			this.Line32 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.Label28 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.Label29 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.Line33 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
			this.Line34 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Label32 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
			this.Line35 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Label33 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
			this.Line36 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Label34 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
			this.Line37 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[30]));
			this.Line38 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[32]));
			this.Line39 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			this.Label37 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[34]));
			this.Line40 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
			this.Label38 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[36]));
			this.Line41 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
			this.Label39 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[38]));
			this.Line42 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[39]));
			this.Label40 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[40]));
			this.Line43 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[41]));
			this.Label41 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[42]));
			this.Line44 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[43]));
			this.Label44 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[44]));
			this.Line47 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[45]));
			this.Label45 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[46]));
			this.Line50 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[47]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[48]));
			this.Label48 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[49]));
			this.Label49 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[50]));
			this.Label50 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[51]));
			this.Label51 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[52]));
			this.Label52 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[53]));
			this.Label53 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[54]));
			this.Label54 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[55]));
			this.Label55 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[56]));
			this.Label56 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[57]));
			this.Label57 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[58]));
			// Indexes 59–67 must be the nine labels that SetPowerPrice writes. If they shift,
			// prices appear under the wrong captions.
			this._lblTZXS = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[59]));
			this._lblRGDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[60]));
			this._lblZYDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[61]));
			this._lblQYDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[62]));
			this._lblCYDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[63]));
			this._lblMDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[64]));
			this._lblDDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[65]));
			this._lblSDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[66]));
			this._lblMCDJ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[67]));
			// Indexes 68–74 hold the title, the project name and range labels, the report name and
			// the page-total text box. SetProjectInfo and the properties depend on these
			// positions.
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[68]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[69]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[70]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[71]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[72]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[73]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[74]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[75]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[76]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[77]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[78]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[79]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[80]));
			this.Line76 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[81]));
			this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[82]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[83]));
			this.Label86 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[84]));
			this.Label87 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[85]));
			this.Label88 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[86]));
			this.Label89 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[87]));
			this.Line77 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[88]));
			this.Label90 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[89]));
			this.Label91 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[90]));
			// Detail indexes 0–22 are the row's column lines, and 47 is one more line placed after
			// the text boxes.
			this.Line52 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line53 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line54 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line55 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line56 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line57 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line58 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line59 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line60 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line61 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line62 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line63 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this.Line64 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
			this.Line65 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
			this.Line66 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
			this.Line67 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
			this.Line68 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
			this.Line69 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[17]));
			this.Line70 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[18]));
			this.Line71 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[19]));
			this.Line72 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[20]));
			this.Line73 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[21]));
			this.Line74 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[22]));
			// Detail indexes 23–46 are the bound text boxes. Each must land on the field that
			// SetDataFields pairs with the intended column.
			this._txtSymbol = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[23]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[24]));
			this._txtPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[25]));
			this._txtBFDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[26]));
			this._txtBFTZ = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[27]));
			this._txtRGDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[28]));
			this._txtRGFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[29]));
			this._txtZYDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[30]));
			this._txtZYFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[31]));
			this._txtQYDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[32]));
			this._txtQYFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[33]));
			this._txtCYDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[34]));
			this._txtCYFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[35]));
			this._txtMDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[36]));
			this._txtMFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[37]));
			this._txtDDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[38]));
			this._txtDFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[39]));
			this._txtSDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[40]));
			this._txtSFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[41]));
			this._txtMCDE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[42]));
			this._txtMCFY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[43]));
			this._txtYLF = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[44]));
			this._txtKBF = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[45]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[46]));
			this.Line78 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[47]));
			// The footer's label order ties _lblMaker, _lblAuditor and _lblPrintDate to indexes 1,
			// 3 and 4. The constructor writes _lblPrintDate right after this method returns.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line79 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
		}
		#endregion

		#region 相应事件

		/// <summary>
		/// 设置数据显示格式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Detail_Format(object sender, EventArgs e)
		{
			//还是使用 DetailFormat 有效
			FormatNumberField(this._txtBFDE);

			// Runs once for each detail row while the band is being formatted. It hands 18 text
			// boxes to FormatNumberField one at a time: _txtBFDE, then both boxes of each of the
			// eight resource pairs, then _txtYLF. _txtID, _txtSymbol, _txtName, _txtPrice,
			// _txtBFTZ and _txtKBF are left untouched by this handler.
			FormatNumberField(this._txtRGDE);
			FormatNumberField(this._txtRGFY);

			// The pairs follow one pattern, the DE box first and then the FY box. Adding a new
			// resource column means binding both boxes in SetDataFields and adding both calls
			// here.
			FormatNumberField(this._txtZYDE);
			FormatNumberField(this._txtZYFY);

			FormatNumberField(this._txtQYDE);
			FormatNumberField(this._txtQYFY);

			FormatNumberField(this._txtCYDE);
			FormatNumberField(this._txtCYFY);

			// _txtMDE and _txtMFY are the boxes bound to the "煤定额" and "煤费用" columns, not to the
			// _lblMCDJ price, which belongs to the MC pair further down.
			FormatNumberField(this._txtMDE);
			FormatNumberField(this._txtMFY);

			FormatNumberField(this._txtDDE);
			FormatNumberField(this._txtDFY);

			FormatNumberField(this._txtSDE);
			FormatNumberField(this._txtSFY);

			FormatNumberField(this._txtMCDE);
			FormatNumberField(this._txtMCFY);

			// _txtYLF is the last box formatted per row. _txtKBF, bound just after it, is not
			// passed to FormatNumberField here.
			FormatNumberField(this._txtYLF);
		}
		#endregion

	}
}
