/*
 * Holds freight rows for materials in a DataTable. Transport rate, distance, gross weight and
 * surcharge are stored inputs, and an expression column adds the per-unit freight, load-unload fee
 * and incidental fee into the total freight per unit. Two lookups collect the distinct non-empty
 * start-stop places and transport modes.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 材料运费计算表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class MaterialFreightComputeTable : DataTable
	{
		public const String MATERIAL_FREIGHT_COMPUTE_TABLE = "材料运费计算表";

		public const String ID_FIELD = "序号";
		public const String NAME_FIELD = "名称";
		public const String UNIT_FIELD = "单位";
		public const String START_STOP_PLACE_FIELD = "起迄地点";
		public const String TRANSPORT_MODE_FIELD = "运输方式";
		public const String TRANSPORT_RATIO_FIELD = "运价率";              //元/(t*km)
		public const String TRANSPORT_DISTANCE_FIELD = "运距";         //km
		public const String UNIT_WEIGHT_FIELD = "单位毛重";                //t
		public const String FREIGHT_ADDITIONAL_RATIO_FIELD = "运价增加率(%)"; 
		public const String UNIT_FREIGHT_FIELD = "单位运费";  
		public const String UNIT_LOAD_UNLOAD_FEE_FIELD = "单位装卸费";
		public const String UNIT_INCIDENTAL_FEE_FIELD = "单位杂费";
		public const String MATERIAL_FREIGHT_FIELD = "单位运杂费";
		public const String MULTIPLY_FACTOR_FIELD = "加权系数";            

		
		public MaterialFreightComputeTable()
		{
			TableName = MaterialFreightComputeTable.MATERIAL_FREIGHT_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(NAME_FIELD, typeof(String));
			columns.Add(UNIT_FIELD, typeof(String));
			columns.Add(START_STOP_PLACE_FIELD, typeof(String));	
			columns.Add(TRANSPORT_MODE_FIELD, typeof(String));				
			columns.Add(TRANSPORT_RATIO_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(TRANSPORT_DISTANCE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(UNIT_WEIGHT_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(FREIGHT_ADDITIONAL_RATIO_FIELD, typeof(double)).DefaultValue = 0d;
            // Unit freight is a stored value, not an expression, so the table does not derive it
            // from rate, distance and weight.
            columns.Add(UNIT_FREIGHT_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(UNIT_LOAD_UNLOAD_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(UNIT_INCIDENTAL_FEE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(MATERIAL_FREIGHT_FIELD, typeof(double)).DefaultValue = 0d;
            // The weighting factor defaults to 1, the neutral value for a multiplier, rather than
            // 0.
            columns.Add(MULTIPLY_FACTOR_FIELD, typeof(double)).DefaultValue = 1d;     
    															
			// IDs are auto-numbered from 0 and serve as the primary key.
			columns[ID_FIELD].AutoIncrement = true;

			PrimaryKey = new DataColumn[]{columns[ID_FIELD]};			
			columns[MATERIAL_FREIGHT_FIELD].Expression = FIELD_EXPRESSION_1;
		}

		public String[] GetStartStopPlaces()
		{
			// The filter names the place column by its string value and drops rows whose place is
			// empty. ArrayList.Contains compares strings with ordinal, case-sensitive equality, so
			// each distinct spelling is kept once, at its first occurrence among the selected
			// rows.
			DataRow[] rows = Select("起迄地点<>''");
			System.Collections.ArrayList list = new System.Collections.ArrayList();					
			String startStopPlace;
			foreach( DataRow row in rows )
			{
				startStopPlace = row[START_STOP_PLACE_FIELD].ToString();
				if( !list.Contains(startStopPlace) )
				{
					list.Add(startStopPlace);
				}								
			}
			return (String[])list.ToArray(typeof(String));
		}

		public String[] GetTransportModes()
		{
			DataRow[] rows = Select("运输方式<>''");
			System.Collections.ArrayList list = new System.Collections.ArrayList();					
			String transportMode;
			foreach( DataRow row in rows )
			{
				transportMode = row[TRANSPORT_MODE_FIELD].ToString();
				if( !list.Contains(transportMode) )
				{
					list.Add(transportMode);
				}								
			}
			return (String[])list.ToArray(typeof(String));
		}


		/// <summary>
		/// Example: a unit freight of 12.5, a load-unload fee of 3 and an incidental fee of 0.5
		/// give a total of 16 per unit.
		/// </summary>
		private const String FIELD_EXPRESSION_1 = "单位运费+单位装卸费+单位杂费";			

	}
}
