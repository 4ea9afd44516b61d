/*
 * An XmlFile DataSet named 模板树 that holds one TemplateTreeTable, added when constructed; it hooks
 * no row-change handlers of its own.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	[DesignerCategory("Code"), Serializable]
	public class TemplateTreeFile : XmlFile
	{
		#region 静态属性变量

		public const string TEMPLATE_TREE = "模板树";

		#endregion // 静态属性变量


		#region 构造析构函数

		public TemplateTreeFile()
		{
			this.DataSetName = TEMPLATE_TREE;
			this.BuildDataTables();
		}

		private void BuildDataTables()
		{
			this.Tables.Add(new TemplateTreeTable());
		}

		#endregion // 构造析构函数		
	}
}
