/*
 * Builds a dataset named by DB_CONNECTION that holds one DBConnectionTable, added in the
 * constructor so the file is ready immediately.
 */
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	[System.ComponentModel.DesignerCategory("Code")]
	public class DBConnectionFile:XmlFile
	{
		public const string DB_CONNECTION = "数据库连接";	//全局常量

		public DBConnectionFile()
		{
			base.DataSetName = DB_CONNECTION;
			this.BuildDataTables();
		}

		private void BuildDataTables()
		{
			base.Tables.Add(new DBConnectionTable());
		}
	}
}
