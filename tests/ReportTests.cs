using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using CyvaNo.RoadBudgetApp.Reports;
using CyvaNo.RoadBudgetApp.Reports.Controls;
using BudgetExample;
using CyvaNo.RoadBudgetApp.Reports.Data;
using CyvaNo.RoadBudgetApp.Reports.ReportEngines;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using RoadBudget.BusinessObjects;
using Xunit;

namespace RoadBudget.Tests
{
	public class ReportTests
	{
		private static string[] Text(Document document)
		{
			return document.Pages.Cast<Page>().Select(p => p.GetText()).ToArray();
		}

		/// <summary>Whether text, as the saved document keeps it, fits its box when drawn at 96 pixels an inch.</summary>
		private static bool Whole(Document document, string text)
		{
			string file = Path.Combine(TestRoot.NewFolder(), document.Name + ".rdf");
			document.Save(file);
			string[] item = File.ReadAllLines(file).Select(l => l.Split('\t')).First(f => f[0] == "T" && f[7] == text);
			using (var g = Graphics.FromImage(new Bitmap(1, 1)))
			using (var font = new Font(item[5], float.Parse(item[6], CultureInfo.InvariantCulture) * 96 / 72, GraphicsUnit.Pixel))
				return g.MeasureString(text, font, PointF.Empty, new StringFormat(StringFormatFlags.NoWrap)).Width <= float.Parse(item[3], CultureInfo.InvariantCulture) * 96;
		}

		/// <summary>
		/// The budget engine builds its 15 reports of the sample, reports its progress to the end,
		/// numbers the merged 08 pages across the whole document and draws 01's amounts whole.
		/// </summary>
		[Fact]
		public void BudgetEngineBuildsEveryReport()
		{
			Solution solution = ComputeTests.OpenSample("Budget");
			ProjectFile project = (ProjectFile)solution.ProjectFiles[0];
			var engine = new ReportEngineBudget(solution) { ReportFileId = project.FileGuid, ReportNo = "" };
			ReportEventArgs last = null;
			engine.ReportProcess += (s, e) => last = e;
			// A price-file resource with no budget price counts as 0.
			((PriceFile)solution.PriceFiles[0]).Tables["资源"].Rows[0]["预算单价"] = DBNull.Value;
			Assert.True(engine.BuildReports());

			var documents = project.ActiveReports.Cast<Document>().ToDictionary(d => d.Name);
			Assert.Equal("01 02 03 04 05 06 07 08 09 10 11 12 01-1 02-1 03-1", string.Join(" ", documents.Keys));
			Assert.All(documents.Values, d => Assert.NotEqual(0, d.Pages.Count));
			Assert.Equal(last.MainLength, last.MainIndex);
			// The titles come from the sample's report-tree file; 01-1 lists the main project.
			Assert.StartsWith("建筑安装工程费计算表" + Environment.NewLine, Text(documents["03"])[0]);
			Assert.Contains("1  挖土方  m3  52000  104638.56  18369", Text(documents["03"])[0]);
			Assert.Contains("建设项目总造价  839191.64  100", Text(documents["01-1"]).Last());
			Assert.Contains("1  人工土方  0.12", Text(documents["04"])[0]);
			string[] pages = Text(documents["08"]);
			Assert.Equal(3, pages.Length);
			for (int i = 0; i < pages.Length; i++)
				Assert.Contains(string.Format("第  {0}  页  共  3  页", i + 1), pages[i]);
			Assert.Contains("1  人工  工日  78.5  4.5  234  18369", pages[0]);
			string amount = ((double)project.Tables["工程树"].Select("名称='第一部分 建筑安装工程费'")[0]["金额"]).ToString("0.##");
			Assert.True(Whole(documents["01"], amount));
		}

		/// <summary>
		/// The bid, feasibility and proposal engines build every report of their sample with its
		/// rows and its title: the bid list under node 433 in B2 (with its item numbers) and 04-1,
		/// the project in 01.
		/// </summary>
		[Theory]
		[InlineData("Standard", "01 02 03 04 04-1 07 08 09 10 11 12 01-1 02-1 03-1 B1 B1-1 B2 B3 B3-1 B3-2 B3-3 B4-1 B4-2 B4-3 B4-4", "04-1", "挖土方  261.6  240.67  512.73  1014.99",
			"B2", "工程量清单", "203-1-a  挖土方  m3  52000  3.32  172697.63")]
		[InlineData("Feasibility", "01 02 03 04 05 06 07 08", "06", "1  人工  工日  78.5",
			"01", "总估算汇总表", "1-1  挖土方  m3  52000  16.65")]
		[InlineData("Propose", "01 02 03 04 05 06", "05", "直接费  145112.78  145112.78",
			"01", "总估算汇总表", "1-1  挖土方  m3  52000  19.8")]
		public void EngineOfTheSampleBuildsEveryReport(string folder, string codes, string code, string row, string titled, string title, string titledRow)
		{
			Solution solution = ComputeTests.OpenSample(folder);
			ProjectFile project = (ProjectFile)solution.ProjectFiles[0];
			Assert.True(BudgetHost.BuildReports(solution, project));

			var documents = project.ActiveReports.Cast<Document>().ToDictionary(d => d.Name);
			Assert.Equal(codes, string.Join(" ", documents.Keys));
			Assert.All(documents.Values, d => Assert.NotEqual(0, d.Pages.Count));
			Assert.Contains(row, Text(documents[code])[0]);
			Assert.StartsWith(title + Environment.NewLine, Text(documents[titled])[0]);
			Assert.Contains(titledRow, string.Concat(Text(documents[titled])));
		}

		/// <summary>Every report class loads its embedded layout and takes each control by index with its type.</summary>
		[Fact]
		public void EveryReportClassLoadsItsLayout()
		{
			var classes = typeof(ActiveReportEx).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(ActiveReportEx)) && t.GetConstructors().Length > 0).ToList();
			Assert.Equal(39, classes.Count);
			foreach (Type type in classes)
			{
				var ctor = type.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
				object[] args = ctor.GetParameters().Select(p => p.ParameterType == typeof(string[]) ? new string[12]
					: p.ParameterType == typeof(double[]) ? (object)new double[5] : null).ToArray();
				var report = (ActiveReport)ctor.Invoke(args);
				Assert.IsType<PageHeader>(report.Sections["PageHeader"]);
				Assert.IsType<Detail>(report.Sections["Detail"]);
				Assert.IsType<PageFooter>(report.Sections["PageFooter"]);
			}
		}

		/// <summary>
		/// Run fills each row's text boxes from their DataFields, breaks pages where the detail
		/// rows reach the page footer, and the header's page-number and page-count boxes number
		/// every page of the run.
		/// </summary>
		[Fact]
		public void RunFillsRowsOntoPagesAndNumbersThem()
		{
			var table = new TableBudgetR01();
			for (int i = 1; i <= 80; i++)
				table.Rows.Add(i, "", "", "费用项目" + i, "km", "5.2", 0.125 * i, "", 1, "");
			var report = new Budget01A4();
			report.DataSource = table;
			report.Run();

			Page[] pages = report.Document.Pages.Cast<Page>().ToArray();
			Assert.Equal(3, pages.Length);
			string[] rows = pages.SelectMany(p => p.GetText().Split('\n')).Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, "费用项目\\d")).ToArray();
			Assert.Equal(80, rows.Length);
			// 0.125 in the layout's number format.
			Assert.Equal("1  费用项目1  km  5.2  0.13  1", rows[0].Trim());
			for (int i = 0; i < pages.Length; i++)
				Assert.Contains(string.Format("第  {0}  页  共  3  页", i + 1), pages[i].GetText());
		}

		/// <summary>Zoom scales the page and every control to another paper; SetMargins rescales them to new margins.</summary>
		[Fact]
		public void ZoomAndMarginsScaleThePage()
		{
			var report = new Budget04A4();
			float width = report.PageSettings.PaperWidth, height = report.PageSettings.PaperHeight, printWidth = report.PrintWidth;
			var total = report.PageTotalRect;

			report.Zoom(PaperKind.A3);
			float zoom = report.PageSettings.PaperWidth / width;
			Assert.Equal(16.54f, report.PageSettings.PaperWidth, 2);
			// In landscape the print width follows the paper's height ratio.
			Assert.Equal(printWidth * report.PageSettings.PaperHeight / height, report.PrintWidth, 2);
			Assert.Equal(total.Left * zoom, report.PageTotalRect.Left, 2);
			// A second zoom starts from the page as the first one left it.
			report.Zoom(PaperKind.A4);
			Assert.Equal(width, report.PageSettings.PaperWidth, 2);

			float margin = report.PageSettings.Margins.Left;
			printWidth = report.PrintWidth;
			report.SetMargins(1f, 1f, 1f, 1f);
			Assert.Equal(printWidth - 2f + 2 * margin, report.PrintWidth, 3);
			Assert.Equal(1f, report.PageSettings.Margins.Left);
			Assert.True(report.PageTotalRect.Right <= report.PageSettings.PaperWidth - 1f + 0.01f);
		}

		/// <summary>The export dialog writes the document's pages as text.</summary>
		[Fact]
		public void ExportWritesThePagesText()
		{
			var table = new TableBudgetR04();
			table.Rows.Add(1, "人工土方", 0.12);
			var report = new Budget04A4();
			report.DataSource = table;
			report.Run();
			string file = Path.Combine(TestRoot.NewFolder(), "04.txt");
			using (var form = new ExportForm(report.Document))
				form.Export(file, false);
			Assert.Contains("1  人工土方  0.12", File.ReadAllText(file));
		}
	}
}
