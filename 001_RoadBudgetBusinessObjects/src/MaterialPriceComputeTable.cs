/*
 * Works out a material's unit price in a DataTable. Stored inputs for the original price, the
 * freight charges and the percentage rates feed a chain of four expression columns that ends in
 * the compute unit price. Columns are added first, then the ID becomes an auto-numbered primary
 * key, and then the expressions are attached; the DataTable recalculates them as inputs change.
 * Two lookups return the distinct non-empty supply places and transport modes.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 材料价格计算表 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class MaterialPriceComputeTable : DataTable
	{
		public const String MATERIAL_PRICE_COMPUTE_TABLE = "材料价格计算表";

		public const String ID_FIELD = "序号";
		public const String RESOURCE_NO_FIELD = "资源代号";
		public const String NAME_FIELD = "名称";
		public const String RESOURCE_CATEGORY_ID_FIELD = "资源类别序号";
		public const String UNIT_FIELD = "单位";
		public const String RATION_UNIT_PRICE_FIELD = "定额单价";
		public const String STOPE_PRICE_FIELD = "原价";
		public const String SUPPLY_PLACE_FIELD = "供应地点";
		public const String TRANSPORT_MODE_FIELD = "运输方式";
		public const String UNIT_WEIGHT_FIELD = "单位毛重";
		public const String FREIGHT_DESCRIPTION_FIELD = "运杂费构成说明或计算式";	
		public const String FREIGHT_FIELD = "运杂费";					
		public const String STOPE_PRICE_FREIGHT_FIELD = "原价运杂费";
		public const String OUTSIDE_WASTAGE_RATIO_FIELD = "场外运输损耗率";	
		public const String OUTSIDE_WASTAGE_FEE_FIELD = "场外运输损耗费";
		public const String STOCK_AND_STORAGE_RATIO_FIELD = "采购及保管率";	
		public const String STOCK_AND_STORAGE_FEE_FIELD = "采购及保管费";	
		public const String WRAPPAGE_RECYCLE_FEE_FIELD = "包装品回收价值";
		public const String COMPUTE_UNIT_PRICE_FIELD = "计算单价";

		public const String BUDGET_UNIT_PRICE_FIELD = "预算单价";

		
		public MaterialPriceComputeTable()
		{
			TableName = MaterialPriceComputeTable.MATERIAL_PRICE_COMPUTE_TABLE;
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
			// Every input to the expressions defaults to 0 so that new rows compute to numbers.
			// The ration and budget unit prices are plain stored values outside the chain.
			columns.Add(RATION_UNIT_PRICE_FIELD, typeof(double)).DefaultValue = 0d;     
			columns.Add(STOPE_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(SUPPLY_PLACE_FIELD, typeof(String));	
			columns.Add(TRANSPORT_MODE_FIELD, typeof(String));			
			columns.Add(UNIT_WEIGHT_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(FREIGHT_DESCRIPTION_FIELD, typeof(String));							
			columns.Add(FREIGHT_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(STOPE_PRICE_FREIGHT_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(OUTSIDE_WASTAGE_RATIO_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(OUTSIDE_WASTAGE_FEE_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(STOCK_AND_STORAGE_RATIO_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(STOCK_AND_STORAGE_FEE_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(WRAPPAGE_RECYCLE_FEE_FIELD, typeof(double)).DefaultValue = 0d;	
			columns.Add(COMPUTE_UNIT_PRICE_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(BUDGET_UNIT_PRICE_FIELD, typeof(double)).DefaultValue = 0d;

			columns[ID_FIELD].AutoIncrement = true;

			PrimaryKey = new DataColumn[]{columns[ID_FIELD]};			
			// Every column is in place before any expression is set, because setting an expression
			// resolves the column names in its text. The four computed columns then become
			// read-only.
			columns[STOPE_PRICE_FREIGHT_FIELD].Expression=STOPE_PRICE_FREIGHT_EXPRESSION;
			columns[OUTSIDE_WASTAGE_FEE_FIELD].Expression=OUTSIDE_WASTAGE_FEE_EXPRESSION;
			columns[STOCK_AND_STORAGE_FEE_FIELD].Expression=STOCK_AND_STORAGE_FEE_EXPRESSION;
			columns[COMPUTE_UNIT_PRICE_FIELD].Expression=COMPUTE_UNIT_PRICE_EXPRESSION;
		}


		public String[] GetSupplyPlaces()
		{
			// Rows with an empty supply place are filtered out, and each distinct place is kept
			// once, in the order it first appears among the selected rows.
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
		
		private const String STOPE_PRICE_FREIGHT_EXPRESSION="原价+运杂费";		
		/// <summary>
		/// The rates are percentages, hence the 0.01, and storage is charged on the price after
		/// transport loss is added. Example: an original price of 100 and freight of 20 give 120. A
		/// 1 percent loss gives 1.2, and a 2.5 percent storage rate gives 120 × 1.01 × 0.025 =
		/// 3.03. With a packaging recovery of 0.23, the compute unit price is 120 + 1.2 + 3.03 −
		/// 0.23 = 124.
		/// </summary>
		private const String OUTSIDE_WASTAGE_FEE_EXPRESSION="原价运杂费*0.01*场外运输损耗率";
		private const String STOCK_AND_STORAGE_FEE_EXPRESSION="原价运杂费*(1+0.01*场外运输损耗率)*0.01*采购及保管率";
		private const String COMPUTE_UNIT_PRICE_EXPRESSION="原价运杂费+场外运输损耗费+采购及保管费-包装品回收价值";
	}
}
