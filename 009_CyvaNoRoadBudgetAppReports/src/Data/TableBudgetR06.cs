using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    /// <summary>
    /// The "Code" designer category keeps Visual Studio from opening this class in a designer
    /// surface.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR06 : DataTable
    {
        public const string TABLE_NAME = "06";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string NAME_FIELD = "费用名称及回收金额项目";
		/// <summary>
		/// Formula stands for field.
		/// </summary>
        public const string FORMULA_FIELD = "说明及计算式";
		/// <summary>
		/// Sum stands for field.
		/// </summary>
        public const string SUM_FIELD = "金额";
		/// <summary>
		/// Note stands for field.
		/// </summary>
        public const string NOTE_FIELD = "备注";

        public TableBudgetR06()
        {
            base.TableName = TABLE_NAME;
            Create();
        }

        private void Create()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add(ID_FIELD, typeof(string));
            cols.Add(NAME_FIELD, typeof(string));
            cols.Add(FORMULA_FIELD, typeof(string));
            // New rows start with an amount of 0 rather than DBNull, so a row added without an
            // amount still holds a number.
            cols.Add(SUM_FIELD, typeof(double)).DefaultValue = 0.0d;
            cols.Add(NOTE_FIELD, typeof(string));
        }
    }
}
