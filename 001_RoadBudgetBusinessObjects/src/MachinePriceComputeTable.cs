/*
 * Works out a machine's unit price in a DataTable from its fixed costs and its use of labour,
 * fuels, power, water and wood. The input columns are added first, then the ID becomes an
 * auto-numbered primary key, and last two expression columns are attached, which the DataTable
 * recomputes whenever a row's inputs change. The changeable fee feeds the compute unit price, so
 * the two expressions form a chain.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 机械价格计算表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class MachinePriceComputeTable : DataTable
	{
		public const String MACHINE_PRICE_COMPUTE_TABLE = "机械价格计算表";

		public const String ID_FIELD = "序号";
		public const String RESOURCE_NO_FIELD = "资源代号";
		public const String NAME_FIELD = "名称";
		public const String RESOURCE_CATEGORY_ID_FIELD = "资源类别序号";
		public const String UNIT_FIELD = "单位";
		public const String RATION_UNIT_PRICE_FIELD = "定额单价";
		public const String DEPRECIATION_FEE_FIELD = "折旧费";
		public const String USUAL_REPAIR_FEE_FIELD = "经常修理费";
		public const String MAIN_REPAIR_FEE_FIELD = "大修理费";
		public const String INSTALL_AND_OTHER_EQUIP_FEE_FIELD = "安装拆卸及辅助设施费";
		public const String UNCHANGEABLE_FEE_FIELD = "不变费用";
		public const String UNCHANGEABLE_FEE_RATIO_FIELD = "不变费用系数";
		public const String HUMAN_FIELD = "机械工";
		public const String HUMAN_PRICE_FIELD = "机械工单价";
		public const String GAS_FIELD = "汽油";
		public const String GAS_PRICE_FIELD = "汽油单价";
		public const String DIESEL_OIL_FIELD = "柴油";
		public const String DIESEL_OIL_PRICE_FIELD = "柴油单价";
		public const String HEAVY_OIL_FIELD = "重油";
		public const String HEAVY_OIL_PRICE_FIELD = "重油单价";
		public const String COAL_FIELD = "煤";
		public const String COAL_PRICE_FIELD = "煤单价";
		public const String ELETRICITY_FIELD = "电";
		public const String ELETRICITY_PRICE_FIELD = "电单价";
		public const String WATER_FIELD = "水";
		public const String WATER_PRICE_FIELD = "水单价";
		public const String WOOD_FIELD = "木柴";
		public const String WOOD_PRICE_FIELD = "木柴单价";
		public const String MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD = "养路费和车船使用税";
		public const String CHANGEABLE_FEE_FIELD = "可变费用";

		public const String COMPUTE_UNIT_PRICE_FIELD = "计算单价";
		public const String BUDGET_UNIT_PRICE_FIELD = "预算单价";

		
		public MachinePriceComputeTable()
		{
			TableName = MachinePriceComputeTable.MACHINE_PRICE_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(RESOURCE_NO_FIELD, typeof(String));
			columns.Add(NAME_FIELD, typeof(String));
			columns.Add(RESOURCE_CATEGORY_ID_FIELD, typeof(int));
			columns.Add(UNIT_FIELD, typeof(String));
			columns.Add(RATION_UNIT_PRICE_FIELD, typeof(double));
			columns.Add(DEPRECIATION_FEE_FIELD, typeof(double));
			columns.Add(USUAL_REPAIR_FEE_FIELD, typeof(double));
			columns.Add(MAIN_REPAIR_FEE_FIELD, typeof(double));
			columns.Add(INSTALL_AND_OTHER_EQUIP_FEE_FIELD, typeof(double));
			// Every quantity and price that the expressions use defaults to 0, so a freshly added
			// row computes to 0 instead of null.
			columns.Add(UNCHANGEABLE_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(UNCHANGEABLE_FEE_RATIO_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(HUMAN_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(GAS_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(DIESEL_OIL_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(HEAVY_OIL_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(COAL_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(ELETRICITY_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(WATER_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(WOOD_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(HUMAN_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(GAS_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(DIESEL_OIL_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(HEAVY_OIL_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(COAL_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(ELETRICITY_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(WATER_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(WOOD_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(CHANGEABLE_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(COMPUTE_UNIT_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(BUDGET_UNIT_PRICE_FIELD, typeof(double)).DefaultValue = 0d;

			// With AutoIncrement and no explicit seed, new rows are numbered 0, 1, 2 and so on,
			// and the primary key rejects a duplicate or null ID.
			columns[ID_FIELD].AutoIncrement = true;

			PrimaryKey = new DataColumn[]{columns[ID_FIELD]};			
			// Expressions are attached only after every column they name exists, because the
			// DataTable resolves the column names when an expression is set. Both result columns
			// become read-only and recompute from their own row.
			columns[CHANGEABLE_FEE_FIELD].Expression = FIELD_EXPRESSION_1;
			columns[COMPUTE_UNIT_PRICE_FIELD].Expression = FIELD_EXPRESSION_2;
		}

		/// <summary>
		/// Multiplies each consumption column by its matching price column, sums the products and
		/// adds MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD. The text names columns by their string values,
		/// so changing a constant's value breaks it. Example: HUMAN_FIELD 2 at price 50, plus
		/// DIESEL_OIL_FIELD 10 at price 5, plus a tax of 20, gives 170.
		/// </summary>
		private const String FIELD_EXPRESSION_1 = "机械工*机械工单价+汽油*汽油单价+柴油*柴油单价+重油*重油单价+煤*煤单价+电*电单价+水*水单价+木柴*木柴单价+养路费和车船使用税";
		/// <summary>
		/// Scales UNCHANGEABLE_FEE_FIELD by its ratio and adds the changeable fee. With 300, a
		/// ratio of 1.1 and the 170 above, the compute unit price is 500.
		/// </summary>
		private const String FIELD_EXPRESSION_2 = "不变费用*不变费用系数+可变费用";       
	}
}
