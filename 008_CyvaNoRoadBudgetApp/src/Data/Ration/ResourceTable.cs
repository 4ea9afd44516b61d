/*
 * Holds the resource catalogue, keyed by GUID, with Chinese column names, and maps rows to
 * JT_ResourceObject. A resource can be found three ways: by GUID through the primary key, by name
 * and unit through a filter, or by scanning every row for one that LogicEquals a given object.
 */
using System;
using System.Data;
using CyvaNo.RoadBudgetApp.Object.Ration;
using CyvaNo.RoadBudgetApp.Object;
using CyvaNo.ApplicationFramework.Common;

namespace CyvaNo.RoadBudgetApp.Data.Ration
{
    //资源信息的DataTable

    public class ResourceTable : DataTable
    {
        ///资源信息定义常数
        ///<summary>
        /// 表名定义常数
        /// </summary>
        public const string TABLE_NAME = "资源表";

        ///<summary>
        ///资源代号定义常数
        ///</summary>
        public const string FIELD_SYMBOL = "资源代号";

        ///<summary>
        ///资源名称定义常数
        ///</summary>
        public const string FIELD_NAME = "名称和规格";

        ///<summary>
        ///资源单位定义常数
        ///</summary>
        public const string FIELD_UNIT = "单位";

        ///<summary>
        ///资源定额价定义常数
        ///</summary>
        public const string FIELD_PRICE = "定额价";

        ///<summary>
        ///资源类别定义常数
        ///</summary>
        public const string FIELD_CATEGORY = "类别";

        ///<summary>
        ///资源编号定义常数
        ///</summary>
        public const string FIELD_UUID = "GUID";
        public ResourceTable()
        {
            // The table name is set before Create adds the columns. RationFile.GetResourceTable
            // finds the table by this name.
            this.TableName = TABLE_NAME;
            this.Create();
        }
        private void Create()
        {
            //构造函数
            DataColumnCollection columns = this.Columns;
            columns.Add(FIELD_UUID, typeof(string));
            columns.Add(FIELD_SYMBOL, typeof(string));
            columns.Add(FIELD_NAME, typeof(string));
            columns.Add(FIELD_UNIT, typeof(string));
            columns.Add(FIELD_PRICE, typeof(double));
            columns.Add(FIELD_CATEGORY, typeof(string));
            DataColumn[] key = { this.Columns[FIELD_UUID] };
            // Setting the primary key makes GUID non-null and unique, even though the column was
            // added without those settings.
            this.PrimaryKey = key;
        }

        private JT_ResourceObject RowToObject(DataRow row)
        {
            if (row == null)
            {
                return null;
            }
            JT_ResourceObject obj = new JT_ResourceObject(row[FIELD_UUID].ToString());
            
            obj.Name = row[FIELD_NAME].ToString();
            obj.Price = AppHelper.ConvertToDouble(row[FIELD_PRICE].ToString());
            obj.Symbol = row[FIELD_SYMBOL].ToString();
            obj.CateGory = row[FIELD_CATEGORY].ToString();
            obj.Unit = row[FIELD_UNIT].ToString();
            
            return obj;
        }
        //通过资源标识获取资源行数组
        public DataRow[] GetResource(string name, string unit)
        {
            // The filter names the columns literally, matching FIELD_NAME and FIELD_UNIT. Nothing
            // makes name and unit unique, so several rows may come back.
            string expression = "名称和规格='" + (name ?? string.Empty).Replace("'", "''") + "' AND 单位='" + (unit ?? string.Empty).Replace("'", "''") + "'";
            return this.Select(expression);
        }
        //通过资源主键获取资源数据行
        public DataRow GetResource(string UniqueID)
        {
            // Returns null when no row has that GUID.
            return this.Rows.Find(UniqueID);
        }
        // 通过资源逻辑标识获取资源对象
        public JT_ResourceObject GetObjectByLogic(JT_ResourceObject objWithLogic)
        {
            // Each row is mapped to an object in turn, and the first whose name and unit equal the
            // argument's is returned. The cost grows with the table size, and null comes back when
            // nothing matches.
            foreach (DataRow row in this.Rows)
            {
                JT_ResourceObject obj = this.RowToObject(row);
                if (obj.LogicEquals(objWithLogic))
                {
                    return obj;
                }
            }
            return null;
        }
        // 通过资源主键获取资源对象
        public JT_ResourceObject GetObjectByID(string UniqueID)
        {
            DataRow row = this.GetResource(UniqueID);//根据资源主键查找资源数据行
            return this.RowToObject(row);
        }
    }
}   
