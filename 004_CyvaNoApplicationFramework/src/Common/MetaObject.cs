/*
 * Property bag with a string identity and an Index naming one property, serialized to text as a
 * run of "{name=value}" pairs. StringFromNVC writes that form after stripping the separator
 * characters and the reserved word from names and values, and NVCFromString parses it back, so
 * text holding those characters does not come back unchanged. The reserved name carries the Index
 * through storage in MetaObjectCollection. Equality and hashing use the UniqueID only.
 */
using System;
using System.Collections.Specialized;

namespace CyvaNo.ApplicationFramework.Common
{
	public class MetaObject:ICloneable
	{
		private string _uuid = null;
		private string _index = null;
		// not param!!
		public readonly string [] KEY_WORDS = new string [] {"{","}","=",
			"index_name_reserved"}; 
		private readonly char [] PROP_SEP = new char [] {'{','}'};
		private readonly char [] NV_SEP = new char [] {'='};
		/// <summary>
		/// Name under which MetaObjectCollection stores the Index; StringFromNVC leaves this one
		/// name unstripped so it survives serialization.
		/// </summary>
		private readonly string RESERVED = "index_name_reserved";//not param!!
		private System.Collections.Specialized.NameValueCollection 
			_properties=new NameValueCollection();
		#region 缺省构造函数
		public MetaObject()
		{
			_uuid =  Guid.NewGuid().ToString();
		}
		public MetaObject(string uniqueID)
		{
			_uuid = uniqueID;
		}
		#endregion
		#region 序列化和反序列化
		//移除与字符串转换相关的关键字
		private string RemoveKeyWords(string s)
		{
			// Null and empty both give an empty string, so a null value is written as "{name=}"
			// and read back as "".
			if (s==null || s==string.Empty)
				return string.Empty;
			foreach(string keyword in KEY_WORDS)
			{
				// Example: "a=b{c}" becomes "abc".
				s=s.Replace(keyword,string.Empty);
			}
			return s;
		}
		protected string StringFromNVC(NameValueCollection properties)
		{
			string name,value,ret;
			string sProperties=string.Empty;
			if (properties!=null)
			{
				for(int i=0;i<properties.Count;i++)
				{
					name = properties.GetKey(i);
					// A name holding several values returns them joined with commas, so values x
					// and y under one name are written once as "{name=x,y}".
					value = properties[name];
					if (name!=RESERVED)
					{
						name=RemoveKeyWords(name);
					}						
					value = RemoveKeyWords(value);
					ret = PROP_SEP[0].ToString() +
						name + 
						NV_SEP[0].ToString()+
						value +
						PROP_SEP[1].ToString();
					sProperties+=ret;
				}
			}
			return sProperties;
		}
		protected System.Collections.Specialized.NameValueCollection NVCFromString(string sProperties)
		{
			// Returns null for empty input, and LoadPropertiesFromString then leaves Properties
			// empty.
			if (sProperties==string.Empty || sProperties==null)
				return null;
			NameValueCollection nvc = new NameValueCollection();
			// Splitting "{Symbol=A1}{Name=Pipe}" gives "", "Symbol=A1", "", "Name=Pipe", ""; only
			// pieces with exactly one "=" become pairs, so the empty pieces drop out.
			string [] pairs = sProperties.Split(PROP_SEP);
			string [] nv;
			foreach(string p in pairs)
			{
				nv=p.Split(NV_SEP);
				if (nv.GetLength(0)==2)
					nvc.Add(nv[0],nv[1]);
				
			}
			return nvc;
		}
		#endregion
		#region 属性操作
		public string GetProperty(string name)
		{
			// Returns null when the name is absent.
			return _properties.Get(name);
		}
		public string GetPropertiesString()
		{
			return StringFromNVC(_properties);
		}
		public bool LoadPropertiesFromString(string sProperties)
		{
			// On empty input Properties becomes an empty collection and this returns false.
			NameValueCollection nvc = NVCFromString(sProperties);
			// Replaces the collection, so a reference taken earlier from Properties no longer
			// reflects this object.
			_properties = nvc ?? new NameValueCollection();
			return nvc!=null;
		}

		#endregion
		#region 属性定义
		public string UniqueID
		{
			get{return _uuid;}
		}
		public string Index
		{
			set{_index=value;}
			get{return _index;}
		}
		public NameValueCollection Properties
		{
			get{return _properties;}
		}
		#endregion
		#region 重载
		public static bool operator == (MetaObject objA,MetaObject objB)
		{
			return object.Equals(objA,objB);
		}
		public static bool operator != (MetaObject objA,MetaObject objB)
		{
			return !(objA==objB);
		}
		public override int GetHashCode()
		{
			return _uuid.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (obj==null)
				return false;
			if (GetType()!=obj.GetType()) 
				return false;
			MetaObject o = obj as MetaObject;
			return o.UniqueID==UniqueID;
			
		}
		#endregion
		#region interface ICloneable Members
		
		object ICloneable.Clone()
		{
			// The copy keeps the same UniqueID, so it Equals the original.
			MetaObject o = new MetaObject(_uuid);
			CopyData(o);
			return o;		
		}
		public void CopyData(MetaObject dest)
		{
			dest.Index = Index;
			// dest is cleared first, so it ends with exactly this object's pairs, each repeated
			// name arriving as one comma-joined value.
			dest.Properties.Clear();
			for(int i=0;i<_properties.Count;i++)
			{
				dest.Properties.Add(_properties.GetKey(i),_properties.Get(i));
			}
		}

		#endregion
	}
}
