/*
 * Builds the empty "04" DataTable that holds fee ratios for each item: an integer serial, a string
 * item name and eighteen double columns. No column has an expression, so the three composite
 * ratios are stored values that callers must fill, not sums that DataTable keeps in step.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR04 : DataTable
	{
		public const string TABLE_NAME = "04";
		public const string ID_FIELD = "序号";
		public const string RATIO_PROJECT_FIELD = "费率项目";
		public const string WINTER_FIELD = "冬季施工";
		public const string RAINY_SEASON_FIELD = "雨季施工";
		public const string NIGHT_FIELD = "夜间施工";
		public const string TABLE_LAND_FIELD = "高原施工";
		public const string COAST_FIELD = "沿海地区";
		public const string TRAFFIC_DISTURBANCE_FIELD = "行车干扰";
		public const string WORK_ASSISTANCE_FIELD = "施工辅助";
		public const string OTHER_DIRECT_FEE_RATIO_FIELD = "其他直接费综合费率";
		public const string TEMP_EQUIP_FIELD = "临时设施";
		public const string FIELD_MANAGEMENT_FIELD = "现场管理";
		public const string FOOD_FREIGHT_FIELD = "食品运费";
		public const string EMPLOYEE_HOLIDAY_FIELD = "职工探亲";
		public const string WARM_FIELD = "取暖补贴";
		public const string BUILDING_SITE_TRANSFER_FIELD = "工地转移";
		public const string FIELD_FEE_RATIO_FIELD = "现场经费综合费率";
		public const string ENTERPRISE_MANAGEMENT_FIELD = "企业管理";
		public const string FINANCE_FIELD = "财务费用";
		public const string INDIRECT_FEE_RATIO_FIELD = "间接费综合费率";

        public TableBudgetR04()
        {
            base.TableName = TABLE_NAME;
            Create();
        }

        private void Create()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add(ID_FIELD, typeof(int));
            cols.Add(RATIO_PROJECT_FIELD, typeof(string));
            // Seven surcharge ratio columns, from winter through work assistance, come just before
            // the other direct fee composite ratio.
            cols.Add(WINTER_FIELD, typeof(double));
            cols.Add(RAINY_SEASON_FIELD, typeof(double));
            cols.Add(NIGHT_FIELD, typeof(double));
            cols.Add(TABLE_LAND_FIELD, typeof(double));
            cols.Add(COAST_FIELD, typeof(double));
            cols.Add(TRAFFIC_DISTURBANCE_FIELD, typeof(double));
            cols.Add(WORK_ASSISTANCE_FIELD, typeof(double));
            cols.Add(OTHER_DIRECT_FEE_RATIO_FIELD, typeof(double));
            // Six field fee parts, from temporary facilities through site transfer, come before
            // the field fee composite ratio.
            cols.Add(TEMP_EQUIP_FIELD, typeof(double));
            cols.Add(FIELD_MANAGEMENT_FIELD, typeof(double));
            cols.Add(FOOD_FREIGHT_FIELD, typeof(double));
            cols.Add(EMPLOYEE_HOLIDAY_FIELD, typeof(double));
            cols.Add(WARM_FIELD, typeof(double));
            cols.Add(BUILDING_SITE_TRANSFER_FIELD, typeof(double));
            cols.Add(FIELD_FEE_RATIO_FIELD, typeof(double));
            // Enterprise management and finance come last, ahead of the indirect fee composite
            // ratio. The order of the Add calls sets the column order, which is what any consumer
            // that reads columns by index will see.
            cols.Add(ENTERPRISE_MANAGEMENT_FIELD, typeof(double));
            cols.Add(FINANCE_FIELD, typeof(double));
            cols.Add(INDIRECT_FEE_RATIO_FIELD, typeof(double));
        }
    }
}
