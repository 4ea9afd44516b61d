using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CyvaNo.Command;
using CyvaNo.Command.Controls;
using CyvaNo.CommonCtrl.Controls;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.RoadBudgetApp.Data.Project;
using CyvaNo.RoadBudgetApp.Reports;
using CyvaNo.RoadBudgetApp.Reports.Controls;
using CyvaNo.RoadBudgetApp.Reports.Data;

namespace ControlsExample
{
	/// <summary>
	/// The window: a command bar over a tab widget. Each command opens its page in a sheet, or
	/// selects the sheet when the page is open already.
	/// </summary>
	public class MainForm : Form
	{
		private readonly NetCommandBar _commandBar = new NetCommandBar();
		private readonly NetTabWidget _sheets = new NetTabWidget();

		public MainForm()
		{
			Text = "控件示例";
			ClientSize = new Size(780, 540);

			_sheets.Dock = DockStyle.Fill;
			_sheets.ShowFirstLast = true;
			_sheets.ShowBorder = true;
			_sheets.HotTrack = true;
			Controls.Add(_sheets);
			_commandBar.Dock = DockStyle.Top;
			Controls.Add(_commandBar);

			// The commands in bar order; a part that brings a page adds its command here.
			AddCommand("定额选择", CreateRationViewer);
			AddCommand("养路费和使用税", CreateRoadFees);
			AddCommand("计算器", CreateCalculator);
			AddCommand("选项", CreateOptions);
			AddCommand("检查更新", CreateUpdateCheck);
			AddCommand("报表", CreateReportViewer);

			OpenSheet("定额选择", CreateRationViewer);
		}

		private void AddCommand(string text, Func<Control> createPage)
		{
			Commander commander = new Commander();
			commander.Text = text;
			commander.Click += delegate { OpenSheet(text, createPage); };
			_commandBar.Commanders.Add(commander);
		}

		public void OpenSheet(string text, Func<Control> createPage)
		{
			TabSheet sheet = _sheets.TabSheets[text];
			if (sheet == null)
			{
				Control page = createPage();
				page.Dock = DockStyle.Fill;
				sheet = new TabSheet(text);
				sheet.Controls.Add(page);
				_sheets.TabSheets.Add(sheet);
			}
			_sheets.SelectedTab = sheet;
		}

		private static string SamplePath(string name)
		{
			return Path.Combine(Path.Combine(Application.StartupPath, "Samples"), name);
		}

		private Control CreateRationViewer()
		{
			RationViewer viewer = new RationViewer();
			viewer.LoadFile(SamplePath("SampleRation.xml"));
			return viewer;
		}

		/// <summary>
		/// The machines of a price file; importing a file (Samples/RoadFees.csv) fills in the fees
		/// of the machines it names.
		/// </summary>
		private Control CreateRoadFees()
		{
			TableYLF table = new TableYLF();
			table.Rows.Add("M1003", "1003", "75kW以内履带式推土机");
			table.Rows.Add("M1035", "1035", "2.0m3以内履带式单斗挖掘机");
			table.Rows.Add("M1051", "1051", "12~15t光轮压路机");
			table.Rows.Add("M2011", "2011", "8t以内自卸汽车");
			table.Rows.Add("M2020", "2020", "6000L以内洒水汽车");
			table.AcceptChanges();

			YLFControl control = new YLFControl();
			control.Initialize(table, "养路费和车船使用税");
			return control;
		}

		private Control CreateCalculator()
		{
			CalculatorControl.ValueTable values = new CalculatorControl.ValueTable();
			values.Rows.Add("人工单价", "49.2");
			values.Rows.Add("工日", "181.1");
			values.Rows.Add("费率", "3.5");
			CalculatorControl calculator = new CalculatorControl();
			calculator.InitializeValueTable(values);
			calculator.CalculateFailed += delegate(string error) { MessageBox.Show(this, error, "计算器"); };
			return calculator;
		}

		/// <summary>A report built on a few rate rows (009's 04表), shown in the report viewer.</summary>
		private Control CreateReportViewer()
		{
			TableBudgetR04 rates = new TableBudgetR04();
			rates.Rows.Add(1, "人工土方", 0.12, 0, 0, 0, 0, 0.89, 0, 1.01, 1.42, 3.18, 0.1, 0.1, 0.21, 0, 5.01, 4.6, 0.23, 4.83);
			rates.Rows.Add(2, "机械土方", 0.25, 0.23, 0, 0, 0, 0.49, 0, 0.97, 1.42, 2.97, 0.13, 0.1, 0.5, 0, 5.12, 3.36, 0.35, 3.71);
			Budget04A4 report = new Budget04A4();
			report.ReportName = "04";
			report.SetProjectInfo(new ProjectPropertyBag { Name = "K0～K5+200路基桥涵", Range = "K0+000～K5+200", Maker = "王工", Auditor = "李工" });
			report.DataSource = rates;
			report.Run();
			ActiveReportViewerEx viewer = new ActiveReportViewerEx();
			viewer.Document = report.Document;
			return viewer;
		}

		private Control CreateOptions()
		{
			return new ExampleOptions(_sheets);
		}

		private Control CreateUpdateCheck()
		{
			return new UpdateCheck();
		}
	}
}
