/*
 * Holds the ration file as an ADO.NET DataSet of six tables and turns rows into domain objects.
 * RationContextTable stores ration definitions keyed by UUID and maps a row to a
 * JT_RationContextObject. RationFile creates all six tables, hands each one out by table name, and
 * reads and writes the whole set as XML. To build a RationObject it follows the definition's UUID
 * through RelationTable (as LKEY) to resource GUIDs (RKEY) in ResourceTable. The getters only work
 * while each table keeps the name set in its own constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CyvaNo.ApplicationFramework.Budget;
using CyvaNo.RoadBudgetApp.Object;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.RoadBudgetApp.Object.Ration;
using CyvaNo.RoadBudgetApp.Data;


namespace CyvaNo.RoadBudgetApp.Data.Ration
{
    //持久化定额定义(包括定义的分类以及分类的值域)
    public class RationContextTable : DataTable
    {
        //定额定义数据表（由系统设计人员维护) 
        public const string TABLE_NAME = "RationContext";
        //主键
        public const string FIELD_ID = "UUID";
        //定额名称
        public const string FIELD_TITLE = "Title";
        //符号名称
        public const string FIELD_SYMBOL = "Symbol";
        //内涵
        public const string FIELD_CONTENTS = "Contents";
        //单位
        public const string FIELD_UNIT = "Unit";
        //因子
        public const string FIELD_FACTOR = "Factor";
        public RationContextTable()
        {
            this.Create();
        }
        protected void Create()
        { 
            //构造函数
            this.TableName = TABLE_NAME;
            // UUID is non-null and also the primary key. That lets Rows.Find in GetObjectByID
            // locate a row, and adding a second row with an existing UUID throws a
            // ConstraintException.
            this.Columns.Add(FIELD_ID, typeof(string)).AllowDBNull = false;
            this.Columns.Add(FIELD_TITLE, typeof(string));
            this.Columns.Add(FIELD_SYMBOL, typeof(string));
            this.Columns.Add(FIELD_CONTENTS, typeof(string));
            this.Columns.Add(FIELD_UNIT, typeof(string));
            // New rows get a factor of 1 unless one is given.
            this.Columns.Add(FIELD_FACTOR, typeof(double)).DefaultValue = 1;
            DataColumn[] key = { this.Columns[FIELD_ID] };
            this.PrimaryKey = key;
        }

        public JT_RationContextObject RowToObject(DataRow row)
        {
            //行对象映射阳定额定义对象
            if (row == null)
            {
                return null;
            }
            else
            {
                //构造定额定义对象
                JT_RationContextObject obj = new JT_RationContextObject(row[FIELD_ID].ToString());
                // Empty cells hold DBNull, whose ToString is an empty string, so missing text
                // fields become empty strings rather than null.
                obj.Name = row[FIELD_TITLE].ToString();
                obj.Symbol = row[FIELD_SYMBOL].ToString();
                obj.Unit = row[FIELD_UNIT].ToString();
                obj.Factor = CyvaNo.ApplicationFramework.Common.AppHelper.ConvertToDouble(row[FIELD_FACTOR].ToString());
                obj.Description = row[FIELD_CONTENTS].ToString();
                return obj;
            }
        }
        // 根据符号定额获取定额定义对象
        public JT_RationContextObject GetObjectBySymbol(string symbol)
        {
            // A null or empty symbol returns null without querying the table.
            if (symbol == null || symbol == string.Empty)
            {
                return null;
            }
            //合并参数
            string expression = "Symbol='" + symbol.Replace("'", "''") + "'";
            // Doubling single quotes keeps the symbol a single literal in the filter, e.g. O'B
            // becomes Symbol='O''B'. Symbol is not constrained unique, so when several rows match,
            // only the first row Select returns is mapped.
            DataRow[] result = this.Select(expression);
            if (result.Length == 0)
            {
                return null;
            }
            return RowToObject(result[0]);
        }

        public JT_RationContextObject GetObjectByID(string UniqueID)
        {
            // Find searches the UUID primary key and returns null when no row matches; RowToObject
            // passes that null through.
            DataRow row = this.Rows.Find(UniqueID);
            return this.RowToObject(row);
        }
    }
    //定额文件数据集(XSD或者XML),主要由系统设计人员维护

    public class RationFile : DataSet
    {

        public RationFile()
        {
            this.Create();
        }
        protected void Create()
        {
            //构造函数
            this.DataSetName = "CyvaNo.RoadBudgetApp.Design.RationFile";
            // Each table sets its own TableName in its constructor, and the getters below rely on
            // those names to find the tables again.
            TreeTable treeTable = new TreeTable();
            RationClassTable classTable = new RationClassTable();
            RationHeadTable headTable = new RationHeadTable();
            ResourceTable resourceTable = new ResourceTable();
            RationContextTable contextTable = new RationContextTable();
            RelationTable relationTable = new RelationTable();
            this.Tables.Add(treeTable);
            this.Tables.Add(classTable);
            this.Tables.Add(headTable);
            this.Tables.Add(resourceTable);
            this.Tables.Add(contextTable);
            this.Tables.Add(relationTable);
        }


        // 获取定额分类数据表
        public RationClassTable GetClassTable()
        {
            // This getter uses a literal name; the as cast yields null if no table of that name
            // and type is present.
            return this.Tables["RationClass"] as RationClassTable;
        }
        ///<summary>
        /// 获取定额表头数据
        ///</summary>
        public RationHeadTable GetHeadTable()
        {
            return this.Tables[RationHeadTable.TABLE_NAME] as RationHeadTable;
        }
        ///<summary>
        ///获取资源数据表
        ///</summary>
        public ResourceTable GetResourceTable()
        {
            return this.Tables[ResourceTable.TABLE_NAME] as ResourceTable;
        }
        ///<summary>
        ///获取定额树数据表
        ///</summary>
        public TreeTable GetTreeTable()
        {
            return this.Tables[TreeTable.TABLE_NAME] as TreeTable;
        }
        ///<summary>
        ///获取定额定义数据表
        ///</summary>
        public RationContextTable GetContextTable()
        {
            return this.Tables[RationContextTable.TABLE_NAME] as RationContextTable;
        }
        ///<summary>
        ///获取定额(单元)资源构成表
        ///</summary>
        public RelationTable GetRelationTable()
        {
            return this.Tables[RelationTable.TABLE_NAME] as RelationTable;
        }

        //替换定额树数据表
        public void UpdateTreeTable(TreeTable treeTable)
        {
            // The replacement must carry TreeTable.TABLE_NAME for GetTreeTable to find it. It must
            // not already belong to another DataSet, or Tables.Add throws.
            this.Tables.Remove(TreeTable.TABLE_NAME);
            this.Tables.Add(treeTable);
        }
        //检查资源是否被定额引用
        public bool CheckResouceInUse(string id)
        {
            // RKEY holds the resource GUID in each relation row. A null id is searched as an empty
            // string, and any current row naming the resource counts as a use.
            string expression = "RKEY='" + (id ?? string.Empty).Replace("'", "''") + "'";
            return this.GetRelationTable().Select(expression).Length > 0;
        }

        //加载定额文件
        public void LoadData(string fileName)
        {
            // IgnoreSchema reads rows into the tables and columns that Create built and drops
            // elements that match none of them. The new rows are added alongside any already
            // present.
            this.ReadXml(fileName, XmlReadMode.IgnoreSchema);
        }
        //保存定额数据
        public void SaveData(string fileName)
        {
            // WriteSchema writes the schema into the same file as the data.
            this.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }
        //加载定额定义及其资源列表
        public RationObject GetObjectBySymbol(string symbol)
        {
            //获取定额定义
            JT_RationContextObject contextObj = this.GetContextTable().GetObjectBySymbol(symbol);
            // An unknown or empty symbol yields null rather than an empty ration.
            if (contextObj == null)
            {
                return null;
            }

            //获取定额资源
            ResourceObjectCollection resColl = new ResourceObjectCollection();
            // The collection is handed to the RationObject while still empty; the loop below adds
            // the resources to it.
            RationObject rationObj = new RationObject(contextObj, resColl);

            //通过关系表格获取关系集对象
            RelationObjectCollection relationColl = this.GetRelationTable().GetObjectsByLeftKey(contextObj.UniqueID);
            //遍历关系集对象
            foreach (RelationObject from in relationColl)
            {
                //通过关系集对象的右边主键获取资源集对象
                JT_ResourceObject resource = this.GetResourceTable().GetObjectByID(from.RightKey);
                if (resource != null)
                {
                    // A relation whose RKEY has no matching resource row is skipped. For example,
                    // with links A→R1 value 2.5 and A→R9 where R9 is absent, only R1 is added,
                    // increased by 2.5.
                    resColl.Add(resource);
                    //增加资源消耗(资源消耗可以重复)
                    rationObj.IncreaseResource(resource, CyvaNo.ApplicationFramework.Common.AppHelper.ConvertToDouble(from.RelatedValue.ToString()));
                }
            }
            return rationObj;
        }
    }
}
