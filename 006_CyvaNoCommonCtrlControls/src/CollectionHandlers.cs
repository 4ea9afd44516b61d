namespace CyvaNo.CommonCtrl.Controls
{
	/// <summary>Raised after a collection has been cleared.</summary>
	public delegate void CollectionClearHandler();

	/// <summary>Raised after value has been inserted at, or removed from, index.</summary>
	public delegate void CollectionChangeHandler(int index, object value);
}
