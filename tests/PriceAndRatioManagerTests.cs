/*
 * Exercises PriceManager and RatioManager on in-memory PriceFile and RatioFile data sets. The
 * local helpers Price and AddMaterial build minimal price files. AddRation, Resource and Quantity
 * come from ManagerData. Tests that reach the ration, machine or rate databases call
 * DatabaseTests.ConfigureDatabases first, so connection strings exist before any manager looks
 * them up. The tests cover cascading removal of price items, reading and writing rations, adding
 * resources from the databases, file import and export, filling rates from the rate database, and
 * the interpolation helpers.
 */
using System.Data;
using System.IO;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using Xunit;
using static RoadBudget.Tests.ManagerData;

namespace RoadBudget.Tests
{
	public class PriceAndRatioManagerTests
	{
		static PriceFile Price(string name)
		{
			// A descriptor row and a 价格属性 row that names 部颁预算定额 as the ration database.
			PriceFile file = new PriceFile();
			file.Tables["文件描述"].Rows.Add(name, "Price", "1.0");
			file.Tables["价格属性"].Rows.Add(name, "部颁预算定额", 1.0);
			return file;
		}

		/// <summary>A quarry ration and a freight ration (each also using diesel) for a material.</summary>
		static void AddMaterial(PriceFile file, int id, string code, string name, string unit)
		{
			// A material with id N gets a row in each of the three material tables. Its quarry
			// ration is N with code "800"+N, and its freight ration is 10000+N with code "900"+N.
			// For example, id 1 gives rations 1 ("8001") and 10001 ("9001").
			file.Tables["材料价格计算表"].Rows.Add(id, code, name, 2, unit);
			file.Tables["材料原价计算表"].Rows.Add(id, name, unit);
			file.Tables["材料运费计算表"].Rows.Add(id, name, unit);
			file.Tables["料场价格定额计算表"].Rows.Add(id, id, "800" + id);
			file.Tables["材料运价定额计算表"].Rows.Add(10000 + id, id, "900" + id);
			foreach (int ration in new[] { id, 10000 + id })
			{
				AddRation(file, ration, "R" + ration, 0);
				// Both rations use resource 6 at quantity 1.0.
				file.Tables["定额资源"].Rows.Add(ration, 6, 1.0);
			}
		}

		[Fact]
		public void RemovingAMaterialRemovesItsQuarryAndFreightRations()
		{
			DatabaseTests.ConfigureDatabases();
			PriceFile file = Price("价格");
			// Resource 6 has to be in the file's 资源 table so that the rations' 定额资源 rows point at
			// a known resource.
			file.Tables["资源"].Rows.Add(Resource(6).ItemArray);
			AddMaterial(file, 1, "832", "水泥", "t");
			AddMaterial(file, 2, "899", "中(粗)砂", "m3");
			file.Tables["人工价格计算表"].Rows.Add(1, "1", "人工", 1, "工日");
			file.Tables["机械价格计算表"].Rows.Add(1, "1272", "搅拌机", 3, "台班");
			PriceManager manager = new PriceManager();

			// Removing material "832" (id 1) removes its row from all five tables, rations 1 and
			// 10001, and their 定额资源 rows. Material 2's single row stays in each table.
			manager.RemoveMaterialPriceComputeItem(file, "832");
			foreach (string table in new[] { "材料价格计算表", "材料原价计算表", "材料运费计算表", "料场价格定额计算表", "材料运价定额计算表" })
				Assert.Single(file.Tables[table].Rows);
			Assert.Empty(file.Tables["定额"].Select("序号 IN (1, 10001)"));
			Assert.Empty(file.Tables["定额资源"].Select("定额序号 IN (1, 10001)"));

			// The remaining items are removed by their own keys: the quarry row by material id 2,
			// the freight ration by ration id 10002, and labour and machine rows by resource code.
			manager.RemoveMaterialStopePriceComputeItem(file, 2);
			manager.RemoveMaterialFreightRationComputeItemById(file, 10002);
			manager.RemoveHumanPriceComputeItem(file, "1");
			manager.RemoveMachinePriceComputeItem(file, "1272");
			foreach (string table in new[] { "定额", "定额资源", "材料原价计算表", "料场价格定额计算表", "材料运价定额计算表", "人工价格计算表", "机械价格计算表" })
				Assert.Empty(file.Tables[table].Rows);
			Assert.Equal("柴油", file.Tables["资源"].Rows[0]["名称"]);   // a machine part stays
			// Resource 6 is kept even though no ration uses it any longer.
			Assert.Single(file.Tables["资源"].Rows);
		}

		[Fact]
		public void PriceFileRationsAreReadWrittenAndDeleted()
		{
			DatabaseTests.ConfigureDatabases();
			PriceFile file = Price("价格");
			AddRation(file, 7, "8001", 0);
			PriceManager manager = new PriceManager();

			// ReadRation returns a separate Ration data set holding ration 7 and its five
			// resources.
			Ration ration = manager.ReadRation(file, 7);
			Assert.Equal(5, ration.Tables["资源"].Rows.Count);
			ration.Tables["定额资源"].Select("资源序号=2")[0]["资源数量"] = 3.0;
			// WriteRation updates the matching rows in place. The edited quantity shows up in the
			// file, and the count stays at 5 with no duplicated rows.
			manager.WriteRation(file, ration);
			Assert.Equal(3, Quantity(file, 7, 2));
			Assert.Equal(5, file.Tables["定额资源"].Rows.Count);
			new RationManager("").ChangeRationId(ration, 8);
			// WriteRation only updates a ration that already exists; it never adds one.
			manager.WriteRation(file, ration);          // not in the file: ignored
			Assert.Empty(file.Tables["定额"].Select("序号=8"));

			// Deleting the only ration also clears 资源, since no other ration uses those resources.
			Assert.True(manager.DeleteRation(file, 7));
			Assert.Empty(file.Tables["定额"].Rows);
			Assert.Empty(file.Tables["资源"].Rows);
		}

		[Fact]
		public void ResourcesComeFromTheRationAndMachineDatabases()
		{
			DatabaseTests.ConfigureDatabases();
			PriceFile file = Price("价格");
			PriceManager manager = new PriceManager();
			manager.AddResource(file, "832");
			// Adding a code that is already present is skipped, so "832" ends up in one row.
			manager.AddResource(file, "832");
			manager.AddResource(file, "1272");
			manager.AddResource(file, "A01");	// a code that is no number, and no resource of the library
			Assert.Equal(2, file.Tables["资源"].Rows.Count);
			Assert.Equal(2, file.Tables["资源类别"].Rows.Count);
			// Removing the last resource of a category also removes the category row, which leaves
			// only 机械.
			manager.RemoveResource(file, "832");
			Assert.Equal("机械", Assert.Single(file.Tables["资源类别"].Select())["名称"]);

			RationManager rations = new RationManager(new DBConnectionManager().GetConnectionString("部颁预算定额"));
			// Merging the full resource list of 部颁预算定额 spreads the resources into the summary
			// table and into the labour, material and machine calculation tables.
			manager.Merge(file, rations.GetResources());
			Assert.Equal(9, file.Tables["价格汇总表"].Rows.Count);
			Assert.Single(file.Tables["人工价格计算表"].Rows);
			Assert.Equal(4, file.Tables["材料价格计算表"].Rows.Count);
			DataRow plant = file.Tables["机械价格计算表"].Select("资源代号='1272'")[0];
			// The machine row takes 电 and 不变费用 from the machine database. Its 序号 matches its
			// summary row, and that match is what links the two tables.
			Assert.Equal(865.0, plant["电"]);
			Assert.Equal(1211.5, plant["不变费用"]);
			Assert.Equal(file.Tables["价格汇总表"].Select("资源代号='1272'")[0]["序号"], plant["序号"]);
			// A machine with no value for 不变费用 gets 0.0 instead of DBNull.
			Assert.Equal(0.0, file.Tables["机械价格计算表"].Select("资源代号='1998'")[0]["不变费用"]);
		}

		[Fact]
		public void PriceAndRatioFilesAreImportedAndExported()
		{
			DatabaseTests.ConfigureDatabases();
			PriceFile source = Price("源");
			source.Tables["价格汇总表"].Rows.Add(1, "832", "水泥", 2, "t", 300.0, 320.0);
			PriceFile price = Price("目标");
			price.Tables["价格汇总表"].Rows.Add(1, "1", "人工", 1, "工日", 50.0, 50.0);
			PriceManager priceManager = new PriceManager();
			// Import replaces the target's summary rows with the source's (the 人工 row is gone) but
			// keeps the target's own 价格属性 name.
			Assert.True(priceManager.ImportPriceFile(price, source));
			Assert.Equal("目标", price.Tables["价格属性"].Rows[0]["名称"]);
			Assert.Equal("水泥", price.Tables["价格汇总表"].Rows[0]["名称"]);
			Assert.Single(price.Tables["价格汇总表"].Rows);
			string path = Path.Combine(TestRoot.NewFolder(), "a.rbprc");
			// Export writes a file that XmlFileManager can open again; 预算单价 is the seventh value
			// added at the top of the test.
			Assert.True(priceManager.ExportPriceFile(price, path));
			PriceFile read = (PriceFile)new XmlFileManager().Open(new PriceFile(), path);
			Assert.Equal(320.0, read.Tables["价格汇总表"].Rows[0]["预算单价"]);

			RatioFile ratioSource = new RatioFile();
			ratioSource.Tables["费率属性"].Rows.Add("源", "标准");
			ratioSource.Tables["费率计算表"].Rows.Add(5, "人工土方", 0.5, 0.3);
			ratioSource.Tables["费率计算表"].Rows.Add(9, "机械土方", 0.2);
			ratioSource.Tables["估算费率"].Rows.Add(ratioSource.Tables["估算费率"].NewRow());
			RatioFile ratio = new RatioFile();
			ratio.Tables["费率属性"].Rows.Add("目标");
			RatioManager ratioManager = new RatioManager();
			// The target keeps its name, while 费率标准, empty in the target, is taken from the
			// source.
			Assert.True(ratioManager.ImportRatioFile(ratio, ratioSource));
			Assert.Equal("目标", ratio.Tables["费率属性"].Rows[0]["名称"]);
			Assert.Equal("标准", ratio.Tables["费率属性"].Rows[0]["费率标准"]);
			// The imported rows keep the source's 序号 values 5 and 9 until this call renumbers them
			// 1 and 2 in row order.
			ratioManager.RefreshRatioComputeTableIds(ratio);
			Assert.Equal(2, ratio.Tables["费率计算表"].Rows[1]["序号"]);

			ratio.Property.年价格上涨率 = 5;
			ratio.Property.编制年度 = 1998;
			// With a 5% yearly rise, 1.1025 = 1.05 × 1.05, which is two compounded periods.
			ratioManager.UpdateAssessRatioComputeTable(ratio, "编制年度", "");
			Assert.Equal(1.1025, (double)ratio.Tables["估算费率"].Rows[0]["价格上涨系数"], 6);

			path = Path.Combine(TestRoot.NewFolder(), "a.rbrat");
			Assert.True(ratioManager.ExportRatioFile(ratio, path));
			RatioFile ratioRead = (RatioFile)new XmlFileManager().Open(new RatioFile(), path);
			// The second rate row survives export and reopening in its place.
			Assert.Equal("机械土方", ratioRead.Tables["费率计算表"].Rows[1]["费率项目"]);
		}

		[Fact]
		public void RateFileIsFilledFromTheRateDatabase()
		{
			DatabaseTests.ConfigureDatabases();
			// Loads the option lists from rate database 1. The lists are read as static values
			// afterwards.
			RatioManager.InitializeRatioPropertyList(1);
			Assert.Equal(new object[] { "部颁标准" }, RatioStandardList.Values.ToArray());
			Assert.Equal(new object[] { "50公里", "100公里", "每增加100" }, BuildingSiteTransferList.Values.ToArray());
			Assert.Equal(new object[] { "基本费用" }, EnterpriseManagementList.Values.ToArray());
			Assert.Equal(2, LeaderManagementFeeList.Values.Count);

			RatioFile file = new RatioFile();
			file.Tables["费率属性"].Rows.Add("费率", "部颁标准");
			file.Tables["估算费率"].Rows.Add(file.Tables["估算费率"].NewRow());
			foreach (string item in new[] { "人工土方", "机械土方", "其他路面" })
				file.Tables["费率计算表"].Rows.Add(file.Tables["费率计算表"].Rows.Count + 1, item);
			DataRow[] rows = file.Tables["费率计算表"].Select("", "序号");
			RatioManager manager = new RatioManager();

			// Only the chosen column is filled. The assert on 其他直接费费率 shows that the row's total
			// rate is recomputed along with it.
			manager.FillRatioComputeTable(file, "部颁标准", "冬季施工", "冬一区I");
			Assert.Equal(0.43, rows[1]["冬季施工"]);
			Assert.Equal(0.16, rows[2]["其他直接费费率"]);
			// 75公里 falls between the 50公里 and 100公里 columns, so each row's value is interpolated
			// between those two. A row with no value there gets 0.0.
			manager.FillBuildingSiteTransferByInterpolation(file, "部颁标准", "75公里");
			Assert.Equal(0.21, (double)rows[0]["工地转移"], 6);
			Assert.Equal(0.45, (double)rows[1]["工地转移"], 6);
			Assert.Equal(0.0, rows[2]["工地转移"]);
			manager.FillFoodFreightByInterpolation(file, "部颁标准", "70公里");   // 50公里 + 2 x 每增加10
			Assert.Equal(0.34, (double)rows[0]["食品运费"], 6);

			file.Property.工程所在地 = "河北";
			file.Property.工程类型 = "路线工程";
			file.Property.公路等级 = "二级公路";
			file.Property.建设情况 = "改建";
			file.Property.地形 = "山岭重丘";
			// ChangedCategory and ChangedName name the last property set. The whole property set
			// picks the 估算费率 row from the rate database.
			manager.UpdateAssessRatioComputeTable(file, file.Property.ChangedCategory, file.Property.ChangedName);
			DataRow assess = file.Tables["估算费率"].Rows[0];
			Assert.Equal(7.9, assess["综合费率"]);
			Assert.Equal(0.5, assess["设备购置费率"]);
			// Unchanged means the update commits its edits to the row instead of leaving it Added
			// or Modified.
			Assert.Equal(DataRowState.Unchanged, assess.RowState);
		}

		[Fact]
		public void RatesAreInterpolatedWithinTheirSection()
		{
			DatabaseTests.ConfigureDatabases();
			RatioManager manager = new RatioManager();
			// 15 lies halfway from 10 to 20, so the result lies halfway from 2 to 4, giving 3.
			Assert.Equal(3, manager.ComputeByInterpolation(10, 15, 20, 2, 4), 6);
			// When both ends equal x, the first y is returned and there is no division by a zero
			// width.
			Assert.Equal(2, manager.ComputeByInterpolation(10, 10, 10, 2, 4), 6);
			int x1 = 0, x2 = 0;
			manager.GetInterpolationSection(RatioFile.BuildingSiteTransferStd, 200, ref x1, ref x2);
			Assert.Equal((100, 300), (x1, x2));
			manager.GetInterpolationSection(RatioFile.BuildingSiteTransferStd, 50, ref x1, ref x2);
			// A value equal to a breakpoint falls in the section that ends at it: 50 gives (0,
			// 50), not (50, 100).
			Assert.Equal((0, 50), (x1, x2));
			manager.GetInterpolationSection(RatioFile.FoodFreightStd, 65, ref x1, ref x2);
			// The upper bound int.MaxValue marks 65 as beyond 50, the last standard point, which
			// leaves the section open at the top.
			Assert.Equal((50, int.MaxValue), (x1, x2));
			manager.GetInterpolationSection(new int[0], 65, ref x1, ref x2);
			// With no breakpoints, both bounds come back as int.MinValue.
			Assert.Equal((int.MinValue, int.MinValue), (x1, x2));
		}
	}
}
