/*
 * A DataTable of supply prices for materials, one row per name, unit and supply place, each with a
 * price and a weighting factor. It also offers a lookup of the distinct non-empty supply places.
 * There are no expression columns, and the ID is auto-numbered from 0 and serves as the primary
 * key.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// MaterialStopePriceComputeTable 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class MaterialStopePriceComputeTable : DataTable
	{
		public const String MATERIAL_STOPE_PRICE_COMPUTE_TABLE = "材料原价计算表";

		public const String ID_FIELD = "序号";
		public const String NAME_FIELD = "名称";
		public const String UNIT_FIELD = "单位";		
		public const String SUPPLY_PLACE_FIELD = "供应地点";
		public const String SUPPLY_PRICE_FIELD = "供应价格";   
		public const String MULTIPLY_FACTOR_FIELD = "加权系数";

		
		public MaterialStopePriceComputeTable()
		{
			TableName = MaterialStopePriceComputeTable.MATERIAL_STOPE_PRICE_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(NAME_FIELD, typeof(String));
			columns.Add(UNIT_FIELD, typeof(String));
			columns.Add(SUPPLY_PLACE_FIELD, typeof(String));			
			columns.Add(SUPPLY_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
            // The weighting factor defaults to 1, the neutral multiplier, while the price defaults
            // to 0.
            columns.Add(MULTIPLY_FACTOR_FIELD, typeof(double)).DefaultValue = 1d;     
    		
			columns[ID_FIELD].AutoIncrement = true;

			PrimaryKey = new DataColumn[]{columns[ID_FIELD]};			
	
		}
		public String[] GetSupplyPlaces()
		{
			// Rows with an empty place are filtered out, and duplicates collapse to their first
			// occurrence under case-sensitive string equality.
			DataRow[] rows = Select("供应地点<>''");
			System.Collections.ArrayList list = new System.Collections.ArrayList();					
			String supplyPlace;
			foreach( DataRow row in rows )
			{
				supplyPlace = row[SUPPLY_PLACE_FIELD].ToString();
				if( !list.Contains(supplyPlace) )
				{
					list.Add(supplyPlace);
				}								
			}
			return (String[])list.ToArray(typeof(String));
		}

	}
}
