/*
 * Builds a typed DataTable named "B2" for line items, with string number, name and unit columns
 * and double quantity, unit price and total columns. The constructor names the table and then adds
 * the columns in that order.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableBidRB2 : DataTable
    {
        public const string TABLE_NAME = "B2";

        public const string ID_FIELD = "细目号";
        public const string NAME_FIELD = "细目名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "数量";
        public const string UNIT_PRICE_FIELD = "单价";
        public const string SUM_FIELD = "合价";

        public TableBidRB2()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(ID_FIELD, typeof(string));
            cols.Add(NAME_FIELD, typeof(string));
            cols.Add(UNIT_FIELD, typeof(string));
            cols.Add(QUANTITY_FIELD, typeof(double));
            cols.Add(UNIT_PRICE_FIELD, typeof(double));
            // Has no Expression, so the total is not derived from quantity times unit price;
            // whatever value a caller stores is kept, and the cell stays DBNull if none is stored.
            cols.Add(SUM_FIELD, typeof(double));
        }
    }
}
