/*
 * Builds a dataset named by DATASET_NAME with one TableConstructManagementRatio added at
 * construction. SwitchEvents only stores the requested flag in _eventOpen.
 */
using System;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	[Serializable]
		[System.ComponentModel.DesignerCategory("Code")]
		public class FileConstructManagementRatio:XmlFile,IEventSwitch
	{
		public const string DATASET_NAME = "建设单位管理费费率";	//全局常量

		/// <summary>
		/// Starts false; SwitchEvents is its only writer here.
		/// </summary>
		bool _eventOpen = false;

		public FileConstructManagementRatio()
		{
			base.DataSetName = DATASET_NAME;
			this.BuildDataTables();
		}

		private void BuildDataTables()
		{
			base.Tables.Add(new TableConstructManagementRatio());
		}

		#region IEventSwitch Members

		public void SwitchEvents(bool open)
		{
			_eventOpen = open;
		}

		#endregion
	}
}
