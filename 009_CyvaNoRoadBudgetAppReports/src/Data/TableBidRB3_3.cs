/*
 * Creates an empty DataTable named "B3-3" with the same six columns, names and types as the B3-2
 * table: three string columns for number, name and unit, then double columns for quantity, unit
 * price and amount. Nothing is computed here either, so the amount does not follow from quantity
 * and unit price unless callers set it that way.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBidRB3_3 : DataTable
    {
        public const string TABLE_NAME = "B3-3";
        public const string NO_FIELD = "序号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "数量";
        public const string UNIT_PRICE_FIELD = "单价";
        public const string SUM_FIELD = "金额(元)";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBidRB3_3 ()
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
