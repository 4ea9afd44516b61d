/*
 * Defines a quantity-based cost table in which fees are derived by DataColumn expressions rather
 * than set by code. Direct fee is quantity times unit price. Other direct fee and field fee are
 * percentages of the direct fee, and indirect fee is a percentage of their sum. The total adds
 * these to three fixed-value columns. Three Boolean columns sit beside those value columns, but
 * they are not used by any expression here.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class QuantityComputeTable : DataTable
    {
        #region Constant Definations
        public const string QUANTITY_COMPUTE_TABLE = "数量计算表";
        public const string ID_FIELD = "序号";
        public const string PROJECT_TREE_NODE_ID_FIELD = "树节点序号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "数量";
        public const string UNIT_PRICE_FIELD = "单价";
        public const string DIRECT_FEE_FIELD = "直接费";
        public const string FEE_CATEGORY_FIELD = "取费类别";
        public const string OTHER_DIRECT_FEE_FIELD = "其他直接费";
        public const string FIELD_FEE_FIELD = "现场经费";
        public const string INDIRECT_FEE_FIELD = "间接费";
        public const string OTHER_DIRECT_FEE_RATIO_FIELD = "其他直接费费率";
        public const string FIELD_FEE_RATIO_FIELD = "现场经费费率";
        public const string INDIRECT_FEE_RATIO_FIELD = "间接费费率";
        public const string DIRECT_PROJECT_FEE_FIELD = "直接工程费";
        public const string WORK_TECH_EQUIP_FEE_FIELD = "计算施工技术装备费";
        public const string PLAN_PROFIT_FIELD = "计算计划利润";
        public const string TAX_FIELD = "计算税金";
        public const string WORK_TECH_EQUIP_FEE_VALUE_FIELD = "施工技术装备费";
        public const string PLAN_PROFIT_VALUE_FIELD = "计划利润";
        public const string TAX_VALUE_FIELD = "税金";
        public const string SUM_FIELD = "金额";
        public const string NOTE_FIELD = "说明";
        #endregion		

        public QuantityComputeTable()
        {
            // Set table name
            this.TableName = QUANTITY_COMPUTE_TABLE;

            // Build table structure
            BuildDataTableColumns();
        }
    
        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;
            // ID_FIELD has no key or auto-increment here, so callers must assign ids themselves.
            c.Add( ID_FIELD, typeof(System.Int32) );
            c.Add( PROJECT_TREE_NODE_ID_FIELD, typeof(System.Int32) );
            c.Add( NAME_FIELD, typeof(System.String) );
            c.Add( UNIT_FIELD, typeof(System.String) );
            c.Add( QUANTITY_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( UNIT_PRICE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( DIRECT_FEE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( FEE_CATEGORY_FIELD, typeof(System.String) );
            c.Add( OTHER_DIRECT_FEE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( FIELD_FEE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( INDIRECT_FEE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( DIRECT_PROJECT_FEE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( OTHER_DIRECT_FEE_RATIO_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( FIELD_FEE_RATIO_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( INDIRECT_FEE_RATIO_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            // These Boolean columns use the "计算" names, while the double value columns below use
            // the bare names. Only the value columns take part in SUM_FIELD.
            c.Add( WORK_TECH_EQUIP_FEE_FIELD, typeof(System.Boolean)).DefaultValue = false;
            c.Add( PLAN_PROFIT_FIELD, typeof(System.Boolean)).DefaultValue = false;
            c.Add( TAX_FIELD, typeof(System.Boolean)).DefaultValue = false;
            c.Add( WORK_TECH_EQUIP_FEE_VALUE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( PLAN_PROFIT_VALUE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( TAX_VALUE_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( SUM_FIELD, typeof(System.Double) ).DefaultValue = 0.0;
            c.Add( NOTE_FIELD, typeof(System.String) );

            // The expressions are set only after every column exists, because they refer to
            // columns by their string names. Each ratio is a percentage, hence the factor of 0.01.
            // For example, with quantity 10 and price 20, the direct fee is 200. Ratios of 5 and 3
            // then give 10 and 6.
            c[ DIRECT_FEE_FIELD ].Expression = string.Format( "数量*单价" );
            c[ OTHER_DIRECT_FEE_FIELD ].Expression = string.Format( "直接费* 0.01 *其他直接费费率" );
            c[ FIELD_FEE_FIELD ].Expression = string.Format( "直接费* 0.01 *现场经费费率" );
            // Continuing the example, an indirect ratio of 10 gives (6 + 10 + 200) × 0.01 × 10 =
            // 21.6.
            c[ INDIRECT_FEE_FIELD ].Expression = string.Format( "(现场经费+其他直接费+直接费)* 0.01 *间接费费率" );
            // DIRECT_PROJECT_FEE_FIELD is shown but not used by SUM_FIELD, which adds the parts
            // separately.
            c[ DIRECT_PROJECT_FEE_FIELD ].Expression = string.Format( "直接费+其他直接费+现场经费" );
            // The names 施工技术装备费, 计划利润 and 税金 here resolve to the *_VALUE_FIELD double columns.
            // With those at 0, the example sums to 237.6. Renaming those constants' strings would
            // break this expression.
            c[ SUM_FIELD ].Expression = string.Format( "直接费 +其他直接费+现场经费+间接费+施工技术装备费+计划利润+税金" );
        }
    }
}
