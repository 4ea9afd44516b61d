using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    /// <summary>
    /// The "Code" designer category keeps Visual Studio from opening this class in a designer
    /// surface.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBidRB4_2 : DataTable
    {
		/// <summary>
		/// 表名称。
		/// </summary>
        public const string TABLE_NAME = "B4-2";
		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string NAME_FIELD = "工料机或费用名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
		/// <summary>
		/// Unit price stands for field.
		/// </summary>
        public const string UNIT_PRICE_FIELD = "单价";
		/// <summary>
		/// Quantity stands for field.
		/// </summary>
        public const string QUANTITY_FIELD = "数量";
		/// <summary>
		/// Sum stands for field.
		/// </summary>
        public const string SUM_FIELD = "合价";

		/// <summary>
		/// Note stands for field.
		/// </summary>
        public const string NOTE_FIELD = "备注";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBidRB4_2 ()
        {
            base.TableName = TABLE_NAME;
            BuildDataTableColumns ();
        }

		/// <summary>
		/// 构造数据列。
		/// </summary>
        private void BuildDataTableColumns ()
        {
            // Unit price comes before quantity here, unlike the B3 tables. No column is computed,
            // so the caller fills in the line total.
            DataColumnCollection cols = base.Columns;
            cols.Add (ID_FIELD, typeof (string));
            cols.Add (NAME_FIELD, typeof (string));
            cols.Add (UNIT_FIELD, typeof (string));
            cols.Add (UNIT_PRICE_FIELD, typeof (double));
            cols.Add (QUANTITY_FIELD, typeof (double));
            cols.Add (SUM_FIELD, typeof (double));
            cols.Add (NOTE_FIELD, typeof (string));
        }
    }
}
