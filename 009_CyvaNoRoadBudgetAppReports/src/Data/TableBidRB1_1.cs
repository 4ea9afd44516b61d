/*
 * Builds a typed DataTable named "B1-1" with a string item number, a string project name and a
 * double estimated amount. The constructor names the table and then adds the columns in that
 * order.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableBidRB1_1 : DataTable
    {
        public const string TABLE_NAME = "B1-1";

        public const string NO_FIELD = "清单编号";
        public const string NAME_FIELD = "项目名称";
        public const string SUM_FIELD = "估计金额(元)";

        public TableBidRB1_1()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(NO_FIELD, typeof(string));
            cols.Add(NAME_FIELD, typeof(string));
            // Has no default value, so a row the caller never fills has DBNull here rather than 0.
            cols.Add(SUM_FIELD, typeof(double));
        }
    }
}
