using System;
using System.Collections;

namespace CyvaNo.CommonCtrl.Controls.OptionWidget
{
	/// <summary>
	/// Items are added one at a time, so if one fails, the earlier ones stay in the collection.
	/// </summary>
	public class OptionSheetCollection : CollectionBase
    {
        public OptionSheetCollection()
        {
        }

        // Add an OptionSheet to the collection
        public void Add(OptionSheet value)
        {
            List.Add(value);
        }

        // Add a range of OptionSheets to the collection
        public void AddRange(OptionSheet[] values)
        {
            foreach (OptionSheet value in values)
            {
                Add(value);
            }
        }

        /// <summary>
        /// Throws if the sheet is not in the collection.
        /// </summary>
        public void Remove(OptionSheet value)
        {
            List.Remove(value);
        }

        public void Insert(int index, OptionSheet value)
        {
            List.Insert(index, value);
        }

        public bool Contains(OptionSheet value)
        {
            return List.Contains(value);
        }

        // Retrieve an item from the collection    
        public OptionSheet this[int index]
        {
            get { return (List[index] as OptionSheet); }
        }

        // Retrieve an item from the collection using its Text property
        public OptionSheet this[string text]
        {
            get
            {
                // Titles are compared case-sensitively; with duplicate titles the first in list
                // order wins, and an unmatched title gives null.
                foreach (OptionSheet sheet in List)
                {
                    if (sheet.Text == text)
                        return sheet;
                }
                return null;
            }
        }

        public int IndexOf(OptionSheet value)
        {
            return List.IndexOf(value);
        }
    }
}
