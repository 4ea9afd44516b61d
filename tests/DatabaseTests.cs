/*
 * Checks the ration, resource and rate managers against the SQL Server on Port, after writing the
 * encoded connection file that names its catalogs. It also follows a ration picked in the finder
 * into a saved ration file, then reopens that file. ConfigureDatabases must run before any manager
 * is made, and ComputeTests calls it too. Expected counts and values come from the sample data in
 * those catalogs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.Security.FileServices;
using RationExplorer;
using RationExplorer.Controls;
using RationExplorer.Objects.Commands;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using RoadBudget.DataAccess;
using Xunit;

namespace RoadBudget.Tests
{
	/// <summary>
	/// The Visitors' queries through the managers, against the SQL Server stand-in that .ci/run
	/// starts on <see cref="Port"/> with the shipped schemas and the sample data.
	/// </summary>
	public class DatabaseTests
	{
		public const int Port = 14331;

		/// <summary>Writes and encodes Data\DBConnection.xml naming the stand-in's catalogs.</summary>
		internal static void ConfigureDatabases()
		{
			string root = TestRoot.Path;
			DataAccessConfiguration.Configure();
			DBConnectionFile conn = new DBConnectionFile();
			// The three entries, 部颁预算定额, Ratio and Machine, each name a catalog, and all share the
			// local server, the port and the login.
			foreach (string[] row in new[] { new[] { "部颁预算定额", "Ration", "Ration" }, new[] { "Ratio", "Ratio", "Ratio" }, new[] { "Machine", "Ratio", "Machine" } })
				conn.Tables["数据库连接表"].Rows.Add(row[0], row[1], "Initial Catalog=" + row[2] + ";", "Data Source=127.0.0.1," + Port + ";", "User ID=sa;", "Password=sa;");
			// The configured path uses backslashes, which are swapped for the platform separator
			// so the folder and the file land where the configured path points on any system.
			string file = Path.Combine(root, DataAccessConfiguration.DBConnectionFile.Replace('\\', Path.DirectorySeparatorChar));
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// The attributes are reset to Normal first, so a read-only file left by an earlier run
			// does not stop WriteXml.
			if (File.Exists(file))
				File.SetAttributes(file, FileAttributes.Normal);
			conn.WriteXml(file);
			// The file is written as plain XML first and then encoded, and only after that are the
			// business services configured.
			new FileCrypto().EncodeFile(file, "KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			BusinessServicesConfiguration.Configure();
		}

		/// <summary>
		/// Each call rewrites the connection file and then builds a manager on the 部颁预算定额
		/// connection string.
		/// </summary>
		private static RationManager Rations()
		{
			ConfigureDatabases();
			return new RationManager(new DBConnectionManager().GetConnectionString("部颁预算定额"));
		}

		[Fact]
		public void RationByNumberComesWithItsResourcesAndMixtures()
		{
			RationManager manager = Rations();
			Ration ration = manager.GetRation("2101001");
			Assert.Equal("厂拌水泥稳定碎石 水泥剂量5% 压实厚度15cm", ration.Tables["定额"].Rows[0]["名称"]);
			Assert.Equal(6, ration.Tables["定额资源"].Rows.Count);
			Assert.Equal(6, ration.Tables["资源"].Rows.Count);
			Assert.Equal(218.4, ration.Tables["定额资源"].Select("资源序号=4")[0]["资源数量"]);
			DataRow cement = ration.Tables["混合料配比视图"].Select("资源代号='832'")[0];
			Assert.Equal("32.5级水泥", cement["名称"]);
			Assert.Equal(5.0, cement["调整结果"]);

			DataRow mixture = manager.GetRation("2102001").Tables["混合料定额视图"].Rows[0];
			Assert.Equal("2101001", mixture["定额代号"]);
			Assert.Equal(3, mixture["配比定额序号"]);

			// An unknown number yields a ration whose 定额 table is empty rather than no ration.
			Assert.Equal(0, manager.GetRation("9999999").Tables["定额"].Rows.Count);
			Assert.True(manager.FindRation("1101001"));
			// A number containing a quote gives false instead of an error.
			Assert.False(manager.FindRation("1'1"));
		}

		[Fact]
		public void RationIndexAndAllRationsFillTheFinder()
		{
			RationManager manager = Rations();
			RationIndexTable index = manager.GetRationIndex();
			Assert.Equal(8, index.Rows.Count);
			Assert.Equal("挖松、装土、运送、卸除、空回", index.Rows.Find(1101)["工作内容"]);
			// Two of the eight index rows sit at the top level, with 父序号 0.
			Assert.Equal(2, index.Select("父序号=0").Length);
			Assert.Equal(5, manager.GetAllRations().Rows.Count);
		}

		[Fact]
		public void ResourcesByNumberAndNameAndMachinePrices()
		{
			RationManager rations = Rations();
			ResourceTable cement = rations.GetResourceByNo("832");
			Assert.Equal(320.0, cement.Rows[0]["定额单价"]);
			Assert.Equal(2, cement.Rows[0]["资源类别序号"]);
			Assert.Equal(9, rations.GetResources().Rows.Count);
			Assert.Equal(3, rations.GetRationResourceById(2).Rows.Count);

			ResourceManager resources = new ResourceManager(rations.ConnectionString);
			Assert.Equal("931", resources.GetResourceByName("碎石").Rows[0]["资源代号"]);
			// A name containing a quote yields no rows instead of an error.
			Assert.Equal(0, resources.GetResourceByName("O'B").Rows.Count);
			DataRow plant = resources.GetMachinePriceByNo("1272").Rows[0];
			Assert.Equal(865.0, plant["电"]);
			Assert.Equal(1211.5, plant["不变费用"]);
		}

		[Fact]
		public void RateStandardsRatesAndAssessRates()
		{
			ConfigureDatabases();
			RatioManager manager = new RatioManager();
			Assert.Equal(1, manager.GetRatioStandardId("部颁标准"));
			// An unknown standard gives -1.
			Assert.Equal(-1, manager.GetRatioStandardId("无"));
			Assert.Equal("工地转移", manager.GetRatioCategories().Rows.Find(13)["名称"]);
			Assert.Equal(3, manager.GetRatioProjects().Rows.Count);

			RatioTable rates = manager.GetRatios("部颁标准", "工地转移", "50公里");
			Assert.Equal(2, rates.Rows.Count);
			Assert.Equal(0.4, rates.Select("费率项目序号=2")[0]["数值"]);
			NameFieldTable names = manager.GetDistinctRatioName(1);
			Assert.Equal(3, names.Select("费率类别序号=13").Length);
			Assert.Single(names.Select("费率类别序号=1"));

			AssessRatioDBTable assess = manager.GetAssessRatios("河北", "路线工程", "二级公路", "改建", "山岭重丘");
			// Assert.Single returns the one assess row, so its 综合费率 is read directly.
			Assert.Equal(7.9, Assert.Single(assess.Select())["综合费率"]);
		}

		[Fact]
		public void AnSqlErrorRaisesSqlException()
		{
			ConfigureDatabases();
			// The Machine entry's catalog does not hold the ration tables, so the query fails, and
			// the server's message names 定额.
			RationManager wrongDatabase = new RationManager(new DBConnectionManager().GetConnectionString("Machine"));
			SqlException e = Assert.Throws<SqlException>(() => wrongDatabase.GetAllRations());
			Assert.Contains("定额", e.Message);
		}
	
		[Fact]
		public void TheFindersChoiceLandsInARationFile()
		{
			ConfigureDatabases();
			string path = Path.Combine(TestRoot.NewFolder(), "定额.xml");
			string labour, iron;
			using (MainForm form = RationExplorerTests.NewFile())
			{
				TreeNodeEx item = RationExplorerTests.Add(form, RationExplorerTests.Tree(form).Nodes[0], "1-1-1", NodeType.PageNode);
				RationEditor editor = RationExplorerTests.Field<RationEditor>(form, "_editor");
				ResourceManageForm resources = new ResourceManageForm(form.File);
				labour = resources.AddResource("1", "人工", "工日", 50, "人工")["GUID"].ToString();
				iron = resources.AddResource("651", "铁件", "kg", 4.4, "材料")["GUID"].ToString();
				// Iron is given a quantity of 1 before the finder fills the ration, and the
				// reopened file shows 0 for it, so filling from a ration replaces the old
				// quantities.
				editor.SetResource(iron, 1);

				using (RationSelectorForm finder = new RationSelectorForm(form))
				{
					finder.Show();
					TreeView chapters = (TreeView)finder.Controls.Find("_indexTree", true)[0];
					// This selects the second chapter under the first index node and the first
					// ration row shown for it.
					chapters.SelectedNode = chapters.Nodes[0].Nodes[1];
					((DataGrid)finder.Controls.Find("_index_dataGrid", true)[0]).Select(0);
					editor.FillFromRation(finder);
				}
				// The page node takes the chosen ration's number as its text.
				Assert.Equal("2101001", item.Text);
				new CommandSaveFile(form).Save(path);
			}

			using (MainForm form = RationExplorerTests.Shown())
			{
				new CommandOpenFile(form).Open(path);
				CyvaNo.ApplicationFramework.Budget.RationObject ration = form.File.GetObjectBySymbol("2101001");
				Assert.Equal("厂拌水泥稳定碎石 水泥剂量5% 压实厚度15cm", ration.Context.Name);
				Assert.Equal("1000 m2", ration.Context.Unit);
				Assert.Equal("装载机上料、配运料、拌和、出料", ration.Context.Description);
				Assert.Equal(14.6, ration.GetResourceQuantity(labour));
				Assert.Equal(0, ration.GetResourceQuantity(iron));
				CyvaNo.RoadBudgetApp.Data.Ration.ResourceTable table = form.File.GetResourceTable();
				// Labour from the ration lands on the existing 人工 row, which keeps its price of
				// 50. The plant comes in as a row found by name and unit, with the ration's price
				// and quantity.
				Assert.Equal(7, table.Rows.Count);
				Assert.Equal(50.0, table.GetResource(labour)["定额价"]);
				DataRow plant = Assert.Single(table.GetResource("300t/h以内稳定土厂拌设备", "台班"));
				Assert.Equal("机械", plant["类别"]);
				Assert.Equal(1785.65, plant["定额价"]);
				Assert.Equal(0.45, ration.GetResourceQuantity(plant["GUID"].ToString()));
			}
		}
	}
}
