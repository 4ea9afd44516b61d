/*
 * Builds a typed DataTable named "04-1" that holds one row per project, with string sequence and
 * project columns followed by fee columns of type double. The constructor sets the table name and
 * then adds the columns. Every fee column defaults to 0. Three of them are totals that ADO.NET
 * computes from the fee columns before them: seven surcharges, six field costs, and two indirect
 * costs. The constant values are also the names that the expression strings use.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableBidR04_1 : DataTable
    {
        /// <summary>
        /// The DataTable gets this name, so a DataSet holding it can look the table up by this
        /// string.
        /// </summary>
        public const string TABLE_NAME = "04-1";
        public const string ID_FIELD = "序号";
        public const string PROJECT_FIELD = "工程项目";
        public const string WINTER_FIELD = "冬季施工增加费";
        public const string RAINY_SEASON_FIELD = "雨季施工增加费";
        public const string NIGHT_FIELD = "夜间施工增加费";
        public const string TABLE_LAND_FIELD = "高原施工增加费";
        public const string COAST_FIELD = "沿海施工增加费";
        public const string TRAFFIC_DISTURBANCE_FIELD = "行车干扰增加费";
        public const string WORK_ASSISTANCE_FIELD = "施工辅助增加费";
        /// <summary>
        /// Computed from the seven columns above it; once its Expression is set the column is
        /// read-only, so callers read this total but never write it.
        /// </summary>
        public const string OTHER_DIRECT_FEE_FIELD = "其他直接费合计";

        public const string TEMP_EQUIP_FIELD = "临时设施费";
        public const string FIELD_MANAGEMENT_FIELD = "现场管理费";
        public const string FOOD_FREIGHT_FIELD = "主副食运费补贴";
        public const string EMPLOYEE_HOLIDAY_FIELD = "职工探亲路费";
        public const string WARM_FIELD = "职工取暖补贴";
        public const string BUILDING_SITE_TRANSFER_FIELD = "工地转移费";
        /// <summary>
        /// Computed from the six columns above it, back to TEMP_EQUIP_FIELD; read it but do not
        /// write it.
        /// </summary>
        public const string FIELD_FEE_FIELD = "现场经费合计";

        public const string ENTERPRISE_MANAGEMENT_FIELD = "企业管理费";
        public const string FINANCE_FIELD = "财务费用";
        /// <summary>
        /// Computed from ENTERPRISE_MANAGEMENT_FIELD and FINANCE_FIELD.
        /// </summary>
        public const string INDIRECT_FEE_FIELD = "间接费合计";

        public TableBidR04_1()
        {
            this.TableName = TABLE_NAME;
            // Runs after the name is set, so the table is named before any column exists.
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(ID_FIELD, typeof(string));
            cols.Add(PROJECT_FIELD, typeof(string));
            // DefaultValue is converted to the double column type, so a new row has 0 for every
            // fee it is not given rather than DBNull, which keeps the computed sums numeric.
            cols.Add(WINTER_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(RAINY_SEASON_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(NIGHT_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(TABLE_LAND_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(COAST_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(TRAFFIC_DISTURBANCE_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(WORK_ASSISTANCE_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(OTHER_DIRECT_FEE_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(TEMP_EQUIP_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(FIELD_MANAGEMENT_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(FOOD_FREIGHT_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(EMPLOYEE_HOLIDAY_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(WARM_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(BUILDING_SITE_TRANSFER_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(FIELD_FEE_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(ENTERPRISE_MANAGEMENT_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(FINANCE_FIELD, typeof(double)).DefaultValue = 0;
            cols.Add(INDIRECT_FEE_FIELD, typeof(double)).DefaultValue = 0;

            // The expressions name their columns by literal text, so the text must match the
            // constants. They are set only after every referenced column has been added. Renaming
            // a constant without editing this text breaks the expression. Example: winter 100,
            // rainy 50, the other five 0 gives a total of 150.
            cols[OTHER_DIRECT_FEE_FIELD].Expression = "冬季施工增加费+雨季施工增加费+夜间施工增加费+高原施工增加费+沿海施工增加费+行车干扰增加费+施工辅助增加费";
            // Example: temporary facilities 200 plus field management 80, with the rest left at 0,
            // gives a field total of 280.
            cols[FIELD_FEE_FIELD].Expression = "临时设施费+现场管理费+主副食运费补贴+职工探亲路费+职工取暖补贴+工地转移费";
            // Example: enterprise management 30 plus finance 12 gives an indirect total of 42.
            cols[INDIRECT_FEE_FIELD].Expression = "企业管理费+财务费用";
        }
    }
}
