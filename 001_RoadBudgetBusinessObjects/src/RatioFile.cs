/*
 * Holds a rate document: a settings table with 26 columns, plus two rate computation tables, all
 * in the inherited Tables collection. A RatioProperty object is kept alongside. When it raises
 * PropertyChanged, every one of its values is copied into row 0 of the settings table and
 * committed, and the document is marked changed and Notify is called. Static members provide the
 * two distance steps (100 and 10) with matching labels, and the fixed lists of distance values
 * offered for site transfer (0 to 1000, six entries) and food freight (0 to 50, twelve entries).
 * The settings table must already have a row; otherwise property changes are not recorded.
 */
using System;

using System.Data;
using System.ComponentModel;
namespace RoadBudget.BusinessObjects
{

	/// <summary>
	/// 费率文件类。
	/// </summary>
	[DesignerCategory("Code"), Serializable()]
	public class RatioFile : RoadBudget.BusinessObjects.XmlFile, RoadBudget.BusinessObjects.IEventSwitch
	{
		/// <summary>
		/// 费率
		/// </summary>
		public const string RATIO = "费率";
		/// <summary>
		/// 费率属性
		/// </summary>
		public const string RATIO_PROPERTY_TABLE = "费率属性";
		/// <summary>
		/// 名称
		/// </summary>
		public const string NAME_FIELD = "名称";
		/// <summary>
		/// 费率标准
		/// </summary>
		public const string RATIO_STANDARD_FIELD = "费率标准";
		/// <summary>
		/// 冬季施工
		/// </summary>
		public const string WINTER_FIELD = "冬季施工";
		/// <summary>
		/// 雨季施工
		/// </summary>
		public const string RAINY_SEASON_FIELD = "雨季施工";
		/// <summary>
		/// 夜间施工
		/// </summary>
		public const string NIGHT_FIELD = "夜间施工";
		/// <summary>
		/// 高原施工
		/// </summary>
		public const string TABLE_LAND_FIELD = "高原施工";
		/// <summary>
		/// 沿海地区
		/// </summary>
		public const string COAST_FIELD = "沿海地区";
		/// <summary>
		/// 行车干扰
		/// </summary>
		public const string TRAFFIC_DISTURBANCE_FIELD = "行车干扰";
		/// <summary>
		/// 施工辅助
		/// </summary>
		public const string WORK_ASSISTANCE_FIELD = "施工辅助";
		/// <summary>
		/// 临时设施
		/// </summary>
		public const string TEMP_EQUIP_FIELD = "临时设施";
		/// <summary>
		/// 现场管理
		/// </summary>
		public const string FIELD_MANAGEMENT_FIELD = "现场管理";
		/// <summary>
		/// 食品运费
		/// </summary>
		public const string FOOD_FREIGHT_FIELD = "食品运费";
        /// <summary>
        /// 职工探亲
        /// </summary>
        public const string EMPLOYEE_HOLIDAY_FIELD = "职工探亲";
        /// <summary>
        /// 取暖补贴
        /// </summary>
        public const string WARM_FIELD = "取暖补贴";
		/// <summary>
		/// 工地转移
		/// </summary>
		public const string BUILDING_SITE_TRANSFER_FIELD = "工地转移";
		/// <summary>
		/// 企业管理
		/// </summary>
		public const string ENTERPRISE_MANAGEMENT_FIELD = "企业管理";
		/// <summary>
		/// 财务费用
		/// </summary>
		public const string FINANCE_FIELD = "财务费用";
		/// <summary>
		/// 说明
		/// </summary>
		public const string DESCRIPTION_FIELD = "说明";
        /// <summary>
        /// 上级管理费
        /// </summary>
        public const string LEADER_MANAGEMENT_FEE_FIELD = "上级管理费";
        /// <summary>
        /// 工程所在地
        /// </summary>
        public const string AREA_FIELD = "工程所在地";
        /// <summary>
        /// 工程类型
        /// </summary>
        public const string  PROJECT_TYPE_FIELD="工程类型";
        /// <summary>
        /// 公路等级
        /// </summary>
        public const string ROAD_CLASS_FIELD = "公路等级";
        /// <summary>
        /// 建设情况
        /// </summary>
        public const string CONSTRUCT_CONDITION_FIELD = "建设情况";
        /// <summary>
        /// 地形
        /// </summary>
        public const string TERRAIN_FIELD = "地形";
        /// <summary>
        /// 年价格上涨率
        /// </summary>
        public const string YEAR_INFLATION_FIELD = "年价格上涨率";
        /// <summary>
        /// 编制年度
        /// </summary>
        public const string EDITING_YEAR_FIELD = "编制年度";

		/// <summary>
		/// Static readonly rather than const, so assemblies that reference it read the current
		/// value at run time.
		/// </summary>
		public static readonly string FILE_VERSION = "1.0.0";
		private RatioProperty _property;
		/// <summary>
		/// Starts false. It is set by SwitchEvents and turned on at the end of every property
		/// write.
		/// </summary>
		private bool _eventOpen=false;

		public static readonly string NEED_LEADER_MANAGEMENT_FEE = "不扣除";
		public static readonly string NO_LEADER_MANAGEMENT_FEE = "扣除";
		/// <summary>
		/// 每增加值之前的工地转移距离单位为公里，后面的单位为公里
		/// </summary>
		public static readonly string BUILDING_SITE_TRANSFER_ADDITION = "每增加100";
		/// <summary>
		/// 每增加值之前的食品运费距离单位为公里，后面的单位为公里
		/// </summary>
		public static readonly string FOOD_FREIGHT_ADDITION = "每增加10";
		/// <summary>
		/// 每增加值之前的工地转移距离单位为公里，后面的单位为公里
		/// </summary>
		public static readonly double BUILDING_SITE_TRANSFER_ADDITION_VALUE = 100.0;
		/// <summary>
		/// 每增加值之前的食品运费距离单位为公里，后面的单位为公里
		/// </summary>
		public static readonly double FOOD_FREIGHT_ADDITION_VALUE = 10.0;
		/// <summary>
		/// 可供工地转移距离标准选择的几个值
		/// </summary>
		public static readonly int[] BuildingSiteTransferStd = new int[]{0, 50, 100, 300, 500, 1000};
		/// <summary>
		/// 可供食品运费距离标准选择的几个值
		/// </summary>
		public static readonly int[] FoodFreightStd = new int[]{0, 1, 3, 5, 8 ,10, 15, 20, 25, 30, 40, 50};

		/// <summary>
		/// 构造函数
		/// </summary>
		public RatioFile()
		{
			this.DataSetName = RATIO;
			_property = new RatioProperty();
			// Subscribed before the tables exist. The handler checks the row count, so events
			// raised before the settings table has a row are dropped.
			_property.PropertyChanged += new EventHandler(RatioProperty_PropertyChanged);
			this.BuildDataTables();
		}

		/// <summary>
		/// 初始化所有的数据表
		/// </summary>
		private void BuildDataTables()
		{
			#region 费率属性表
			// The class only reads and writes row 0 of this table; the property handler needs that
			// row to exist.
			DataTable pptable = new DataTable(RATIO_PROPERTY_TABLE);
			DataColumnCollection pptColumns = pptable.Columns;
			pptColumns.Add(NAME_FIELD,typeof(string));
			pptColumns.Add(RATIO_STANDARD_FIELD,typeof(string));
			// Most rate columns, from 冬季施工 onward, are typed string rather than double. They store
			// the property values as text, and this class does no numeric conversion on them.
			pptColumns.Add(WINTER_FIELD,typeof(string));
			pptColumns.Add(RAINY_SEASON_FIELD,typeof(string));
			pptColumns.Add(NIGHT_FIELD,typeof(string));
			pptColumns.Add(TABLE_LAND_FIELD,typeof(string));
			pptColumns.Add(COAST_FIELD,typeof(string));
			pptColumns.Add(TRAFFIC_DISTURBANCE_FIELD,typeof(string));
			pptColumns.Add(WORK_ASSISTANCE_FIELD,typeof(string));
			pptColumns.Add(TEMP_EQUIP_FIELD,typeof(string));
			pptColumns.Add(FIELD_MANAGEMENT_FIELD,typeof(string));
			pptColumns.Add(FOOD_FREIGHT_FIELD,typeof(string));
            pptColumns.Add(EMPLOYEE_HOLIDAY_FIELD, typeof(string));
            pptColumns.Add(WARM_FIELD, typeof(string));
			pptColumns.Add(BUILDING_SITE_TRANSFER_FIELD,typeof(string));
            pptColumns.Add(ENTERPRISE_MANAGEMENT_FIELD, typeof(string));
            pptColumns.Add(LEADER_MANAGEMENT_FEE_FIELD,typeof(string));   
			pptColumns.Add(FINANCE_FIELD,typeof(string));
			pptColumns.Add(DESCRIPTION_FIELD,typeof(string));
            pptColumns.Add(AREA_FIELD, typeof(string));
            pptColumns.Add(PROJECT_TYPE_FIELD, typeof(string));
            pptColumns.Add(ROAD_CLASS_FIELD, typeof(string));
            pptColumns.Add(CONSTRUCT_CONDITION_FIELD, typeof(string));
            pptColumns.Add(TERRAIN_FIELD, typeof(string));
            // One of only two non-string columns in this table. The value from 年价格上涨率 must convert
            // to double, or the assignment throws.
            pptColumns.Add(YEAR_INFLATION_FIELD, typeof(double));
            // Typed int. 编制年度 must convert to an integer, so a value like 2.5 or non-numeric text
            // makes the assignment fail.
            pptColumns.Add(EDITING_YEAR_FIELD, typeof(int));
			this.Tables.Add(pptable);
			#endregion

			// The two computation tables are added after the settings table. The handler finds the
			// settings table by name, so the order here does not affect lookups.
			this.Tables.Add(new RatioComputeTable());
			this.Tables.Add(new AssessRatioComputeTable());
		}

		public RatioProperty Property
		{
			get
			{
				return _property;
			}
		}

		/// <summary>
		/// 费率文件扩展名
		/// </summary>
		public static string ExtName
		{
			get
			{
				return ".rbrat";
			}
		}
		
		/// <summary>
		/// 费率属性更改处理句柄
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void RatioProperty_PropertyChanged(object sender,EventArgs args)
		{
			// Uses the as cast, so the event is expected to come from a RatioProperty. Unlike the
			// other file types, every column of the settings row is written here, 26 in total.
			RatioProperty property = sender as RatioProperty;
			if(this.Tables[RATIO_PROPERTY_TABLE].Rows.Count>0)
			{
				// Events are switched off during the writes and set to true afterwards, whatever
				// their earlier state was.
				_eventOpen = false;
				DataRow row = this.Tables[RATIO_PROPERTY_TABLE].Rows[0];
				row[NAME_FIELD] = property.名称;
				row[RATIO_STANDARD_FIELD] = property.费率标准;
				row[WINTER_FIELD] = property.冬季施工;
				row[RAINY_SEASON_FIELD] = property.雨季施工;
				row[NIGHT_FIELD] = property.夜间施工;
				row[TABLE_LAND_FIELD] = property.高原施工;
				row[COAST_FIELD] = property.沿海地区;
				row[TRAFFIC_DISTURBANCE_FIELD] = property.行车干扰;
				row[WORK_ASSISTANCE_FIELD] = property.施工辅助;
				row[TEMP_EQUIP_FIELD] = property.临时设施;
				row[FIELD_MANAGEMENT_FIELD] = property.现场管理;
				row[FOOD_FREIGHT_FIELD] = property.食品运费;
                row[EMPLOYEE_HOLIDAY_FIELD] = property.职工探亲;
                row[WARM_FIELD] = property.取暖补贴;
				row[BUILDING_SITE_TRANSFER_FIELD] = property.工地转移;
                row[ENTERPRISE_MANAGEMENT_FIELD] = property.企业管理;
                row[LEADER_MANAGEMENT_FEE_FIELD] = property.上级管理费;
				row[FINANCE_FIELD] = property.财务费用;
				row[DESCRIPTION_FIELD] = property.说明;
                row[AREA_FIELD] = property.工程所在地;
                row[PROJECT_TYPE_FIELD] = property.工程类型;
                row[ROAD_CLASS_FIELD] = property.公路等级;
                row[CONSTRUCT_CONDITION_FIELD] = property.建设情况;
                row[TERRAIN_FIELD] = property.地形;
                row[YEAR_INFLATION_FIELD] = property.年价格上涨率;
                row[EDITING_YEAR_FIELD] = property.编制年度;
				// Commits all 26 values so the row stays Unchanged. The change is then reported
				// through _isChanged and Notify.
				row.AcceptChanges();

				_isChanged = true;
				this.Notify();
				_eventOpen = true;
			}
		}

		#region IEventSwitch 成员

		/// <summary>
		/// Sets the gate for this file. A later property write sets it to true again regardless of
		/// what was passed here.
		/// </summary>
		public void SwitchEvents(bool open)
		{
			this._eventOpen = open;
		}

		#endregion
	}
}
