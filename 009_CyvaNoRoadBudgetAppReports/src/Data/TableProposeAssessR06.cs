/*
 * Builds a DataTable named by TABLE_NAME, with six typed columns added in the constructor so each
 * instance is ready to fill.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    [DesignerCategory("Code")]
    public class TableProposeAssessR06 : DataTable
    {
        public TableProposeAssessR06()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection columnCollection = Columns;
            // No column gets a DefaultValue, so every cell of a row from NewRow holds DBNull until
            // it is set.
            columnCollection.Add(ID_FIELD, typeof(Int32));
            columnCollection.Add(NAME_FIELD, typeof(string));
            columnCollection.Add(UNIT_FIELD, typeof(string));
            columnCollection.Add(RESOURCE_NO_FIELD, typeof(string));
            columnCollection.Add(BUDGET_UNIT_PRICE_FIELD, typeof(double));
            columnCollection.Add(NOTE_FIELD, typeof(string));
        }

        // database identifiers
        public const string TABLE_NAME = "06";
        /// <summary>
        /// Callers index cells by these constants; a value put in the ID_FIELD or
        /// BUDGET_UNIT_PRICE_FIELD column must convert to Int32 or double respectively.
        /// </summary>
        public const string ID_FIELD = "序号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string RESOURCE_NO_FIELD = "代号";
        public const string BUDGET_UNIT_PRICE_FIELD = "预算金额";
        public const string NOTE_FIELD = "备注";
    }
}
