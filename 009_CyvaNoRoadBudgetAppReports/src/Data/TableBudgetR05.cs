using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    /// <summary>
    /// The "Code" designer category keeps Visual Studio from opening this class in a designer
    /// surface.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR05 : DataTable
    {
        public const string TABLE_NAME = "05";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string NAME_FIELD = "设备工具器具规格名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
		/// <summary>
		/// Quantity stands for field.
		/// </summary>
        public const string QUANTITY_FIELD = "数量";
		/// <summary>
		/// Unit price stands for field.
		/// </summary>
        public const string UNIT_PRICE_FIELD = "单价";
		/// <summary>
		/// Sum stands for field.
		/// </summary>
        public const string SUM_FIELD = "金额";
		/// <summary>
		/// Note stands for field.
		/// </summary>
        public const string NOTE_FIELD = "说明";

        public TableBudgetR05()
        {
            base.TableName = TABLE_NAME;
            Create();
        }

        private void Create()
        {
            DataColumnCollection cols = base.Columns;
            cols.Add(ID_FIELD, typeof(string));
            cols.Add(NAME_FIELD, typeof(string));
            cols.Add(UNIT_FIELD, typeof(string));
            cols.Add(QUANTITY_FIELD, typeof(double));
            cols.Add(UNIT_PRICE_FIELD, typeof(double));
            cols.Add(SUM_FIELD, typeof(double));
            cols.Add(NOTE_FIELD, typeof(string));

            // The unit price is derived from the amount and quantity, so it cannot be written
            // directly. For example, 5000 / 4 = 1250.
            cols[UNIT_PRICE_FIELD].Expression = "金额/数量";
        }
    }
}
