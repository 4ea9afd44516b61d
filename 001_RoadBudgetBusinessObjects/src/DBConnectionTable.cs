/*
 * Defines a DataTable schema for named database connection entries: name, type, provider, data
 * source, user name and password, all stored as strings. The constructor sets the table name and
 * builds the columns. It then makes the name unique and gives every column except the type an
 * empty-string default.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 数据库连接表
	/// </summary>
    [DesignerCategory("Code")]
    public class DBConnectionTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string DB_CONNECTION_TABLE = "数据库连接表";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string NAME_FIELD = "名称";
		public const string TYPE_FIELD = "类型";
		public const string PROVIDER_FIELD = "数据库提供程序";
		public const string DATA_SOURCE_FIELD = "数据源";
		public const string USER_ID_FIELD = "用户名";
		public const string PASSWORD_FIELD = "密码";
		
        ////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public DBConnectionTable()
		{
			this.TableName = DB_CONNECTION_TABLE;
			BuildDataTableColumns();
		}
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;
			
			columns.Add(NAME_FIELD, typeof(string)); 
			columns.Add(TYPE_FIELD, typeof(string));
			columns.Add(PROVIDER_FIELD, typeof(string));
			columns.Add(DATA_SOURCE_FIELD, typeof(string));
			columns.Add(USER_ID_FIELD, typeof(string));
			columns.Add(PASSWORD_FIELD, typeof(string));
			
			// Adding a row whose name is already present throws ConstraintException; because the
			// default is the same for every row, two rows whose name is never set also collide.
			columns[NAME_FIELD].Unique = true;
			columns[NAME_FIELD].DefaultValue = string.Empty;
			// TYPE_FIELD gets no default, so a new row leaves it DBNull until it is assigned.
			columns[PROVIDER_FIELD].DefaultValue = string.Empty;
			columns[DATA_SOURCE_FIELD].DefaultValue = string.Empty;
			columns[USER_ID_FIELD].DefaultValue = string.Empty;
			columns[PASSWORD_FIELD].DefaultValue = string.Empty;
		}
	}//End of Class
}
