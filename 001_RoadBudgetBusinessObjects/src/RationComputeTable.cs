/*
 * Defines the ration calculation table, whose fee columns are computed by DataColumn expressions
 * in two parallel chains. The ration chain starts from the base price, which is quantity times
 * ration unit price. From it come the other direct fee, field fee, ration direct project fee,
 * indirect fee, equipment fee and plan profit. The actual chain starts from the direct fee, which
 * is labour plus material plus machine, and gives the direct project fee and tax. The ration total
 * and the actual total each add their chain's fees. The project unit price is the actual total
 * divided by quantity. Two public properties hold change-event arguments for callers to share.
 */
#region Using directives

using System;
using System.Runtime.Serialization;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    /// <summary>
    /// The serialization constructor below lets this subclass be rebuilt from a serialized
    /// DataTable.
    /// </summary>
    [Serializable()]
    //序列化类标签
    [System.ComponentModel.DesignerCategory("Code")]
    public class RationComputeTable : DataTable
    {

        #region Constant Definations
        public const string RATION_COMPUTE_TABLE = "定额计算表";
        public const string ID_FIELD = "序号";
        public const string PROJECT_TREE_NODE_ID_FIELD = "树节点序号";
        public const string RATION_ID_FIELD = "定额序号";
        public const string RATION_NO_FIELD = "定额代号";
        public const string PROJECT_FIELD = "项目";
        public const string PROJECT_NAME_FIELD = "工程名称";
        public const string UNIT_FIELD = "单位";
        public const string PROJECT_QUANTITY_FIELD = "工程量";
        public const string PROJECT_UNIT_PRICE_FIELD = "工程单价";
        public const string RATION_UNIT_PRICE_FIELD = "定额单价";
        public const string RATION_BASE_PRICE_FIELD = "定额基价";
        public const string FEE_CATEGORY_FIELD = "取费类别";
        public const string CHANGED_STATUS_FIELD = "调整状态";
        public const string HUMAN_FEE_FIELD = "人工费";
        public const string MATERIAL_FEE_FIELD = "材料费";
        public const string MACHINE_FEE_FIELD = "机械使用费";
        public const string DIRECT_FEE_FIELD = "直接费";
        public const string OTHER_DIRECT_FEE_FIELD = "其他直接费";
        public const string OTHER_DIRECT_FEE_RATIO_FIELD = "其他直接费综合费率";
        public const string FIELD_FEE_FIELD = "现场经费";
        public const string FIELD_FEE_RATIO_FIELD = "现场经费综合费率";
        public const string DIRECT_PROJECT_FEE_FIELD = "直接工程费";
        public const string RATION_DIRECT_PROJECT_FEE_FIELD = "定额直接工程费";
        public const string INDIRECT_FEE_FIELD = "间接费";
        public const string INDIRECT_FEE_RATIO_FIELD = "间接费综合费率";
        public const string WORK_TECH_EQUIP_FEE_FIELD = "施工技术装备费";
        public const string WORK_TECH_EQUIP_FEE_RATIO_FIELD = "施工技术装备费费率";
        public const string PLAN_PROFIT_FIELD = "计划利润";
        public const string PLAN_PROFIT_RATIO_FIELD = "计划利润率";
        public const string TAX_FIELD = "税金";
        public const string TAX_RATIO_FIELD = "综合税率";
        public const string RATION_CONSTRUCTION_SUM_FIELD = "定额建安工程费";
        public const string SUM_FIELD = "建安工程费";
        public const string OTHER_PROJECT_FEE_FIELD = "其他工程费";
        public const string OTHER_PROJECT_FEE_RATIO_FIELD = "其他工程指标";
        public const string TOTAL_FEE_FIELD = "综合费用";
        public const string TOTAL_FEE_RATIO_FIELD = "综合费率";
        public const string TOTAL_PROFIT_TAX_FIELD = "综合利税";
        public const string TOTAL_PROFIT_TAX_RATIO_FIELD = "综合利税率";
        #endregion

        #region 构造函数

        /// <summary>
        /// 重置_colChangeArgs to null
        /// </summary>        	
        public RationComputeTable()
        {
            // Set table name
            this.TableName = RATION_COMPUTE_TABLE;

            // Both holders start as null, so callers must check for null before using them.
            _colChangedArgs = null;
            _rowChangedArgs = null;
            // Build table structure
            BuildDataTableColumns();
        }

        /// <summary>
        /// This constructor does not call BuildDataTableColumns; the columns and expressions come
        /// back from the serialized data through the base constructor.
        /// </summary>
        protected RationComputeTable(SerializationInfo info,
                                     StreamingContext context)
            : base(info, context)
        {
        }
        #endregion


        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;          //给变量c赋值DataColumnCollection类本身对象
            
            // ID_FIELD has no key or auto-increment, unlike ProjectTreeTable's id.
            c.Add(ID_FIELD, typeof(System.Int32));
            c.Add(PROJECT_TREE_NODE_ID_FIELD, typeof(System.Int32));
            // Only the ration id auto-increments, starting from the default seed of 0 with step 1.
            c.Add(RATION_ID_FIELD, typeof(System.Int32));
            c.Add(RATION_NO_FIELD, typeof(System.String));
            c.Add(PROJECT_FIELD, typeof(System.String));
            c.Add(PROJECT_NAME_FIELD, typeof(System.String));
            c.Add(UNIT_FIELD, typeof(System.String));
            c.Add(PROJECT_QUANTITY_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(RATION_UNIT_PRICE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            // This column gets an expression below, so any value set on it is replaced by the
            // computed result.
            c.Add(PROJECT_UNIT_PRICE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(RATION_BASE_PRICE_FIELD, typeof(System.Double)).DefaultValue = 0.0;

           
            c.Add(FEE_CATEGORY_FIELD, typeof(System.String));
            c.Add(CHANGED_STATUS_FIELD, typeof(System.String));
            c.Add(HUMAN_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(MATERIAL_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(MACHINE_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(DIRECT_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(OTHER_DIRECT_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(FIELD_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(OTHER_DIRECT_FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(FIELD_FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(DIRECT_PROJECT_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(RATION_DIRECT_PROJECT_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(INDIRECT_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(INDIRECT_FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(WORK_TECH_EQUIP_FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(PLAN_PROFIT_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TAX_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(WORK_TECH_EQUIP_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(PLAN_PROFIT_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TAX_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(RATION_CONSTRUCTION_SUM_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(SUM_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(OTHER_PROJECT_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(OTHER_PROJECT_FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TOTAL_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TOTAL_FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TOTAL_PROFIT_TAX_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TOTAL_PROFIT_TAX_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            
            // All columns are added before any expression is set, because an expression that names
            // a column not yet present would fail.
            c[ RATION_ID_FIELD ].AutoIncrement = true;
            c[RATION_BASE_PRICE_FIELD].Expression = string.Format("工程量*定额单价");
            c[DIRECT_FEE_FIELD].Expression = string.Format("(人工费+材料费+机械使用费)");
            // Other direct fee and field fee are percentages of the ration base price, not of the
            // direct fee. For example, quantity 2 at a unit price of 100 gives a base of 200, and
            // ratios of 5 give 10 each.
            c[OTHER_DIRECT_FEE_FIELD].Expression = string.Format("定额基价* 0.01 *其他直接费综合费率");
            c[FIELD_FEE_FIELD].Expression = string.Format("定额基价* 0.01 *现场经费综合费率");
            // Both direct project fees add the same two surcharges. Continuing the example, the
            // ration one is 200 + 10 + 10 = 220. A direct fee of 180 gives an actual one of 200.
            c[RATION_DIRECT_PROJECT_FEE_FIELD].Expression = string.Format("定额基价+其他直接费+现场经费");
            c[DIRECT_PROJECT_FEE_FIELD].Expression = string.Format("直接费+其他直接费+现场经费");
            // Indirect, equipment and profit fees follow the ration chain. With ratios of 10, 1
            // and 7, they are 22, then (220 + 22) × 0.01 = 2.42, then 16.94.
            c[INDIRECT_FEE_FIELD].Expression = string.Format("定额直接工程费* 0.01 *间接费综合费率");
            c[WORK_TECH_EQUIP_FEE_FIELD].Expression = string.Format("(定额直接工程费+间接费)* 0.01 *施工技术装备费费率");
            c[PLAN_PROFIT_FIELD].Expression = string.Format("(定额直接工程费+间接费)* 0.01 *计划利润率");
            // Tax is the one fee on the actual chain. With a ratio of 3, it is (200 + 22 + 16.94)
            // × 0.03 = 7.1682.
            c[TAX_FIELD].Expression = string.Format("(直接工程费+间接费+计划利润)* 0.01 *综合税率");
            // The unit price divides the actual total, not the ration total, by the project
            // quantity.
            c[PROJECT_UNIT_PRICE_FIELD].Expression = string.Format("建安工程费/工程量");
            // The two totals differ only in their first term: the ration direct project fee versus
            // the direct project fee.
            c[RATION_CONSTRUCTION_SUM_FIELD].Expression = string.Format("定额直接工程费+间接费+施工技术装备费+计划利润+税金+其他工程费+综合费用+综合利税");
            c[SUM_FIELD].Expression = string.Format("直接工程费+间接费+施工技术装备费+计划利润+税金+其他工程费+综合费用+综合利税");
            // These three columns are defined after the totals that use them. Expressions are
            // evaluated against the final schema, so this order does not matter. For example, a
            // direct fee of 180 with a ratio of 2 gives an other project fee of 3.6.
            c[OTHER_PROJECT_FEE_FIELD].Expression = string.Format("直接费*其他工程指标* 0.01");
            c[TOTAL_FEE_FIELD].Expression = string.Format("(直接费+定额基价)*综合费率* 0.01");
            // The total profit tax adds the other project fee and the total fee to the direct fee
            // before applying its percentage.
            c[TOTAL_PROFIT_TAX_FIELD].Expression = string.Format("(直接费+其他工程费+综合费用)*综合利税率* 0.01");
        }

        #region 保护变量
        /// <summary>
        /// Nothing in this class raises events into these fields; they change only through the
        /// constructor and the property setters.
        /// </summary>
        private DataColumnChangeEventArgs _colChangedArgs;
        private DataRowChangeEventArgs _rowChangedArgs;
        #endregion

        #region 公共属性
        /// <summary>
        /// 列变化事件参数
        /// </summary>
        public DataColumnChangeEventArgs ColumnChangedArgs
        {
            get { return _colChangedArgs; }
            set { _colChangedArgs = value; }
        }

        /// <summary>
        /// Holds row-change arguments for callers to share; like the column one, it starts as null.
        /// </summary>
        public DataRowChangeEventArgs RowChangedArgs
        {
            get { return _rowChangedArgs; }
            set { _rowChangedArgs = value; }
        }
        #endregion
    }
}
