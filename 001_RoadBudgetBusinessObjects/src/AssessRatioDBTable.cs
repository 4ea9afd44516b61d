/*
 * Defines an empty DataTable for rows of index ratios, each keyed by five string descriptors:
 * area, project type, road class, construction condition and terrain. Nine double ratio columns
 * follow, each defaulting to 0. Several ratio names match the columns of AssessRatioComputeTable
 * exactly, while others lack the trailing "率". Values copied between the two tables must therefore
 * be mapped by constant, not by matching strings.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class AssessRatioDBTable : DataTable
    {
        #region Constant Definations
        public const string TABLE_NAME = "指标费率查询";
        public const string AREA_FIELD = "地区";
        public const string PROJECT_TYPE_FIELD = "工程类别";
        public const string ROAD_CLASS_FIELD = "路线等级";
        public const string CONSTRUCT_CONDITION_FIELD = "建设情况";
        public const string TERRAIN_FIELD = "地形";
        public const string OTHER_PROJECT_FIELD = "其他工程指标";
        public const string TOTAL_RATIO_FIELD = "综合费率";
        /// <summary>
        /// This string differs from AssessRatioComputeTable.EQUIP_FIELD, which adds "率", so a
        /// same-name copy between the tables would miss it. The same holds for the break, research,
        /// design and power supply fields below.
        /// </summary>
        public const string EQUIP_FIELD = "设备购置费";
        public const string OCCUPY_FOR_EVER_FIELD = "永久占地";
        public const string OCCUPY_TEMP_FIELD = "临时占地";
        public const string BREAK_FIELD = "拆迁赔偿费";
        public const string RESEARCH_FIELD = "研究试验费";
        public const string DESIGN_FIELD = "勘察设计费";
        public const string POWER_SUPPLY_FIELD = "供电贴费";
        #endregion

        public AssessRatioDBTable()
        {
            // Set table name
            this.TableName = TABLE_NAME;

            // Build table structure
            BuildDataTableColumns();
        }
    
        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;
            // The descriptor columns have no default, so they stay DBNull until set, and a filter
            // on them will not match such rows.
            c.Add( AREA_FIELD, typeof(System.String));
            c.Add( PROJECT_TYPE_FIELD, typeof(System.String));
            c.Add( ROAD_CLASS_FIELD, typeof(System.String));
            c.Add( CONSTRUCT_CONDITION_FIELD, typeof(System.String));
            c.Add( TERRAIN_FIELD, typeof(System.String));
            // The ratio columns default to 0, so a row with no ratios set reads as all zeros
            // rather than DBNull.
            c.Add( OTHER_PROJECT_FIELD, typeof(System.Double)).DefaultValue = 0;           
            c.Add( TOTAL_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0;              
            c.Add( EQUIP_FIELD, typeof(System.Double)).DefaultValue = 0;                 
            c.Add( OCCUPY_FOR_EVER_FIELD, typeof(System.Double)).DefaultValue = 0;               
            c.Add( OCCUPY_TEMP_FIELD, typeof(System.Double)).DefaultValue = 0;                  
            c.Add( BREAK_FIELD, typeof(System.Double)).DefaultValue = 0;                 
            c.Add( RESEARCH_FIELD, typeof(System.Double)).DefaultValue = 0;               
            c.Add( DESIGN_FIELD, typeof(System.Double)).DefaultValue = 0;                 
            c.Add( POWER_SUPPLY_FIELD, typeof(System.Double)).DefaultValue = 0;               
        }
    }
}
