/*
 * SolutionFile is a DataSet for a solution: its constructor adds the property table plus resource
 * category, resource and file collection tables, and hooks their row events. Any change or
 * deletion in the resource or file collection tables sets the inherited changed flag; file
 * collection changes also call Notify, but only after SwitchEvents(true). ExtName supplies the
 * ".rbs" extension that Solution appends to the project name.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	[DesignerCategory("Code"), Serializable]
	public class SolutionFile : XmlFile, IEventSwitch
	{
		#region 静态属性变量

		public const string SOLUTION = "建设项目";
		public const string SOLUTION_PROPERTY_TABLE = "项目属性";
		public const string BUDGET_SYSTEM_FIELD = "测算类型";
		public const string EDITING_SCOPE_FIELD = "编制范围";
		public const string QUANTITY_FIELD = "工程量";
		public const string UNIT_FIELD = "工程单位";
		public const string EDITOR_FIELD = "编制人";
		public const string CHECKER_FIELD = "复核人";

		public static readonly string FILE_VERSION = "1.0.0";

		#endregion 静态属性变量


		#region 成员变量

		/// <summary>
		/// Starts false, so file collection edits made before SwitchEvents(true), such as while
		/// filling the tables, only set the changed flag and notify nobody.
		/// </summary>
		private bool _eventOpen = false;

		#endregion // 成员变量


		#region 构造析构函数

		public SolutionFile()
		{
			this.DataSetName = SOLUTION;
			this.BuildDataTables();
		}

		private void BuildDataTables()
		{
			// Solution writes its property values into the first row of this table; 工程量 is a
			// double column and the rest are strings.
			DataTable solutionTable = new DataTable(SOLUTION_PROPERTY_TABLE);
			DataColumnCollection solutionColumns = solutionTable.Columns;
			solutionColumns.Add(BUDGET_SYSTEM_FIELD, typeof(string));
			solutionColumns.Add(EDITING_SCOPE_FIELD, typeof(string));
			solutionColumns.Add(QUANTITY_FIELD, typeof(double));
			solutionColumns.Add(UNIT_FIELD, typeof(string));
			solutionColumns.Add(EDITOR_FIELD, typeof(string));
			solutionColumns.Add(CHECKER_FIELD, typeof(string));
			this.Tables.Add(solutionTable);

			this.Tables.Add(new ResourceCategoryTable());
			this.Tables.Add(new ResourceTable());
			this.Tables.Add(new FileCollectionTable());

			// These lookups rely on ResourceTable and FileCollectionTable naming themselves "资源"
			// and "文件集合"; under any other name the indexer finds no table and the handler cannot
			// be attached.
			this.Tables["资源"].RowChanged += new DataRowChangeEventHandler(this.ResourceTable_RowChanged);
			this.Tables["资源"].RowDeleted += new DataRowChangeEventHandler(this.ResourceTable_RowDeleted);

			this.Tables["文件集合"].RowChanged += new DataRowChangeEventHandler(this.FileCollectionTable_RowChanged);
			this.Tables["文件集合"].RowDeleted += new DataRowChangeEventHandler(this.FileCollectionTable_RowDeleted);
		}

		/// <summary>
		/// Resource edits mark the file for saving but never notify observers.
		/// </summary>
		private void ResourceTable_RowChanged(object sender, DataRowChangeEventArgs args)
		{
			this._isChanged = true;
		}

		private void ResourceTable_RowDeleted(object sender, DataRowChangeEventArgs args)
		{
			this._isChanged = true;
		}

		private void FileCollectionTable_RowChanged(object sender, DataRowChangeEventArgs args)
		{
			this._isChanged = true;
			// The flag is set before the switch check, so a change is recorded even while
			// notifications are off.
			if (!this._eventOpen)
			{
				return;
			}

			this.Notify();
		}

		private void FileCollectionTable_RowDeleted(object sender, DataRowChangeEventArgs args)
		{
			this._isChanged = true;
			if (!this._eventOpen)
			{
				return;
			}

			this.Notify();
		}

		#endregion // 构造析构函数		


		#region 方法

		public static string ExtName
		{
			get
			{
				return ".rbs";
			}
		}

		#endregion // 方法

		#region IEventSwitch - 成员
		/// <summary>
		/// A single call sets the state outright; calls are not counted, so one false mutes
		/// notifications whatever came before.
		/// </summary>
		public void SwitchEvents(bool open)
		{
			this._eventOpen = open;
		}
		#endregion
	}
}
