/*
 * Defines four DataTable subclasses for the budget report tables. Each one sets its TableName and
 * builds a fixed, typed column schema when it is constructed. Every class takes the same path: the
 * constructor assigns TABLE_NAME, then a private Create method adds the columns in a set order.
 * The public string constants carry the table name and the exact column captions, so code that
 * fills or reads rows can address columns by name rather than by position. The instances share no
 * state; each one owns its own column collection and starts with no rows and no primary key.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	/// <summary>
	/// DesignerCategory("Code") makes Visual Studio open this DataTable subclass in the code editor
	/// instead of the component designer. The table pairs a few text descriptors with a run of
	/// double price, weight, ratio and fee columns.
	/// </summary>
	[DesignerCategory("Code")]
	public class TableBudgetR09 : DataTable
	{
		public const string TABLE_NAME =						"09";
		/// <summary>
		/// Each caption is the exact string passed to Columns.Add, so it is also the key for
		/// row[...] access. Changing a value here renames the column for every caller that uses the
		/// constant, but not for any code that spells the caption out literally.
		/// </summary>
		public const string ID_FIELD =							"序号";
		public const string NAME_FIELD =						"规格名称";
		public const string UNIT_FIELD =						"单位";
		public const string STOPE_PRICE_FIELD =					"原价";
		public const string SUPPLY_PLACE_FIELD =				"供应地点";
		public const string TRANSPORT_MODE_FIELD =				"运输方式";
		public const string UNIT_WEIGHT_FIELD =					"单位毛重";
		public const string FREIGHT_DESCRIPTION_FIELD =			"运杂费构成说明或计算式";
		public const string FREIGHT_FIELD =						"运杂费";
		public const string STOPE_PRICE_FREIGHT_FIELD =			"原价运杂费";
		public const string OUTSIDE_WASTAGE_RATIO_FIELD =		"场外运输损耗率";
		public const string OUTSIDE_WASTAGE_FEE_FIELD =			"场外运输损耗费";
		public const string STOCK_AND_STORAGE_RATIO_FIELD =		"采购及保管率";
		public const string STOCK_AND_STORAGE_FEE_FIELD =		"采购及保管费";
		public const string BUDGET_UNIT_PRICE_FIELD =			"预算单价";

		public TableBudgetR09()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// The Add calls fix the column ordinals: ID_FIELD at 0, BUDGET_UNIT_PRICE_FIELD at 14, 15
		/// columns in all. Columns.Add throws DuplicateNameException on a repeated name, so every
		/// caption constant must stay distinct, and calling Create a second time on the same
		/// instance would throw.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			// The ID is Int32 here, while most feasibility and proposal tables store their ID as
			// text.
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			// No DefaultValue is set on the double columns, so a fresh row holds DBNull in each of
			// them until it is assigned. Arithmetic over these cells has to allow for that.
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

	#region 各部材料单价计算表

	/// <summary>
	/// 定额－主要材料预算单价汇总表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableBudgetR10 : DataTable
	{
		public const string TABLE_NAME =					"10";
		public const string ID_FIELD =						"序号";
		public const string RATION_NO_FIELD =				"定额代号";
		public const string NAME_FIELD =					"材料规格名称";
		public const string UNIT_FIELD =					"单位";
		public const string STOPE_PRICE_FIELD =				"料场价格";
		public const string FIELD_FEE_FIELD =				"现场经费";
		public const string TABLE_LAND_FEE_FIELD =			"高原增加费";
		public const string QTY_SUFFIX =					"_定额";
		public const string SUM_SUFFIX =					"_金额";

		public TableBudgetR10()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// Builds seven columns: an Int32 ID, three text columns for the ration code, name and
		/// unit, then three double price and fee columns.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(RATION_NO_FIELD,				typeof(string));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			columns.Add(STOPE_PRICE_FIELD,				typeof(double));
			columns.Add(FIELD_FEE_FIELD,				typeof(double));
			columns.Add(TABLE_LAND_FEE_FIELD,			typeof(double));
		}
	}

	#endregion

	#region 各部机械台班费用计算表

	/// <summary>
	/// 定额－主要机械台班单价汇总表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableBudgetR11 : DataTable
	{
		public const string TABLE_NAME =					"11";
		public const string ID_FIELD =						"序号";
		public const string RATION_NO_FIELD =				"定额代号";
		public const string NAME_FIELD =					"机械规格名称";
		public const string BUDGET_UNIT_PRICE_FIELD =		"台班单价";
		public const string UNCHANGEABLE_FEE_FIELD =		"不变费用";
		public const string UNCHANGEABLE_AJUST_FEE_FIELD =	"不变费用调整值";
		public const string HUMAN_FIELD =					"人工费用";
		public const string HUMAN_QUANTITY_FIELD =			"人工定额";
		public const string GAS_FIELD =						"汽油费用";
		public const string GAS_QUANTITY_FIELD =			"汽油定额";
		public const string DIESEL_OIL_FIELD =				"柴油费用";
		public const string DIESEL_OIL_QUANTITY_FIELD =		"柴油定额";
		public const string HEAVY_OIL_FIELD =				"重油费用";
		public const string HEAVY_OIL_QUANTITY_FIELD =		"重油定额";
		public const string COAL_FIELD =					"煤费用";
		public const string COAL_QUANTITY_FIELD =			"煤定额";
		public const string ELETRICITY_FIELD =				"电费用";
		public const string ELETRICITY_QUANTITY_FIELD =		"电定额";
		public const string WATER_FIELD =					"水费用";
		public const string WATER_QUANTITY_FIELD =			"水定额";
		public const string WOOD_FIELD =					"木柴费用";
		public const string WOOD_QUANTITY_FIELD =			"木柴定额";
		public const string MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD ="养路费和车船使用税";
		public const string CHANGEABLE_FEE_FIELD =			"可变费用";

		public TableBudgetR11()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// Each resource (human, gas, diesel, heavy oil, coal, electricity, water, wood) gets its
		/// quantity column followed directly by its fee column. That order differs from the order
		/// the constants are declared in, and code that reads by ordinal depends on this Add order
		/// (24 columns in all).
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(RATION_NO_FIELD,				typeof(string));
			columns.Add(NAME_FIELD,						typeof(string));
			// BUDGET_UNIT_PRICE_FIELD is stored data, not an Expression column, so it does not
			// recompute when the unchangeable or per-resource fees change.
			columns.Add(BUDGET_UNIT_PRICE_FIELD,		typeof(double));
			columns.Add(UNCHANGEABLE_FEE_FIELD,			typeof(double));
			columns.Add(UNCHANGEABLE_AJUST_FEE_FIELD,	typeof(double));
			columns.Add(HUMAN_QUANTITY_FIELD,			typeof(double));
			columns.Add(HUMAN_FIELD,					typeof(double));
			columns.Add(GAS_QUANTITY_FIELD,				typeof(double));
			columns.Add(GAS_FIELD,						typeof(double));
			columns.Add(DIESEL_OIL_QUANTITY_FIELD,		typeof(double));
			columns.Add(DIESEL_OIL_FIELD,				typeof(double));
			columns.Add(HEAVY_OIL_QUANTITY_FIELD,		typeof(double));
			columns.Add(HEAVY_OIL_FIELD,				typeof(double));
			columns.Add(COAL_QUANTITY_FIELD,			typeof(double));
			columns.Add(COAL_FIELD,						typeof(double));
			columns.Add(ELETRICITY_QUANTITY_FIELD,		typeof(double));
			columns.Add(ELETRICITY_FIELD,				typeof(double));
			columns.Add(WATER_QUANTITY_FIELD,			typeof(double));
			columns.Add(WATER_FIELD,					typeof(double));
			columns.Add(WOOD_QUANTITY_FIELD,			typeof(double));
			columns.Add(WOOD_FIELD,						typeof(double));
			columns.Add(MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD, typeof(double));
			columns.Add(CHANGEABLE_FEE_FIELD,			typeof(double));
		}
	}

	#endregion

	#region 主要材料预算价格表

	/// <summary>
	/// 定额－主要材料预算价格表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableBudgetR12 : DataTable
	{
		public const string TABLE_NAME =					"12";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"规格名称";
		public const string UNIT_FIELD =					"单位";

		public TableBudgetR12()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// Only ID, name and unit are created; this table has no numeric columns of its own.
		/// </summary>
		private void Create()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(Int32));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
		}
	}

	#endregion
}
