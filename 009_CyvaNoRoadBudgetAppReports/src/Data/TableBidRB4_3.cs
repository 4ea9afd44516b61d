/*
 * Builds the "B4-3" DataTable: an id, a name, a price and a unit, followed by four pairs of a
 * process name (string) and its sub-item price (double). No column is computed, so the price
 * column is not tied to the four sub-item prices, and each row carries at most four process pairs.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBidRB4_3 : DataTable
	{
		public const string TABLE_NAME = "B4-3";
		public const string FIELD_ID = "编号";
		public const string FIELD_NAME = "项目名称";
		public const string FIELD_PRICE = "单价";
		public const string FIELD_UNIT = "单位";
		public const string FIELD_ITEM1 = "工序1";
		public const string FIELD_PRICE1 = "分项单价1";
		public const string FIELD_ITEM2 = "工序2";
		public const string FIELD_PRICE2 = "分项单价2";
		public const string FIELD_ITEM3 = "工序3";
		public const string FIELD_PRICE3 = "分项单价3";
		public const string FIELD_ITEM4 = "工序4";
		public const string FIELD_PRICE4 = "分项单价4";
		/// <summary>
		/// The prefixes plus a digit reproduce the pair names. For example, ITEM_PREFIX + "1"
		/// equals FIELD_ITEM1 and PRICE_PREFIX + "4" equals FIELD_PRICE4. Only the digits 1 to 4
		/// match an existing column.
		/// </summary>
		public const string ITEM_PREFIX = "工序";
		public const string PRICE_PREFIX = "分项单价";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBidRB4_3 ()
        {
            base.TableName = TABLE_NAME;
            BuildDataTableColumns ();
        }

        private void BuildDataTableColumns ()
        {
            DataColumnCollection cols = base.Columns;

            cols.Add (FIELD_ID, typeof(string));
            cols.Add (FIELD_NAME, typeof(string));
            cols.Add (FIELD_PRICE, typeof(double));
            cols.Add (FIELD_UNIT, typeof(string));
            cols.Add (FIELD_ITEM1, typeof(string));
            cols.Add (FIELD_PRICE1, typeof(double));
            cols.Add (FIELD_ITEM2, typeof(string));
            cols.Add (FIELD_PRICE2, typeof(double));
            cols.Add (FIELD_ITEM3, typeof(string));
            cols.Add (FIELD_PRICE3, typeof(double));
            cols.Add (FIELD_ITEM4, typeof(string));
            cols.Add (FIELD_PRICE4, typeof(double));
        }
    }
}
