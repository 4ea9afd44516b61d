/*
 * Defines a DataTable schema that describes a file by an identifier, a type and a version, all
 * held as strings. The constructor sets the table name and adds the columns. With no key or
 * default, any number of rows may share an identifier. A version such as "1.10" is compared as
 * text, not as a number, by Select or sorting.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 文件描述表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class FileDescriptorTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string FILE_DESCRIPTOR_TABLE = "文件描述";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string GUID_FIELD = "标识";
        public const string TYPE_FIELD = "类型";
		public const string VERSION_FIELD = "版本";
		

		////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public FileDescriptorTable()
		{
			this.TableName = FILE_DESCRIPTOR_TABLE;
			BuildDataTableColumns();
		}
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns; 
			
			columns.Add(GUID_FIELD, typeof(string));
			columns.Add(TYPE_FIELD, typeof(string));
			columns.Add(VERSION_FIELD, typeof(string));
		}
	}//End of Class
}
