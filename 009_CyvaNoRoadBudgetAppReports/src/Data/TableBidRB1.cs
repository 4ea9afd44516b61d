/*
 * Builds a typed DataTable named "B1" with three string columns (sequence, chapter and subject
 * name) followed by a double amount column. The constructor names the table before it adds the
 * columns in that order.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    /// <summary>
    /// 总造价汇总表中的“章节汇总表”项目
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableBidRB1 : DataTable
    {
        public const string TABLE_NAME = "B1";
        public const string ID_FIELD = "序号";
        public const string CHAPTER_FIELD = "章次";
        public const string NAME_FIELD = "科目名称";
        public const string SUM_FIELD = "金额(元)";

        public TableBidRB1()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(ID_FIELD, typeof(string));
            cols.Add(CHAPTER_FIELD, typeof(string));
            cols.Add(NAME_FIELD, typeof(string));
            // Has no default and no expression, so the amount stays DBNull until a caller sets it.
            cols.Add(SUM_FIELD, typeof(double));
        }
    }
}
