/*
 * Defines the DataTable subclasses for the feasibility assessment report tables, named "01" to
 * "08" plus "06_A". Each constructor sets TableName and then calls a private builder (Create or
 * BuildDataTableColumns) that adds typed columns in a fixed order. The public constants give
 * callers the table name and the exact column captions. A few schemas carry extra behaviour: table
 * 04 computes its unit price from an expression over amount and quantity, tables 05 and 06_A give
 * columns default values, and table 06 forms three column names by joining a fixed GUID-formatted
 * string with suffixes. Instances share no state and start empty.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	#region 投资估算计算表

	/// <summary>
	/// 投资估算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR01 : DataTable
	{
		/// <summary>
		/// These names repeat the proposal assessment table names "01" to "05". A DataSet rejects
		/// two tables with the same name and namespace, so a table from each family with the same
		/// name cannot sit together in one DataSet unless their namespaces differ.
		/// </summary>
		public const string TABLE_NAME =					"01";
		public const string ID_FIELD =						"项次";
		public const string NAME_FIELD =					"工程或费用名称";
		public const string UNIT_FIELD =					"单位";
		public const string QUANTITY_FIELD =				"总数量";
		public const string SUM_FIELD =						"合计";
		public const string ECONOMY_INDEX_FIELD =			"技术经济指标";
		public const string FEE_RATIO_FIELD =				"各项费用比例(%)";
		public const string NOTE_FIELD =					"备注";

		public TableFeasibilityAssessR01()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// The item number column is text, so values need not be integers. Quantity, total, economy
		/// index and fee ratio are doubles that start as DBNull.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(String));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			columns.Add(QUANTITY_FIELD,					typeof(double));
			columns.Add(SUM_FIELD,						typeof(double));
			columns.Add(ECONOMY_INDEX_FIELD,			typeof(double));
			columns.Add(FEE_RATIO_FIELD,				typeof(double));
			columns.Add(NOTE_FIELD,						typeof(string));
		}
	}

	/// <summary>
	/// 投资估算表简洁版
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR02 : DataTable
	{
		public const string TABLE_NAME =					"02";
		public const string ID0_FIELD =						"项";
		public const string ID1_FIELD =						"目";
		public const string ID2_FIELD =						"节";
		public const string NAME_FIELD =					"工程或费用名称";
		public const string UNIT_FIELD =					"单位";
		public const string QUANTITY_FIELD =				"总数量";
		public const string SUM_FIELD =						"预算金额";
		public const string ECONOMY_INDEX_FIELD =			"技术经济指标";
		public const string FEE_RATIO_FIELD =				"各项费用比例";
		public const string NOTE_FIELD =					"备注";

        public TableFeasibilityAssessR02()
        {
            base.TableName = TABLE_NAME;
            Create();
        }

		/// <summary>
		/// Shares captions with table 01 for the common columns, but splits the ID into three text
		/// columns. QUANTITY_FIELD and ECONOMY_INDEX_FIELD are strings here, so any consumer
		/// computing with them must parse the text; only SUM_FIELD and FEE_RATIO_FIELD are numeric.
		/// FEE_RATIO_FIELD also lacks the "(%)" that table 01 has in its caption, so matching
		/// columns between the two tables by caption does not line up for that column.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID0_FIELD,						typeof(String));
			columns.Add(ID1_FIELD,						typeof(string));
			columns.Add(ID2_FIELD,						typeof(string));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			columns.Add(QUANTITY_FIELD,					typeof(string));
			columns.Add(SUM_FIELD,						typeof(double));
			columns.Add(ECONOMY_INDEX_FIELD,			typeof(string));
			columns.Add(FEE_RATIO_FIELD,				typeof(double));
			columns.Add(NOTE_FIELD,						typeof(string));
		}
	}
	#endregion

	#region 各部材料数量计算表
	
	/// <summary>
	/// 各部材料数量计算表之场外运输损耗表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR03 : DataTable
	{
		public const string TABLE_NAME =					"03";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"规格名称";
		public const string UNIT_FIELD =					"单位";
		public const string QUANTITY_FIELD =				"总数量";
		public const string OUTSIDE_WASTAGE_RATIO_FIELD =	"场外运输损耗率(%)";
		public const string OUTSIDE_WASTAGE_FIELD =			"场外运输损耗量";

		public TableFeasibilityAssessR03()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// Quantity, loss ratio and loss amount are independent double columns. Nothing here
		/// derives the loss amount from quantity and ratio, so the caller sets all three.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
            columns.Add(ID_FIELD, typeof(String));
            columns.Add(NAME_FIELD, typeof(string));
            columns.Add(UNIT_FIELD, typeof(string));
            columns.Add(QUANTITY_FIELD, typeof(double));
            columns.Add(OUTSIDE_WASTAGE_RATIO_FIELD, typeof(double));
            columns.Add(OUTSIDE_WASTAGE_FIELD, typeof(double));
		}
	}
	
	#endregion

	#region 各部设备台班费费用计算表
	
	/// <summary>
	/// 各部设备台班费费用计算表之设备费用汇总表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR04 : DataTable
	{
		public const string TABLE_NAME =					"04";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"设备工具器具规格名称";
		public const string UNIT_FIELD =					"单位";
		public const string QUANTITY_FIELD =				"数量";
		public const string UNIT_PRICE_FIELD =				"单价";
		public const string SUM_FIELD =						"金额";
		public const string NOTE_FIELD =					"说明";

		public TableFeasibilityAssessR04()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// All columns must be added before the Expression on UNIT_PRICE_FIELD is assigned, because
		/// the expression is bound against existing columns when it is set and fails if a
		/// referenced column is not there yet.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
            columns.Add(ID_FIELD, typeof(String));
            columns.Add(NAME_FIELD, typeof(string));
            columns.Add(UNIT_FIELD, typeof(string));
            columns.Add(QUANTITY_FIELD, typeof(double));
            columns.Add(UNIT_PRICE_FIELD, typeof(double));
            columns.Add(SUM_FIELD, typeof(double));
            columns.Add(NOTE_FIELD, typeof(string));
			// The expression spells out the captions of SUM_FIELD and QUANTITY_FIELD, so changing
			// either constant's value also requires editing this string. Setting Expression makes
			// the unit price column read-only and computed per row: an amount of 1200 with a
			// quantity of 4 gives 300. A DBNull operand yields DBNull, and a quantity of 0 yields
			// an infinite or NaN double rather than an exception.
			columns[UNIT_PRICE_FIELD].Expression = "金额/数量";
		}
	}

	/// <summary>
	/// 各部设备台班费费用计算表之折旧费计算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR05 : DataTable
	{
		public const string TABLE_NAME =					"05";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"费用名称及回收金额项目";
		public const string FORMULA_FIELD =					"说明及计算式";
		public const string SUM_FIELD =						"金额";
		public const string NOTE_FIELD =					"备注";

		public TableFeasibilityAssessR05()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// Five columns: text ID, name and formula description, a double amount, and a text note.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
            columns.Add(ID_FIELD, typeof(String));
            columns.Add(NAME_FIELD, typeof(string));
            columns.Add(FORMULA_FIELD, typeof(string));
			// Add returns the new DataColumn, so DefaultValue can be set in the same statement.
			// Rows made by NewRow then start with an amount of 0.0 instead of DBNull, so a sum
			// over the column treats untouched rows as zero.
			columns.Add(SUM_FIELD, typeof(double)).DefaultValue = 0.0;
            columns.Add(NOTE_FIELD, typeof(string));
		}
	}
	#endregion

	/// <summary>
	/// 各部设备台班费费用计算表之可变费用台班单价表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR06 : DataTable
	{
        /// <summary>
        /// Joined with RAT_SUFFIX, QTY_SUFFIX and SUM_SUFFIX to form the names of three columns.
        /// For example, SUM_GUID + QTY_SUFFIX names the quantity column, and callers must use the
        /// same concatenation to find it.
        /// </summary>
        public const string SUM_GUID =                      "18EFEAA6-62AD-475D-AB71-0C8F46367578";

		public const string TABLE_NAME =					"06";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"工料机名称";
		public const string UNIT_FIELD =					"单位";
		public const string UNIT_PRICE_FIELD =				"单价";
		public const string RAT_SUFFIX =					"_指标";
		public const string QTY_SUFFIX =					"_数量";
		public const string SUM_SUFFIX =					"_金额";

		public TableFeasibilityAssessR06()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// The ID is Int32 in this table. The three generated columns follow the unit price and
		/// have no default values, so they hold DBNull until filled.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			columns.Add(UNIT_PRICE_FIELD,				typeof(double));
            columns.Add(SUM_GUID + RAT_SUFFIX,             typeof(double));
			columns.Add(SUM_GUID + QTY_SUFFIX,		typeof(double));
			columns.Add(SUM_GUID + SUM_SUFFIX,			typeof(double));
		}
	}


	#region 工程单价计算表
	
	/// <summary>
	/// 工程单价计算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR06_A : DataTable
	{
		public const string TABLE_NAME =								"06_A";
		public const string FIELD_PROJECT										= "工程项目";
		public const string FIELD_ITEM											= "工程细目";
		public const string FIELD_UNIT										= "指标单位";
		public const string FIELD_QUANTITY									= "工程数量";
		public const string FIELD_RATION_NO									= "指标表号";
		public const string FIELD_DIRECT_FEE									= "直接费";
		public const string FIELD_OTHER_PROJECT_FEE							= "其他工程费";
		public const string FIELD_OTHER_DIRECT_FEE							= "其他直接费";
		public const string FIELD_FIELD_FEE									= "现场经费";
		public const string FIELD_INDIRECT_FEE								= "间接费";
		public const string FIELD_DIRECT_PROJECT_FEE_INDIRECT_FEE_SUM		= "直接工程费与间接费合计";
		public const string FIELD_OTHER_PROJECT_FEE_RATIO					= "其他工程费费率";
		public const string FIELD_OTHER_DIRECT_FEE_RATIO						= "其他直接费费率";
		public const string FIELD_FIELD_FEE_RATIO							= "现场经费费率";
		public const string FIELD_INDIRECT_FEE_RATIO							= "间接费费率";
		
		public TableFeasibilityAssessR06_A()
		{
			base.TableName = TABLE_NAME;
			Create();
		}
		
		/// <summary>
		/// Columns.Add with only a name creates a string column, so the first five columns,
		/// including FIELD_QUANTITY, are text defaulting to "". The remaining ten are doubles
		/// defaulting to 0.0. A row from NewRow therefore holds no DBNull in any column. The fee
		/// and fee-ratio columns are independent data; nothing here computes a fee from its ratio.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add( FIELD_PROJECT ).DefaultValue = "";
			columns.Add( FIELD_ITEM ).DefaultValue = "";
			columns.Add( FIELD_UNIT ).DefaultValue = "";
			columns.Add( FIELD_QUANTITY ).DefaultValue = "";
			columns.Add( FIELD_RATION_NO ).DefaultValue = "";
			columns.Add( FIELD_DIRECT_FEE, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_OTHER_PROJECT_FEE, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_OTHER_DIRECT_FEE, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_FIELD_FEE, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_INDIRECT_FEE, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_DIRECT_PROJECT_FEE_INDIRECT_FEE_SUM, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_OTHER_PROJECT_FEE_RATIO, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_OTHER_DIRECT_FEE_RATIO, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_FIELD_FEE_RATIO, typeof(double) ).DefaultValue = 0.0;
			columns.Add( FIELD_INDIRECT_FEE_RATIO, typeof(double) ).DefaultValue = 0.0;
		}
	}
	#endregion


	/// <summary>
	/// 各部设备台班费费用计算表之间接费费用计算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR07 : DataTable
	{
		public const string TABLE_NAME =					"07";
		public const string ID_FIELD =						"序号";
		public const string RATIO_PROJECT_FIELD =			"费率项目";
		public const string WINTER_FIELD =					"冬季施工";
		public const string RAINY_SEASON_FIELD =			"雨季施工";
		public const string NIGHT_FIELD =					"夜间施工";
		public const string TABLE_LAND_FIELD =				"高原施工";
		public const string COAST_FIELD =					"沿海地区";
		public const string TRAFFIC_DISTURBANCE_FIELD =		"行车干扰";
		public const string WORK_ASSISTANCE_FIELD =			"施工辅助";
		public const string OTHER_DIRECT_FEE_RATIO_FIELD =	"其他直接费综合费率";
		public const string TEMP_EQUIP_FIELD =				"临时设施";
		public const string FIELD_MANAGEMENT_FIELD =		"现场管理";
		public const string FOOD_FREIGHT_FIELD =			"食品运费";
		public const string EMPLOYEE_HOLIDAY_FIELD =		"职工探亲";
		public const string WARM_FIELD =					"取暖补贴";
		public const string BUILDING_SITE_TRANSFER_FIELD =	"工地转移";
		public const string FIELD_FEE_RATIO_FIELD =			"现场经费综合费率";
		public const string ENTERPRISE_MANAGEMENT_FIELD =	"企业管理";
		public const string FINANCE_FIELD =					"财务费用";
		public const string INDIRECT_FEE_RATIO_FIELD =		"间接费综合费率";
		

		public TableFeasibilityAssessR07()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// Adds an Int32 ID, a text rate item, and then 18 double rate columns in three groups.
		/// Each group ends with its combined rate column (other direct fee, field fee, indirect
		/// fee). Those combined columns are plain data, not expressions, so they do not update when
		/// the component rates change.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(RATIO_PROJECT_FIELD,			typeof(string));
			columns.Add(WINTER_FIELD,					typeof(double));
			columns.Add(RAINY_SEASON_FIELD,				typeof(double));
			columns.Add(NIGHT_FIELD,					typeof(double));
			columns.Add(TABLE_LAND_FIELD,				typeof(double));
			columns.Add(COAST_FIELD,					typeof(double));
			columns.Add(TRAFFIC_DISTURBANCE_FIELD,		typeof(double));
			columns.Add(WORK_ASSISTANCE_FIELD,			typeof(double));
			columns.Add(OTHER_DIRECT_FEE_RATIO_FIELD,	typeof(double));
			columns.Add(TEMP_EQUIP_FIELD,				typeof(double));
			columns.Add(FIELD_MANAGEMENT_FIELD,			typeof(double));
			columns.Add(FOOD_FREIGHT_FIELD,				typeof(double));
			columns.Add(EMPLOYEE_HOLIDAY_FIELD,			typeof(double));
			columns.Add(WARM_FIELD,						typeof(double));
			columns.Add(BUILDING_SITE_TRANSFER_FIELD,	typeof(double));
			columns.Add(FIELD_FEE_RATIO_FIELD,			typeof(double));
			columns.Add(ENTERPRISE_MANAGEMENT_FIELD,	typeof(double));
			columns.Add(FINANCE_FIELD,					typeof(double));
			columns.Add(INDIRECT_FEE_RATIO_FIELD,		typeof(double));
		}
	}


	#region 各部材料预算价格计算

	/// <summary>
	/// 各部材料预算价格计算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableFeasibilityAssessR08 : DataTable
	{
		public const string TABLE_NAME =					"08";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"规格名称";
		public const string UNIT_FIELD =					"单位";
		public const string STOPE_PRICE_FIELD =				"原价";
		public const string SUPPLY_PLACE_FIELD =			"供应地点";
		public const string TRANSPORT_MODE_FIELD =			"运输方式";
		public const string UNIT_WEIGHT_FIELD =				"单位毛重";
		public const string FREIGHT_DESCRIPTION_FIELD =		"运杂费构成说明或计算式";
		public const string FREIGHT_FIELD =					"运杂费";
		public const string STOPE_PRICE_FREIGHT_FIELD =		"原价运杂费";
		public const string OUTSIDE_WASTAGE_RATIO_FIELD =	"场外运输损耗率";
		public const string OUTSIDE_WASTAGE_FEE_FIELD =		"场外运输损耗费";
		public const string STOCK_AND_STORAGE_RATIO_FIELD =	"采购及保管率";
		public const string STOCK_AND_STORAGE_FEE_FIELD =	"采购及保管费";
		public const string BUDGET_UNIT_PRICE_FIELD =		"预算单价";

		public TableFeasibilityAssessR08()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// The same 15 captions, types and order as TableBudgetR09; only TABLE_NAME differs. Rows
		/// therefore line up column for column whether they are copied by name or by ordinal.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			columns.Add(STOPE_PRICE_FIELD,				typeof(double));
			columns.Add(SUPPLY_PLACE_FIELD,				typeof(string));
			columns.Add(TRANSPORT_MODE_FIELD,			typeof(string));
			columns.Add(UNIT_WEIGHT_FIELD,				typeof(double));
			columns.Add(FREIGHT_DESCRIPTION_FIELD,		typeof(string));
			columns.Add(FREIGHT_FIELD,					typeof(double));
			columns.Add(STOPE_PRICE_FREIGHT_FIELD,		typeof(double));
			columns.Add(OUTSIDE_WASTAGE_RATIO_FIELD,	typeof(double));
			columns.Add(OUTSIDE_WASTAGE_FEE_FIELD,		typeof(double));
			columns.Add(STOCK_AND_STORAGE_RATIO_FIELD,	typeof(double));
			columns.Add(STOCK_AND_STORAGE_FEE_FIELD,	typeof(double));
			columns.Add(BUDGET_UNIT_PRICE_FIELD,		typeof(double));
		}
	}
	#endregion
}
