namespace CyvaNo.CommonCtrl.Common
{
	/// <summary>
	/// How the tab strip is drawn: flat boxes, raised tabs, or slanted tabs that overlap their
	/// neighbours.
	/// </summary>
	public enum TabWidgetStyle
	{
		MultiBox,
		MultiTab,
		MultiVTab
	}
}
