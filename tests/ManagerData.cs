using System.Data;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;

namespace RoadBudget.Tests
{
	/// <summary>Small in-memory files for the manager tests.</summary>
	static class ManagerData
	{
		public static ProjectFile Project()
		{
			ProjectFile file = new ProjectFile();
			file.Tables["文件描述"].Rows.Add("p", "Project", "1.0");
			DataRow prop = file.Tables["工程属性"].NewRow();
			prop["定额文件"] = "部颁预算定额";
			file.Tables["工程属性"].Rows.Add(prop);
			return file;
		}

		/// <summary>A project holding ration 1, with the stand-in's connection list.</summary>
		public static ProjectFile ProjectWithRation()
		{
			DatabaseTests.ConfigureDatabases();
			ProjectFile file = Project();
			AddRation(file, 1, "1203005", 0);
			return file;
		}

		/// <summary>
		/// A ration "10 m3" with labour 10, cement 2, a mixer 0.5, a roller 0.2 and the 999 base-price
		/// row, written into the file's ration tables (and a 定额计算表 row on treeId if given).
		/// </summary>
		public static void AddRation(XmlFile file, int id, string code, int treeId)
		{
			if (treeId > 0)
			{
				DataRow row = file.Tables["定额计算表"].NewRow();
				row["定额序号"] = id;
				row["树节点序号"] = treeId;
				row["定额代号"] = code;
				file.Tables["定额计算表"].Rows.Add(row);
			}
			Ration ration = Ration(id, code, 1, 10, 2, 2, 3, 0.5, 5, 0.2);
			new RationManager("").FillRelativeTables(new SolutionFile(), file, ration);
			file.AcceptChanges();
		}

		/// <summary>A ration with the given resource ids and quantities, and a 999 base-price row.</summary>
		public static Ration Ration(int id, string code, params double[] idQty)
		{
			Ration ration = new Ration();
			ration.Tables["定额"].Rows.Add(id, code, "定额" + code, "10 m3", 1.0, 1.0, 1.0, "");
			double basePrice = 0;
			for (int i = 0; i < idQty.Length; i += 2)
			{
				DataRow res = Resource((int)idQty[i]);
				ration.Tables["资源"].Rows.Add(res.ItemArray);
				ration.Tables["定额资源"].Rows.Add(id, (int)idQty[i], idQty[i + 1]);
				basePrice += idQty[i + 1] * (double)res["定额单价"];
			}
			ration.Tables["资源"].Rows.Add(Resource(9).ItemArray);
			ration.Tables["定额资源"].Rows.Add(id, 9, basePrice);
			ration.AcceptChanges();
			return ration;
		}

		static readonly object[][] Resources =
		{
			new object[] { 1, "1", "人工", 1, "工日", 50.0, 50.0 },
			new object[] { 2, "832", "水泥", 2, "t", 300.0, 320.0 },
			new object[] { 3, "1272", "250L以内混凝土搅拌机", 3, "台班", 200.0, 210.0 },
			new object[] { 4, "899", "中(粗)砂", 2, "m3", 60.0, 65.0 },
			new object[] { 5, "1078", "12t以内光轮压路机", 3, "台班", 100.0, 100.0 },
			new object[] { 6, "863", "柴油", 2, "kg", 4.0, 4.5 },
			new object[] { 9, "999", "定额基价", 2, "元", 1.0, 1.0 },
		};

		public static DataRow Resource(int id)
		{
			ResourceTable table = new ResourceTable();
			foreach (object[] r in Resources)
				if ((int)r[0] == id)
					return table.Rows.Add(r);
			return null;
		}

		/// <summary>Quantity of a resource in the ration's 定额资源.</summary>
		public static double Quantity(DataSet ration, int rationId, int resourceId)
		{
			DataRow[] rows = ration.Tables["定额资源"].Select("定额序号=" + rationId + " AND 资源序号=" + resourceId);
			return rows.Length == 0 ? -1 : (double)rows[0]["资源数量"];
		}
	}
}
