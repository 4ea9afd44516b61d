/*
 * Defines the "03-1" DataTable with exactly the columns, types and formulas of the "03" table: an
 * integer serial, a string name and unit, and sixteen doubles from quantity through unit price.
 * The constructor names the table and calls Create, which adds every column first and sets the
 * four expressions last, because each expression resolves column names when it is assigned.
 * Expression columns are recomputed by DataTable and cannot be written directly.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR03_1 : DataTable
    {
        public const string TABLE_NAME = "03-1";

		/// <summary>
		/// ID stand for field.
		/// </summary>
        public const string ID_FIELD = "序号";
		/// <summary>
		/// Name stand for field.
		/// </summary>
        public const string PROJECT_NAME_FIELD = "工程名称";
		/// <summary>
		/// Unit stand for field.
		/// </summary>
        public const string UNIT_FIELD = "单位";
        public const string PROJECT_QUANTITY_FIELD = "工程量";
        public const string RATION_BASE_PRICE_FIELD = "定额基价";
        public const string HUMAN_FEE_FIELD = "人工费";
        public const string MATERIAL_FEE_FIELD = "材料费";
        public const string MACHINE_FEE_FIELD = "机械使用费";
        public const string DIRECT_FEE_FIELD = "直接费";
        public const string OTHER_DIRECT_FEE_FIELD = "其他直接费";
        public const string FIELD_FEE_FIELD = "现场经费";
        public const string DIRECT_PROJECT_FEE_FIELD = "直接工程费";
        public const string RATION_DIRECT_PROJECT_FEE_FIELD = "定额直接工程费";
        public const string INDIRECT_FEE_FIELD = "间接费";
        public const string WORK_TECH_EQUIP_FEE_FIELD = "施工技术装备费";
        public const string PLAN_PROFIT_FIELD = "计划利润";
        public const string TAX_FIELD = "税金";
        public const string SUM_FIELD = "建安工程费合计";
        public const string UNIT_PRICE_FIELD = "建安工程费单价";

        public TableBudgetR03_1 ()
        {
            base.TableName = TABLE_NAME;
            Create ();
        }

        private void Create ()
        {
            DataColumnCollection cols = base.Columns;

            cols.Add (ID_FIELD, typeof(int));
            cols.Add (PROJECT_NAME_FIELD, typeof(string));
            cols.Add (UNIT_FIELD, typeof(string));
            cols.Add (PROJECT_QUANTITY_FIELD, typeof(double));
            cols.Add (RATION_BASE_PRICE_FIELD, typeof(double));
            cols.Add (HUMAN_FEE_FIELD, typeof(double));
            cols.Add (MATERIAL_FEE_FIELD, typeof(double));
            cols.Add (MACHINE_FEE_FIELD, typeof(double));
            // This value is stored, not derived: the three fee columns above do not feed into it,
            // so each row must carry a direct fee that already agrees with them.
            cols.Add (DIRECT_FEE_FIELD, typeof(double));
            cols.Add (OTHER_DIRECT_FEE_FIELD, typeof(double));
            cols.Add (FIELD_FEE_FIELD, typeof(double));
            cols.Add (DIRECT_PROJECT_FEE_FIELD, typeof(double));
            cols.Add (RATION_DIRECT_PROJECT_FEE_FIELD, typeof(double));
            cols.Add (INDIRECT_FEE_FIELD, typeof(double));
            cols.Add (WORK_TECH_EQUIP_FEE_FIELD, typeof(double));
            cols.Add (PLAN_PROFIT_FIELD, typeof(double));
            cols.Add (TAX_FIELD, typeof(double));
            cols.Add (SUM_FIELD, typeof(double));
            cols.Add (UNIT_PRICE_FIELD, typeof(double));

            // Chain of formulas, traced: direct 400, other direct 20 and field fee 10 give 430,
            // and a base price of 380 gives 410 for the ration figure. Indirect 40, equipment 5,
            // profit 25 and tax 15 bring the total to 515, and a quantity of 5 gives a unit price
            // of 103.
            cols[DIRECT_PROJECT_FEE_FIELD].Expression = "直接费+其他直接费+现场经费";
            cols[RATION_DIRECT_PROJECT_FEE_FIELD].Expression = "定额基价+其他直接费+现场经费";
            cols[SUM_FIELD].Expression = "直接工程费+间接费+施工技术装备费+计划利润+税金";
            cols[UNIT_PRICE_FIELD].Expression = "建安工程费合计/工程量";
        }
    }
}
