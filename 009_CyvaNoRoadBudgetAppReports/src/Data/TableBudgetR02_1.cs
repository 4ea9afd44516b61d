using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	/// <summary>
	/// 概预算表格02-1.
	/// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR02_1 : DataTable
    {
		/// <summary>
		/// Table name.
		/// </summary>
        public const string TABLE_NAME = "02-1";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string NAME_FIELD = "规格名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
		/// <summary>
		/// Quantity stands for field.
		/// </summary>
        public const string QUANTITY_FIELD = "总数量";

		/// <summary>
		/// 构造函数。
		/// </summary>
        public TableBudgetR02_1 ()
        {
            base.TableName = TABLE_NAME;
            Create ();
        }

        /// <summary>
        /// The sequence number is an int here, so values must be integers or convertible to one.
        /// </summary>
        private void Create ()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add (ID_FIELD, typeof(int));
            cols.Add (NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (QUANTITY_FIELD, typeof(double));
        }
    }
}
