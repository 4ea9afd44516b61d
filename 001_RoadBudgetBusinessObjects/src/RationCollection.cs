/*
 * Keeps Ration objects in an ordered list, with each method passing the call on to the inherited
 * List.
 */
using System;
using RoadBudget.BusinessObjects;
using System.Collections;

namespace RoadBudget.BusinessObjects {

	[Serializable]
	public class RationCollection : CollectionBase {

		public void Add(Ration value) {
			List.Add(value);
		}
		public void AddRange(Ration[] values){
			// A null array throws here, and items are added one by one, so duplicates are kept.
			foreach(Ration x in values) {
				this.Add(x);
			}
		}
		public void Remove(Ration value) {
			List.Remove(value);
		}
		public void Insert(int index, Ration value) {
		  List.Insert(index, value);
		}
	 
		public bool Contains(Ration value) {
		  return(List.Contains(value));
		}

		public Ration this[int index]  {
		    // This indexer has no setter, and the as cast yields null for any item that is not a
		    // Ration.
		    get { return ( List[index] as Ration); }
		}
		public int     IndexOf(Ration value) { return(List.IndexOf(value)); }
	} 
}
