using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace CyvaNo.Command
{
    /// <summary>
    /// Custom typed collection for holding Command objects.
    /// </summary>
    [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class CommandCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Initialize a new instance of the CommandCollection class.
        /// </summary>
        public CommandCollection()
        {
        }

        /// <summary>
        /// Add a Command to the collection.
        /// </summary>
        /// <param name="value">Command reference.</param>
        public void Add(Command value) 
        { 
            // Going through List runs the CollectionBase validation, which rejects null.
            // Duplicates are accepted.
            List.Add(value); 
        }

        /// <summary>
        /// Add an array of Command objects to the collection.
        /// </summary>
        /// <param name="values">Command references.</param>
        public void AddRange(Command[] values) 
        { 
            // A null array throws before anything is added. A null element throws partway through,
            // which leaves the earlier elements in the collection.
            foreach(Command c in values)
            {
                Add(c);
            }
        }

        /// <summary>
        /// Remove a Command from the collection.
        /// </summary>
        /// <param name="value">Command reference.</param>
        public void Remove(Command value) 
        { 
            // Only the first matching occurrence is removed. CollectionBase throws
            // ArgumentException if the Command is not present.
            List.Remove(value); 
        }
        
        /// <summary>
        /// Insert a Command into the collection.
        /// </summary>
        /// <param name="index"><see cref="Int32"/> zero based index.</param>
        /// <param name="value">Command reference.</param>
        public void Insert(int index, Command value) 
        { 
            // The index may equal Count to append at the end. Anything outside 0..Count throws
            // ArgumentOutOfRangeException.
            List.Insert(index, value); 
        }

        /// <summary>
        /// Check for the existance of a Command.
        /// </summary>
        /// <param name="value">Command reference.</param>
        /// <returns>Boolean indicating existance.</returns>
        public bool Contains(Command value) 
        { 
            return List.Contains(value); 
        }

        /// <summary>
        /// Access a Command by index.
        /// </summary>
        public Command this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws. The as cast yields null, instead of
                // throwing, for an element of another type.
                return (List[index] as Command);
            }
        }

        /// <summary>
        /// Access a Command by Text property.
        /// </summary>
        public Command this[string text]
        {
            get
            {
                // The first match in list order wins, so a later Command with the same Text cannot
                // be reached here.
                foreach(Command c in List)
                {
                    if( c.Text == text)
                    {
                        return c;
                    }
                }
                // Null when no Command matches, including on an empty collection.
                return null;
            }
        }
        
        /// <summary>
        /// Retrieve the <see cref="Int32"/> zero based index of a Command.
        /// </summary>
        /// <param name="value">Command reference</param>
        /// <returns><see cref="Int32"/> zero based index.</returns>
        public int IndexOf(Command value)
        {
            // Returns -1 when the Command is not present.
            return List.IndexOf(value);
        }
    }
}
