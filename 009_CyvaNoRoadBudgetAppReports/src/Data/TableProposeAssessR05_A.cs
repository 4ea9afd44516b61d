/*
 * Defines a DataTable whose constructor names it and adds eleven columns, five text and six
 * double, each with a default value. Callers read and write cells through the public constant
 * column names, so the constants and the columns Create adds must stay in step.
 */
using System.ComponentModel;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports.Data
{
    /**
     * Constants and column metadata for the <see cref="DataTable"/>.
     * 
     * This class stores the column names and types for the table.
     */
    [DesignerCategory("Code")]
    public class TableProposeAssessR05_A : DataTable
    {

        public TableProposeAssessR05_A()
        {
            this.TableName = TABLE_NAME;
            // Columns are added in the constructor, so every instance has all its columns as soon
            // as it is created.
            Create();
        }

        private void Create()
        {
            DataColumnCollection columnCollection = this.Columns;
            // Add returns the new DataColumn, so DefaultValue can be set on the same line; the
            // text columns default to an empty string, so a row from NewRow holds "" rather than
            // DBNull.
            columnCollection.Add(FIELD_PROJECT, typeof(string)).DefaultValue = "";
            columnCollection.Add(FIELD_ITEM, typeof(string)).DefaultValue = "";
            columnCollection.Add(FIELD_UNIT, typeof(string)).DefaultValue = "";
            columnCollection.Add(FIELD_QUANTITY, typeof(string)).DefaultValue = "";
            columnCollection.Add(FIELD_RATION_NO, typeof(string)).DefaultValue = "";
            // The fee and ratio columns default to 0d, so an unset cell reads as zero, not DBNull.
            columnCollection.Add(FIELD_DIRECT_FEE, typeof(double)).DefaultValue = 0d;
            columnCollection.Add(FIELD_OTHER_PROJECT_FEE, typeof(double)).DefaultValue = 0d;
            columnCollection.Add(FIELD_TOTAL_FEE, typeof(double)).DefaultValue = 0d;
            columnCollection.Add(FIELD_DIRECT_PROJECT_FEE_INDIRECT_FEE_SUM, typeof(double)).DefaultValue = 0d;
            columnCollection.Add(FIELD_OTHER_PROJECT_FEE_RATIO, typeof(double)).DefaultValue = 0d;
            columnCollection.Add(FIELD_TOTAL_FEE_RATIO, typeof(double)).DefaultValue = 0d;
        }

        // database identifiers
        public const string TABLE_NAME = "05_A";
        /// <summary>
        /// Each constant is both the column name and the cell key, as in row[FIELD_PROJECT].
        /// </summary>
        public const string FIELD_PROJECT = "工程项目";
        public const string FIELD_ITEM = "工程细目";
        public const string FIELD_UNIT = "指标单位";
        public const string FIELD_QUANTITY = "工程数量";
        public const string FIELD_RATION_NO = "指标表号";
       
        public const string FIELD_DIRECT_FEE = "直接费";
        public const string FIELD_OTHER_PROJECT_FEE = "其他工程费";
        public const string FIELD_TOTAL_FEE = "综合费用";
        public const string FIELD_DIRECT_PROJECT_FEE_INDIRECT_FEE_SUM = "直接工程费与间接费合计";
        public const string FIELD_OTHER_PROJECT_FEE_RATIO = "其他工程费费率";
        public const string FIELD_TOTAL_FEE_RATIO = "综合费率";
    }
}
