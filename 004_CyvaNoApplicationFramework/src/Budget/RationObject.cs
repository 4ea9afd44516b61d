/*
 * Ties a RationContext to its resources and a quantity per resource, held in a Hashtable keyed by
 * resource UniqueID. The ration's identity is its context's UniqueID, so Equals and GetHashCode
 * follow whatever Context currently holds. IncreaseResource registers a resource in Resources and
 * adds to its quantity, DecreaseResource and GetResourceQuantity work on the same table, and
 * RationObjectCollection.GetRelations turns that table into relation rows.
 */
using System;
using System.Collections;

namespace CyvaNo.ApplicationFramework.Budget
{
	public class RationObject
	{
		#region 属性
		/// <summary>
		/// Maps a resource UniqueID to a double quantity; a resource in Resources without an entry
		/// reads as 0.
		/// </summary>
		private Hashtable _quantity = new Hashtable();
		private RationContext _context =null;
		private ResourceObjectCollection _resources = null;
		#endregion 

		#region 构造函数
		public RationObject()
		{
			_context = new RationContext();
			_resources = new ResourceObjectCollection();
		}
		public RationObject(RationContext context)
		{
			if (context==null)
				throw new ArgumentException("can not be null","context");
			_context = context;
			_resources = new ResourceObjectCollection();
		}
		public RationObject(RationContext context,ResourceObjectCollection resources)
		{
			if (context==null)
				throw new ArgumentException("can not be null","context");
			if (resources==null)
				throw new ArgumentException("can not be null","resources");
			_context = context;
			_resources = resources;
		}
		#endregion

		#region 存取function
		public RationContext Context
		{
			get{return _context;}
			set
			{
				if (value==null)
					throw new ArgumentException("can not be null","value");
				_context=value;
				
			}
		}
		public ResourceObjectCollection Resources
		{
			get{return _resources;}
			set
			{
				if (value==null)
					throw new ArgumentException("can not be null","value");
				_resources=value;
			}
		}
		public string UniqueID
		{
			get{return _context.UniqueID;}
		}
		public Hashtable QuantityTable
		{
			get{return _quantity;}
		}
		#endregion

		#region function
		public void IncreaseResource(ResourceObject rsc,double quantity)
		{
			//判断资源是否存在
			string key = rsc.UniqueID;
			// Add returns -1 when the resource is already present by ID or by LogicEquals. On a
			// logical match the quantity goes under the existing resource's ID, so two equivalent
			// resources share one entry; on an ID match the key already is that ID.
			if (_resources.Add(rsc)==-1)
			{
				ResourceObject sameRsc = _resources.GetObjectByLogic(rsc);				
				if (sameRsc!=null)
					key = sameRsc.UniqueID;
			}
			//已经存在
			if (_quantity.ContainsKey(key))
			{
				// Example: increasing resource A by 2 and then by 3 leaves 5 under A's ID.
				_quantity[key] = (Convert.ToDouble(_quantity[key])+quantity);
			}
			else //不存在
			{
				_quantity.Add(key,quantity);
			}
		}
		/// <summary>
		/// Subtracts only when an entry exists under the resource's own UniqueID; there is no
		/// logical lookup, unknown resources are ignored, and the result can go below zero.
		/// </summary>
		public void DecreaseResource(ResourceObject rsc,int quantity)
		{
			//判断资源是否存在
			string key = rsc.UniqueID;
			//已经存在
			if (_quantity.ContainsKey(key))
			{
				_quantity[key] = (Convert.ToDouble(_quantity[key])-quantity);
			}
		}
		public double GetResourceQuantity(string rscID)
		{
			if (_quantity.ContainsKey(rscID))
				return Convert.ToDouble(_quantity[rscID]);
			else
				return 0;
		}
		#endregion
		#region 重载
		public override bool Equals(object obj)
		{
			if (obj==null)
				return false;
			if (GetType()!=obj.GetType()) 
				return false;
			return UniqueID == (obj as RationObject).UniqueID;
		}
		public override int GetHashCode()
		{
			// Uses the context's hash, which is built from the same UniqueID that Equals compares.
			return _context.GetHashCode();
		}
		public static bool operator ==(RationObject objA,RationObject objB)
		{
			return object.Equals(objA,objB);
		}
		public static bool operator != (RationObject objA,RationObject objB)
		{
			return !object.Equals(objA,objB);
		}
		#endregion

		#region 虚函数（继承）
		/// <summary>
		/// The base version never matches, so RationObjectCollection dedupes only by UniqueID
		/// unless a subclass overrides this.
		/// </summary>
		public virtual bool LogicEquals(RationObject obj)
		{
			return false;
		}
		#endregion
	}
}
