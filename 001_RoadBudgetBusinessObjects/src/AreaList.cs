/*
 * Offers a fixed set of region names as the dropdown choices of a string property through the
 * TypeConverter standard-value methods, held in one static list that all instances share.
 */
using System.Collections;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	public class AreaList:StringConverter
	{
		static private ArrayList _values=new ArrayList();
		public AreaList()
		{
			// Only the first construction fills the shared list; later instances stop here, so the
			// 27 names are not added again.
			if(_values.Count>0)
				return;
			foreach(string i in new string[]{"内蒙古","山西","河北","辽宁","吉林","黑龙江",
												"江苏","安徽","山东","浙江","江西","福建",
												"湖南","湖北","河南","广东","广西","贵州",
												"海南","四川","云南","陕西","甘肃","宁夏",
												"青海","新疆","西藏"})
			{
				_values.Add(i);
			}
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
