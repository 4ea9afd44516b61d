/*
 * Builds a tabular report on ActiveReportEx with seven bound columns per detail row. The
 * constructor loads an embedded .rpx layout and assigns its controls to fields by section and
 * index. It then binds the detail text boxes to named data columns, writes the current time into
 * the footer, and hooks the detail Format and BeforePrint events. Callers fill the header and
 * footer text through SetProjectInfo and the ReportName and ReportTitle properties. Each detail
 * row passes its price box to the inherited FormatNumberField as that row is formatted.
 */
namespace CyvaNo.RoadBudgetApp.Reports {
  
  
  public class FeasibilityAssess04A4 : ActiveReportEx {
    /// <summary>
    /// Every control field starts as null. Only InitializeReport assigns them, so no code may touch
    /// a control before that call returns.
    /// </summary>
    private DataDynamics.ActiveReports.PageHeader PageHeader=null;
    private DataDynamics.ActiveReports.Label _lblReportTitle=null;
    private DataDynamics.ActiveReports.Line Line2=null;
    private DataDynamics.ActiveReports.Line Line3=null;
    private DataDynamics.ActiveReports.Line Line4=null;
    private DataDynamics.ActiveReports.Line Line5=null;
    private DataDynamics.ActiveReports.Line Line6=null;
    private DataDynamics.ActiveReports.Line Line7=null;
    private DataDynamics.ActiveReports.Label Label19=null;
    private DataDynamics.ActiveReports.Label Label20=null;
    private DataDynamics.ActiveReports.Label Label21=null;
    private DataDynamics.ActiveReports.Label Label22=null;
    private DataDynamics.ActiveReports.Label Label23=null;
    private DataDynamics.ActiveReports.Label Label24=null;
    private DataDynamics.ActiveReports.Label Label25=null;
    private DataDynamics.ActiveReports.Label Label1=null;
    private DataDynamics.ActiveReports.Label _lblProjectName=null;
    private DataDynamics.ActiveReports.Label Label2=null;
    private DataDynamics.ActiveReports.Label _lblProjectRange=null;
    private DataDynamics.ActiveReports.Label _lblReportName=null;
    private DataDynamics.ActiveReports.TextBox _txtPageTotal=null;
    private DataDynamics.ActiveReports.Label Label15=null;
    private DataDynamics.ActiveReports.Label Label16=null;
    private DataDynamics.ActiveReports.Label Label17=null;
    private DataDynamics.ActiveReports.Label Label18=null;
    private DataDynamics.ActiveReports.TextBox TextBox1=null;
    private DataDynamics.ActiveReports.Label Label62=null;
    private DataDynamics.ActiveReports.Line Line1=null;
    private DataDynamics.ActiveReports.Line Line16=null;
    /// <summary>
    /// Detail section: SetDataFields binds its text boxes to columns, and the constructor
    /// subscribes its Format and BeforePrint events.
    /// </summary>
    private DataDynamics.ActiveReports.Detail Detail=null;
    private DataDynamics.ActiveReports.Line Line9=null;
    private DataDynamics.ActiveReports.Line Line10=null;
    private DataDynamics.ActiveReports.Line Line11=null;
    private DataDynamics.ActiveReports.Line Line12=null;
    private DataDynamics.ActiveReports.Line Line13=null;
    private DataDynamics.ActiveReports.Line Line14=null;
    private DataDynamics.ActiveReports.Line Line15=null;
    private DataDynamics.ActiveReports.TextBox _txtID=null;
    private DataDynamics.ActiveReports.TextBox _txtName=null;
    private DataDynamics.ActiveReports.TextBox _txtUnit=null;
    private DataDynamics.ActiveReports.TextBox _txtQuantity=null;
    private DataDynamics.ActiveReports.TextBox _txtPrice=null;
    private DataDynamics.ActiveReports.TextBox _txtSum=null;
    private DataDynamics.ActiveReports.TextBox _txtMemo=null;
    /// <summary>
    /// The footer section holds the maker, auditor and print-time labels that SetProjectInfo and
    /// the constructor write into.
    /// </summary>
    private DataDynamics.ActiveReports.PageFooter PageFooter=null;
    private DataDynamics.ActiveReports.Label Label3=null;
    private DataDynamics.ActiveReports.Label _lblMaker=null;
    private DataDynamics.ActiveReports.Label Label4=null;
    private DataDynamics.ActiveReports.Label _lblAuditor=null;
    private DataDynamics.ActiveReports.Label _lblPrintDate=null;
    private DataDynamics.ActiveReports.Line Line51=null;

    /// <summary>
    /// The order of calls matters. SetDataFields and the print-time line both dereference control
    /// fields that stay null until InitializeReport has loaded the layout. Running either one first
    /// would throw NullReferenceException.
    /// </summary>
    public FeasibilityAssess04A4() {
      //
      // Windows Form 設計工具支援此報表的需要
      //
      InitializeReport();
      SetDataFields();

      // The time is read once, when the object is constructed, and uses the current culture's
      // default DateTime format. A report rendered later still shows this construction time.
      this._lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
      // Format has to be subscribed so Detail_Format runs for each detail row. Without it the
      // price box would never reach FormatNumberField.
      this.Detail.Format += new System.EventHandler(this.Detail_Format);
      this.Detail.BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
    }

    /// <summary>
    /// Copies the project name, range, maker and auditor into their labels and applies the
    /// inherited ShowPrintDate flag to the print-time label. A null bag returns at once and leaves
    /// every label unchanged. That includes the print-time visibility, which is set only when a bag
    /// is supplied.
    /// </summary>
    public void SetProjectInfo(ProjectPropertyBag bag) {
      if(bag == null) return;

      _lblProjectName.Text = bag.Name;
      _lblProjectRange.Text = bag.Range;
      _lblMaker.Text = bag.Maker;
      _lblAuditor.Text = bag.Auditor;
      _lblPrintDate.Visible = ShowPrintDate;
    }

    /// <summary>
    /// Both properties read and write the label text directly, so the value lives only in the
    /// control and the class keeps no separate copy.
    /// </summary>
    public string ReportName {
      get {
        return _lblReportName.Text;
      }
      set {
        _lblReportName.Text = value;
      }
    }
    public string ReportTitle {
      get {
        return _lblReportTitle.Text;
      }
      set {
        _lblReportTitle.Text = value;
      }
    }

    /// <summary>
    /// Binds each detail text box to a data column by name, not by position. Every string must
    /// equal a column name in the data source exactly, character for character.
    /// </summary>
    private void SetDataFields() {
      _txtID.DataField = "序号";
      _txtName.DataField = "设备工具器具规格名称";
      _txtUnit.DataField = "单位";
      _txtQuantity.DataField = "数量";
      _txtPrice.DataField = "单价";
      _txtSum.DataField = "金额";
      _txtMemo.DataField = "说明";
    }
    
    
    #region ActiveReports 設計器產生的程式碼
    /// <summary>
    /// Loads the layout and then takes controls out of each section by position. The indices must
    /// follow the control order stored in the .rpx file. For example, a new control inserted at
    /// PageHeader index 7 would land in Label19, and every later header field would shift by one. A
    /// cast to the wrong control type throws InvalidCastException.
    /// </summary>
    public void InitializeReport()
		{
			// The string must equal the full name of the embedded layout resource, including its
			// namespace path.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.FeasibilityAssess.FeasibilityAssess04A4.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Label21 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[19]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[24]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			// The indices restart at 0 here because each section has its own Controls collection.
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this._txtUnit = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this._txtQuantity = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this._txtPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this._txtMemo = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			// The footer's indices also start again at 0, inside PageFooter's own collection.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
		}
    #endregion

    /// <summary>
    /// Runs once per detail row, before that row is rendered, so the price box is handled per
    /// record rather than once for the whole report.
    /// </summary>
    private void Detail_Format(object sender, System.EventArgs e)
    {
      FormatNumberField(_txtPrice);
    }
  }
}
