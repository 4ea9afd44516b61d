/*
 * Typed list of RelationObject; Add refuses an item equal by UniqueID to one already held, or
 * matched by a stored item's LogicEquals, returning -1, while the indexer setter and Insert store
 * without checks. GetObjectById and GetObjectByLogic scan in order and return the first match or
 * null.
 */
using System;
using System.Collections;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.ApplicationFramework.Budget
{
	/// <summary>
	/// RelationObject 的集合类
	/// </summary>
	public class RelationObjectCollection:CollectionBase
	{
		#region 构造函数
		public RelationObjectCollection(){}
		#endregion
    
		#region 存取
		public RelationObject this[int index]
		{
			get{return List[index] as RelationObject;}
			set{List[index] = (object)value;}
		}
		#endregion
	
		public bool ContainsLogicObject(RelationObject obj)
		{
			foreach(RelationObject o in List)
			{
				if (o.LogicEquals(obj))
					return true;
			}
			return false;
		}
		public RelationObject GetObjectByLogic(RelationObject objWithLogic)
		{
			foreach(RelationObject o in List)
			{
				if (o.LogicEquals(objWithLogic))
					return o;
			}
			return null;
		}
		public RelationObject GetObjectById(string uniqueID)
		{
			foreach(RelationObject o in List)
			{
				if (o.UniqueID==uniqueID)
					return o;
			}
			return null;
		}
		#region 重载
		public int Add(RelationObject obj)
		{
			// ContainsLogicObject runs first; when only base RelationObject items are stored it is
			// false, so Contains decides.
			if (ContainsLogicObject(obj) || Contains(obj))
				return -1;
			return List.Add((object)obj);
		}

		public int IndexOf(RelationObject obj)
		{
			return List.IndexOf((object)obj);
		}
		public void Insert(int index,RelationObject obj)
		{
			List.Insert(index,(object)obj);
		}

		public void Remove(RelationObject obj)
		{
			List.Remove((object)obj);
		}
		public bool Contains(RelationObject obj)
		{
			return List.Contains((object)obj);
		}
		#endregion
	}
}
