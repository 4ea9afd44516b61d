/*
 * Defines a DataTable schema that holds settings as four boolean flags and one int interval, with
 * defaults that a new row picks up. The constructor names the table and builds the columns. No
 * rows are created here, so a caller must add one before any option can be read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 选项类
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class OptionsTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string TABLE_NAME = "选项表";

        ////////////////////////////////////////////////////////////////////////////////
        //// Fields
        public const string INTELLI_SENSE_RATION_NO_FIELD = "智能感应定额号";
        public const string UNIT_FACTOR_FIELD = "单位系数影响";
        public const string FOLLOW_PROJECT_QTY_FIELD = "工程量跟随";
        public const string AUTO_SAVE_FIELD = "自动存盘";
        public const string AUTO_SAVE_TIME_SPAN_FIELD = "时间间隔";

		////////////////////////////////////////////////////////////////////////////////
		//// Constructor
		public OptionsTable()
		{
			this.TableName = TABLE_NAME;
			this.BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			System.Data.DataColumnCollection columns;
			columns = this.Columns;
			
			// Columns.Add returns the new DataColumn, so the default is set in the same statement;
			// NewRow then yields true, false, false, true and 10 for the five columns.
			columns.Add(INTELLI_SENSE_RATION_NO_FIELD, typeof(bool)).DefaultValue = true;
			columns.Add(UNIT_FACTOR_FIELD, typeof(bool)).DefaultValue = false;
			columns.Add(FOLLOW_PROJECT_QTY_FIELD, typeof(bool)).DefaultValue = false;
            columns.Add(AUTO_SAVE_FIELD, typeof(bool)).DefaultValue = true;
            columns.Add(AUTO_SAVE_TIME_SPAN_FIELD, typeof(int)).DefaultValue = 10;
        }
	}//End of Class
}
