/*
 * Builds a dataset named by OPTIONS that holds one OptionsTable, added in the constructor so the
 * file is usable at once.
 */
using System;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class OptionsFile:XmlFile
	{
		public const string OPTIONS = "选项";	//全局常量

		public OptionsFile()
		{
			base.DataSetName = OPTIONS;
			this.BuildDataTables();
		}

		private void BuildDataTables()
		{
			base.Tables.Add(new OptionsTable());
		}
	}
}
