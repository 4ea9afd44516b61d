/*
 * Builds a typed DataTable named "B3" with a string name column and a double amount column. The
 * constructor names the table and then adds both columns.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableBidRB3 : DataTable
    {
        public const string TABLE_NAME = "B3";

        public const string NAME_FIELD = "名称";
        public const string SUM_FIELD = "金额(元)";

        public TableBidRB3()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(NAME_FIELD, typeof(string));
            // Has no default, so an unfilled amount is DBNull.
            cols.Add(SUM_FIELD, typeof(double));
        }
    }
}
