/*
 * Defines the ration header table. It has a required string ID as primary key, plus company,
 * title, maker, audit and notes as text and a DateTime date, all built by Create when the table is
 * constructed.
 */
using System;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Data.Ration
{
    public class RationHeadTable : DataTable
    {
        //定额表头数据表
        ///<summary>
        ///表名定义常数
        ///</summary>
        public const string TABLE_NAME = "RationHead";

        ///<summary>
        ///表头编号定义常数
        ///</summary>
        public const string FIELD_ID = "ID";

        ///<summary>
        ///表头标题定义常数
        ///</summary>
        public const string FIELD_TITLE = "Title";

        ///<summary>
        ///表头公司定义常数
        ///</summary>
        public const string FIELD_COMPANY = "Company";

        ///<summary>
        ///表头制作人定义常数
        ///</summary>
        public const string FIELD_MAKER = "Maker";

        ///<summary>
        ///表头审核人定义常数
        ///</summary>
        public const string FIELD_AUDIT = "Audit";

        ///<summary>
        ///表头日期定义常数
        ///</summary>
        public const string FIELD_DATE = "Date";

        ///<summary>
        ///表头备注定义常数
        ///</summary>
        public const string FIELD_NOTES = "Notes";

        public RationHeadTable()
        {
            this.Create();
        }
        protected void Create()
        { 
            //构造函数
            //设表名称
            this.TableName = TABLE_NAME;
            //为该表定义字段
            this.Columns.Add(FIELD_ID, typeof(string)).AllowDBNull = false;
            this.Columns.Add(FIELD_COMPANY, typeof(string));
            this.Columns.Add(FIELD_TITLE, typeof(string));
            this.Columns.Add(FIELD_MAKER, typeof(string));
            this.Columns.Add(FIELD_AUDIT, typeof(string));
            // Values stored in this column must convert to DateTime, including those read back
            // from XML.
            this.Columns.Add(FIELD_DATE, typeof(DateTime));
            this.Columns.Add(FIELD_NOTES, typeof(string));
            //为该表定义主键
            DataColumn[] key = { this.Columns[FIELD_ID] };
            // The primary key makes ID unique, so Rows.Find works on it and a second row with the
            // same ID throws a ConstraintException.
            this.PrimaryKey = key;
        }
        
    }
}
