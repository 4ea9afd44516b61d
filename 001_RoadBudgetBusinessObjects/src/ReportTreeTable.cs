/*
 * Defines the report tree as a self-referencing DataTable, where each row points to its parent
 * through PARENT_ID_FIELD and ROOT_ID marks the top. It has integer id, parent, sort and icon
 * columns, followed by four string columns.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class ReportTreeTable : DataTable
    {
        #region Constant Definations
        /// <summary>
        /// Root rows use 0, which matches ProjectTreeTable.ROOT_ID.
        /// </summary>
        public const int ROOT_ID = 0;
        public const string REPORT_TREE_TABLE = "报表树";
        public const string ID_FIELD = "序号";
        public const string PARENT_ID_FIELD = "父序号";
        public const string SORT_ID_FIELD = "排序号";
        public const string ICON_ID_FIELD = "图标号";
        public const string NUMBER_FIELD = "代号";
        public const string NAME_FIELD = "名称";
        public const string TITLE_FIELD = "标题";
        public const string NOTE_FIELD = "备注";
        #endregion

        public ReportTreeTable()
        {
            // Set table name
            this.TableName = REPORT_TREE_TABLE;

            // Build table structure
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;
            // Unlike ProjectTreeTable, this table has no primary key or auto-increment, so ids
            // must be assigned and kept unique by callers.
            c.Add(ID_FIELD, typeof(System.Int32));
            c.Add(PARENT_ID_FIELD, typeof(System.Int32));
            c.Add(SORT_ID_FIELD, typeof(System.Int32));
            c.Add(ICON_ID_FIELD, typeof(System.Int32));
            // None of the string columns has a default, so unset cells stay DBNull rather than
            // empty strings.
            c.Add(NUMBER_FIELD, typeof(System.String));
            c.Add(NAME_FIELD, typeof(System.String));
            c.Add(TITLE_FIELD, typeof(System.String));
            c.Add(NOTE_FIELD, typeof(System.String));
        }
    }
}
