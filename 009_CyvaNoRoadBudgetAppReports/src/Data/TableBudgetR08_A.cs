/*
 * Builds the empty "08_A" DataTable of thirteen columns for a project item: five strings for
 * project, item, ration unit, quantity and ration table number, then eight doubles for the fees,
 * their combined sum and three rates. Every column gets a default, so a row from NewRow starts
 * with empty strings and zeros instead of DBNull. No column is computed.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
	/// <summary>
	/// 表格08-A。
	/// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Code")]
    public class TableBudgetR08_A : DataTable
    {
		/// <summary>
		/// 表名称。
		/// </summary>
		public const string TABLE_NAME = "08_A";
		public const string FIELD_PROJECT = "工程项目";
		public const string FIELD_ITEM = "工程细目";
		public const string FIELD_UNIT = "定额单位";
		public const string FIELD_QUANTITY = "工程数量";
		public const string FIELD_RATION_NO = "定额表号";
		public const string FIELD_DIRECT_FEE = "直接费";
		public const string FIELD_OTHER_DIRECT_FEE = "其他直接费";
		public const string FIELD_FIELD_FEE = "现场经费";
		public const string FIELD_INDIRECT_FEE = "间接费";
		public const string FIELD_DIRECT_PROJECT_FEE_INDIRECT_FEE_SUM = "直接工程费与间接费合计";
		public const string FIELD_OTHER_DIRECT_FEE_RATIO = "其他直接费费率";
		public const string FIELD_FIELD_FEE_RATIO = "现场经费费率";
		public const string FIELD_INDIRECT_FEE_RATIO = "间接费费率";

        public TableBudgetR08_A()
        {
            base.TableName = TABLE_NAME;
            Create();
        }

        private void Create()
        {
            DataColumnCollection cols = base.Columns;

            cols.Add(FIELD_PROJECT, typeof(string)).DefaultValue = "";
            cols.Add(FIELD_ITEM, typeof(string)).DefaultValue = "";
            cols.Add(FIELD_UNIT, typeof(string)).DefaultValue = "";
            // The quantity is kept as a string, like the other descriptive columns, so any
            // arithmetic on it needs a parse first.
            cols.Add(FIELD_QUANTITY, typeof(string)).DefaultValue = "";
            cols.Add(FIELD_RATION_NO, typeof(string)).DefaultValue = "";
            cols.Add(FIELD_DIRECT_FEE, typeof(double)).DefaultValue = 0.0d;
            cols.Add(FIELD_OTHER_DIRECT_FEE, typeof(double)).DefaultValue = 0.0d;
            cols.Add(FIELD_FIELD_FEE, typeof(double)).DefaultValue = 0.0d;
            cols.Add(FIELD_INDIRECT_FEE, typeof(double)).DefaultValue = 0.0d;
            // This sum column has no expression; it stays 0.0 unless the caller writes the total
            // of the direct project and indirect fees itself.
            cols.Add(FIELD_DIRECT_PROJECT_FEE_INDIRECT_FEE_SUM, typeof(double)).DefaultValue = 0.0d;
            cols.Add(FIELD_OTHER_DIRECT_FEE_RATIO, typeof(double)).DefaultValue = 0.0d;
            cols.Add(FIELD_FIELD_FEE_RATIO, typeof(double)).DefaultValue = 0.0d;
            cols.Add(FIELD_INDIRECT_FEE_RATIO, typeof(double)).DefaultValue = 0.0d;
        }
    }
}
