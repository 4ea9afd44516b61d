/*
 * Holds a ration's descriptive data (symbol, name, unit, factor, description) under a string
 * identity, and converts it to and from a MetaObject property bag. Equals, GetHashCode and the ==
 * operators all go through UniqueID alone, so two instances with different field values but the
 * same ID count as equal. ToMetaObject and FromMetaObject form the storage pair, and GetIndexName
 * picks which property becomes the MetaObject's Index.
 */
using System;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.ApplicationFramework.Budget
{
	public class RationContext:ICloneable
	{
		#region 属性
		private string _uuid = null;
		private string _symbol = null;
		private string _name = null;
		private string _unit = null;
		/// <summary>
		/// Factor starts at 1, and FromMetaObject also falls back to 1 when the stored text cannot
		/// be read.
		/// </summary>
		private double _factor = 1;
		private string _description = string.Empty;
		#endregion

		#region 构造函数
		public RationContext()
		{
			_uuid =  Guid.NewGuid().ToString();
		}
		public RationContext(string UniqueID)
		{
			_uuid = UniqueID;
		}
		public RationContext(string symbol,string name,string unit)
		{
			_uuid =  Guid.NewGuid().ToString();
			_symbol = symbol;
			_name = name;
			_unit = unit;
		}
		#endregion

		#region 存取function
		public string UniqueID 
		{
			get{return _uuid;}
		}
		public string Symbol
		{
			get{return _symbol;}
			set{_symbol = value;}
		}
		public string Name
		{
			get{return _name;}
			set{_name=value;}
		}
		public string Unit
		{
			get{return _unit;}
			set{_unit=value;}
		}
		public double Factor
		{
			get{return _factor;}
			set{_factor=value;}
		}
		public string Description
		{
			get{return _description;}
			set{_description=value;}
		}

		#endregion

		#region 重载
		public override bool Equals(object obj)
		{
			if (obj==null)
				return false;
			// The exact runtime type must match, so a subclass instance never equals a base
			// instance with the same ID.
			if (GetType()!=obj.GetType()) 
				return false;
			return UniqueID == (obj as RationContext).UniqueID;
		}
		public override int GetHashCode()
		{
			return _uuid.GetHashCode();
		}
		public static bool operator ==(RationContext objA,RationContext objB)
		{
			return object.Equals(objA,objB);
		}
		public static bool operator != (RationContext objA,RationContext objB)
		{
			return !object.Equals(objA,objB);
		}
		#endregion

		#region 虚函数（继承）
		public virtual string GetIndexName()
		{
			return "Symbol";
		}
		public virtual MetaObject ToMetaObject()
		{
			// The MetaObject keeps this context's ID, so FromMetaObject restores the same
			// identity; a null text field comes back as an empty string once the bag has been
			// serialized.
			MetaObject obj = new MetaObject(_uuid);
			obj.Properties.Add("Symbol",_symbol);
			obj.Properties.Add("Name",_name);
			obj.Properties.Add("Unit",_unit);
			obj.Properties.Add("Factor",_factor.ToString());
			obj.Properties.Add("Description",_description);
			obj.Index = GetIndexName();
			return obj;

		}
		public virtual void FromMetaObject(MetaObject obj)
		{
			if (obj==null)
				throw new ArgumentException("Type must be MetaObject","obj");
			// Overwrites the identity with the stored ID, which changes what this instance Equals
			// and its hash code.
			_uuid = obj.UniqueID;
			_symbol = obj.GetProperty("Symbol");
			_name = obj.GetProperty("Name");
			_unit = obj.GetProperty("Unit");
			try
			{
				// A missing Factor makes GetProperty return null and the ToString call throw;
				// that, like text that does not parse, lands in the catch and resets Factor to 1.
				_factor = Convert.ToDouble(obj.GetProperty("Factor").ToString());			
			}
			catch
			{
				_factor = 1;
			}
			_description = obj.GetProperty("Description");
		}
		/// <summary>
		/// The base version never reports a logical match, so collections dedupe only by UniqueID
		/// unless a subclass overrides this.
		/// </summary>
		public virtual bool LogicEquals(RationContext obj)
		{
			return false;
		}
		#endregion

		#region IClonable 成员

		public object Clone()
		{
			// Shallow copy that keeps the same UniqueID, so the clone Equals the original.
			return this.MemberwiseClone();
		}

		#endregion
	}
}
