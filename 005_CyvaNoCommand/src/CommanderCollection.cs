using System;
using System.Collections;
using System.ComponentModel;

namespace CyvaNo.Command
{
    /// <summary>
    /// Custom typed collection for holding Commander objects.
    /// </summary>
    [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class CommanderCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Initialize a new instance of the CommanderCollection class.
        /// </summary>
        public CommanderCollection()
        {
        }

        /// <summary>
        /// Add a Commander to the collection.
        /// </summary>
        /// <param name="value">Commander reference.</param>
        public void Add(Commander value) 
        { 
            // Going through List runs the CollectionBase validation, which rejects null. The same
            // Commander can be added twice.
            List.Add(value); 
        }

        /// <summary>
        /// Add an array of Commander objects to the collection.
        /// </summary>
        /// <param name="values">Commander references.</param>
        public void AddRange(Commander[] values)
        {
            // A null array throws before anything is added. A null element throws partway through,
            // which leaves the earlier Commanders in the collection.
            foreach (Commander c in values)
            {
                Add(c);
            }
        }

        /// <summary>
        /// Remove a Commander from the collection.
        /// </summary>
        /// <param name="value">Commander reference.</param>
        public void Remove(Commander value) 
        { 
            // Only the first matching occurrence is removed. CollectionBase throws
            // ArgumentException if the Commander is not present.
            List.Remove(value); 
        }
        
        /// <summary>
        /// Insert a Commander into the collection.
        /// </summary>
        /// <param name="index"><see cref="Int32"/> zero based index.</param>
        /// <param name="value">Commander reference.</param>
        public void Insert(int index, Commander value) 
        { 
            // An index equal to Count appends. Anything outside 0..Count throws
            // ArgumentOutOfRangeException.
            List.Insert(index, value); 
        }

        /// <summary>
        /// Check for the existance of a Commander.
        /// </summary>
        /// <param name="value">Commander reference.</param>
        /// <returns>Boolean indicating existance.</returns>
        public bool Contains(Commander value) 
        { 
            return List.Contains(value); 
        }

        /// <summary>
        /// Access a Commander by index.
        /// </summary>
        public Commander this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws. The as cast gives null, not an exception,
                // for an element of another type.
                return (List[index] as Commander);
            }
        }

        /// <summary>
        /// Access a Commander by Text property.
        /// </summary>
        public Commander this[string text]
        {
            get
            {
                // The first match in list order wins, so a later Commander with the same Text is
                // hidden from this lookup.
                foreach(Commander c in List)
                {
                    if( c.Text == text)
                    {
                        return c;
                    }
                }
                // Null when no Commander matches, including on an empty collection.
                return null;
            }
        }
        
        /// <summary>
        /// Retrieve the <see cref="Int32"/> zero based index of a Commander.
        /// </summary>
        /// <param name="value">Commander reference</param>
        /// <returns><see cref="Int32"/> zero based index.</returns>
        public int IndexOf(Commander value)
        {
            // Returns -1 when the Commander is not present.
            return List.IndexOf(value);
        }
    }
}
