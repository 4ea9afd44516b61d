/*
 * Provides five road classes as the exclusive standard values of a string property, kept in a
 * static list that all instances share.
 */
using System.Collections;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	public class RoadClassList:StringConverter
	{
		static private ArrayList _values=new ArrayList();
		public RoadClassList()
		{
			// Skipping once the list is filled keeps the five classes from being appended again
			// each time the converter is created.
			if(_values.Count>0)
				return;
			_values.Add("高速公路");
			_values.Add("一级公路");
			_values.Add("二级公路");
			_values.Add("三级公路");	
			_values.Add("四级公路");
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
			return true;
		}

		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(_values);
		}



	
	}
}
