namespace CyvaNo.CommonCtrl.Common
{
	/// <summary>
	/// What a tab shows: its text, its image from the widget's ImageList, or both.
	/// </summary>
	public enum TabLook
	{
		Text,
		Image,
		TextAndImage
	}
}
