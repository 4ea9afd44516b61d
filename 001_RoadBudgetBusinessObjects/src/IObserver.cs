using System;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// Observer - 观察者接口
	/// 主要描述观察者的通用接口
	/// </summary>
	public interface IObserver
	{
		#region 方法

		/// <summary>
		/// 更新观察者状态
		/// </summary>
		/// <param name="theChangedSubject">发起更新消息的Subject</param>
		void Update(ISubject theChangedSubject);

		#endregion // 方法
	}
}
