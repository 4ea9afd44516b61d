/*
 * A DataTable of rations, each with a code, a name, a unit, labour, material and machine factors
 * and a description, keyed by ID.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 料场价格定额表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class StopePriceRationTable : DataTable
	{
		public const  String STOPE_PRICE_RATION_TABLE = "料场价格定额";
			
		public const String ID_FIELD = "序号";
		public const String RATION_NO_FIELD = "定额代号";
		public const String NAME_FIELD = "名称";
		public const String UNIT_FIELD = "单位";
		public const String HUMAN_FACTOR_FIELD = "人工系数";
		public const String MATERIAL_FACTOR_FIELD = "材料系数";
		public const String MACHINE_FACTOR_FIELD = "机械系数";				
		public const String DESCRIPTION_FIELD = "描述";				


		public StopePriceRationTable()
		{
			TableName = StopePriceRationTable.STOPE_PRICE_RATION_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(RATION_NO_FIELD, typeof(string));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(UNIT_FIELD, typeof(string));
			columns.Add(HUMAN_FACTOR_FIELD, typeof(double));
			columns.Add(MATERIAL_FACTOR_FIELD, typeof(double));
			columns.Add(MACHINE_FACTOR_FIELD, typeof(double));
			columns.Add(DESCRIPTION_FIELD, typeof(string));

			// The ID is the primary key but is not auto-numbered, so every row needs a unique ID
			// supplied on insert. A duplicate raises a ConstraintException, and the key column
			// refuses null. The factor columns have no default and start null.
			PrimaryKey = new DataColumn[]{columns[ID_FIELD]};
		}
	}
}
