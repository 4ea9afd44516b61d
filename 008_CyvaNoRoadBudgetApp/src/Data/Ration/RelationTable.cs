/*
 * Stores links from a ration definition (LKEY, the definition's UUID) to a resource (RKEY, its
 * GUID), each with a double quantity. It provides add, set, remove and lookup by left key. The
 * table has no primary key, so only AddRelation's existence check keeps one row per LKEY/RKEY
 * pair. SetRelation and the lookups filter with Select or a DataView on the same quote-escaped
 * string expressions.
 */
using System;
using System.Data;
using CyvaNo.RoadBudgetApp.Object.Ration;
using CyvaNo.RoadBudgetApp.Object;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.ApplicationFramework.Budget;


namespace CyvaNo.RoadBudgetApp.Data.Ration
{
    public class RelationTable : DataTable
    {//维护定额定义单元和资源的关联关系
        ///<summary>
        /// 表名定义常数
        ///</summary>
        public const string TABLE_NAME = "Relations";

        ///<summary>
        ///右边项定义常数
        ///</summary>
        public const string FIELD_RIGHTKEY = "RKEY";

        ///<summary>
        ///左边项定义常数
        ///</summary>
        public const string FIELD_LEFTKEY = "LKEY";

        ///<summary>
        ///值域定义常数
        ///</summary>
        public const string FIELD_VALUE = "Value";
        public RelationTable()
        {
            this.Create();
        }
        protected void Create()
        { 
            //构造函数
            this.TableName = TABLE_NAME;
            this.Columns.Add(FIELD_RIGHTKEY, typeof(string)).AllowDBNull = false;
            this.Columns.Add(FIELD_LEFTKEY, typeof(string)).AllowDBNull = false;
            // A new row's quantity defaults to 0 when none is given.
            this.Columns.Add(FIELD_VALUE, typeof(double)).DefaultValue = 0;
        }
        /// <summary>
        /// 移除对象关系
        /// </summary>
        public void RemoveRelatons(string LKEY)
        {
            // A null key is matched as the empty string, and Select skips rows already marked
            // deleted.
            DataRow[] rows = this.Select("LKEY='" + (LKEY ?? string.Empty).Replace("'", "''") + "'");
            if (rows.Length > 0)
            {
                foreach (DataRow row in rows)
                {
                    row.Delete();
                }
            }
            // AcceptChanges commits every pending change in the table, not only these deletions.
            // Deleted rows are removed for good, and added or edited rows become Unchanged.
            this.AcceptChanges();
        }
        /// <summary>
        /// 增加关系集
        /// </summary>
        public bool AddRelation(string LKEY, string RKEY, double v)
        {
            String expression = "LKEY='" + (LKEY ?? string.Empty).Replace("'", "''") + "' AND RKEY='" + (RKEY ?? string.Empty).Replace("'", "''") + "'";
            DataRow[] rows = this.Select(expression);
            // An existing pair is left untouched and false is returned. For example,
            // AddRelation("A","R1",2) followed by AddRelation("A","R1",3) keeps the value 2.
            if (rows.Length == 0)
            {
                DataRow newRow = this.NewRow();
                newRow[FIELD_LEFTKEY] = LKEY;
                newRow[FIELD_RIGHTKEY] = RKEY;
                newRow[FIELD_VALUE] = v;
                this.Rows.Add(newRow);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置关系集合
        /// </summary>
        public bool SetRelation(string LKEY, string RKEY, double v)
        {
            string expression = "LKEY='" + (LKEY ?? string.Empty).Replace("'", "''") + "' AND RKEY='" + (RKEY ?? string.Empty).Replace("'", "''") + "'";
            DataRow[] rows = this.Select(expression);
            // Only an exact single match is updated. No match, or duplicate rows for the pair,
            // returns false and changes nothing.
            if (rows.Length == 1)
            {
                DataRow row = rows[0];
                row[FIELD_LEFTKEY] = LKEY;
                row[FIELD_RIGHTKEY] = RKEY;
                row[FIELD_VALUE] = v;
                return true;
            }
            return false;
        }


        private JT_RelationObject RowToObject(DataRow row)
        {
            // 将数据行映射为关系集对象
            if (row == null)
            {
                return null;
            }
            JT_RelationObject obj = new JT_RelationObject();
            obj.LeftKey = row[FIELD_LEFTKEY].ToString();
            obj.RightKey = row[FIELD_RIGHTKEY].ToString();
            obj.RelatedValue = AppHelper.ConvertToDouble(row[FIELD_VALUE].ToString());
            return obj;
        }
        // 为左主键定义创建视图
        public DataView GetRelations(string LKEY)
        {
            String expression = "LKEY='" + (LKEY ?? string.Empty).Replace("'", "''") + "'";
            // CurrentRows leaves out deleted rows, and the empty sort string applies no sort
            // order.
            return new DataView(this, expression, string.Empty, DataViewRowState.CurrentRows);
        }
        // 通过左主键获取关系集对象(集合)
        public RelationObjectCollection GetObjectsByLeftKey(string LKEY)
        {
            DataView view = this.GetRelations(LKEY);
            RelationObjectCollection coll = new RelationObjectCollection();
            foreach (DataRowView rowView in view)
            {
                // Each row in the view is mapped through RowToObject, so the returned collection
                // keeps the view's row order.
                JT_RelationObject obj = this.RowToObject(rowView.Row);
                if (obj != null)
                {
                    coll.Add(obj);
                }
            }
            return coll;
        }
    }
}
