namespace CyvaNo.RoadBudgetApp.Reports {
	/// <summary>
	/// 报表项目信息类
	/// </summary>
	public class ProjectPropertyBag {
		/// <summary>
		/// 项目名称
		/// </summary>
		public string	Name	= string.Empty;
		/// <summary>
		/// 路线范围
		/// </summary>
		public string	Range	= string.Empty;
		/// <summary>
		/// 编制人
		/// </summary>
		public string	Maker	= string.Empty;
		/// <summary>
		/// 审核人
		/// </summary>
		public string	Auditor	= string.Empty;	

		/// <summary>
		/// 构造函数
		/// </summary>
		public ProjectPropertyBag() {
		}
	}
}
