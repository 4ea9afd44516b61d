/*
 * A DataTable whose rows pair a ration ID with a resource ID and a quantity. It has no key, no
 * defaults and no computed columns, so it accepts repeated pairs and null values.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 料场价格定额资源表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class StopePriceRationResourceTable : DataTable
	{
		public const  String STOPE_PRICE_RATION_RESOURCE_TABLE = "料场价格定额资源";
			
		public const String RATION_ID_FIELD = "定额序号";
		public const String RESOURCE_ID_FIELD = "资源序号";
		public const String QUANTITY_FIELD = "数量";				


		public StopePriceRationResourceTable()
		{
			TableName = StopePriceRationResourceTable.STOPE_PRICE_RATION_RESOURCE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(RATION_ID_FIELD, typeof(int));
			columns.Add(RESOURCE_ID_FIELD, typeof(int));
			columns.Add(QUANTITY_FIELD, typeof(double));					
		}
	}
}
