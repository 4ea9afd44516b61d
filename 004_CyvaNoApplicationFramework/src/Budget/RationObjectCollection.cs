/*
 * Typed list of RationObject with the same duplicate rule as the other collections, plus three
 * exports that flatten the rations. GetRelations yields one ration-to-resource row per listed
 * resource with its quantity, while GetContexts and GetResources return clones of the contexts and
 * resources.
 */
using System;
using System.Collections;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.ApplicationFramework.Budget
{
	/// <summary>
	/// RationObject 的集合类
	/// </summary>
	public class RationObjectCollection:CollectionBase
	{
		#region 构造函数
		public RationObjectCollection(){}
		#endregion
    
		#region 存取
		public RationObject this[int index]
		{
			get{return List[index] as RationObject;}
			set{List[index] = (object)value;}
		}
		#endregion
	
		public bool ContainsLogicObject(RationObject obj)
		{
			foreach(RationObject o in List)
			{
				if (o.LogicEquals(obj))
					return true;
			}
			return false;
		}
		public RationObject GetObjectByLogic(RationObject objWithLogic)
		{
			foreach(RationObject o in List)
			{
				if (o.LogicEquals(objWithLogic))
					return o;
			}
			return null;
		}
		public RationObject GetObjectById(string uniqueID)
		{
			foreach(RationObject o in List)
			{
				if (o.UniqueID==uniqueID)
					return o;
			}
			return null;
		}
		#region 重载
		public int Add(RationObject obj)
		{
			if (ContainsLogicObject(obj) || Contains(obj))
				return -1;
			
			return List.Add((object)obj);
		}

		public int IndexOf(RationObject obj)
		{
			return List.IndexOf((object)obj);
		}
		public void Insert(int index,RationObject obj)
		{
			List.Insert(index,(object)obj);
		}

		public void Remove(RationObject obj)
		{
			List.Remove((object)obj);
		}
		public bool Contains(RationObject obj)
		{
			return List.Contains((object)obj);
		}


		#endregion
		#region 导出function
		public RelationObjectCollection GetRelations()
		{
			RelationObjectCollection rels = new RelationObjectCollection();

			RelationObject rel;
			// Nested loop: two rations with three resources each give six relations, and each
			// relation gets a fresh Guid, so Add never rejects one as a duplicate.
			foreach(RationObject context in List)
			{
				foreach(ResourceObject rsc in context.Resources)
				{
					rel=new RelationObject();
					rel.LeftKey = context.UniqueID;
					rel.RightKey = rsc.UniqueID;
					// Quantity as text, or "0" when the ration has no table entry for that
					// resource.
					rel.RelatedValue = 
						context.GetResourceQuantity(rsc.UniqueID).ToString();
					rels.Add(rel);
				}
			}
			return rels;
		}
		public RationContextCollection GetContexts()
		{
			RationContextCollection contexts = new RationContextCollection();

			foreach(RationObject context in List)
			{
				// Clones keep their UniqueID, so when two rations share one context Add returns -1
				// for the second and only one copy is kept.
				RationContext c = context.Context.Clone() as RationContext;
				contexts.Add(c);
			}
			return contexts;
		}
		public ResourceObjectCollection GetResources()
		{
			ResourceObjectCollection resources = new ResourceObjectCollection();

			ResourceObject rsc;
			foreach(RationObject context in List)
			{
				foreach(ResourceObject r in context.Resources)
				{
					// A resource listed by several rations keeps one UniqueID through Clone, so it
					// appears once in the result, copied from the first ration that lists it.
					rsc = r.Clone() as ResourceObject;
					resources.Add(rsc);
				}
			}
			return resources;
		}
		#endregion
	}
}
