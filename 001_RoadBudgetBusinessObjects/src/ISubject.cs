using System;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// Subject - 发布者接口
	/// 主要描述发布者的通用操作
	/// </summary>
	public interface ISubject
	{
		#region 属性

		/// <summary>
		/// Solution computes this from its files and ignores writes, so callers cannot reset it
		/// through the setter.
		/// </summary>
		bool IsChanged { get; set; }

		#endregion // 属性

		#region 方法

		/// <summary>
		/// 添加对应(观察者)的引用
		/// </summary>
		void Attach(IObserver o);

		/// <summary>
		/// 去掉对应(观察者)的引用
		/// </summary>
		void Detach(IObserver o);

		/// <summary>
		/// 向观察者发出消息通知
		/// </summary>
		void Notify();

		#endregion //方法
	}
}
