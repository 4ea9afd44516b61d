/*
 * Supplies three project types as the allowed values of a string property, filled once into a
 * static list on first construction.
 */
using System.Collections;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	public class ProjectTypeList:StringConverter
	{
		static private ArrayList _values=new ArrayList();
		public ProjectTypeList()
		{
			if(_values.Count>0)
				return;
			_values.Add("路线工程");
			_values.Add("隧道工程");
			_values.Add("独立桥梁工程");	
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
			// Marks the list as exclusive, so editors offer only these entries rather than free
			// text.
			return true;
		}

		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(_values);
		}



	
	}
}
