namespace RationExplorer.Controls
{
	/// <summary>
	/// Values of TreeNodeEx.Type: the file head (root), a ration class (chapter) and a ration item.
	/// </summary>
	public class NodeType
	{
		public const int BaseNode = 0;
		public const int ClassNode = 1;
		public const int PageNode = 2;
	}
}
