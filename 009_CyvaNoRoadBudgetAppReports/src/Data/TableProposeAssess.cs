/*
 * Defines the DataTable subclasses for the proposal assessment approval reports, tables "01" to
 * "05". As in the other report families, each constructor sets TableName and calls a private
 * builder that adds typed columns in a fixed order, and the public constants expose the table name
 * and column captions for row access. Tables 01 to 03 use the same captions and types as the
 * feasibility tables with those names. Table 04 gives its amount column a zero default, and table
 * 05 builds three column names from a GUID-formatted prefix plus suffixes.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	#region 概算文件审批表

	#region 投资估算计算表

	/// <summary>
	/// 概算文件审批表之投资估算计算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableProposeAssessR01 : DataTable
	{
		/// <summary>
		/// Shares this name with TableFeasibilityAssessR01, so the two cannot be added to one
		/// DataSet under the same namespace.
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
		
		public TableProposeAssessR01()
		{
			base.TableName = TABLE_NAME;
			Create();
		}
		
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
	/// 概算审批文件之投资估算表简洁版
	/// </summary>
	[DesignerCategory("Code")]
	public class TableProposeAssessR02 : DataTable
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
		
		public TableProposeAssessR02()
		{
			base.TableName = TABLE_NAME;
			Create();
		}
		
		/// <summary>
		/// As in feasibility table 02, QUANTITY_FIELD and ECONOMY_INDEX_FIELD are strings, leaving
		/// SUM_FIELD and FEE_RATIO_FIELD as the only numeric columns.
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
	/// 概算文件审批表之各部材料数量计算表之场外运输损耗表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableProposeAssessR03 : DataTable
	{
		public const string TABLE_NAME =					"03";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"规格名称";
		public const string UNIT_FIELD =					"单位";
		public const string QUANTITY_FIELD =				"总数量";
		public const string OUTSIDE_WASTAGE_RATIO_FIELD =	"场外运输损耗率(%)";
		public const string OUTSIDE_WASTAGE_FIELD =			"场外运输损耗量";
		
		public TableProposeAssessR03()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// The loss ratio and loss amount are stored independently; no Expression ties them to the
		/// quantity.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(String));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(UNIT_FIELD,						typeof(string));
			columns.Add(QUANTITY_FIELD,					typeof(double));
			columns.Add(OUTSIDE_WASTAGE_RATIO_FIELD,	typeof(double));
			columns.Add(OUTSIDE_WASTAGE_FIELD,			typeof(double));
		}
	}
	
	#endregion

	#region 各部设备台班费费用计算表
	
	/// <summary>
	/// 概算文件审批表之各部设备台班费费用计算表之机械折旧费用计算表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableProposeAssessR04 : DataTable
	{
		public const string TABLE_NAME =					"04";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"费用名称";
		public const string FORMULA_FIELD =					"说明及计算式";
		public const string SUM_FIELD =						"金额(元)";
		public const string NOTE_FIELD =					"备注";
		

		public TableProposeAssessR04()
		{
			base.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		/// <summary>
		/// Matches feasibility table 05 in layout, but its name and amount captions differ ("费用名称",
		/// "金额(元)"). Code that copies rows by caption between the two tables has to map those two
		/// columns.
		/// </summary>
		private void BuildDataTableColumns()
		{	
			DataColumnCollection columns = base.Columns;
			columns.Add(ID_FIELD,						typeof(String));
			columns.Add(NAME_FIELD,						typeof(string));
			columns.Add(FORMULA_FIELD,					typeof(string));
			// The amount defaults to 0.0, so rows created with NewRow never hold DBNull here
			// unless it is set explicitly.
			columns.Add(SUM_FIELD, typeof(double)).DefaultValue = 0.0;
			columns.Add(NOTE_FIELD,						typeof(string));
		}
	}
	#endregion

	/// <summary>
	/// 概算文件审批表之各部设备台班费费用计算表之台班著价表
	/// </summary>
	[DesignerCategory("Code")]
	public class TableProposeAssessR05 : DataTable
	{
        /// <summary>
        /// This value differs from TableFeasibilityAssessR06.SUM_GUID, so the three generated
        /// column names differ between the two tables even though the suffixes match. Callers must
        /// build names from this class's constant.
        /// </summary>
        public const string SUM_GUID =                      "F255153A-3EDC-41A8-AE68-3A4C9246D433";

		public const string TABLE_NAME =					"05";
		public const string ID_FIELD =						"序号";
		public const string NAME_FIELD =					"工料机名称";
		public const string UNIT_FIELD =					"单位";
		public const string UNIT_PRICE_FIELD =				"单价";
		public const string RAT_SUFFIX =					"_指标";
		public const string QTY_SUFFIX =					"_数量";
		public const string SUM_SUFFIX =					"_金额";

		public TableProposeAssessR05()
		{
			base.TableName = TABLE_NAME;
			Create();
		}

		/// <summary>
		/// The ID is Int32, followed by name, unit, a double unit price and the three generated
		/// double columns, which have no defaults and start as DBNull.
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
	#endregion
}
