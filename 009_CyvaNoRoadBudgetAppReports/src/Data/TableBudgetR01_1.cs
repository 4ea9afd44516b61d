/*
 * Builds the empty "01-1" DataTable with eight columns: a single item code, name and unit as
 * strings, then total quantity, total, economic index and fee ratio as doubles, and a note string.
 * Nothing is computed, so the total and the ratio hold only what callers store.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR01_1 : DataTable
	{
		public const string TABLE_NAME = "01-1";
		public const string ID_FIELD = "项次";
		public const string NAME_FIELD = "工程或费用名称";
		public const string UNIT_FIELD = "单位";
		public const string QUANTITY_FIELD = "总数量";
		public const string SUM_FIELD = "合计";
		public const string ECONOMY_INDEX_FIELD = "技术经济指标";
		/// <summary>
		/// The fee ratio column name carries "(%)", so lookups must use this constant rather than
		/// the plain "各项费用比例" name of the 01 table.
		/// </summary>
		public const string FEE_RATIO_FIELD = "各项费用比例(%)";
		public const string NOTE_FIELD = "备注";

        public TableBudgetR01_1()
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
            cols.Add(SUM_FIELD, typeof(double));
            cols.Add(ECONOMY_INDEX_FIELD, typeof(double));
            cols.Add(FEE_RATIO_FIELD, typeof(double));
            cols.Add(NOTE_FIELD, typeof(string));
        }
    }
}
