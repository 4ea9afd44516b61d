namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// IEventSwitch - 消息开关
	/// </summary>
	public interface IEventSwitch
	{
		/// <summary>
		/// false stops observer notification but not change tracking.
		/// </summary>
		void SwitchEvents(bool open);
	}
}
