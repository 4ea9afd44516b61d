/*
 * Holds the labour rows used for labour price calculation, with an auto-numbered key, a code, a
 * name, a category, a unit and two prices. Unlike ResourceTable, it sets no seed and no uniqueness
 * or non-null rules beyond the key, and both prices default to 0.0. It also carries a
 * DataColumnChangeEventArgs slot that callers can fill and read back; the table itself never uses
 * it.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 人工的DataTable，人工价格计算专用
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable]
	public class HumanPriceComputeTable : DataTable
	{
        #region 公共常量
        public const string HUMAN_PRICE_COMPUTE_TABLE="人工价格计算表";

        // 资源属性字段
        public const string ID_FIELD = "序号"; // 资源ID字段名
        public const string RESOURCE_NO_FIELD = "资源代号"; // 资源代号字段名
        public const string NAME_FIELD = "名称"; // 资源名称字段名
        public const string RESOURCE_CATEGORY_ID_FIELD = "资源类别序号"; // 资源类别ID字段名
        public const string UNIT_FIELD = "单位"; // 资源单位字段名
        public const string RATION_UNIT_PRICE_FIELD = "定额单价"; // 资源单价字段名
        public const string BUDGET_UNIT_PRICE_FIELD = "预算单价"; // 预算资源单价字段名
        #endregion

        /// <summary>
        /// Holds whatever column-change arguments a caller stores here; it is null until set.
        /// </summary>
        private DataColumnChangeEventArgs _colChangedArgs;

        #region 构造函数
        /// <summary>
        /// 新建HumanPriceComputeTable实例
        /// </summary>
        public HumanPriceComputeTable()
        {
            TableName = HUMAN_PRICE_COMPUTE_TABLE;
            BuildDataTableColumns();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumn workDC;
            DataColumnCollection dcc;

            dcc = this.Columns;

            // 添加用于显示的列
            dcc.Add(ID_FIELD, typeof(System.Int32));
            dcc.Add(RESOURCE_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(RESOURCE_CATEGORY_ID_FIELD, typeof(System.Int32));
            dcc.Add(UNIT_FIELD, typeof(System.String));
            // A new row with no price set gets 0.0 instead of DBNull, so arithmetic on the price
            // needs no null check.
            dcc.Add(RATION_UNIT_PRICE_FIELD, typeof(System.Double)).DefaultValue = 0.0d;
            dcc.Add(BUDGET_UNIT_PRICE_FIELD, typeof(System.Double)).DefaultValue = 0.0d;

            // 设置本列自增
            DataColumn dc = dcc[ID_FIELD];
            // No seed is set, so generated keys start at 0 and rise by 1: the first three rows
            // added get 0, 1 and 2.
            dc.AutoIncrement = true;

            // 指定ID字段为主键，兼本表的序号
            workDC = dcc[ID_FIELD];
            this.PrimaryKey = new DataColumn[] {workDC};
        }
        #endregion

        public DataColumnChangeEventArgs ColumnChangedArgs
        {
            get
            {
                return _colChangedArgs;
            }
            set
            {
                _colChangedArgs = value;
            }
        }
	}
}
