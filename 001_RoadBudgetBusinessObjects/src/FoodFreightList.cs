/*
 * Same pattern: a static list, empty until something fills it through Values, returned as the
 * suggested values of a string property.
 */
using System.Collections;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	public class FoodFreightList:StringConverter
	{
		static private ArrayList _values=new ArrayList();
		public FoodFreightList()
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
			// False lets the user enter a value that is not in the list, which matters because the
			// list may be empty.
			return false;
		}

		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(_values);
		}



	
	}
}
