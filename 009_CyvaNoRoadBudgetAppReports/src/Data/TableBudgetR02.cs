using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	/// <summary>
	/// 概预算表格02。
	/// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR02 : DataTable
    {
		/// <summary>
		/// Table name.
		/// </summary>
        public const string TABLE_NAME = "02";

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
        /// The loss-rate column is a percentage, and the loss amount is stored rather than derived
        /// from it.
        /// </summary>
        public const string OUTSIDE_WASTAGE_RATIO_FIELD = "场外运输损耗率(%)";
        public const string OUTSIDE_WASTAGE_FIELD = "场外运输损耗量";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBudgetR02 ()
        {
            base.TableName = TABLE_NAME;
            BuildDataTableColumns ();
        }

		/// <summary>
		/// 构造数据表列。
		/// </summary>
        private void BuildDataTableColumns ()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add (ID_FIELD, typeof(string));
            cols.Add (NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (QUANTITY_FIELD, typeof(double));
            cols.Add (OUTSIDE_WASTAGE_RATIO_FIELD, typeof(double));
            cols.Add (OUTSIDE_WASTAGE_FIELD, typeof(double));
        }
    }
}
