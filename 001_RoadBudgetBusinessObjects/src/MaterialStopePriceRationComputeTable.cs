/*
 * Holds the ration lines behind a material price calculation. Each row stores a ration code, a
 * quantity, labour, material and machine fees, a ration direct fee, two percentage rates and an
 * amount. One expression column adds the three fees into the direct fee.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// MaterialStopePriceRationComputeTable 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class MaterialStopePriceRationComputeTable: DataTable
	{
		public const String MATERIAL_STOPE_PRICE_RATION_COMPUTE_TABLE = "料场价格定额计算表";
		
		public const String ID_FIELD = "序号";
		public const String COMPUTE_TABLE_ID_FIELD = "计算表序号";
		public const String RATION_NO_FIELD = "定额代号";
		public const String PROJECT_NAME_FIELD = "工程名称";
		public const String UNIT_FIELD = "单位";
		public const String PROJECT_QUANTITY_FIELD = "工程量"; 
		public const String CHANGED_STATUS_FIELD = "调整状态"; 

		public const String HUMAN_FEE_FIELD = "人工费"; 
		public const String MATERIAL_FEE_FIELD = "材料费"; 
		public const String MACHINE_FEE_FIELD = "机械使用费";
		public const String DIRECT_FEE_FIELD = "直接费";
		public const String RATION_DIRECT_FEE_FIELD = "定额直接费";
		public const String INDIRECT_FEE_RATIO_FIELD = "辅助生产间接费费率(%)"; 
		public const String TABLE_LAND_FEE_RATIO_FIELD = "高原增加费费率(%)"; 

		public const String SUM_FIELD = "金额";

		public MaterialStopePriceRationComputeTable()
		{
			TableName = MaterialStopePriceRationComputeTable.MATERIAL_STOPE_PRICE_RATION_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			// The compute-table ID defaults to -1, a value that no auto-increment ID counting up
			// from 0 can take.
			columns.Add(COMPUTE_TABLE_ID_FIELD, typeof(int)).DefaultValue = -1;
			columns.Add(RATION_NO_FIELD, typeof(String));
			columns.Add(PROJECT_NAME_FIELD, typeof(String));
			columns.Add(UNIT_FIELD, typeof(String));
			columns.Add(PROJECT_QUANTITY_FIELD, typeof(double)).DefaultValue = 0d;     
			columns.Add(CHANGED_STATUS_FIELD, typeof(String));
			columns.Add(HUMAN_FEE_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(MATERIAL_FEE_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(MACHINE_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(DIRECT_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(RATION_DIRECT_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(INDIRECT_FEE_RATIO_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(TABLE_LAND_FEE_RATIO_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(SUM_FIELD, typeof(double)).DefaultValue = 0d; 
    			
    						
			columns[ID_FIELD].AutoIncrement = true;
            // IDs count up from 0. With no primary key set, the table does not enforce that they
            // are unique.
            columns[ID_FIELD].AutoIncrementSeed = 0;
			// The direct fee is read-only and recomputed from its own row. Example: labour of 30,
			// material of 50 and machine of 20 give 100. The ration direct fee, the rates and the
			// amount stay stored values that the expression does not touch.
			columns[DIRECT_FEE_FIELD].Expression=FIELD_EXPRESSION_1;
		}

		private const String FIELD_EXPRESSION_1="人工费+材料费+机械使用费";			
	}
}
