/*
 * Builds an empty DataTable named "B3-2" with six columns in this order: a number, name and unit
 * as strings, then quantity, unit price and amount as doubles. The constructor sets the table name
 * and then adds the columns, so each new instance is ready for rows. No column is computed, so the
 * amount column holds only what callers store in it.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBidRB3_2 : DataTable
    {
        public const string TABLE_NAME = "B3-2";
        public const string NO_FIELD = "序号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "数量";
        public const string UNIT_PRICE_FIELD = "单价";
        public const string SUM_FIELD = "金额(元)";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBidRB3_2 ()
        {
            base.TableName = TABLE_NAME;
            BuildDataTableColumns ();
        }

        private void BuildDataTableColumns ()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add (NO_FIELD, typeof(string));
            cols.Add (NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (QUANTITY_FIELD, typeof(double));
            cols.Add (UNIT_PRICE_FIELD, typeof(double));
            cols.Add (SUM_FIELD, typeof(double));
        }
    }
}
