/*
 * Builds a report whose layout is loaded from an embedded .rpx resource, then pulls that layout's
 * controls into fields of this class by section name and position. The constructor loads the
 * layout, binds the five detail text boxes to named data columns, stamps the print time and hooks
 * the detail handler. Callers then fill the header and footer through SetProjectInfo and the
 * ReportName and ReportTitle properties. Every control field is null until InitializeReport has
 * run, so the other members rely on the constructor having called it first.
 */
namespace CyvaNo.RoadBudgetApp.Reports
{
	using System;	
	using System.ComponentModel;
	using System.Windows.Forms;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	
	/// <summary>
	/// ProposeAssess04A4 的摘要说明。
	/// </summary>
	public class ProposeAssess04A4 : ActiveReportEx
	{
		/// <summary>
		/// These fields start null and are filled only by InitializeReport, which casts each one
		/// out of the loaded layout.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
		private DataDynamics.ActiveReports.Label Label29 = null;
		private DataDynamics.ActiveReports.Label Label30 = null;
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
		private DataDynamics.ActiveReports.Line Line16 = null;
		private DataDynamics.ActiveReports.Label Label63 = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.Line Line8 = null;
		private DataDynamics.ActiveReports.Line Line9 = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtNote = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.TextBox _txtMemo = null;
		private DataDynamics.ActiveReports.Line Line14 = null;
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.Line Line17 = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;

		public ProposeAssess04A4()
		{
			// Must run first, because SetDataFields and the print-date line below dereference
			// control fields that are null until the layout is loaded.
			InitializeReport();
			SetDataFields();

			// The timestamp is taken once, when the report object is created, so a report built
			// now and printed later shows the creation time; ToString formats it with the current
			// culture.
			_lblPrintDate.Text = "打印时间：" + System.DateTime.Now.ToString();
			// Hooks Detail_BeforePrint so it runs before each detail row is rendered.
			this.Detail.BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}

		public void SetProjectInfo(ProjectPropertyBag bag)
		{
			// A null bag leaves the header and footer labels with whatever text the layout gave
			// them and leaves print-date visibility unchanged.
			if (bag == null)
			{
				return;
			}

			_lblProjectName.Text = bag.Name;
			_lblProjectRange.Text = bag.Range;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;
			// Visibility follows ShowPrintDate as it stands when this method is called; changing
			// ShowPrintDate afterwards has no effect until SetProjectInfo is called again.
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		#region 属性
		/// <summary>
		/// 设置报表名称
		/// </summary>
		public string ReportName
		{
			get
			{
				// Reads and writes the header label directly, so until a caller sets it the value
				// is whatever text the layout file holds.
				return _lblReportName.Text;
			}
			set
			{
				_lblReportName.Text = value;
			}
		}

		/// <summary>
		/// 设置报表标题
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

		#region 私有方法
		private void SetDataFields()
		{
			// Each DataField must equal a column name in the bound data source exactly for the
			// cell to show that column's value.
			_txtID.DataField = "序号";
			_txtName.DataField = "费用名称";
			_txtNote.DataField = "说明及计算式";
			_txtSum.DataField = "金额(元)";
			_txtMemo.DataField = "备注";

		}
		#endregion

		#region ActiveReport Designer generated code
        public void InitializeReport()
        {
			// The resource name must match the manifest name of the embedded .rpx; if it does not,
			// the layout cannot load and the section and control lookups below have nothing to
			// find.
			this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.ProposeAssess.ProposeAssess04A4.rpx");
            // Sections are looked up by the names saved in the layout file.
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            // Controls are taken by position, so the index order here must match the control order
            // saved in the .rpx. Inserting or reordering a control in the designer shifts every
            // later index, which binds the wrong control or throws InvalidCastException when the
            // type differs. For example, if a new Line were placed at PageHeader position 0,
            // Controls[0] would be that Line and this Label cast would fail.
            this._lblReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label29 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this._lblProjectName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this._lblProjectRange = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this._lblReportName = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this._txtPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[14]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.PageHeader.Controls[19]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
            this.Label63 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
            // Detail indices restart at zero because each section keeps its own Controls
            // collection; positions 3 to 6 and 8 hold the text boxes that SetDataFields binds.
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
            this._txtName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this._txtNote = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this._txtSum = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this._txtMemo = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this._txtID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.Line17 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
            // Among these footer controls are the maker, auditor and print-date labels that
            // SetProjectInfo and the constructor write to.
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
            this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
            this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
            this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
        }
		#endregion
	}
}
