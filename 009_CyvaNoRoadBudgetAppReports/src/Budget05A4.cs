/*
 * Defines an A4 budget report that lists equipment, tools and instruments, with columns for serial
 * number, specification name, unit, quantity, unit price, amount and description. The constructor
 * first loads the compiled layout and binds every control field to it. It then maps each detail
 * text box to a data column and stamps the print time. Callers then fill the header and footer
 * through SetProjectInfo, ReportName and ReportTitle before the report runs. While rows render,
 * the Format handler reformats the unit price, and the base-class BeforePrint handler is also
 * attached.
 */
using System;
using System.ComponentModel;

namespace CyvaNo.RoadBudgetApp.Reports
{
	/// <summary>
	/// Relies on ActiveReportEx for LoadLayout, FormatNumberField, ShowPrintDate and the
	/// Detail_BeforePrint handler.
	/// </summary>
	public class Budget05A4 : ActiveReportEx
	{
		/// <summary>
		/// Every control field stays null until InitializeReport binds it to the loaded layout, so
		/// nothing may touch these fields before that call.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Label _lblReportTitle = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Line Line5 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label22 = null;
		private DataDynamics.ActiveReports.Label Label23 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Label Label25 = null;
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
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Line Line9 = null;
		private DataDynamics.ActiveReports.Line Line10 = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.Line Line12 = null;
		private DataDynamics.ActiveReports.Line Line13 = null;
		private DataDynamics.ActiveReports.Line Line14 = null;
		private DataDynamics.ActiveReports.Line Line15 = null;
		/// <summary>
		/// The detail text boxes repeat once per data row and take their values from the columns
		/// named in SetDataFields.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _txtID = null;
		private DataDynamics.ActiveReports.TextBox _txtName = null;
		private DataDynamics.ActiveReports.TextBox _txtUnit = null;
		private DataDynamics.ActiveReports.TextBox _txtQuantity = null;
		private DataDynamics.ActiveReports.TextBox _txtPrice = null;
		private DataDynamics.ActiveReports.TextBox _txtSum = null;
		private DataDynamics.ActiveReports.TextBox _txtMemo = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		/// <summary>
		/// _lblMaker and _lblAuditor are filled only by SetProjectInfo, and _lblPrintDate is set in
		/// the constructor.
		/// </summary>
		private DataDynamics.ActiveReports.Label _lblMaker = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.Label _lblAuditor = null;
		private DataDynamics.ActiveReports.Label _lblPrintDate = null;
		private DataDynamics.ActiveReports.Line Line51 = null;


		public Budget05A4()
		{
			// The order matters: SetDataFields and the print-date line dereference control fields
			// that InitializeReport assigns, and they would throw NullReferenceException if run
			// first.
			InitializeReport();
			SetDataFields();

			// The timestamp is taken once, when the report object is built, in the current
			// culture's default format, so a report printed later still shows its construction
			// time.
			_lblPrintDate.Text = "打印时间：" + DateTime.Now.ToString();

			// Format fires for each detail record before it is laid out, which is where the price
			// is reformatted.
			this.Detail.Format+=new EventHandler(Detail_Format);

			this.Detail.BeforePrint+=new EventHandler(Detail_BeforePrint);
		}

		/// <summary>
		/// Copies the project's name, range, maker and auditor into header and footer labels. It
		/// has to be called before the report runs for the values to appear.
		/// </summary>
		public void SetProjectInfo( ProjectPropertyBag bag )
		{
			// A null bag leaves every label with its layout default text, and the print-date
			// visibility is left unchanged too.
			if( bag == null )
			{
				return;
			}
			_lblProjectName.Text = bag.Name;
			_lblProjectRange.Text = bag.Range;
			_lblMaker.Text = bag.Maker;
			_lblAuditor.Text = bag.Auditor;

			// This is the only place the print-date label's visibility is set, so if
			// SetProjectInfo is never called the label keeps the visibility from the layout.
			_lblPrintDate.Visible = this.ShowPrintDate;
		}

		/// <summary>
		/// Reads and writes the header label text directly, so a value set after rendering has no
		/// effect on pages already produced.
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
		/// Same pass-through pattern as ReportName, here for the title label at header index 0.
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
		/// Each string must equal a column name in the bound data source exactly. A mismatch leaves
		/// that column blank without raising any error.
		/// </summary>
		private void SetDataFields()
		{
			// Columns: serial number, equipment/tool/instrument specification name, unit,
			// quantity, unit price, amount, description.
			_txtID.DataField = "序号";
			_txtName.DataField = "设备工具器具规格名称";
			_txtUnit.DataField = "单位";
			_txtQuantity.DataField = "数量";
			_txtPrice.DataField = "单价";
			_txtSum.DataField = "金额";
			_txtMemo.DataField = "说明";
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// 生成报表框架代码
        /// </summary>
		public void InitializeReport()
		{
            // Loads the layout from an embedded resource found through this type's assembly. The
            // resource name must match the embedded .rpx path exactly.
            this.LoadLayout(this.GetType(), "CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget05A4.rpx");
			// Sections are looked up by name, so renaming a section in the layout breaks these
			// casts.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are bound by position in each section's Controls collection. Reordering or
			// inserting controls in the .rpx shifts every index after that point and gives wrong
			// bindings or InvalidCastException.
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
			// Detail indices restart at 0: seven lines (0–6) come first, then the seven text boxes
			// at 7–13 in column order.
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
			// Footer order: caption, maker, caption, auditor, print date, rule line.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this._lblMaker = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this._lblAuditor = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
			this._lblPrintDate = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[4]));
			this.Line51 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[5]));
		}
		#endregion

		/// <summary>
		/// Only the unit price goes through FormatNumberField, and the quantity and amount columns
		/// keep whatever formatting the layout gives them.
		/// </summary>
		private void Detail_Format(object sender, EventArgs e)
		{
			// 格式化数值位数
			FormatNumberField( _txtPrice );
		}
	}
}
