/*
 * Sets up a DataTable of ration lines for material freight. Each row holds a ration code, a
 * quantity, labour, material and machine fees, two percentage rates and an amount, plus a property
 * code that marks a freight line or a load-unload line. The table computes nothing itself, so
 * every amount is a stored value.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{	
	/// <summary>
	/// 材料运价定额计算表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class MaterialFreightRationComputeTable : DataTable
	{
		public const String MATERIAL_FREIGHT_RATION_COMPUTE_TABLE = "材料运价定额计算表";
		
		/// <summary>
		/// P_FREIGHT and P_LOAD_UNLOAD are the values stored in PROPERTY_FIELD, which defaults to
		/// P_FREIGHT.
		/// </summary>
		public static readonly int P_FREIGHT = 1;
		public static readonly int P_LOAD_UNLOAD = 2;
		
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
		public const String INDIRECT_FEE_RATIO_FIELD = "辅助生产间接费费率(%)"; 
		public const String TABLE_LAND_FEE_RATIO_FIELD = "高原增加费费率(%)"; 

		public const String SUM_FIELD = "金额";
		public const String PROPERTY_FIELD = "属性";




		public MaterialFreightRationComputeTable()
		{
			TableName = MaterialFreightRationComputeTable.MATERIAL_FREIGHT_RATION_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			// The compute-table ID defaults to -1, which lies below any ID that an auto-increment
			// column with a non-negative seed hands out.
			columns.Add(COMPUTE_TABLE_ID_FIELD, typeof(int)).DefaultValue = -1;
			columns.Add(RATION_NO_FIELD, typeof(String));
			columns.Add(PROJECT_NAME_FIELD, typeof(String));
			columns.Add(UNIT_FIELD, typeof(String));
			columns.Add(PROJECT_QUANTITY_FIELD, typeof(double)).DefaultValue = 0d;     
			columns.Add(CHANGED_STATUS_FIELD, typeof(String));
			columns.Add(HUMAN_FEE_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(MATERIAL_FEE_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(MACHINE_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(INDIRECT_FEE_RATIO_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(TABLE_LAND_FEE_RATIO_FIELD, typeof(double)).DefaultValue = 0d; 
			columns.Add(SUM_FIELD, typeof(double)).DefaultValue = 0d;
            columns.Add(PROPERTY_FIELD, typeof(int)).DefaultValue = P_FREIGHT; 
    										
			columns[ID_FIELD].AutoIncrement = true;
            // IDs start at 10000 and rise by 1. No primary key is set, so the table itself does
            // not reject a repeated ID.
            columns[ID_FIELD].AutoIncrementSeed = 10000;
		}       
	}
}
