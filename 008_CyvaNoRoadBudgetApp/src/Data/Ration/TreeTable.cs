using System;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Data.Ration
{
    //定额树型结构的数据表

    public class TreeTable : DataTable
    {
        //定额树型结构的数据表

        ///<summary>
        ///表名定义常数
        ///</summary>
        public const string TABLE_NAME = "定额树数据表";

        ///<summary>
        ///结点标识定义常数
        ///</summary>
        public const string FIELD_ID = "ID";

        ///<summary>
        ///父接结点范围定义常数
        ///</summary>
        public const string FIELD_PARENTID = "ParentID";

        ///<summary>
        ///结点文本定义常数
        ///</summary>
        public const string FIELD_TEXT = "Text";

        ///<summary>
        ///结构序列号定义常数
        ///</summary>
        public const string FIELD_INDEX = "Index";

        ///<summary>
        ///结点数据定义常数
        ///</summary>
        public const string FIELD_TAG = "Tag";

        ///<summary>
        ///树种类型定义常数
        ///</summary>
        public const string FIELD_TYPE = "Type";
        public TreeTable()
        {
            this.Create();
        }
        protected void Create()
        { 
            //构造函数
            //设置表名
            this.TableName = TABLE_NAME;
            //为该表定义字段
            this.Columns.Add(FIELD_ID, typeof(string)).AllowDBNull = false;
            this.Columns.Add(FIELD_PARENTID, typeof(string)).AllowDBNull = true;
            this.Columns.Add(FIELD_TEXT, typeof(string));
            this.Columns.Add(FIELD_INDEX, typeof(int));
            this.Columns.Add(FIELD_TAG, typeof(string));
            this.Columns.Add(FIELD_TYPE, typeof(int));
        }


        // 通过父接结点范围和结点类型获取数据行数组
        public DataRow[] GetRowsByParentID(string parentID, int type)
        {
            string expression = "ParentID='" + (parentID ?? string.Empty).Replace("'", "''") + "' AND Type=" + type;
            // Rows come back sorted by Index. A null parentID matches an empty ParentID string,
            // not a NULL one, so root rows with a NULL parent are not found this way.
            return this.Select(expression, FIELD_INDEX, DataViewRowState.CurrentRows);
        }
        // 加载定额树
        public void Load(string fileName)
        {
            DataSet dataSet = new DataSet();
            // A DataTable can belong to only one DataSet, so this throws if the table is already
            // inside one, for example RationFile. The temporary DataSet lets it go once it is read.
            dataSet.Tables.Add(this);
            try
            {
                dataSet.ReadXml(fileName, XmlReadMode.IgnoreSchema);
            }
            finally
            {
                dataSet.Tables.Remove(this);
            }
        }
        // 保存定额树
        public void Save(string fileName, string dataName)
        {
            // The table name is reset before saving, so a table renamed elsewhere is still written
            // under the standard element name.
            this.TableName = TreeTable.TABLE_NAME;
            DataSet dataSet = new DataSet(dataName);
            // The temporary DataSet holds the table only while it is written.
            dataSet.Tables.Add(this);
            try
            {
                dataSet.WriteXml(fileName, XmlWriteMode.WriteSchema);
            }
            finally
            {
                dataSet.Tables.Remove(this);
            }
        }
    }
}
