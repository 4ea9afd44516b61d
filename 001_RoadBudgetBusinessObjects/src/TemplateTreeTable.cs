/*
 * Defines a DataTable schema for a template tree. Each row has an index, a parent index, an icon
 * number, a name, a file type, a relative path and a description. The constructor names the table
 * and adds the columns. No key, relation or auto-increment is set, so the caller assigns indices
 * and must keep every parent index pointing at an existing row for the tree to hold together.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 模板树
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class TemplateTreeTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string TEMPLATE_TREE_TABLE = "模板树";		// DataTable name

        ////////////////////////////////////////////////////////////////////////////////
        //// Table field names for db and dataset
        public const string ID_FIELD = "序号";
        public const string PARENT_ID_FIELD = "父序号";
        public const string ICON_ID_FIELD = "图标号";
        public const string NAME_FIELD = "名称";
        public const string TYPE_FIELD = "文件类型";
        public const string REL_PATH_FIELD = "相对路径";
        public const string DESCRIPTION_FIELD = "说明";

		////////////////////////////////////////////////////////////////////////////////
		//// Constructor
		public TemplateTreeTable()
		{
			this.TableName = TEMPLATE_TREE_TABLE;
			BuildDataTableColumns();
		}
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;

            columns.Add(ID_FIELD, typeof(int));
            // The parent index is an ordinary int, so a root row can leave it DBNull or use any
            // value the caller chooses; nothing here checks for cycles.
            columns.Add(PARENT_ID_FIELD, typeof(int));
            columns.Add(ICON_ID_FIELD, typeof(int));
            columns.Add(NAME_FIELD, typeof(string));
            columns.Add(TYPE_FIELD, typeof(string));
            columns.Add(REL_PATH_FIELD, typeof(string));
            columns.Add(DESCRIPTION_FIELD, typeof(string));
        }
    }//End of Class
}
