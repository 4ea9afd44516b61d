/*
 * Exposes one project-tree row's fee-handling settings to a property grid, adding two yes/no
 * flags, an inherit flag and an adjustment factor to what PropertyProjectTree reads. InitProperty
 * fills the fields from the row. Each setter changes a field only when the new value differs, then
 * records a ChangedProperty tag and raises OnPropertyChanged, so listeners can tell which setting
 * moved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms.Design;

namespace RoadBudget.BusinessObjects
{
	public class PropertyBidProjectTree : PropertyProjectTree
	{
		bool    _canInherit;
		string  _isAmortized;
		string  _isSpecificTempFee;
		double  _regulateFactor;

		public PropertyBidProjectTree(DataRow propRow):base(propRow)
		{
			InitProperty(propRow);
		}

		override public void InitProperty(DataRow propRow)
		{
			// A null row leaves every field at its default, and the base initialisation is skipped
			// as well.
			if( propRow==null ) return;

			base.InitProperty(propRow);

			// The integer 属性 column carries the flags; ProjectTreeTable's helpers decide each one.
			// The two grid-visible flags become 是/否 strings to match the BooleanList converter.
			int p = System.Convert.ToInt32(propRow["属性"]);
			_canInherit = ProjectTreeTable.CanInherit(p)?true:false;
			_isAmortized= ProjectTreeTable.IsAmortized(p)?"是":"否";
			_isSpecificTempFee = ProjectTreeTable.IsSpecificTempFee(p)?"是":"否";
			// An empty factor means 1.0; a stored value must be boxed as double, or the cast
			// throws InvalidCastException.
			if( propRow["调价系数"]!=System.Convert.DBNull )
			{
				_regulateFactor = (double)propRow["调价系数"];
			}
			else
			{
				_regulateFactor = 1.0;
			}
		}

		[CategoryAttribute("费用处理办法")]
		[TypeConverter(typeof(BooleanList))]
		[DefaultValue("否")]
		public string 专项暂定
		{
			get
			{
				return _isSpecificTempFee;
			}
			set
			{
				if( _isSpecificTempFee != value )
				{
					_isSpecificTempFee = value;
					ChangedProperty = "专项暂定";
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		[CategoryAttribute("费用处理办法")]
		[TypeConverter(typeof(BooleanList))]
		[DefaultValue("否")]
		public string 是否摊销
		{
			get
			{
				return _isAmortized;
			}
			set
			{
				if( _isAmortized != value )
				{
					_isAmortized = value;
					// The tag recorded is 摊销, not the property name, so listeners must match on
					// that text.
					ChangedProperty = "摊销";
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		[CategoryAttribute("费用处理办法")]
		[BrowsableAttribute(false)]
		[DefaultValue(true)]
		public bool 继承调价系数
		{
			get
			{
				return _canInherit;
			}
			set
			{
				if( _canInherit != value )
				{
					_canInherit = value;
					// An empty tag means a listener cannot single out this change through
					// ChangedProperty.
					ChangedProperty = "";
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		[CategoryAttribute("费用处理办法")]
		[DefaultValue(1.0)]
		public double 调价系数
		{
			get
			{
				return _regulateFactor;
			}
			set
			{
				if( _regulateFactor != value )
				{
					_regulateFactor = value;
					ChangedProperty = "调价系数";
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
	}
}
