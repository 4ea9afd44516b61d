using System;
using RoadBudget.BusinessObjects;
using CyvaNo.RoadBudgetApp;


namespace RoadBudget.BusinessObjects
{

	/// <summary>
	/// A typed collection of RatioFile objects.
	/// </summary>
	public class RatioFileCollection : System.Collections.CollectionBase 
	{
    
		// Method to add an already constructed object to the collection
		public void Add(RatioFile value) 
		{
			// A null value throws ArgumentNullException, and duplicates are kept.
			this.List.Add(value);
		}
		// Adds items in the specified array to the end of the collection
		public void AddRange(RatioFile[] values) 
		{
			foreach(RatioFile value in values) 
			{
				// Items go in one at a time, so a null item throws after the earlier ones have
				// been added.
				this.Add(value);
			}
		}
		// Removes a specific item from the collection
		public void Remove(RatioFile value) 
		{
			// Throws ArgumentException when the item is absent, and only the first equal
			// occurrence is removed.
			this.List.Remove(value);
		}
		// Inserts an item into the collection at the specified index.
		public void Insert(int index, RatioFile value) 
		{
			this.List.Insert(index, value);
		}
		// Returns true if the collection contains the specified item, otherwise returns false.
		public bool Contains(RatioFile value) 
		{
			return this.List.Contains(value);
		}
		// Conventional indexer for the collection
		public RatioFile this [int index] 
		{
			get 
			{
				return this.List[index] as RatioFile;
			}
		}
		// Searches for an item. Returns the zero-based index of the first occurrence in the collection. Returns -1 if not found.
		public int IndexOf(RatioFile value) 
		{
			return this.List.IndexOf(value);
		}
        
	}
}
