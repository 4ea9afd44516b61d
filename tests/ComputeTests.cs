/*
 * Checks the budget compute jobs end to end. Each test opens a fresh copy of a sample solution
 * through BudgetHost, often zeroes the computed columns with ClearResults so a passing check must
 * come from a new compute, then runs a whole compute or one engine. It compares totals, fees and
 * prices with values worked out by hand in the test. Project, Amount and ManagementRates read the
 * first project file, a tree node's 金额 and the library's own management-fee rates. Other tests
 * cover files made from templates and the property objects.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using BudgetExample;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using Xunit;

namespace RoadBudget.Tests
{
	/// <summary>
	/// The budget compute jobs, run on copies of the example's sample solutions opened the way the
	/// example opens them.
	/// </summary>
	public class ComputeTests
	{
		/// <summary>Opens a fresh copy of Samples\folder through the example's host class.</summary>
		internal static Solution OpenSample(string folder)
		{
			// A new folder per call lets a test edit and save its solution without touching the
			// samples or another test's copy.
			string dir = TestRoot.NewFolder();
			foreach (string file in Directory.GetFiles(Path.Combine(TestRoot.Path, "Samples", folder)))
				File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
			// Configure gets the test root, whose Templates folder the compute theory renames
			// files in, before Open is called.
			BudgetHost.Configure(TestRoot.Path);
			// Opens the first .rbs file found; a sample folder without one throws
			// IndexOutOfRangeException here.
			return BudgetHost.Open(Directory.GetFiles(dir, "*.rbs")[0]);
		}

		private static ProjectFile Project(Solution solution)
		{
			// Every test works on the first project file only.
			return (ProjectFile)solution.ProjectFiles[0];
		}

		/// <summary>Wipes what a compute writes: prices, freight, quarry price, fees, amounts and rates.</summary>
		private static void ClearResults(Solution solution)
		{
			PriceFile price = (PriceFile)solution.PriceFiles[0];
			foreach (string table in new[] { "价格汇总表", "材料价格计算表", "机械价格计算表" })
				foreach (DataRow row in price.Tables[table].Rows)
					row["预算单价"] = 0.0;
			// Freight of these two materials is zeroed too, so the price checks must see it
			// recomputed.
			foreach (DataRow row in price.Tables["材料价格计算表"].Select("名称 IN ('32.5级水泥','碎石(4cm)')"))
				row["运杂费"] = 0.0;
			// Indexing [0] throws if the sample has no 碎石(4cm) row; its zeroed 原价 must be rebuilt
			// from the quarry price for the crushed-stone check to pass.
			price.Tables["材料价格计算表"].Select("名称='碎石(4cm)'")[0]["原价"] = 0.0;
			ProjectFile project = Project(solution);
			foreach (DataRow row in project.Tables["资源"].Rows)
				row["预算单价"] = 0.0;
			foreach (DataRow row in project.Tables["工程树"].Rows)
				row["金额"] = 0.0;
			foreach (DataRow row in project.Tables["数量计算表"].Rows)
				row["其他直接费费率"] = row["现场经费费率"] = row["间接费费率"] = 0.0;
			foreach (DataRow row in project.Tables["定额计算表"].Rows)
				row["人工费"] = row["材料费"] = row["机械使用费"] = 0.0;
		}

		/// <summary>The management-fee rates as the library ships them.</summary>
		private static TableConstructManagementRatio ManagementRates()
		{
			// Reads the template from the test root, not the sample's copy, so both the fee test
			// and the formula test compare against the same rates.
			XmlFile file = new XmlFileManager().Open(new FileConstructManagementRatio(), Path.Combine(TestRoot.Path, "Templates", "ConstructManagementRatio.xml"));
			return (TableConstructManagementRatio)file.Tables[TableConstructManagementRatio.TABLE_NAME];
		}

		private static string[] Values(System.ComponentModel.TypeConverter list)
		{
			// GetStandardValues is called with a null context and its items are taken as strings.
			return list.GetStandardValues(null).Cast<string>().ToArray();
		}

		private static double Amount(ProjectFile project, string name)
		{
			// Indexing [0] throws when no node has that name; the cast expects 金额 to hold a
			// double.
			return (double)project.Tables["工程树"].Select("名称='" + name + "'")[0]["金额"];
		}

		[Fact]
		public void FilesAreMadeFromTemplatesSavedOpenedAndDeletedWithTheirTypedTables()
		{
			Solution solution = OpenSample("Budget");
			XmlFileManager manager = new XmlFileManager();
			string dir = solution.WorkingDirectory;
			// Each tuple holds a file factory, the file extension, a table to check and a column
			// of that table expected to read back as double.
			var kinds = new[] {
				Tuple.Create((Func<XmlFile>)(() => new ProjectFile()), ProjectFile.ExtName, "定额计算表", "工程量"),
				Tuple.Create((Func<XmlFile>)(() => new PriceFile()), PriceFile.ExtName, "机械价格计算表", "不变费用"),
				Tuple.Create((Func<XmlFile>)(() => new RatioFile()), RatioFile.ExtName, "费率计算表", "间接费费率"),
				Tuple.Create((Func<XmlFile>)(() => new SolutionFile()), SolutionFile.ExtName, "项目属性", "工程量") };
			foreach (var kind in kinds)
			{
				// The template is the sample's own file of that kind.
				string template = Directory.GetFiles(dir, "*" + kind.Item2)[0];
				XmlFile made = manager.New(kind.Item1(), template);
				// New must give the made file a FileGuid different from the template's.
				Assert.NotEqual(manager.Open(kind.Item1(), template).FileGuid, made.FileGuid);
				string path = Path.Combine(dir, "new" + kind.Item2);
				manager.Save(made, path);
				XmlFile back = manager.Open(kind.Item1(), path);
				Assert.Equal(made.FileGuid, back.FileGuid);
				Assert.Equal(made.Tables[kind.Item3].Rows.Count, back.Tables[kind.Item3].Rows.Count);
				// After a save and reopen the typed table still yields double, not string, for the
				// chosen column.
				Assert.IsType<double>(back.Tables[kind.Item3].Rows[0][kind.Item4]);
				manager.Delete(path);
				Assert.False(File.Exists(path));
			}
		}

		[Theory]
		[InlineData("Budget", "ComputeEngine", "公路基本造价", 839191.64)]
		[InlineData("Standard", "StandardComputeEngine", "投标报价", 825635.85)]
		[InlineData("Feasibility", "FeasibilityAssessComputeEngine", "估算总金额", 931338.58)]
		[InlineData("Propose", "ProposeAssessComputeEngine", "建设项目总投资", 732324.80)]
		public void EachEngineComputesItsSampleSolution(string folder, string engine, string total, double expected)
		{
			Solution solution = OpenSample(folder);
			ClearResults(solution);
			Assert.True(BudgetHost.Compute(solution, Project(solution)));
			Assert.Equal(engine, solution.ComputeEngine.GetType().Name);
			// Compared to two decimal places.
			Assert.Equal(expected, Amount(Project(solution), total), 2);

			// a formula naming no variable, or a template that can't be read, fails the compute
			DataRow formula = Project(solution).Tables["公式计算表"].Rows[0];
			object text = formula["计算公式"];
			// A variable name no table defines must make the compute return false, not throw.
			formula["计算公式"] = "{无此变量}*2";
			Assert.False(BudgetHost.Compute(solution, Project(solution)));
			// Restored so the template checks below fail only for the missing file.
			formula["计算公式"] = text;
			foreach (string name in new[] { "VariableTable.xml", "ConstructManagementRatio.xml" })
			{
				string template = Path.Combine(TestRoot.Path, "Templates", name);
				// The finally block moves the template back even when the assertion fails, since
				// later tests read the same Templates folder.
				File.Move(template, template + ".off");
				try { Assert.False(BudgetHost.Compute(solution, Project(solution))); }
				finally { File.Move(template + ".off", template); }
			}
		}

		[Fact]
		public void RationFeesFollowThePricesAndTheRates()
		{
			Solution solution = OpenSample("Budget");
			// No ClearResults here: the compute runs over the sample as shipped.
			Assert.True(BudgetHost.Compute(solution, Project(solution)));
			// 1012003 on 52 x 1000 m3, fee class 机械土方: other direct 0.97%, site 5.12%, indirect 3.71%
			DataRow row = Project(solution).Tables["定额计算表"].Select("树节点序号=501")[0];
			// Worked: human = 4.5 × 78.5 × 52 = 18369; machine = (326.30832 + 2111.072) × 52 =
			// 126743.77664.
			double human = 4.5 * 78.5 * 52, machine = (0.36 * 906.412 + 1.48 * 1426.4) * 52;
			// The fee base uses other unit prices: (221.4 + 236.88 + 1554) × 52 = 104638.56.
			double basePrice = (4.5 * 49.2 + 0.36 * 658 + 1.48 * 1050) * 52;
			double other = basePrice * 0.0097, site = basePrice * 0.0512;
			double indirect = (basePrice + other + site) * 0.0371;
			// Equipment at 3% and profit at 4% are both taken on the base plus the three fees.
			double equip = (basePrice + other + site + indirect) * 0.03, profit = (basePrice + other + site + indirect) * 0.04;
			// Tax at 3.41% uses labour and machine costs instead of the base and leaves out
			// equipment.
			double tax = (human + machine + other + site + indirect + profit) * 0.0341;
			Assert.Equal(human, (double)row["人工费"], 4);
			Assert.Equal(machine, (double)row["机械使用费"], 4);
			Assert.Equal(human + machine + other + site + indirect + equip + profit + tax, (double)row["建安工程费"], 4);
			// the node shows the fee without equipment, profit and tax, which have nodes of their own
			Assert.Equal(human + machine + other + site + indirect, Amount(Project(solution), "挖土方"), 4);
		}

		[Fact]
		public void ManagementFeeIsChargedBracketByBracket()
		{
			TableConstructManagementRatio rates = ManagementRates();
			// 800 万元: 500 at 3.48% and 300 at 2.73%
			Assert.Equal((500 * 3.48 + 300 * 2.73) * 100, rates.GetConstructManagementFee("部颁标准", 8000000), 6);
			// 250000 万元: every bracket full, and 50000 above the last bound at F10's 0.43%
			double full = 500 * 3.48 + 500 * 2.73 + 4000 * 2.18 + 5000 * 1.84 + 20000 * 1.52 + 20000 * 1.27 + 50000 * 0.94 + 50000 * 0.76 + 50000 * 0.59;
			Assert.Equal((full + 50000 * 0.43) * 100, rates.GetConstructManagementFee("部颁标准", 2500000000), 4);
			// A standard the table does not list yields 0 rather than an error.
			Assert.Equal(0, rates.GetConstructManagementFee("none", 8000000));
		}

		[Fact]
		public void FormulaRowsReadTheVariableTableAndTheTreeTotals()
		{
			Solution solution = OpenSample("Budget");
			Assert.True(BudgetHost.Compute(solution, Project(solution)));
			ProjectFile project = Project(solution);
			// The cast relies on the project's ValueTable being the calculator's typed table.
			CyvaNo.RoadBudgetApp.Controls.CalculatorControl.ValueTable values = (CyvaNo.RoadBudgetApp.Controls.CalculatorControl.ValueTable)project.Tables["ValueTable"];
			// {第一二三部分合计}*5%: the second formula pass sees the total of parts one to three
			Assert.Equal(Amount(project, "第一、二、三部分费用合计") * 0.05, Amount(project, "基本预备费"), 4);
			// The owner's management fee is the bracket fee of the shipped rates at 定额建安工程费.
			Assert.Equal(ManagementRates().GetConstructManagementFee("部颁标准", values.GetValue("定额建安工程费")), Amount(project, "建设单位(业主)管理费"), 4);
			// two years at 5%: 10.25% of 建安工程费
			Assert.Equal(values.GetValue("建安工程费") * 0.1025, Amount(project, "工程造价增涨预留费"), 2);
		}

		[Fact]
		public void PriceFileComputesQuarryFreightAndMachinePrices()
		{
			Solution solution = OpenSample("Budget");
			ClearResults(solution);
			PriceFile price = (PriceFile)solution.PriceFiles[0];
			PriceFileComputeEngine engine = new PriceFileComputeEngine();
			// After ClearResults the check reports 10, and 0 once RefreshPrices has filled the
			// prices back in.
			Assert.Equal(10, engine.CheckPriceFile(price));
			Assert.True(engine.RefreshPrices(price));
			Assert.Equal(0, engine.CheckPriceFile(price));
			// quarry: (28.5 x 78.5 + 2.1 x 185) / 100 plus 5% of the labour
			Assert.Equal(26.2575 + 22.3725 * 0.05, (double)price.Tables["材料原价计算表"].Rows[0]["供应价格"], 6);
			DataTable summary = price.Tables["价格汇总表"];
			// cement: 380 + 0.45 x 35 km x 1.01 t + 3 + 1, 1% loss, 2.5% storage
			Assert.Equal((380 + 0.45 * 35 * 1.01 + 4) * 1.01 * 1.025, (double)summary.Select("名称='32.5级水泥'")[0]["预算单价"], 6);
			// crushed stone: quarry price + haulage ration 1.35 x 560 / 100 + 2 + 0.5
			Assert.Equal((26.2575 + 22.3725 * 0.05 + 7.56 + 2.5) * 1.01 * 1.025, (double)summary.Select("名称='碎石(4cm)'")[0]["预算单价"], 6);
			// bulldozer: fixed 348.3 + 2 workers x 78.5 + 55.71 kg diesel x 7.2
			Assert.Equal(348.3 + 2 * 78.5 + 55.71 * 7.2, (double)summary.Select("资源代号='1003'")[0]["预算单价"], 6);
		}

		[Fact]
		public void QuarryRationWithAMixtureRationIsReadAndPriced()
		{
			// The ration is read from the configured databases, so they must be set up before
			// AddRation.
			DatabaseTests.ConfigureDatabases();
			PriceFile price = new PriceFile();
			price.Tables["价格属性"].Rows.Add("p", "部颁预算定额", 1.0, 0.0, 0.0, "", "");
			PriceManager manager = new PriceManager();
			// Ration 1 is added by its code 2102001 and read back by the same id below.
			Assert.True(manager.AddRation(price, 1, "2102001"));
			// 2102001 lays the mixture of 2101001, whose six resources come with it
			Assert.Equal(6, manager.ReadRation(price, 1).Tables["混合料定额资源"].Rows.Count);
			DataRow quarry = price.Tables["料场价格定额计算表"].NewRow();
			// 序号 1 ties the quarry row to ration 1 added above.
			quarry["序号"] = 1;
			quarry["工程量"] = 1.0;
			price.Tables["料场价格定额计算表"].Rows.Add(quarry);
			Assert.True(new PriceFileComputeEngine().RefreshPrices(price));
			// Labour of the quarry row: 6.2 × 49.2 = 305.04.
			Assert.Equal(6.2 * 49.2, (double)quarry["人工费"], 6);
		}

		[Fact]
		public void EngineAnalysesChosenNodesAndPricesProjectResources()
		{
			Solution solution = OpenSample("Budget");
			ClearResults(solution);
			ProjectFile project = Project(solution);
			PriceFile price = (PriceFile)solution.PriceFiles[0];
			IComputeEngine engine = BudgetHost.CreateEngine(project, price, (RatioFile)solution.RatioFiles[0]);
			Assert.True(engine.RefreshPrices(price));
			ResourceTable unpriced;
			// Every project resource must find a price, so the out table of unpriced ones is
			// empty.
			Assert.True(engine.AnalyseResources(out unpriced));
			Assert.Equal(0, unpriced.Rows.Count);
			// Two decimals absorb the 414.004 traced in the price test.
			Assert.Equal(414.0, (double)project.Tables["资源"].Select("名称='32.5级水泥'")[0]["预算单价"], 2);

			ResourceAnalyseTable resources;
			NameValueCollection fees;
			// Only tree nodes 501 and 504 are analysed.
			engine.AnalyseSubentry(new[] { 501, 504 }, out resources, out fees, true);
			// labour of 52 x 4.5 and 36.5 x 21.6 days
			Assert.Equal(52 * 4.5 + 36.5 * 21.6, (double)resources.Select("名称='人工'")[0]["数量"], 6);
			DataTable rations = project.Tables["定额计算表"];
			// The fee collection holds strings, so 直接费 is parsed before comparing with the sum
			// over the two nodes.
			Assert.Equal((double)rations.Compute("Sum(直接费)", "树节点序号 IN (501,504)"), double.Parse(fees["直接费"]), 4);
		}

		[Fact]
		public void PropertyObjectsReadAndWriteTheirRows()
		{
			Solution solution = OpenSample("Budget");
			ProjectFile project = Project(solution);
			Assert.Equal("预算", project.Property.测算类型);
			Assert.Contains("路基桥涵价格", Values(new PriceFileList()));
			Assert.Contains("路基桥涵费率", Values(new RatioFileList()));
			Assert.Contains("部颁标准", Values(new ConstructManagementStandardList()));

			project.Property.计划利润率 = 5;
			Assert.Equal(5.0, project.Tables["工程属性"].Rows[0]["计划利润率"]);
			Assert.True(project.IsChanged);
			// Renaming writes a file under the new name in the working folder and updates the
			// solution's 文件集合 row.
			project.Property.名称 = "改名工程";
			Assert.True(File.Exists(Path.Combine(solution.WorkingDirectory, "改名工程.rbprj")));
			Assert.Single(solution.SolutionFile.Tables["文件集合"].Select("相对路径='改名工程.rbprj'"));

			PriceFile price = (PriceFile)solution.PriceFiles[0];
			price.Property.不变费用系数 = 1.1;
			Assert.Equal(1.1, price.Tables["价格属性"].Rows[0]["不变费用系数"]);
			RatioFile ratio = (RatioFile)solution.RatioFiles[0];
			// Setting 1990 leaves the row at 2006, so the check expects the stored value, not the
			// one assigned.
			ratio.Property.编制年度 = 1990;
			Assert.Equal(2006, ratio.Tables["费率属性"].Rows[0]["编制年度"]);
			ratio.Property.冬季施工 = "Ⅰ区";
			Assert.Equal("Ⅰ区", ratio.Tables["费率属性"].Rows[0]["冬季施工"]);
			Assert.Equal("预算", solution.Property.测算类型);
			solution.Property.编制人 = "赵工";
			Assert.Equal("赵工", solution.SolutionFile.Tables["项目属性"].Rows[0]["编制人"]);

			Solution bid = OpenSample("Standard");
			// Rows.Find looks node 508 up by the tree table's primary key.
			PropertyBidProjectTree node = new PropertyBidProjectTree(Project(bid).Tables["工程树"].Rows.Find(508));
			Assert.Equal("是", node.专项暂定);
			Assert.Equal("否", node.是否摊销);
			Assert.Equal(new[] { "是", "否" }, Values(new BooleanList()));
			string changed = null;
			// The handler records ChangedProperty at the time the event fires.
			node.PropertyChanged += (s, e) => changed = node.ChangedProperty;
			node.调价系数 = 0.95;
			Assert.Equal("调价系数", changed);
		}
	}
}
