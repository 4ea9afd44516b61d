/*
 * Links a LeftKey to a RightKey with a value, under its own UniqueID, and converts to and from a
 * MetaObject. Equality and hashing use the UniqueID only. GetIndexName makes LeftKey the
 * MetaObject's Index, so the stored key column carries the left key.
 */
using System;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.ApplicationFramework.Budget
{
	public class RelationObject:ICloneable
	{
		#region 属性
		private string _uuid = null;
		private string _lKey = null;
		private string _rKey = null;
		/// <summary>
		/// Held as object; after FromMetaObject it is the stored string, whatever type was set
		/// before.
		/// </summary>
		private object _value = null;
		#endregion

		#region 构造函数
		public RelationObject()
		{
			_uuid =  Guid.NewGuid().ToString();
		}
		public RelationObject(string UniqueID)
		{
			_uuid = UniqueID;
		}
		public RelationObject(string leftKey,string rightKey,object relatedValue)
		{
			_uuid =  Guid.NewGuid().ToString();
			_lKey = leftKey;
			_rKey = rightKey;
			_value = relatedValue;
		}
		#endregion

		#region 存取function
		public string UniqueID 
		{
			get{return _uuid;}
		}
		public string LeftKey
		{
			get{return _lKey;}
			set{_lKey = value;}
		}
		public string RightKey
		{
			get{return _rKey;}
			set{_rKey=value;}
		}
		public object RelatedValue
		{
			get{return _value;}
			set{_value=value;}
		}

		#endregion

		#region 重载
		public override bool Equals(object obj)
		{
			if (obj==null)
				return false;
			if (GetType()!=obj.GetType()) 
				return false;
			return UniqueID == (obj as RelationObject).UniqueID;
		}
		public override int GetHashCode()
		{
			return _uuid.GetHashCode();
		}
		public static bool operator ==(RelationObject objA,RelationObject objB)
		{
			return object.Equals(objA,objB);
		}
		public static bool operator != (RelationObject objA,RelationObject objB)
		{
			return !object.Equals(objA,objB);
		}
		#endregion

		#region 虚函数（继承）
		public virtual string GetIndexName()
		{
			return "LeftKey";
		}
		public virtual MetaObject ToMetaObject()
		{
			MetaObject obj = new MetaObject(_uuid);
			obj.Properties.Add("LeftKey",_lKey);
			obj.Properties.Add("RightKey",_rKey);
			// RelatedValue must be non-null here, since ToString is called on it.
			obj.Properties.Add("RelatedValue",_value.ToString());
			obj.Index = GetIndexName();
			return obj;

		}
		public virtual void FromMetaObject(MetaObject obj)
		{
			if (obj==null)
				throw new ArgumentException("Type must be MetaObject","obj");
			_uuid = obj.UniqueID;
			_lKey = obj.GetProperty("LeftKey");
			_rKey = obj.GetProperty("RightKey");
			// Reads back the text form only; a double written by GetRelations returns as a string.
			_value = obj.GetProperty("RelatedValue");
		}
		public virtual bool LogicEquals(RelationObject obj)
		{
			// The base version never matches, so RelationObjectCollection dedupes only by
			// UniqueID.
			return false;
		}
		#endregion

		#region IClonable 成员

		public object Clone()
		{
			// Shallow copy: the clone keeps the UniqueID and shares the same RelatedValue object.
			return this.MemberwiseClone();
		}

		#endregion
	}
}
