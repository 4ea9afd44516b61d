/*
 * Extends DataColumn with two values that callers manage: a flag that marks the column as dynamic,
 * and a Tag that holds any object. The class itself never reads either value, and each of the
 * three constructors passes its arguments straight to the matching DataColumn constructor.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 含动态属性的DataColumn，System.Data.DataColumn的附加类
	/// </summary>
	[DesignerCategory("Code")]
	public class DynamicDataColumn : DataColumn
	{
		#region 动态属性
		/// <summary>
		/// 本列是否是动态列（非DataSet现有的列)
		/// </summary>
		private bool _isDynamic = false;
		/// <summary>
		/// 用户定义的附加值（类型不限）
		/// </summary>
		private object _tag = null;
		#endregion

		#region 构造函数
		public DynamicDataColumn():base()
		{
		}
		public DynamicDataColumn(string columnName):base(columnName)
		{
		}
		public DynamicDataColumn(string columnName, System.Type dataType) : base(columnName, dataType)
		{
		}
		#endregion

		#region Public方法

		public bool IsDynamic
		{
			get
			{
				return _isDynamic;
			}
			set
			{
				_isDynamic = value;
			}
		}

		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				_tag = value;
			}
		}
		#endregion

	}
}
