/*
 * Typed list of ResourceObject that RationObject uses to hold a ration's resources. Add returns -1
 * instead of inserting when the item matches one already held, by UniqueID or by a stored item's
 * LogicEquals, and RationObject.IncreaseResource reads that -1 to look up the existing entry.
 */
using System;
using System.Collections;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.ApplicationFramework.Budget
{
	/// <summary>
	/// ResourceObject 的集合类
	/// </summary>
	public class ResourceObjectCollection:CollectionBase
	{
		#region 构造函数
		public ResourceObjectCollection(){}
		#endregion
    
		#region 存取
		public ResourceObject this[int index]
		{
			get{return List[index] as ResourceObject;}
			set{List[index] = (object)value;}
		}
		#endregion
  
		public bool ContainsLogicObject(ResourceObject obj)
		{
			foreach(ResourceObject o in List)
			{
				if (o.LogicEquals(obj))
					return true;
			}
			return false;
		}
		public ResourceObject GetObjectByLogic(ResourceObject objWithLogic)
		{
			foreach(ResourceObject o in List)
			{
				// Returns the first stored resource whose LogicEquals accepts the argument;
				// RationObject then uses that resource's ID as the quantity key.
				if (o.LogicEquals(objWithLogic))
					return o;
			}
			return null;
		}
		public ResourceObject GetObjectById(string uniqueID)
		{
			foreach(ResourceObject o in List)
			{
				if (o.UniqueID==uniqueID)
					return o;
			}
			return null;
		}
		#region 重载
		public int Add(ResourceObject obj)
		{
			// Duplicates are checked here only; Insert and the indexer setter add without checks.
			if (ContainsLogicObject(obj) || Contains(obj))
				return -1;
			return List.Add((object)obj);
		}

		public int IndexOf(ResourceObject obj)
		{
			return List.IndexOf((object)obj);
		}
		public void Insert(int index,ResourceObject obj)
		{
			List.Insert(index,(object)obj);
		}

		public void Remove(ResourceObject obj)
		{
			List.Remove((object)obj);
		}
		public bool Contains(ResourceObject obj)
		{
			return List.Contains((object)obj);
		}
		#endregion
	}
}
