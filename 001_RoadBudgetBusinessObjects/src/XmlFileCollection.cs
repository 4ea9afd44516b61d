using System;
using System.Collections;

namespace RoadBudget.BusinessObjects {
    /// <summary>
    /// A collection of  <see cref="XmlFile">XmlFile</see> type objects.
    ///  Inherits from <see cref="System.Collections.CollectionBase">CollectionBase</see>
    /// </summary>
    /// <seealso cref="System.Collections.ICollection" />
    /// <seealso cref="XmlFile" />
    public class XmlFileCollection : CollectionBase {
        /// <summary>
        /// Adds an <see cref="XmlFile">XmlFile</see> to the end of the collection.
        /// </summary>
        /// <param name="value">
        /// The <see cref="XmlFile">XmlFile</see> to be added to the end of the collection.
        /// </param>
        public void Add(XmlFile value)
        {
            // The default CollectionBase validation rejects a null value with
            // ArgumentNullException.
            List.Add(value);
        }


        /// <summary>
        /// Adds the elements of an array to the end of this <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </summary>
        /// <param name="values">
        /// The array whose elements are to be added to the end of this <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </param>
        public void AddRange(XmlFile[] values)
        {
            // A null array throws here, before anything is added.
            foreach(XmlFile value in values)
            {
                // Each element goes through Add, so a null element throws after the earlier
                // elements have already been added.
                this.Add(value);
            }
        }
        
        /// <summary>
        /// Gets the <see cref="XmlFile">XmlFile</see> at the given index in this
        /// <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </summary>
        public XmlFile this[int index] {
            get {
                // "as" gives null instead of throwing if an item of another type was added through
                // the non-generic IList interface. An index outside 0 to Count-1 throws
                // ArgumentOutOfRangeException.
                return List[index] as XmlFile;
            }
        }
        
        /// <summary>
        /// Removes the first occurrence of a specific <see cref="XmlFile">XmlFile</see> from this
        /// <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </summary>
        /// <param name="value">
        /// The <see cref="XmlFile">XmlFile</see> value to remove from this <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </param>
        public void Remove(XmlFile value) {
            // Going through List runs the CollectionBase checks, so removing a value that is not
            // in the collection throws ArgumentException rather than doing nothing.
            List.Remove(value);
        }
        
        /// <summary>
        /// Inserts an <see cref="XmlFile">XmlFile</see> into this <see cref="XmlFileCollection">XmlFileCollection</see> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index at which to insert the <see cref="XmlFile">XmlFile</see>.
        /// </param>
        /// <param name="value">
        /// The <see cref="XmlFile">XmlFile</see> to insert.
        /// </param>
        public void Insert(int index, XmlFile value) {
            // The index may equal Count, which appends the value; any larger index throws
            // ArgumentOutOfRangeException.
            List.Insert(index, value);
        }
        
        /// <summary>
        /// Determines whether a specfic <see cref="XmlFile">XmlFile</see> value is in this <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </summary>
        /// <param name="value">
        /// The <see cref="XmlFile">XmlFile</see> value to locate in this <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </param>
        /// <returns>
        /// <see langword="true">true</see> if value is found in this <see cref="XmlFileCollection">XmlFileCollection</see>;
        /// otherwise, <see langword="false">false</see>.
        /// </returns>
        public bool Contains(XmlFile value) {
            return List.Contains(value);
        }
        
        /// <summary>
        /// Return the zero-based index of the first occurrence of a specific <see cref="XmlFile">XmlFile</see>
        /// value in this <see cref="XmlFileCollection">XmlFileCollection</see>
        /// </summary>
        /// <param name="value">
        /// The <see cref="XmlFile">XmlFile</see> value to locate in the <see cref="XmlFileCollection">XmlFileCollection</see>.
        /// </param>
        /// <returns>
        /// The zero-based index of the first occurrence of the <see cref="XmlFile">XmlFile</see>
        /// value if found; otherwise, -1.
        /// </returns>
        public int IndexOf(XmlFile value) {
            // Matching uses Equals, so the first equal item wins; -1 means not found.
            return List.IndexOf(value);
        }
    }
}
