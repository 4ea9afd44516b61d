/*
 * A DataTable listing resources with their code, name, category ID, unit, ration unit price and
 * budget unit price. Rows are keyed by an auto-numbered ID starting at 0, and the table computes
 * nothing.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 资源价格计算表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class ResourcePriceComputeTable : DataTable
	{
		public const String RESOURCE_PRICE_COMPUTE_TABLE = "价格汇总表";

		public const String ID_FIELD = "序号";
		public const String RESOURCE_NO_FIELD = "资源代号";
		public const String NAME_FIELD = "名称";
		public const String RESOURCE_CATEGORY_ID_FIELD = "资源类别序号";
		public const String UNIT_FIELD = "单位";
		public const String RATION_UNIT_PRICE_FIELD = "定额单价";

		public const String BUDGET_UNIT_PRICE_FIELD = "预算单价";

		
		public ResourcePriceComputeTable()
		{
			TableName = ResourcePriceComputeTable.RESOURCE_PRICE_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(RESOURCE_NO_FIELD, typeof(string));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(RESOURCE_CATEGORY_ID_FIELD, typeof(int));
			columns.Add(UNIT_FIELD, typeof(string));
			// Neither price column has a default, so a new row holds null in both until they are
			// set, and a (double) cast on either would throw.
			columns.Add(RATION_UNIT_PRICE_FIELD, typeof(double));
			columns.Add(BUDGET_UNIT_PRICE_FIELD, typeof(double));			

			columns[ID_FIELD].AutoIncrement = true;

			PrimaryKey = new DataColumn[]{columns[ID_FIELD]};
		}
	}
}
