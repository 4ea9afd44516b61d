namespace CyvaNo.Command
{
	/// <summary>The element type of CommandCollection: a commander under the collection's name.</summary>
	public class Command : Commander
	{
	}
}
