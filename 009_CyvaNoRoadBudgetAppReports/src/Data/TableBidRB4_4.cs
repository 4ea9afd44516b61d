using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    /// <summary>
    /// The "Code" designer category keeps Visual Studio from opening this class in a designer
    /// surface.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBidRB4_4 : DataTable
    {
		/// <summary>
		/// 表名称。
		/// </summary>
        public const string TABLE_NAME = "B4-4";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "编号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string PROJECT_NAME_FIELD = "项目名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
		/// <summary>
		/// 工程量。
		/// </summary>
        public const string PROJECT_QUANTITY_FIELD = "工程量";
		/// <summary>
		/// 人工费。
		/// </summary>
        public const string HUMAN_FEE_FIELD = "人工费";
		/// <summary>
		/// 材料费。
		/// </summary>
        public const string MATERIAL_FEE_FIELD = "材料费";
		/// <summary>
		/// 机械使用费。
		/// </summary>
        public const string MACHINE_FEE_FIELD = "机械使用费";
		/// <summary>
		/// 工料机合计。
		/// </summary>
        public const string DIRECT_FEE_FIELD = "工料机合计";
		/// <summary>
		/// 综合费率。
		/// </summary>
        public const string TOTAL_RATIO_FIELD = "综合费率(%)";
		/// <summary>
		/// 综合费。
		/// </summary>
        public const string TOTAL_FEE_FIELD = "综合费";
		/// <summary>
		/// Sum stands for field.
		/// </summary>
        public const string SUM_FIELD = "合计";
		/// <summary>
		/// Unit price stands for field.
		/// </summary>
        public const string UNIT_PRICE_FIELD = "单价";

		/// <summary>
		/// 构造器。
		/// </summary>
        public TableBidRB4_4 ()
        {
            base.TableName = TABLE_NAME;
            BuildDataTableColumns ();
        }

        /// <summary>
        /// All columns are added before the expressions that reference them.
        /// </summary>
        private void BuildDataTableColumns ()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add (ID_FIELD, typeof(string));
            cols.Add (PROJECT_NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (PROJECT_QUANTITY_FIELD, typeof(double));
            cols.Add (HUMAN_FEE_FIELD, typeof(double));
            cols.Add (MATERIAL_FEE_FIELD, typeof(double));
            cols.Add (MACHINE_FEE_FIELD, typeof(double));
            cols.Add (DIRECT_FEE_FIELD, typeof(double));
            cols.Add (TOTAL_RATIO_FIELD, typeof(double));
            cols.Add (TOTAL_FEE_FIELD, typeof(double));
            cols.Add (SUM_FIELD, typeof(double));
            cols.Add (UNIT_PRICE_FIELD, typeof(double));

            // The total and the direct-cost sum are not computed here, so the caller must supply
            // both. The unit price is the total divided by the quantity, for example 800 / 20 =
            // 40.
            cols[UNIT_PRICE_FIELD].Expression = "合计/工程量";
            // Unlike B4-1, no amortisation is subtracted. For example, a total of 800 minus 600
            // gives a composite fee of 200, and a rate of 200 / 600 * 100 ≈ 33.33.
            cols[TOTAL_FEE_FIELD].Expression = "合计-工料机合计";
            cols[TOTAL_RATIO_FIELD].Expression = "(综合费/工料机合计) * 100";
        }
    }
}
