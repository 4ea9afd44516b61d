/*
 * Builds the "B4-1" DataTable of thirteen columns, four of which are expression columns that
 * DataTable recomputes from other values in the same row. The constructor names the table and adds
 * every column before any expression is assigned, because an expression that names a missing
 * column fails when set. Callers write the quantity, the three fees, the amortization and the
 * total, and the table derives the direct fee, composite fee, ratio and unit price.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBidRB4_1 : DataTable
    {
        public const string TABLE_NAME = "B4-1";
        public const string ID_FIELD = "编号";
        public const string PROJECT_NAME_FIELD = "项目名称";
        public const string UNIT_FIELD = "单位";
        public const string PROJECT_QUANTITY_FIELD = "工程量";
        public const string HUMAN_FEE_FIELD = "人工费";
        public const string MATERIAL_FEE_FIELD = "材料费";
        public const string MACHINE_FEE_FIELD = "机械使用费";
        public const string DIRECT_FEE_FIELD = "工料机合计";
        public const string TOTAL_RATIO_FIELD = "综合费率(%)";
        public const string TOTAL_FEE_FIELD = "综合费";
        public const string SHARE_FEE_FIELD = "摊销费";
        public const string SUM_FIELD = "建安合计";
        public const string UNIT_PRICE_FIELD = "建安单价";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBidRB4_1 ()
        {
            base.TableName = TABLE_NAME;
            BuildDataTableColumns ();
        }

        private void BuildDataTableColumns ()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add (ID_FIELD, typeof(string));
            cols.Add (PROJECT_NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (PROJECT_QUANTITY_FIELD, typeof(double));
            cols.Add (HUMAN_FEE_FIELD, typeof(double));
            cols.Add (MATERIAL_FEE_FIELD, typeof(double));
            cols.Add (MACHINE_FEE_FIELD, typeof(double));
            cols.Add (DIRECT_FEE_FIELD, typeof(double));
            cols.Add (TOTAL_RATIO_FIELD, typeof(double));
            cols.Add (TOTAL_FEE_FIELD, typeof(double));
            cols.Add (SHARE_FEE_FIELD, typeof(double));
            cols.Add (SUM_FIELD, typeof(double));
            cols.Add (UNIT_PRICE_FIELD, typeof(double));

            // Worked example: fees of 100, 200 and 50 give a direct fee of 350. A total of 500
            // with amortization 10 then gives a composite fee of 140, a ratio of 40 and, for a
            // quantity of 2, a unit price of 250. Expression columns are read-only, so writing
            // them directly throws.
            cols[DIRECT_FEE_FIELD].Expression = "人工费+材料费+机械使用费";
            cols[UNIT_PRICE_FIELD].Expression = "建安合计/工程量";
            cols[TOTAL_FEE_FIELD].Expression = "建安合计-工料机合计-摊销费";
            cols[TOTAL_RATIO_FIELD].Expression = "(综合费/工料机合计) * 100";
        }
    }
}
