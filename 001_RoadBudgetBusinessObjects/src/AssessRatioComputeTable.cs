/*
 * Defines an empty DataTable schema for estimate fee ratios, in which every column holds a double
 * and each new row starts at 0, except the inflation factor, which starts at 1. The constructor
 * names the table and then builds its columns, so a new instance is ready for rows right away.
 * Callers find the columns by the public *_FIELD constants. The *_TEXT constants add a "(%)"
 * suffix to the matching field names and are not used as column names here.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class AssessRatioComputeTable : DataTable
    {
        #region Constant Definations
        /// <summary>
        /// Callers that look the table up by name rely on this value, so changing it breaks those
        /// lookups.
        /// </summary>
        public const string TABLE_NAME = "估算费率";
        public const string TOTAL_PROFIT_TAX_RATIO_FIELD = "综合利税率";
        /// <summary>
        /// Each *_TEXT value equals its *_FIELD value plus "(%)", so it is a separate string and
        /// will not find a column by name.
        /// </summary>
        public const string TOTAL_PROFIT_TAX_RATIO_TEXT = "综合利税率(%)";
        public const string TOTAL_RATIO_FIELD = "综合费率";              
        public const string TOTAL_RATIO_TEXT = "综合费率(%)";              
        public const string EQUIP_FIELD = "设备购置费率";                 
        public const string EQUIP_TEXT = "设备购置费率(%)";     
        public const string OCCUPY_FOR_EVER_FIELD = "永久占地";               
        public const string OCCUPY_FOR_EVER_TEXT = "永久占地(%)";
        public const string OCCUPY_TEMP_FIELD = "临时占地";                  
        public const string OCCUPY_TEMP_TEXT = "临时占地(%)";
        public const string BREAK_FIELD = "拆迁赔偿费率";                 
        public const string BREAK_TEXT = "拆迁赔偿费率(%)";
        public const string RESEARCH_FIELD = "研究试验费率";               
        public const string RESEARCH_TEXT = "研究试验费率(%)";
        public const string DESIGN_FIELD = "勘察设计费率";                 
        public const string DESIGN_TEXT = "勘察设计费率(%)";
        public const string POWER_SUPPLY_FIELD = "供电贴费率";               
        public const string POWER_SUPPLY_TEXT = "供电贴费率(%)";
        public const string OTHER_PROJECT_FIELD = "其他工程指标";             
        public const string OTHER_PROJECT_TEXT = "其他工程指标(%)";
        /// <summary>
        /// The inflation factor has no *_TEXT partner, unlike every other ratio field here.
        /// </summary>
        public const string INFLATION_FACTOR_FIELD = "价格上涨系数";       
        #endregion

        /// <summary>
        /// TableName is set before the columns are built; both are done in the constructor, so no
        /// further call is needed.
        /// </summary>
        public AssessRatioComputeTable()
        {
            // Set table name
            this.TableName = TABLE_NAME;

            // Build table structure
            BuildDataTableColumns();
        }
    
        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;
            // DefaultValue is given as int 0, and DataColumn converts it to the column's Double
            // type, so new rows read 0.0 rather than DBNull.
            c.Add( TOTAL_PROFIT_TAX_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add( TOTAL_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0;              
            c.Add( EQUIP_FIELD, typeof(System.Double)).DefaultValue = 0;                 
            c.Add( OCCUPY_FOR_EVER_FIELD, typeof(System.Double)).DefaultValue = 0;               
            c.Add( OCCUPY_TEMP_FIELD, typeof(System.Double)).DefaultValue = 0;                  
            c.Add( BREAK_FIELD, typeof(System.Double)).DefaultValue = 0;                 
            c.Add( RESEARCH_FIELD, typeof(System.Double)).DefaultValue = 0;               
            c.Add( DESIGN_FIELD, typeof(System.Double)).DefaultValue = 0;                 
            c.Add( POWER_SUPPLY_FIELD, typeof(System.Double)).DefaultValue = 0;               
            c.Add( OTHER_PROJECT_FIELD, typeof(System.Double)).DefaultValue = 0;           
            // The inflation factor starts at 1, while every other column starts at 0.
            c.Add( INFLATION_FACTOR_FIELD, typeof(System.Double)).DefaultValue = 1;      
        }
    }
}
