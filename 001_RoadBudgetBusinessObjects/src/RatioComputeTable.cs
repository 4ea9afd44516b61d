/*
 * Holds fee-rate rows, one per rate project, and keeps three subtotal columns in step with the
 * rates that feed them. BuildDataTableColumns adds a name column and three groups of rates: seven
 * summed into the other-direct-fee rate, six into the field-fee rate and two into the indirect-fee
 * rate. OnColumnChanged runs after each cell edit and recomputes the subtotal of the group the
 * edited column belongs to. Only then does it pass the event to the base class, so listeners
 * already see the new total. GetCellValue turns empty or non-numeric cells into 0, so a partly
 * filled row still sums.
 */
using System.Data;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 费率计算表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class RatioComputeTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const int MAX_SYSTEM_RATIO_PROJECT = 12;
        ////////////////////////////////////////////////////////////////////////////////
        //// Fields
        public const string RATIO_COMPUTE_TABLE = "费率计算表";		// DataTable name
		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string ID_FIELD = "序号";
		public const string RATIO_PROJECT_FIELD = "费率项目";
		public const string WINTER_FIELD = "冬季施工";
		/// <summary>
		/// Each TEXT constant pairs a field name with a heading that carries a percent sign; none
		/// of them is used as a column name in this table.
		/// </summary>
		public const string WINTER_TEXT = "冬季施工(%)";
		public const string RAINY_SEASON_FIELD = "雨季施工";
		public const string RAINY_SEASON_TEXT = "雨季施工(%)";
        public const string NIGHT_FIELD = "夜间施工";
        public const string NIGHT_TEXT = "夜间施工(%)";
        public const string TABLE_LAND_FIELD = "高原施工";
		public const string TABLE_LAND_TEXT = "高原施工(%)";
        public const string COAST_FIELD = "沿海地区";
        public const string COAST_TEXT = "沿海地区(%)";
		public const string TRAFFIC_DISTURBANCE_FIELD = "行车干扰";
		public const string TRAFFIC_DISTURBANCE_TEXT = "行车干扰(%)";
		public const string WORK_ASSISTANCE_FIELD = "施工辅助";
		public const string WORK_ASSISTANCE_TEXT = "施工辅助(%)";
		public const string OTHER_DIRECT_FEE_RATIO_FIELD = "其他直接费费率";
        public const string OTHER_DIRECT_FEE_RATIO_TEXT = "其他直接费费率(%)";

        public const string TEMP_EQUIP_FIELD = "临时设施";
        public const string TEMP_EQUIP_TEXT = "临时设施(%)";
        public const string FIELD_MANAGEMENT_FIELD = "现场管理";
        public const string FIELD_MANAGEMENT_TEXT = "现场管理(%)";
        public const string FOOD_FREIGHT_FIELD = "食品运费";
        public const string FOOD_FREIGHT_TEXT = "食品运费(%)";
        public const string EMPLOYEE_HOLIDAY_FIELD = "职工探亲";
        public const string EMPLOYEE_HOLIDAY_TEXT = "职工探亲(%)";
        public const string WARM_FIELD = "取暖补贴";
        public const string WARM_TEXT = "取暖补贴(%)";
        public const string BUILDING_SITE_TRANSFER_FIELD = "工地转移";
        public const string BUILDING_SITE_TRANSFER_TEXT = "工地转移(%)";
        public const string FIELD_FEE_RATIO_FIELD = "现场经费费率";
        public const string FIELD_FEE_RATIO_TEXT = "现场经费费率(%)";

        public const string ENTERPRISE_MANAGEMENT_FIELD = "企业管理";
        public const string ENTERPRISE_MANAGEMENT_TEXT = "企业管理(%)";
        public const string FINANCE_FIELD = "财务费用";
        public const string FINANCE_TEXT = "财务费用(%)";

        public const string INDIRECT_FEE_RATIO_FIELD = "间接费费率";
        public const string INDIRECT_FEE_RATIO_TEXT = "间接费费率(%)";

        public const string TOTAL_RATIO_FIELD = "综合费率";
        public const string TOTAL_RATIO_TEXT = "综合费率(%)";

		/// <summary>
		/// Default constructor
		/// </summary>
		public RatioComputeTable()
		{
			this.TableName = RatioComputeTable.RATIO_COMPUTE_TABLE;
			this.BuildDataTableColumns();
		}

		/// <summary>
		/// Create DataColumn in DataTable
		/// </summary>
		private void BuildDataTableColumns()
		{
            DataColumnCollection columns = this.Columns;

            // The index has no key or auto-increment, so the caller must supply it and keep it
            // distinct.
            columns.Add(ID_FIELD, typeof(int));		// 序号
            columns.Add(RATIO_PROJECT_FIELD, typeof(string));		// 费率项目
            // Rates are plain doubles and the subtotals simply add them, so 0.5 and 0.3 give 0.8
            // rather than a compounded rate.
            columns.Add(WINTER_FIELD, typeof(double));		// 冬季施工
            columns.Add(RAINY_SEASON_FIELD, typeof(double));		// 雨季施工
            columns.Add(NIGHT_FIELD, typeof(double));		// 夜间施工
            columns.Add(TABLE_LAND_FIELD, typeof(double));		// 高原施工
            columns.Add(COAST_FIELD, typeof(double));		// 沿海地区
            columns.Add(TRAFFIC_DISTURBANCE_FIELD, typeof(double));		// 行车干扰
            columns.Add(WORK_ASSISTANCE_FIELD, typeof(double));		// 施工辅助
            columns.Add(OTHER_DIRECT_FEE_RATIO_FIELD, typeof(double));		// 其它直接费率

            columns.Add(TEMP_EQUIP_FIELD, typeof(double));		// 临时设施
            columns.Add(FIELD_MANAGEMENT_FIELD, typeof(double));		// 现场管理
            columns.Add(FOOD_FREIGHT_FIELD, typeof(double));		// 食品运费
            columns.Add(EMPLOYEE_HOLIDAY_FIELD, typeof(double));		// 职工探亲	
            columns.Add(WARM_FIELD, typeof(double));		// 取暖
            columns.Add(BUILDING_SITE_TRANSFER_FIELD, typeof(double));		// 工地转移
            columns.Add(FIELD_FEE_RATIO_FIELD, typeof(double));		// 现场经费费率

            columns.Add(ENTERPRISE_MANAGEMENT_FIELD, typeof(double));		// 企业管理
            columns.Add(FINANCE_FIELD, typeof(double));		// 财务费用

            columns.Add(INDIRECT_FEE_RATIO_FIELD, typeof(double));		// 间接费费率

            // Unique combined with a fixed default means a second new row still named "<请输入名称>"
            // throws ConstraintException when added; each row must be renamed before the next one
            // is added.
            columns[RatioComputeTable.RATIO_PROJECT_FIELD].Unique = true;
            columns[RatioComputeTable.RATIO_PROJECT_FIELD].DefaultValue = "<请输入名称>";
		}

        /// <summary>
        /// Runs after the new value is stored, so reading e.Row returns the edited cell's new value
        /// alongside the other cells.
        /// </summary>
        protected override void  OnColumnChanged(DataColumnChangeEventArgs e)
        {
            string fieldname = e.Column.ColumnName;
            // Writing a subtotal below raises this event again for the subtotal column; this check
            // sends those nested calls straight to the base handler without recomputing anything.
            if (fieldname != OTHER_DIRECT_FEE_RATIO_FIELD
                && fieldname != FIELD_FEE_RATIO_FIELD
                && fieldname != INDIRECT_FEE_RATIO_FIELD)
            {
                if (fieldname == WINTER_FIELD
                    || fieldname == RAINY_SEASON_FIELD
                    || fieldname == NIGHT_FIELD
                    || fieldname == TABLE_LAND_FIELD
                    || fieldname == COAST_FIELD
                    || fieldname == TRAFFIC_DISTURBANCE_FIELD
                    || fieldname == WORK_ASSISTANCE_FIELD)
                {
                    // Example: winter 0.5, rainy 0.3 and the other five cells DBNull give 0.5 +
                    // 0.3 + 0 = 0.8, which is written to the other-direct-fee rate.
                    double total_ratio = GetCellValue(e.Row[WINTER_FIELD])
                        + GetCellValue(e.Row[RAINY_SEASON_FIELD])
                        + GetCellValue(e.Row[NIGHT_FIELD])
                        + GetCellValue(e.Row[TABLE_LAND_FIELD])
                        + GetCellValue(e.Row[COAST_FIELD])
                        + GetCellValue(e.Row[TRAFFIC_DISTURBANCE_FIELD])
                        + GetCellValue(e.Row[WORK_ASSISTANCE_FIELD]);

                    e.Row[OTHER_DIRECT_FEE_RATIO_FIELD] = total_ratio;
                }
                if (fieldname == TEMP_EQUIP_FIELD
                    || fieldname == FIELD_MANAGEMENT_FIELD
                    || fieldname == FOOD_FREIGHT_FIELD
                    || fieldname == EMPLOYEE_HOLIDAY_FIELD
                    || fieldname == WARM_FIELD
                    || fieldname == BUILDING_SITE_TRANSFER_FIELD)
                {
                    // Edits to columns of the other groups leave this subtotal untouched, so each
                    // total depends only on its own group's cells.
                    double total_ratio = GetCellValue(e.Row[TEMP_EQUIP_FIELD])
                        + GetCellValue(e.Row[FIELD_MANAGEMENT_FIELD])
                        + GetCellValue(e.Row[FOOD_FREIGHT_FIELD])
                        + GetCellValue(e.Row[EMPLOYEE_HOLIDAY_FIELD])
                        + GetCellValue(e.Row[WARM_FIELD])
                        + GetCellValue(e.Row[BUILDING_SITE_TRANSFER_FIELD]);

                    e.Row[FIELD_FEE_RATIO_FIELD] = total_ratio;
                }
                // The indirect-fee rate is the sum of only these two cells; for example, 3.2 and
                // 0.4 give 3.6.
                if (fieldname == ENTERPRISE_MANAGEMENT_FIELD
                    || fieldname == FINANCE_FIELD)
                {
                    double total_ratio = GetCellValue(e.Row[ENTERPRISE_MANAGEMENT_FIELD])
                        + GetCellValue(e.Row[FINANCE_FIELD]);

                    e.Row[INDIRECT_FEE_RATIO_FIELD] = total_ratio;
                }
            }
            // Called last, so the base event and any handler attached to it run after the subtotal
            // has been written.
            base.OnColumnChanged(e);
        }

        private double GetCellValue(object o)
        {
            double v = 0;
            try
            {
                v = System.Convert.ToDouble(o);
            }catch
            {
                v = 0;
            }
            return v;
        }
    }
}
