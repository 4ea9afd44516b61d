using System.Collections;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// Drop-down choices for a property grid, kept in a static list shared by each derived type.
	/// An editable list starts empty and is filled by other code; a fixed list fills itself once
	/// and accepts nothing else.
	/// </summary>
	public abstract class ValueList:StringConverter
	{
		private ArrayList _list;
		private bool _exclusive;

		protected ValueList(ArrayList list, bool exclusive, params string[] values)
		{
			_list = list;
			_exclusive = exclusive;
			if(_list.Count>0)
				return;
			foreach(string i in values)
				_list.Add(i);
		}

		public override bool GetStandardValuesSupported(
			ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(
			ITypeDescriptorContext context)
		{
			return _exclusive;
		}

		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(_list);
		}
	}

	/// <summary>
	/// Choices of the ration databases (the DBConnection rows of type RationFile), filled by RationManager.
	/// </summary>
	public class RationFileList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public RationFileList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the price files of the solution.
	/// </summary>
	public class PriceFileList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public PriceFileList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the rate files of the solution.
	/// </summary>
	public class RatioFileList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public RatioFileList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the construction-management fee standards, filled by RatioManager from the template.
	/// </summary>
	public class ConstructManagementStandardList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public ConstructManagementStandardList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the rate standards, filled by RatioManager.
	/// </summary>
	public class RatioStandardList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public RatioStandardList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the winter construction rates (rate category 1).
	/// </summary>
	public class WinterList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public WinterList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the rainy-season construction rates (category 2).
	/// </summary>
	public class RainySeasonList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public RainySeasonList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the night construction rates (category 3).
	/// </summary>
	public class NightList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public NightList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the plateau construction rates (category 4).
	/// </summary>
	public class TableLandList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public TableLandList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the coastal area rates (category 5).
	/// </summary>
	public class CoastList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public CoastList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the traffic disturbance rates (category 6).
	/// </summary>
	public class TrafficDisturbanceList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public TrafficDisturbanceList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the construction assistance rates (category 7).
	/// </summary>
	public class WorkAssistanceList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public WorkAssistanceList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the temporary facility rates (category 8).
	/// </summary>
	public class TempEquipList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public TempEquipList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the field management rates (category 9).
	/// </summary>
	public class FieldManagementList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public FieldManagementList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the employee home-leave rates (category 11).
	/// </summary>
	public class EmployeeHolidayList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public EmployeeHolidayList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the heating allowance rates (category 12).
	/// </summary>
	public class WarmList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public WarmList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the enterprise management rates (category 14).
	/// </summary>
	public class EnterpriseManagementList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public EnterpriseManagementList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the the two choices for the superior management fee.
	/// </summary>
	public class LeaderManagementFeeList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public LeaderManagementFeeList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the finance cost rates (category 15).
	/// </summary>
	public class FinanceList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public FinanceList():base(_values, false)
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the yes/no choices of the bid tree properties.
	/// </summary>
	public class BooleanList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public BooleanList():base(_values, true, "是", "否")
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the construction kinds, as 指标费率查询.建设情况 holds them.
	/// </summary>
	public class ConstructConditionList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public ConstructConditionList():base(_values, true, "新建", "改建")
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}

	/// <summary>
	/// Choices of the terrain kinds, as 指标费率查询.地形 holds them.
	/// </summary>
	public class TerrainList:ValueList
	{
		static private ArrayList _values=new ArrayList();
		public TerrainList():base(_values, true, "平原微丘", "山岭重丘")
		{
		}

		public static ArrayList Values
		{
			get
			{
				return _values;
			}
		}
	}
}
