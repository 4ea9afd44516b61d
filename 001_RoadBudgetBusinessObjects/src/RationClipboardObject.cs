/*
 * Packages a ration compute table and a ration collection as one serializable object so they can
 * be placed on the clipboard under the format name NAME. HasRationsInClipboard reports whether the
 * clipboard currently holds such an object.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	[Serializable] public class RationClipboardObject
    {
        public static readonly string NAME = "E71B7E45-80C8-42A2-9CAC-8C1BF276B7C3";
        private RationComputeTable _computeTable;
        private RationCollection _rations;

        public RationClipboardObject()
        {
            _computeTable = new RationComputeTable();
            _rations = new RationCollection();
        }

        /// <summary>
        /// Keeps the passed references as they are; no copy is made here.
        /// </summary>
        public RationClipboardObject(RationComputeTable ct, RationCollection rc)
        {
            _computeTable = ct;
            _rations = rc;
        }

        public RationComputeTable ComputeTable
        {
            get { return _computeTable; }
        }

        public RationCollection Rations
        {
            get { return _rations; }
        }
        
        public static bool HasRationsInClipboard()
        {
            RationClipboardObject rco = null;

            // A null data object or a failed cast throws and is caught here, and when no data
            // exists in this format GetData returns null; in each case the method returns false.
            try {
                DataFormats.Format df = DataFormats.GetFormat(NAME);
                IDataObject o = Clipboard.GetDataObject();
                rco = (RationClipboardObject)o.GetData(df.Name);
            }
            catch {
            }

            return rco != null;
        }
    }
}
