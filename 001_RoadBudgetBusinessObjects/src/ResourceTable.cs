/*
 * Defines the resource table with an auto-numbered integer key, a code, a name, a category ID, a
 * unit, and the ration and budget unit prices. Code, name and unit may not be null, codes must be
 * unique, and adding a second row with the same name and unit raises a ConstraintException. Its
 * columns and rules match AssistantResourceComputeTable, except that it has no flag column.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 资源对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable]
	public class ResourceTable : DataTable
	{
        #region 公共常量
        public const string RESOURCE_TABLE="资源";

        // 资源属性字段
        public const string ID_FIELD = "序号"; // 资源ID字段名
        public const string RESOURCE_NO_FIELD = "资源代号"; // 资源代号字段名
        public const string NAME_FIELD = "名称"; // 资源名称字段名
        public const string RESOURCE_CATEGORY_ID_FIELD = "资源类别序号"; // 资源类别ID字段名
        public const string UNIT_FIELD = "单位"; // 资源单位字段名
        public const string RATION_UNIT_PRICE_FIELD = "定额单价"; // 资源单价字段名
        public const string BUDGET_UNIT_PRICE_FIELD = "预算单价"; // 预算资源单价字段名
 
        // 用户资源的起始ID
        public const int USER_ID = 10000;
        #endregion

        #region 构造函数
        /// <summary>
        /// 新建ResourceTable实例
        /// </summary>
        public ResourceTable()
        {
            TableName = RESOURCE_TABLE;
            BuildDataTableColumns();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumn workDC;
            DataColumnCollection dcc;
            DataColumn[] primaryKeys;
            UniqueConstraint constraint;
            
            dcc = this.Columns;

            // 添加用于显示的列
            dcc.Add(ID_FIELD, typeof(System.Int32));
            dcc.Add(RESOURCE_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(RESOURCE_CATEGORY_ID_FIELD, typeof(System.Int32));
            dcc.Add(UNIT_FIELD, typeof(System.String));
            dcc.Add(RATION_UNIT_PRICE_FIELD, typeof(System.Double));
            dcc.Add(BUDGET_UNIT_PRICE_FIELD, typeof(System.Double));

            // 指定资源代号的唯一性
            dcc[RESOURCE_NO_FIELD].Unique = true;
            // Because code, name and unit are non-null, adding a row that lacks any of them fails.
            dcc[RESOURCE_NO_FIELD].AllowDBNull = false;
            dcc[NAME_FIELD].AllowDBNull = false;
            dcc[UNIT_FIELD].AllowDBNull = false;

            // 设置本列自增
            DataColumn dc = dcc[ID_FIELD];
            dc.AutoIncrement = true;
            // The seed applies only to generated keys: the first row added without an ID gets
            // 10000 and the next gets 10001, while rows that bring their own IDs keep them.
            dc.AutoIncrementSeed = USER_ID; // 用户资源的ID从10000开始

            // 指定ID字段为主键，兼本表的序号
            workDC = dcc[ID_FIELD];
            primaryKeys = new DataColumn[] {workDC};
            this.PrimaryKey = primaryKeys;

            // Name and unit are checked as a pair, so two rows with the same name but different
            // units are both allowed.
            primaryKeys = new DataColumn[] {dcc[NAME_FIELD], dcc[UNIT_FIELD]}; // 资源的名称和单位的组合的必须唯一
            constraint = new UniqueConstraint(primaryKeys);
            this.Constraints.Add(constraint);
        }
        #endregion

        #region 序列化/反序列化
        /// <summary>
        /// Deserialization constructor; the columns, key and constraints come from the serialized
        /// data, not from BuildDataTableColumns.
        /// </summary>
        protected ResourceTable(SerializationInfo info,StreamingContext context):base(info,context)
        {
        }
        #endregion
	}
}
