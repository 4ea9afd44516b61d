using System;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 报表树文件类。
	/// </summary>
	[DesignerCategory("Code"), Serializable()]
	public class ReportTreeFile : RoadBudget.BusinessObjects.XmlFile
	{
		/// <summary>
		/// 报表树文件
		/// </summary>
		public const string REPORT_TREE_FILE = "报表树";
		/// <summary>
		/// 构造函数
		/// </summary>
		public ReportTreeFile()
		{
			// The data set name becomes the XML root element name, so renaming it breaks loading
			// of existing files.
			this.DataSetName = REPORT_TREE_FILE;
			this.BuildDataTables();
		}
		/// <summary>
		/// 初始化所有的数据表
		/// </summary>
		private void BuildDataTables()
		{
			this.Tables.Add(new ReportTreeTable());
		}
	}
}
