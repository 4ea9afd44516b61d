using System;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 工程树文件类。
	/// </summary>
	[DesignerCategory("Code"), Serializable()]
	public class ProjectTreeFile : RoadBudget.BusinessObjects.XmlFile
	{
		/// <summary>
		/// 工程树
		/// </summary>
		public const string PROJECT_TREE = "工程树";
		/// <summary>
		/// 构造函数
		/// </summary>
		public ProjectTreeFile()
		{
			// The data set name becomes the XML root element name, so renaming it breaks loading
			// of existing files.
			this.DataSetName = PROJECT_TREE;
			this.BuildDataTables();
		}
		/// <summary>
		/// 初始化所有的数据表
		/// </summary>
		private void BuildDataTables()
		{
			//只添加项目树数据表
			this.Tables.Add(new ProjectTreeTable());
		}
	}
}
