/*
 * Typed list of RationContext that refuses duplicates on Add, either by UniqueID through Contains
 * or by a stored item's LogicEquals. The lookup helpers scan in order and return the first match,
 * or null when nothing matches.
 */
using System;
using System.Collections;

namespace CyvaNo.ApplicationFramework.Budget
{
	/// <summary>
	/// RationContext 的集合类
	/// </summary>
	public class RationContextCollection:CollectionBase
	{
		#region 构造函数
		public RationContextCollection(){}
		#endregion
    
		#region 存取
		public RationContext this[int index]
		{
			get{return List[index] as RationContext;}
			set{List[index] = (object)value;}
		}
		#endregion
	
		public bool ContainsLogicObject(RationContext obj)
		{
			foreach(RationContext o in List)
			{
				// LogicEquals is called on the stored item, so the stored item's override decides
				// the match.
				if (o.LogicEquals(obj))
					return true;
			}
			return false;
		}
		public RationContext GetObjectByLogic(RationContext objWithLogic)
		{
			foreach(RationContext o in List)
			{
				if (o.LogicEquals(objWithLogic))
					return o;
			}
			return null;
		}
		public RationContext GetObjectById(string uniqueID)
		{
			foreach(RationContext o in List)
			{
				if (o.UniqueID==uniqueID)
					return o;
			}
			return null;
		}
		#region 重载
		public int Add(RationContext obj)
		{
			// Returns -1 without adding when a duplicate is found, otherwise the new index; only
			// Add checks, while Insert and the indexer setter store without checks.
			if (ContainsLogicObject(obj) || Contains(obj))
				return -1;
			return List.Add((object)obj);
		}

		public int IndexOf(RationContext obj)
		{
			return List.IndexOf((object)obj);
		}
		public void Insert(int index,RationContext obj)
		{
			List.Insert(index,(object)obj);
		}

		public void Remove(RationContext obj)
		{
			List.Remove((object)obj);
		}
		public bool Contains(RationContext obj)
		{
			return List.Contains((object)obj);
		}
		#endregion
    
	}
}
