using System.Data;
using System.Collections.Specialized;

namespace RoadBudget.BusinessObjects
{
	public interface IComputeEngine
	{
		/// <summary>
		/// The interface sets no range or meaning for this seed; it is stored and read through get
		/// and set only.
		/// </summary>
		double CalculateSeed { get; set; }
			
		void AttachProject(ProjectFile project);
		void AttachPrice(PriceFile price);
		void AttachRatio(RatioFile ratio);
		/// <summary>
		/// 计算
		/// </summary>
		bool Calculate();
			
		/// <summary>
		/// fees is an out parameter, so every implementation must assign it and resources on every
		/// path; reCompute is passed in by the caller.
		/// </summary>
		void AnalyseSubentry(int[] entryIDs, out ResourceAnalyseTable resources, out NameValueCollection fees, bool reCompute);
		/// <summary>
		/// 分析工料机
		/// </summary>
		bool AnalyseResources(out ResourceTable resourcesNoPrice);

		/// <summary>
		/// 检查 价格文件的价格
		/// </summary>
		int CheckPriceFile(PriceFile price);
		/// <summary>
		/// 刷新 预算书所有资源以及费率的 价格
		/// </summary>
		bool RefreshPrices(PriceFile price);

		void ResetDefaultValue(DataTable table);

	}
}
