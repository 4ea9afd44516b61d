/*
 * Drives ProjectManager on project files built by ManagerData.Project. It checks how the project
 * tree keeps its sibling order (排序号) through adds, moves and deletes, and how the per-node compute
 * tables are renumbered. It also covers how ration rows move through the clipboard, how bid sheets
 * round-trip through CSV, and how a ration code is resolved against the database its length points
 * to. Tests that look up rations call DatabaseTests.ConfigureDatabases first. The test that turns
 * off the static IntelliSenseRationNo flag turns it back on in a finally block, because the flag
 * is shared across tests.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using Xunit;
using static RoadBudget.Tests.ManagerData;

namespace RoadBudget.Tests
{
	public class ProjectManagerTests
	{
		static string Children(DataTable tree, int parentId)
		{
			// Lists the names of parentId's children in 排序号 order, so an order can be checked with
			// one string.
			return string.Join(",", tree.Select("父序号=" + parentId, "排序号").Select(r => r["名称"]));
		}

		[Fact]
		public void TreeNodesAreAddedMovedAndDeletedInOrder()
		{
			ProjectFile file = Project();
			DataTable tree = file.Tables["工程树"];
			// Node 1 is the root. Nodes 2 and 3 are its children, with 排序号 1 and 2.
			tree.Rows.Add("g1", 1, 0, 1, 1, "", "第一部分");
			tree.Rows.Add("g2", 2, 1, 1, 3, "", "临时工程");
			tree.Rows.Add("g3", 3, 1, 2, 3, "", "路基工程");
			ProjectTreeFile template = new ProjectTreeFile();
			template.Tables["工程树"].Rows.Add("g4", 4, 1, 9, 3, "", "路面工程");
			AddRation(file, 1, "1203005", 3);
			ProjectManager manager = new ProjectManager();

			// The template node's own 排序号 of 9 is not kept. It is placed after the two existing
			// siblings as 3.
			Assert.Equal(3, manager.AddProjectStandardItemNode(file, template, 4)["排序号"]);
			DataRow child = manager.AddProjectItemNodeChild(file, 3, "土方", "m3");
			// The first 定额计算表 row now points at the new child of node 3.
			Assert.Equal(child["序号"], file.Tables["定额计算表"].Rows[0]["树节点序号"]);
			// Up inserts the new node before node 3 and Down inserts after node 2. The siblings
			// after each insert shift down one place.
			manager.AddProjectItemNodeUp(file, 3, "清表", "m2");
			manager.AddProjectItemNodeDown(file, 2, "便道", "km");
			Assert.Equal("临时工程,便道,清表,路基工程,路面工程", Children(tree, 1));

			// Node 4 swaps with the node above it. Node 2 is first and cannot go up, and node 3 is
			// now last and cannot go down; both return false and change nothing.
			Assert.True(manager.MoveSelectionItemNodeUp(file, 4));
			Assert.False(manager.MoveSelectionItemNodeUp(file, 2));
			Assert.False(manager.MoveSelectionItemNodeDown(file, 3));
			Assert.True(manager.MoveSelectionItemNodeDown(file, 2));
			Assert.Equal("便道,临时工程,清表,路面工程,路基工程", Children(tree, 1));

			// Deleting a node also removes the compute rows attached to it.
			manager.DeleteProjectItemNode(file, (int)child["序号"]);
			Assert.Empty(file.Tables["定额计算表"].Rows);
			manager.DeleteProjectItemNode(file, 2);
			Assert.Equal("便道,清表,路面工程,路基工程", Children(tree, 1));
			// After node 2 is deleted, the remaining siblings are renumbered 1 to 4 with no gap.
			Assert.Equal(new[] { 1, 2, 3, 4 }, tree.Select("父序号=1", "排序号").Select(r => (int)r["排序号"]));

			ProjectTreeTable sub = new ProjectTreeTable();
			// Only node 1's descendants are copied, in sorted order. The deleted 土方 is gone, so
			// four names remain.
			manager.GetSubProjectTree(manager.SortProjectTree((ProjectTreeTable)tree), sub, 1);
			Assert.Equal("便道,清表,路面工程,路基工程", string.Join(",", sub.Rows.Cast<DataRow>().Select(r => r["名称"])));
		}

		[Fact]
		public void ComputeRowsAreRenumberedPerNode()
		{
			ProjectFile file = Project();
			ProjectManager manager = new ProjectManager();
			foreach (string table in new[] { "定额计算表", "数量计算表", "公式计算表" })
			{
				// Each table gets three rows all numbered 9, attached to nodes 7, 8 and 7.
				foreach (int node in new[] { 7, 8, 7 })
				{
					DataRow row = file.Tables[table].NewRow();
					row["序号"] = 9;
					row["树节点序号"] = node;
					file.Tables[table].Rows.Add(row);
				}
			}
			manager.RefreshRationComputeTableIds(file, 7);
			manager.RefreshQuantityComputeTableIds(file, 7);
			manager.RefreshFormulaComputeTableIds(file, 7);
			foreach (string table in new[] { "定额计算表", "数量计算表", "公式计算表" })
				Assert.Equal(new object[] { 1, 9, 2 }, file.Tables[table].Rows.Cast<DataRow>().Select(r => r["序号"]));
		}

		[Fact]
		public void RationRowsAreCutCopiedAndPastedThroughTheClipboard()
		{
			DatabaseTests.ConfigureDatabases();
			ProjectFile file = Project();
			SolutionFile solution = new SolutionFile();
			AddRation(file, 1, "1203005", 2);
			AddRation(file, 2, "1203006", 2);
			file.Tables["定额资源"].Rows.Add(2, 4, 3.0);    // sand is used by ration 2 only
			file.Tables["资源"].Rows.Add(Resource(4).ItemArray);
			ProjectManager manager = new ProjectManager();
			DataTable compute = file.Tables["定额计算表"];

			RationComputeTable first = new RationComputeTable();
			// ImportRow copies the row into a separate table that serves as the selection. The
			// project's row stays where it is.
			first.ImportRow(compute.Rows[0]);
			manager.CopyRationComputeItems(file, first);
			Assert.True(RationClipboardObject.HasRationsInClipboard());
			// Pasting creates a new ration rather than sharing ration 1. It takes the next 序号
			// under node 3 (here 1) and copies the quantities.
			manager.PasteRationComputeItems(solution, file, 3);
			DataRow pasted = compute.Select("树节点序号=3")[0];
			int pastedId = (int)pasted["定额序号"];
			Assert.NotEqual(1, pastedId);
			Assert.Equal("1203005", pasted["定额代号"]);
			Assert.Equal(1, pasted["序号"]);
			Assert.Equal(10, Quantity(file, pastedId, 1), 6);
			// Pasting also records the ration's resources in the solution's 资源 table.
			Assert.Equal(5, solution.Tables["资源"].Rows.Count);

			RationComputeTable second = new RationComputeTable();
			second.ImportRow(compute.Select("定额序号=2")[0]);
			// Cutting removes the compute row, the ration and any resource used only by that
			// ration (sand, 4). Resource 1, which is still used by ration 1, stays.
			manager.CutRationComputeItems(file, second);
			Assert.Single(compute.Select("树节点序号=2"));
			Assert.Empty(file.Tables["定额"].Select("序号=2"));
			Assert.Empty(file.Tables["资源"].Select("序号=4"));
			Assert.Single(file.Tables["资源"].Select("序号=1"));
			manager.PasteRationComputeItems(solution, file, 3);
			// The cut row is pasted after the one already under node 3, as 序号 2, and keeps its
			// sand quantity.
			Assert.Equal(new object[] { 1, 2 }, compute.Select("树节点序号=3", "序号").Select(r => r["序号"]));
			Assert.Equal(3, Quantity(file, (int)compute.Select("树节点序号=3 AND 序号=2")[0]["定额序号"], 4), 6);
		}

		[Fact]
		public void BidSheetSurvivesCsvExportAndImport()
		{
			string folder = TestRoot.NewFolder();
			string csv = Path.Combine(folder, "bid.csv");
			string[] lines = { "第100章,总则,", "101,通则,", "-1,保险费,总额", "第200章,路基,", "201,清理场地,", "-1,清理现场,m2" };
			// Encoding.Default is used for writing here and for reading further down, so the
			// Chinese text round-trips in one code page.
			File.WriteAllLines(csv, lines, Encoding.Default);
			ProjectTreeTable tree = new ProjectTreeTable();
			tree.Rows.Add("g", 433, 0, 1, 1, "", "工程量清单");
			ProjectManager manager = new ProjectManager();

			Assert.True(manager.ImportBidSheetFromCsv(csv, tree, new ProjectTreeTable()));
			// A CSV row's first two fields become one node name joined by two spaces. Only the
			// chapter rows are direct children of node 433.
			Assert.Equal("第100章  总则,第200章  路基", Children(tree, 433));
			string back = Path.Combine(folder, "back.csv");
			Assert.True(manager.ExportBidSheetToCsv(back, tree));
			// Export rebuilds the original lines exactly, so the CSV form survives a full round
			// trip.
			Assert.Equal(lines, File.ReadAllLines(back, Encoding.Default));
			Assert.True(manager.ImportBidSheetFromCsv(back, tree, new ProjectTreeTable()));
			// Importing again reproduces the same nesting, with 101 under its chapter.
			Assert.Equal("101  通则", Children(tree, (int)tree.Select("名称='第100章  总则'")[0]["序号"]));
		}

		[Fact]
		public void RationCodeIsLookedUpInTheDatabaseTheLengthOfTheCodeNames()
		{
			DatabaseTests.ConfigureDatabases();
			ProjectFile file = Project();
			SolutionFile solution = new SolutionFile();
			DataRow row = file.Tables["定额计算表"].NewRow();
			row["树节点序号"] = 2;
			row["定额代号"] = "1101001";
			file.Tables["定额计算表"].Rows.Add(row);
			// 定额序号 is readable straight after Add without being set, so the table fills it in
			// itself.
			int id = (int)row["定额序号"];
			ProjectManager manager = new ProjectManager();

			// The code is looked up in the database: the row gets its name, unit and 项目, and a
			// ration with its resources is added to the file.
			manager.HandleRationComputeTableChangedData(solution, file, row);
			Assert.Equal("人工挖运普通土 第一个20m", row["工程名称"]);
			Assert.Equal("1000 m3", row["单位"]);
			Assert.Equal("人工挖运土方", row["项目"]);
			Assert.Equal(181.1, Quantity(file, id, 1), 6);
			row["定额代号"] = "1102001";
			manager.HandleRationComputeTableChangedData(solution, file, row);
			// Changing the code replaces the ration instead of adding a second one. The new
			// resources are in both the file and the solution.
			Assert.Equal("1102001", Assert.Single(file.Tables["定额"].Select()) ["定额代号"]);
			Assert.Equal(3, file.Tables["资源"].Rows.Count);
			Assert.Equal(3, solution.Tables["资源"].Rows.Count);

			Assert.Equal(new[] { "部颁预算定额", "部颁概算定额", "部颁分项指标", "部颁综合指标", "" },
				new[] { "1101001", "110100", "11010", "1101", "110" }.Select(manager.SenseRationNo));
			row["定额代号"] = "110100";                 // 部颁概算定额 is not connected: nothing changes
			manager.HandleRationComputeTableChangedData(solution, file, row);
			// The name is still the one from 1102001.
			Assert.Equal("2.0m3以内挖掘机挖装普通土", row["工程名称"]);
			ProjectManager.IntelliSenseRationNo = false;  // then 定额文件 names the database
			try
			{
				row["定额代号"] = "1101001";
				file.Tables["工程属性"].Rows[0]["定额文件"] = "部颁概算定额";
				manager.HandleRationComputeTableChangedData(solution, file, row);
				// With sensing off, 1101001 is looked up in 部颁概算定额, which is not connected, so the
				// name stays. Switching 定额文件 back makes the lookup succeed.
				Assert.Equal("2.0m3以内挖掘机挖装普通土", row["工程名称"]);
				file.Tables["工程属性"].Rows[0]["定额文件"] = "部颁预算定额";
				manager.HandleRationComputeTableChangedData(solution, file, row);
				Assert.Equal("人工挖运普通土 第一个20m", row["工程名称"]);
			}
			finally
			{
				// The flag is static, so it is restored even if an assert fails, to keep other
				// tests unaffected.
				ProjectManager.IntelliSenseRationNo = true;
			}
		}

		[Fact]
		public void ItemTemplateCarriesTheNodesRationCodesToAnotherNode()
		{
			DatabaseTests.ConfigureDatabases();
			ProjectFile file = Project();
			foreach (string nodeCode in new[] { "2:1101001", "3:2102001", "2:2101001" })
				file.Tables["定额计算表"].Rows.Add(null, int.Parse(nodeCode.Substring(0, 1)), null, nodeCode.Substring(2));
			string path = Path.Combine(TestRoot.NewFolder(), "items.txt");
			ProjectManager manager = new ProjectManager();
			Assert.True(manager.ExportItemTemplate(file, 2, path));
			// Only node 2's codes are written, one per line in row order. Node 3's code is left
			// out.
			Assert.Equal(new[] { "1101001", "2101001" }, File.ReadAllLines(path, Encoding.Default));

			// Import appends the codes after node 3's existing row, numbers them 2 and 3, and
			// looks each one up as if it were typed.
			Assert.True(manager.ImportItemTemplate(new SolutionFile(), file, 3, path));
			DataRow[] rows = file.Tables["定额计算表"].Select("树节点序号=3", "序号");
			Assert.Equal(new object[] { "2102001", "1101001", "2101001" }, rows.Select(r => r["定额代号"]));
			Assert.Equal(new object[] { 2, 3 }, rows.Skip(1).Select(r => r["序号"]));
			Assert.Equal("厂拌水泥稳定碎石 水泥剂量5% 压实厚度15cm", rows[2]["工程名称"]);
			Assert.Equal(218.4, Quantity(file, (int)rows[2]["定额序号"], 4), 6);
			// A missing template file gives false.
			Assert.False(manager.ImportItemTemplate(new SolutionFile(), file, 3, path + ".none"));
		}
	}
}
