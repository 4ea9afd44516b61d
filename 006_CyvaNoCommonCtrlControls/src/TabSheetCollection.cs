using System;
using System.Collections;

namespace CyvaNo.CommonCtrl.Controls
{
    /// <summary>
    /// TabSheetCollection: TabSheet Collection
    /// </summary>
    /// <version>1.0.1</version>
    /// <created>08/30/2010 16:38:00</created>
    public class TabSheetCollection : CollectionBase
    {
        // Add an event:
        /// <summary>
        /// Occurs after the collection has been cleared.
        /// </summary>
        public event CollectionClearHandler ClearComplete;

        /// <summary>
        /// Occurs after an element is inserted into the collection.
        /// </summary>
        public event CollectionChangeHandler InsertComplete;

        /// <summary>
        /// Occurs after an element is removed from the collection.
        /// </summary>
        public event CollectionChangeHandler RemoveComplete;

        //Invoke the event in a method
        protected override void OnClearComplete()
        {
            // Raised once after Clear(), with no RemoveComplete for the individual pages.
            if (null != ClearComplete) 
                ClearComplete();
        }

        protected override void OnInsertComplete(int index, object value)
        {

            if (null != InsertComplete)
                InsertComplete(index,value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {

            if (null != RemoveComplete)
                RemoveComplete(index, value); 
        }

        /// <summary>
        /// Add Item to TabSheet collection.
        /// </summary>
        public void Add(TabSheet value)
        {
            // Going through List rather than InnerList is what makes CollectionBase call
            // OnInsertComplete, so listeners hear of each added page.
            List.Add(value);
        }

        /// <summary>
        /// Add TabSheet array to TabSheet collection.
        /// </summary>
        public void AddRange(TabSheet[] values)
        {
            // Pages are added one at a time, so InsertComplete fires once per page; if one add
            // throws, the pages added before it stay.
            for (int i = 0; i < values.Length; i++)
            {
                Add(values[i]);
            }
        }

        /// <summary>
        /// Remove TabSheet object from collection.
        /// </summary>
        public void Remove(TabSheet value)
        {
            // CollectionBase throws ArgumentException when the page is not in the collection.
            List.Remove(value);
        }

        /// <summary>
        /// Insert TabSheet object at given index.
        /// </summary>
        public void Insert(int index, TabSheet value)
        {
            // An index equal to Count appends the page at the end.
            List.Insert(index, value);
        }

        /// <summary>
        /// TabSheet collection contains given object or not.
        /// </summary>
        public bool Contains(TabSheet value)
        {
            return (List.Contains(value));
        }

        /// <summary>
        /// Retrieves element at index
        /// </summary>
        public TabSheet this[int index]
        {
            get
            {
                return List[index] as TabSheet;
            }
        }

        /// <summary>
        /// Retrieves TabSheet object with Text.
        /// </summary>
        public TabSheet this[string text]
        {
            get
            {
                // The first page whose caption matches wins; the string comparison is ordinal and
                // case-sensitive.
                foreach (TabSheet item in List )
                {
                    if (item.Text == text)
                        return item;
                }
                // No page has this caption.
                return null;
            }
        }
        /// <summary>
        /// Search item from collection by TabSheet.
        /// </summary>
        public int IndexOf(TabSheet value)
        {
            // If value not found, IndexOf returns -1.
            return (List.IndexOf(value));
        }
    }
}
