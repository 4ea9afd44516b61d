/*
 * Exposes a shared static list as the suggested values of a string property; the list starts empty
 * and nothing here adds to it, so entries appear only through Values.
 */
using System.Collections;
using System.ComponentModel;
using CyvaNo.RoadBudgetApp;

namespace RoadBudget.BusinessObjects
{
	public class BuildingSiteTransferList:StringConverter
	{
		static private ArrayList _values=new ArrayList();
		public BuildingSiteTransferList()
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}

		public override bool GetStandardValuesSupported(
			ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(
			ITypeDescriptorContext context)
		{
			// Not exclusive, so a typed value outside the list is still accepted.
			return false;
		}

		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(_values);
		}



	
	}
}
