/*
 * Defines a DataTable schema of three string columns, keyed by ID.
 */
namespace CyvaNo.RoadBudgetApp.Data.Ration
{
	using System;
	using System.Data;

	public class RationClassTable : DataTable
	{
		public const string TABLE_NAME = "RationClass";
		public const string FIELD_ID = "ID";		// id
		public const string FIELD_TITLE = "Title";	// title
		public const string FIELD_NOTES = "Notes";	// Notes

		public RationClassTable()
		{
			Create();
		}

		#region 基础数据接口

		protected void Create()
		{
			// TableName
			this.TableName = RationClassTable.TABLE_NAME;

			// Key
			this.Columns.Add(RationClassTable.FIELD_ID, typeof(System.String)).AllowDBNull = false;
			this.Columns.Add(RationClassTable.FIELD_TITLE, typeof(System.String));
			this.Columns.Add(RationClassTable.FIELD_NOTES, typeof(System.String));

			this.PrimaryKey = new DataColumn[]{ this.Columns[RationClassTable.FIELD_ID]};

		}
		#endregion
	}

}
