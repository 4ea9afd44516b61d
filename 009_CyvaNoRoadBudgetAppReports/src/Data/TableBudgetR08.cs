using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	/// <summary>
	/// 概预算主表08 (工料机数量汇总表)。
	/// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR08 : DataTable
    {
		/// <summary>
		/// 表名称。
		/// </summary>
        public const string TABLE_NAME = "08";
		/// <summary>
		/// 合计GUID。
		/// </summary>
		public const string SUM_GUID = "58AEDA91-23B2-4560-A5E4-51BE6D483F82";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string NAME_FIELD = "工料机名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
		/// <summary>
		/// Unit price stand for field.
		/// </summary>
        public const string UNIT_PRICE_FIELD = "单价";
		/// <summary>
		/// 定额用字段后缀。
		/// </summary>
        public const string RAT_SUFFIX = "_定额";
		/// <summary>
		/// 数量用字段后缀。
		/// </summary>
        public const string QTY_SUFFIX = "_数量";
		/// <summary>
		/// 金额用字段后缀。
		/// </summary>
        public const string SUM_SUFFIX = "_金额";

		/// <summary>
		/// 构造函数。
		/// </summary>
        public TableBudgetR08 ()
        {
            // The table name is set before the columns are built.
            base.TableName = TABLE_NAME;
            Create ();
        }

        /// <summary>
        /// The total's three columns are named by joining SUM_GUID with each suffix, for example
        /// SUM_GUID + "_数量". Lookups must build the same names.
        /// </summary>
        private void Create ()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add (ID_FIELD, typeof(int));
            cols.Add (NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (UNIT_PRICE_FIELD, typeof(double));
            cols.Add (SUM_GUID + RAT_SUFFIX, typeof(double));
            cols.Add (SUM_GUID + QTY_SUFFIX, typeof(double));
            cols.Add (SUM_GUID + SUM_SUFFIX, typeof(double));
        }
    }
}
