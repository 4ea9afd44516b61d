/*
 * An XmlFile DataSet named 变量集 holding one ValueTable, a type reached through the static using of
 * CalculatorControl, added when the file is constructed.
 */
using System;
using System.ComponentModel;
using System.Data;
using static CyvaNo.RoadBudgetApp.Controls.CalculatorControl;

namespace RoadBudget.BusinessObjects
{
	[DesignerCategory("Code"), Serializable]
	public class VariableTableFile : XmlFile
	{
		#region 静态属性变量

		public const string FILE_VARIABLE = "变量集";

		#endregion // 静态属性变量


		#region 构造析构函数


		public VariableTableFile()
		{
			this.DataSetName = FILE_VARIABLE;
			this.BuildDataTables();
		}

		private void BuildDataTables()
		{
			this.Tables.Add(new ValueTable());
		}

		#endregion // 构造析构函数
	}
}
