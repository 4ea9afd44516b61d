/*
 * Describes a resource (symbol, name, unit, category, style, price, description) under a string
 * identity and converts it to and from a MetaObject. Equals, GetHashCode and the == operators use
 * UniqueID alone. RationObject keys its quantities by this ID, and
 * RationObjectCollection.GetResources relies on Clone keeping it so a shared resource collapses to
 * one entry.
 */
using System;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.ApplicationFramework.Budget
{
	public class ResourceObject:ICloneable
	{

		#region 属性
		/// <summary>
		/// Text fields start as empty strings rather than null, unlike RationContext.
		/// </summary>
		private string _uuid = string.Empty;
		private string _symbol = string.Empty;
		private string _name = string.Empty;
		private string _unit = string.Empty;
		private string _cateGory = string.Empty;
		private string _style = string.Empty;
		private double _price = 0;
		private string _description = string.Empty;
		#endregion 
    
		#region 构造函数
		public ResourceObject()
		{
			_uuid =  Guid.NewGuid().ToString();
		}
		public ResourceObject(string UniqueID)
		{
			_uuid = UniqueID;
		}
		public ResourceObject(string name,string unit)
		{
			_uuid =  Guid.NewGuid().ToString();
			_name = name;
			_unit = unit;
		}
		public ResourceObject(string name,string unit,string cateGory)
		{
			_uuid =  Guid.NewGuid().ToString();
			_name = name;
			_unit = unit;
			_cateGory = cateGory;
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
		public string CateGory
		{
			get{return _cateGory;}
			set{_cateGory=value;}
		}
		public string Style
		{
			get{return _style;}
			set{_style=value;}
		}
		public string Description
		{
			get{return _description;}
			set{_description=value;}
		}
		public double Price
		{
			get{return _price;}
			set{_price=value;}
		}

		#endregion

		#region 重载
		public override bool Equals(object obj)
		{
			if (obj==null)
				return false;
			if (GetType()!=obj.GetType()) 
				return false;
			// The exact runtime type must match first, so a subclass never equals a base instance
			// with the same ID.
			return ((ResourceObject)obj).UniqueID == UniqueID;
		}
		public override int GetHashCode()
		{
			return _uuid.GetHashCode();
		}
		public static bool operator ==(ResourceObject objA,ResourceObject objB)
		{
			return object.Equals(objA,objB);
		}
		public static bool operator != (ResourceObject objA,ResourceObject objB)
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
			MetaObject obj = new MetaObject(_uuid);
			obj.Properties.Add("Symbol",_symbol);
			obj.Properties.Add("Name",_name);
			obj.Properties.Add("Unit",_unit);
			obj.Properties.Add("CateGory",_cateGory);
			obj.Properties.Add("Style",_style);
			obj.Properties.Add("Description",_description);
			obj.Properties.Add("Price",_price.ToString());
			obj.Index = GetIndexName();
			return obj;

		}
		public virtual void FromMetaObject(MetaObject obj)
		{
			if (obj==null)
				throw new ArgumentException("Type must be MetaObject","obj");
			// Replaces the identity with the stored ID, so this instance now equals other objects
			// carrying that ID.
			_uuid = obj.UniqueID;
			_symbol = obj.GetProperty("Symbol");
			_name = obj.GetProperty("Name");
			_unit = obj.GetProperty("Unit");
			_cateGory = obj.GetProperty("CateGory");
			_style = obj.GetProperty("Style");
			_description = obj.GetProperty("Description");
			_price = Convert.ToDouble(obj.GetProperty("Price"));
		}
		public virtual bool LogicEquals(ResourceObject obj)
		{
			// The base version never matches, so with base resources IncreaseResource keeps the
			// incoming ID as the quantity key.
			return false;
		}
		#endregion

		#region IClonable 成员

		public object Clone()
		{
			// Shallow copy with the same UniqueID, so the clone Equals the original.
			return this.MemberwiseClone();
		}

		#endregion
	}
}
