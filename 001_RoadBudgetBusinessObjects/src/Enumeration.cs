using System.Windows.Forms;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 数据库文件类别
	/// </summary>
	public enum DBFileType
	{
		/// <summary>
		/// Ration is pinned at 0; later members take 1 upward, so inserting a member shifts stored
		/// numeric values.
		/// </summary>
		Ration = 0,
		Ratio,
	}

	/// <summary>
	/// 工程类型
	/// </summary>
	public enum ProjectType
	{
		None = 0,
		Road,
		Bridge,
		主体工程,
		投资估算,
		单位工程,
		建设项目,
		路基,
		路面,
	}

	/// <summary>
	/// 费用标准类别
	/// </summary>
	public enum BudgetSystem
	{
		None = 0,
		Budget,//投资计算
		BudgetEstimate,//投资估算
		BudgetStandard,//设计概算
		BudgetProposeAssess,//投资建议书
		BudgetFeasibilityAssess,//可行性研究
	}

	/// <summary>
	/// 文件类型
	/// </summary>
	public enum FileType
	{
		/// <summary>
		/// Values follow declaration order from 0; reordering changes any stored numeric value of a
		/// file type.
		/// </summary>
		None = 0,
		Solution,
		SolutionStandard,//概算
		SolutionEstimate,//估算
		SolutionProposeAssess,
		SolutionFeasibilityAssess,
		Project,
		Price,
		Ratio,
		ProjectTree,
		ReportTree,
		TemplateTree,
	}

}
