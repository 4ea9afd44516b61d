/*
 * Supplies the row-backed property objects for the project tree. PropertyBase gives a change event
 * and a virtual InitProperty that its constructor calls. PropertyProjectTree reads one tree row's
 * identifiers, texts, quantities and cost figures into fields. Its setters raise PropertyChanged
 * only when the value really changes, after storing a marker in ChangedProperty: 编号 for the number
 * and empty for every other setter. The cost values 金额, 技术经济指标 and 各项费用比例 have no setters and are
 * formatted as text on each read.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
    public class PropertyBase
    {
        public event System.EventHandler PropertyChanged;
        /// <summary>
        /// The virtual call dispatches to the most derived override, which runs before the derived
        /// constructor's body.
        /// </summary>
        public PropertyBase(DataRow propRow)
        {
            InitProperty(propRow);
        }
        /// <summary>
        /// Does nothing here; derived classes override it to load their fields.
        /// </summary>
        public virtual void InitProperty(DataRow propRow) { }
        protected virtual void OnPropertyChanged(System.EventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
    //工程/章节/节树节点属性类
    public class PropertyProjectTree : PropertyBase
    {
        private int _id;			//自动生成,记录工程表格的行数,用于管理,不显示
        private int _parentId;		//自动生成,记录工程表格的父行数
        private int _sortId;		//自动生成,记录工程表格的子行序号
        private int _iconId;		//自动生成,记录树节点显示的图标序号
        private string _no;			//编号
        private string _name;		//名称
        private double _quantity1;	//工程量1
        private double _quantity2;	//工程量2
        private double _sum;		//总值
        private string _economyIndex;	//技术经济指标，待计算出显示内容
        private double _feeRatio;		//各项费用的比率
        private string _unit;		//单位,可编辑
        private bool _readOnly;		//不可编辑
        private string _note;		//备注
        /// <summary>
        /// Set through ChangedProperty by each setter just before the event, so handlers can read
        /// it.
        /// </summary>
        private string _changedProperty;
        #region 属性

        /// <summary>
        /// InitProperty runs twice: once through the base constructor's virtual call and again
        /// here, each time reading the whole row. It must stay safe to repeat.
        /// </summary>
        public PropertyProjectTree(DataRow propRow)
            : base(propRow)
        {
            InitProperty(propRow);
        }
        /// <summary>
        /// A null row leaves every field at its type default (0, null or false). Otherwise each
        /// column falls back on DBNull: -1 for the four identifiers, empty text, 0 for numbers,
        /// '0.00' for the index and true for read-only. The int, double and bool columns are
        /// unboxed directly, so their stored types must match exactly or the cast throws.
        /// </summary>
        public override void InitProperty(DataRow propRow)
        {
            if (propRow == null)
                return;
            base.InitProperty(propRow);
            if (propRow[ProjectTreeTable.ID_FIELD] != DBNull.Value)
                _id = (int)propRow[ProjectTreeTable.ID_FIELD];
            else
                _id = -1;
            if (propRow[ProjectTreeTable.PARENT_ID_FIELD] != DBNull.Value)
                _parentId = (int)propRow[ProjectTreeTable.PARENT_ID_FIELD];
            else
                _parentId = -1;
            if (propRow[ProjectTreeTable.SORT_ID_FIELD] != DBNull.Value)
                _sortId = (int)propRow[ProjectTreeTable.SORT_ID_FIELD];
            else
                _sortId = -1;
            if (propRow[ProjectTreeTable.ICON_ID_FIELD] != DBNull.Value)
                _iconId = (int)propRow[ProjectTreeTable.ICON_ID_FIELD];
            else
                _iconId = -1;
            if (propRow[ProjectTreeTable.NO_FIELD] != DBNull.Value)
                _no = propRow[ProjectTreeTable.NO_FIELD].ToString();
            else
                _no = "";
            if (propRow[ProjectTreeTable.NAME_FIELD] != DBNull.Value)
                _name = propRow[ProjectTreeTable.NAME_FIELD].ToString();
            else
                _name = "";
            if (propRow[ProjectTreeTable.UNIT_FIELD] != DBNull.Value)
                _unit = propRow[ProjectTreeTable.UNIT_FIELD].ToString();
            else
                _unit = "";
            if (propRow[ProjectTreeTable.QUANTITY1_FIELD] != DBNull.Value)
                _quantity1 = (double)propRow[ProjectTreeTable.QUANTITY1_FIELD];
            else
                _quantity1 = 0;
            if (propRow[ProjectTreeTable.QUANTITY2_FIELD] != DBNull.Value)
                _quantity2 = (double)propRow[ProjectTreeTable.QUANTITY2_FIELD];
            else
                _quantity2 = 0;
            if (propRow[ProjectTreeTable.SUM_FIELD] != DBNull.Value)
                _sum = (double)propRow[ProjectTreeTable.SUM_FIELD];
            else
                _sum = 0;
            if (propRow[ProjectTreeTable.ECONOMY_INDEX_FIELD] != DBNull.Value)
                _economyIndex = propRow[ProjectTreeTable.ECONOMY_INDEX_FIELD].ToString();
            else
                _economyIndex = "0.00";
            if (propRow[ProjectTreeTable.FEE_RATIO_FIELD] != DBNull.Value)
                _feeRatio = (double)propRow[ProjectTreeTable.FEE_RATIO_FIELD];
            else
                _feeRatio = 0;
            if (propRow[ProjectTreeTable.READ_ONLY_FIELD] != DBNull.Value)
                _readOnly = (bool)propRow[ProjectTreeTable.READ_ONLY_FIELD];
            else
                _readOnly = true;
            if (propRow[ProjectTreeTable.NOTE_FIELD] != DBNull.Value)
                _note = propRow[ProjectTreeTable.NOTE_FIELD].ToString();
            else
                _note = "";
        }
        /// <summary>
        /// The hidden bookkeeping values still raise PropertyChanged, with an empty marker, when
        /// they change.
        /// </summary>
        [Browsable(false)]
        public int 序号
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [Browsable(false)]
        public int 父序号
        {
            get { return _parentId; }
            set
            {
                if (_parentId != value)
                {
                    _parentId = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [Browsable(false)]
        public int 排序号
        {
            get { return _sortId; }
            set
            {
                if (_sortId != value)
                {
                    _sortId = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [Browsable(false)]
        public int 图标号
        {
            get { return _iconId; }
            set
            {
                if (_iconId != value)
                {
                    _iconId = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public string 编号
        {
            get { return _no; }
            set
            {
                // String inequality is ordinal, so assigning identical text raises no event.
                if (_no != value)
                {
                    _no = value;
                    ChangedProperty = "编号";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public string 名称
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public string 单位
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public double 数量1
        {
            get { return _quantity1; }
            set
            {
                // Exact double comparison, so any difference, however small, raises the event.
                if (_quantity1 != value)
                {
                    _quantity1 = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public double 数量2
        {
            get { return _quantity2; }
            set
            {
                if (_quantity2 != value)
                {
                    _quantity2 = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("费用属性")]
        public string 金额
        {
            // Three decimals: a stored sum of 1234.5 reads as '1234.500'.
            get { return _sum.ToString("F3"); }
        }
        [CategoryAttribute("费用属性")]
        public string 技术经济指标
        {
            // Returned as the stored text, or '0.00' when the row had none.
            get { return _economyIndex; }
        }
        [CategoryAttribute("费用属性")]
        public string 各项费用比例
        {
            // Stored as a fraction and shown as a percentage: 0.25 reads as '25.000'.
            get { return (_feeRatio * 100).ToString("F3"); }
        }
        /// <summary>
        /// Defaults to true when the row has no value.
        /// </summary>
        [Browsable(false)]
        public bool 只读
        {
            get { return _readOnly; }
            set
            {
                if (_readOnly != value)
                {
                    _readOnly = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public string 备注
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    ChangedProperty = "";
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        [Browsable(false)]
        public string ChangedProperty
        {
            get { return _changedProperty; }
            set { _changedProperty = value; }
        }
        #endregion
    }
}
