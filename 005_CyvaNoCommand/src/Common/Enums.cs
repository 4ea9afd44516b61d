namespace CyvaNo.Command.Common
{
	/// <summary>Whether a popup menu animates as it opens; System follows the user's setting.</summary>
	public enum Animate
	{
		No,
		Yes,
		System
	}

	/// <summary>The way a bar lines up its commanders, and the side a popup opens towards.</summary>
	public enum Direction
	{
		Horizontal,
		Vertical
	}

	/// <summary>A tool bar gets a lighter band behind its commanders; a menu bar is flat.</summary>
	public enum CommandBarStyle
	{
		ToolBar,
		MenuBar
	}

	/// <summary>What a commander on a bar shows.</summary>
	public enum CommanderLook
	{
		Text,
		Image,
		TextAndImage
	}

	/// <summary>Where a commander's text stands beside its image.</summary>
	public enum CommanderTextAlign
	{
		Left,
		Top,
		Right,
		Bottom
	}
}
