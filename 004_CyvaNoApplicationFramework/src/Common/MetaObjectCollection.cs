/*
 * Converts a list of MetaObject to and from a MetaTable with UniqueID, Key and Properties columns.
 * The Index travels inside the Properties text under the reserved name: ObjectToDataRow adds it
 * just before serializing and removes it afterwards, and ObjectFromDataRow pulls it back out into
 * Index. Add skips items whose UniqueID is already held.
 */
using System;
using System.Collections;
using System.Data;

namespace CyvaNo.ApplicationFramework.Common
{
	public class MetaObjectCollection:CollectionBase
	{
		public MetaObjectCollection()
		{}
		#region function
		private MetaObject ObjectFromDataRow(DataRow row)
		{
			MetaObject obj = new MetaObject(row["UniqueID"].ToString());
			obj.LoadPropertiesFromString(row["Properties"].ToString());
			// With empty Properties text the bag stays empty and Index becomes null.
			obj.Index = obj.GetProperty(obj.KEY_WORDS[3]);
			obj.Properties.Remove(obj.KEY_WORDS[3]);
			return obj;
		}
		private void ObjectToDataRow(MetaObject obj,DataRow row)
		{
			row["UniqueID"] = obj.UniqueID;
			// Key gets the value of the property that Index names, for example the Symbol value of
			// a ration context or resource.
			row["Key"]=obj.GetProperty(obj.Index);
			obj.Properties.Add(obj.KEY_WORDS[3],obj.Index);
			row["Properties"]=obj.GetPropertiesString();
			// Removing the reserved entry again leaves the object's Properties as they were before
			// the call.
			obj.Properties.Remove(obj.KEY_WORDS[3]);
		}
		public MetaTable ToMetaTable(string tableName)
		{
			MetaTable table=new MetaTable(tableName);
			DataRow row;
			foreach(MetaObject obj in List)
			{
				row = table.NewRow();
				ObjectToDataRow(obj,row);
				table.Rows.Add(row);
			}
			table.AcceptChanges();
			return table;
		}
		public void Load(MetaTable data)
		{
			// Clearing first makes Load replace rather than merge; rows repeating a UniqueID keep
			// only the first, since Add rejects the later ones.
			this.Clear();
			MetaObject obj;
			foreach(DataRow row in data.Rows)
			{
				obj=ObjectFromDataRow(row);
				Add(obj);
			}
		}


		#endregion
		#region 重载
		public MetaObject this[int index]
		{
			get{return List[index] as MetaObject;}
			set{List[index] = (object)value;}
		}
		public int Add(MetaObject obj)
		{
			// Dedupes by Equals, that is by UniqueID.
			if (Contains(obj))
				return -1;
			
			return List.Add((object)obj);
		}

		public int IndexOf(MetaObject obj)
		{
			return List.IndexOf((object)obj);
		}
		public void Insert(int index,MetaObject obj)
		{
			List.Insert(index,(object)obj);
		}

		public void Remove(MetaObject obj)
		{
			List.Remove((object)obj);
		}
		public bool Contains(MetaObject obj)
		{
			return List.Contains((object)obj);
		}
		#endregion
    }
}
