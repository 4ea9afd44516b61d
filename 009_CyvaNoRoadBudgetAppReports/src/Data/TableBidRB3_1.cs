/*
 * Builds a typed DataTable named "B3-1" with string sequence, name and unit columns followed by
 * double quantity, unit price and amount columns. The constructor names the table and then adds
 * the columns in that order.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableBidRB3_1 : DataTable
    {
        public const string TABLE_NAME = "B3-1";

        /// <summary>
        /// The constant is named NO_FIELD, but its column text is the same as ID_FIELD in the
        /// "04-1" and "B1" tables.
        /// </summary>
        public const string NO_FIELD = "序号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "数量";
        public const string UNIT_PRICE_FIELD = "单价";
        public const string SUM_FIELD = "金额(元)";

        public TableBidRB3_1()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(NO_FIELD, typeof(string));
            cols.Add(NAME_FIELD, typeof(string));
            cols.Add(UNIT_FIELD, typeof(string));
            cols.Add(QUANTITY_FIELD, typeof(double));
            cols.Add(UNIT_PRICE_FIELD, typeof(double));
            // Has no Expression and no default, so the amount is neither computed from quantity
            // and unit price nor zeroed; callers must supply it.
            cols.Add(SUM_FIELD, typeof(double));
        }
    }
}
