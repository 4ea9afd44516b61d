using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	/// <summary>
	/// Table BOFRMS_R07.
	/// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR07 : DataTable
    {
		/// <summary>
		/// Table name.
		/// </summary>
        public const string TABLE_NAME = "07";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string NAME_FIELD = "名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
        public const string RESOURCE_NO_FIELD = "代号";
		/// <summary>
		/// Unit price stands for field.
		/// </summary>
        public const string BUDGET_UNIT_PRICE_FIELD = "预算金额";
		/// <summary>
		/// Note stands for field.
		/// </summary>
        public const string NOTE_FIELD = "备注";

        /// <summary>
        /// The table name is set before the columns are built.
        /// </summary>
        public TableBudgetR07()
        {
            base.TableName = TABLE_NAME;
            Create();
        }

        private void Create()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add(ID_FIELD, typeof(int));
            cols.Add(NAME_FIELD, typeof(string));
            cols.Add(UNIT_FIELD, typeof(string));
            cols.Add(RESOURCE_NO_FIELD, typeof(string));
            // This column holds the budget amount as a double, although its constant name says
            // unit price.
            cols.Add(BUDGET_UNIT_PRICE_FIELD, typeof(double));
            cols.Add(NOTE_FIELD, typeof(string));
        }
    }
}
