/*
 * Defines a DataTable schema that lists files by an identifier string, a file type and a relative
 * path. The constructor sets the table name and adds the three string columns. No key, uniqueness
 * or default is set, so duplicate identifiers are accepted and unset cells stay DBNull.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 文件集合表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class FileCollectionTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string FILE_COLLECTION_TABLE = "文件集合";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string GUID_FIELD = "标识";
        public const string TYPE_FIELD = "文件类型";
		public const string REL_PATH_FIELD = "相对路径";
		

		////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public FileCollectionTable()
		{
			this.TableName = FILE_COLLECTION_TABLE;
			BuildDataTableColumns();
		}
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns; 
			
			columns.Add(GUID_FIELD, typeof(string));
			columns.Add(TYPE_FIELD, typeof(string));
			columns.Add(REL_PATH_FIELD, typeof(string));
		}
	}//End of Class
}
