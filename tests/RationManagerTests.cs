/*
 * These xUnit tests drive RationManager over fixture projects from ManagerData and check
 * quantities through the Quantity helper, which reports -1 for a resource that is no longer there.
 * Most adjustments are called with false to apply them and with true to undo them, and the asserts
 * show that undo restores the earlier numbers. Factor, press, mixture and assistant changes pile
 * onto the same ration. LogChangedStatus then writes them all into ChangedStatus, and WriteRation
 * followed by ReadRationForCalculation shows that they are saved.
 */
using System.Data;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using Xunit;
using static RoadBudget.Tests.ManagerData;

namespace RoadBudget.Tests
{
	public class RationManagerTests
	{
		[Fact]
		public void AdjustmentsChangeTheQuantitiesAndUndoRestoresThem()
		{
			ProjectFile file = ProjectWithRation();
			RationManager manager = new RationManager("");
			Ration ration = new ProjectManager().ReadRation(file, 1);

			manager.MassMixMixture(ration, false);      // labour + 10/10*3.5, mixer to 0
			Assert.Equal(13.5, Quantity(ration, 1, 1), 6);
			Assert.Equal(0, Quantity(ration, 1, 3));
			Assert.Equal(13.5 * 50 + 2 * 300 + 0.2 * 100, Quantity(ration, 1, 9), 6);
			manager.MassMixMixture(ration, true);
			Assert.Equal(10, Quantity(ration, 1, 1), 6);
			Assert.Equal(0.5, Quantity(ration, 1, 3), 6);

			// Resource 3 becomes 0.5 x 1.26 = 0.63, while material resource 2 stays at 2.
			manager.InsideUseOutside(ration, false);    // labour and machines x1.26
			Assert.Equal(0.63, Quantity(ration, 1, 3), 6);
			Assert.Equal(2, Quantity(ration, 1, 2), 6);
			manager.InsideUseOutside(ration, true);
			Assert.Equal(0.5, Quantity(ration, 1, 3), 6);
			manager.UseGravel(ration, false);
			manager.UseGravel(ration, true);
			// Applying UseGravel and then undoing it leaves the parameter table empty again.
			Assert.Empty(ration.Tables["定额参数表"].Rows);

			manager.MixAndPress(ration, 1.5, false);    // labour + 3*0.5*10/1000, roller x1.5
			manager.MixAndPress(ration, 2.0, false);    // replaces 1.5
			// The second call works from a factor of 2.0, so labour is 10 + 3 x 1.0 x 10/1000 =
			// 10.03 and the roller is 0.2 x 2 = 0.4.
			Assert.Equal(10.03, Quantity(ration, 1, 1), 6);
			Assert.Equal(0.4, Quantity(ration, 1, 5), 6);

			manager.AjustHumanFactor(ration, 1.2);
			manager.AjustMaterialFactor(ration, 0.5);
			manager.AjustMachineFactor(ration, 2);
			// The factors multiply the current values: 10.03 x 1.2 = 12.036, 2 x 0.5 = 1 and 0.4 x
			// 2 = 0.8.
			Assert.Equal(12.036, Quantity(ration, 1, 1), 6);
			Assert.Equal(1, Quantity(ration, 1, 2), 6);
			Assert.Equal(0.8, Quantity(ration, 1, 5), 6);
			manager.LogChangedStatus(ration);
			// Labour, material and machine factors come first, then the press label.
			Assert.Equal("工x1.2,料x0.5,机x2,压实", ration.ChangedStatus);

			manager.WriteRation(new SolutionFile(), file, ration);
			Ration read = manager.ReadRationForCalculation(file, 1);
			Assert.Equal(12.036, Quantity(read, 1, 1), 6);
			// After the write and re-read, the adjusted labour is still there, the ration has 5
			// resources and the file's parameter table holds one row.
			Assert.Equal(5, read.Tables["资源"].Rows.Count);
			Assert.Single(file.Tables["定额参数表"].Rows);
		}

		[Fact]
		public void PressOnASampleRationAddsLabourByItsUnit()
		{
			// Databases are configured before the compute-table handler is given the new row, and
			// the handler is what assigns the 定额序号 read back below.
			DatabaseTests.ConfigureDatabases();
			ProjectFile file = Project();
			DataRow row = file.Tables["定额计算表"].NewRow();
			row["定额代号"] = "2101001";
			file.Tables["定额计算表"].Rows.Add(row);
			ProjectManager projects = new ProjectManager();
			projects.HandleRationComputeTableChangedData(new SolutionFile(), file, row);
			int id = (int)row["定额序号"];
			Ration ration = projects.ReadRation(file, id);
			RationManager manager = new RationManager("");
			// 1000 m2: 压实 1.2 adds 3 x 0.2 days of labour, going on to 1.5 another 3 x 0.3
			manager.MixAndPress(ration, 1.2, false);
			manager.MixAndPress(ration, 1.5, false);
			Assert.Equal(14.6 + 1.5, Quantity(ration, id, 1), 6);
			// 其他材料费 keeps its quantity: only the base-price code 999 is recomputed
			Assert.Equal(12.3, Quantity(ration, id, 5), 6);
		}

		[Fact]
		public void AssistantAndMixtureRationsAddTheirResources()
		{
			ProjectFile file = ProjectWithRation();
			// These view rows are added before ReadRation so that the ration's own copies of the
			// tables include them.
			file.Tables["混合料配比视图"].Rows.Add(1, 2, "832", "水泥", "t", 10.0, null);
			file.Tables["混合料定额视图"].Rows.Add(1, 3, "M1", "砂浆", "m3", 1.0);
			RationManager manager = new RationManager("");
			Ration ration = manager.ReadRation(file, 1);

			DataRow ratio = ration.Tables["混合料配比视图"].Rows[0];
			// The adjusted result is set on the row first, because the modify call reads it from
			// there.
			ratio["调整结果"] = 12.0;
			manager.ModifyMixtureRatioQuantity(ration, ratio);   // cement 2*12/10
			Assert.Equal(2.4, Quantity(ration, 1, 2), 6);

			manager.ExchangeMixtureRation(ration, Ration(3, "M1", 2, 0.4), Ration(4, "M2", 2, 0.5, 4, 1));
			// Resource 2 drops M1's 0.4 and takes M2's 0.5, giving 2.4 - 0.4 + 0.5 = 2.5, and M2
			// also brings resource 4 at 1.
			Assert.Equal(2.5, Quantity(ration, 1, 2), 6);
			Assert.Equal(1, Quantity(ration, 1, 4), 6);
			DataRow mixture = ration.Tables["混合料定额调整表"].Rows[0];
			mixture["消耗量"] = 1.5;
			manager.ModifyMixtureRationQuantity(ration, Ration(4, "M2", 2, 0.5, 4, 1), mixture);
			// Raising the consumption to 1.5 adds M2's 0.5 once more for the extra half: 2.5 +
			// 0.25 = 2.75.
			Assert.Equal(2.75, Quantity(ration, 1, 2), 6);

			manager.AddAssistantRation(ration, Ration(7, "1203006", 1, 1, 6, 3), 2);
			// Two times the assistant ration adds 1 x 2 to labour and 3 x 2 = 6 to resource 6.
			Assert.Equal(12, Quantity(ration, 1, 1), 6);
			Assert.Equal(6, Quantity(ration, 1, 6), 6);
			manager.ModifyAssistantRationQuantity(ration, Ration(7, "1203006", 1, 1, 6, 3), 2, 3);
			// Going from 2 to 3 adds one more unit of labour.
			Assert.Equal(13, Quantity(ration, 1, 1), 6);
			manager.LogChangedStatus(ration);
			// The middle entry carries the 12 set on the mixture ratio.
			Assert.Equal("1203006x2,12,M1改M2量1.5", ration.ChangedStatus);
			int assistant = (int)ration.Tables["辅助定额"].Rows[0]["序号"];
			// Removal is given the current count of 3 and takes off everything the assistant
			// added.
			manager.RemoveAssistantRation(ration, Ration(7, "1203006", 1, 1, 6, 3), assistant, 3);
			Assert.Equal(10, Quantity(ration, 1, 1), 6);
			Assert.Equal(0, Quantity(ration, 1, 6), 6);
			Assert.Empty(ration.Tables["辅助定额"].Rows);
		}

		[Fact]
		public void ResourcesAreAddedRemovedAndRenumbered()
		{
			ProjectFile file = ProjectWithRation();
			RationManager manager = new RationManager("");
			Ration ration = manager.ReadRation(file, 1);

			ResourceTable sand = new ResourceTable();
			sand.Rows.Add(Resource(4).ItemArray);
			manager.AddResource(ration, sand, 3);
			manager.AddResource(ration, sand, 1);
			// Adding the same resource twice sums the quantities, 3 + 1.
			Assert.Equal(4, Quantity(ration, 1, 4), 6);
			manager.ModifyResourceQuantity(ration, 2, 1.5);
			Assert.Equal(10 * 50 + 1.5 * 300 + 0.5 * 200 + 0.2 * 100 + 4 * 60, Quantity(ration, 1, 9), 6);
			manager.ModifyResourceQuantity(ration, 4, 0);
			manager.RefreshResource(ration, true);      // added and back to 0: dropped
			Assert.Equal(-1, Quantity(ration, 1, 4));
			manager.RemoveResource(ration, 3);
			Assert.Equal(-1, Quantity(ration, 1, 3));
			// Removing a resource also drops its row from the adjustment table.
			Assert.Empty(ration.Tables["资源调整表"].Select("序号=3"));

			// The change is refused because id 1 is already used, and the move to 20 keeps the
			// quantity of 1.5.
			Assert.False(manager.ChangeResourceId(ration, 2, 1));
			Assert.True(manager.ChangeResourceId(ration, 2, 20));
			Assert.Equal(1.5, Quantity(ration, 1, 20), 6);
			manager.ChangeRationId(ration, 8);
			Assert.Equal(8, manager.GetRationId(ration));
			Assert.Equal(1.5, Quantity(ration, 8, 20), 6);

			ResourceTable solution = new ResourceTable();
			solution.Rows.Add(Resource(2).ItemArray);
			ResourceTable incoming = new ResourceTable();
			// Uniqueness is turned off so that two incoming rows can share the code 832x.
			incoming.Columns["资源代号"].Unique = false;
			incoming.Rows.Add(30, "832", "水泥", 2, "t", 0, 0);
			incoming.Rows.Add(31, "832x", "石灰", 2, "t", 0, 0);
			incoming.Rows.Add(32, "832x", "石灰", 2, "kg", 0, 0);
			// The incoming 832 takes the solution's 序号 2. Lime in t keeps 832x, while lime in kg
			// is registered under a different code.
			Assert.True(manager.RegisteResources(incoming, new ResourceTable(), solution));
			Assert.Equal(2, incoming.Rows[0]["序号"]);
			Assert.Equal("832x", solution.Select("名称='石灰' AND 单位='t'")[0]["资源代号"]);
			Assert.NotEqual("832x", solution.Select("名称='石灰' AND 单位='kg'")[0]["资源代号"]);
		}

		[Fact]
		public void RationFileListHoldsTheRationDatabases()
		{
			DatabaseTests.ConfigureDatabases();       // one Ration row beside the Ratio and Machine rows
			RationManager.InitializeRationFileList();
			// Only the ration database ends up in the list.
			Assert.Equal(new object[] { "部颁预算定额" }, RationFileList.Values.ToArray());
		}
	}
}
