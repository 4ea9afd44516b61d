/*
 * Defines the ration tree table, in which each node has an ID key, a parent ID, a ration code and
 * a name. It uses the same table name as RationIndexTable but carries only four of that table's
 * columns, without the sort number, note or work contents. Parent IDs are plain integers with no
 * relation set, so the stored values alone form the tree.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额树对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RationTreeTable : DataTable
	{
		#region 公共字段
		public const string RATION_TREE_TABLE = "定额树";

        public const string ID_FIELD = "序号"; // 节点ID字段名
        public const string PARENT_ID_FIELD = "父序号"; // 父节点ID字段名
        public const string RATION_NO_FIELD = "定额代号"; // 定额代号字段名
        public const string NAME_FIELD = "名称"; // 名称字段名
		#endregion

		#region 构造函数
        /// <summary>
        /// 新建定额树容器（初始化数据表）
        /// </summary>
        public RationTreeTable()
        {
            TableName = RATION_TREE_TABLE;
            BuildDataTableColumns();
        }
		#endregion

		#region 数据表初始化
        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumnCollection dcc = this.Columns;

            dcc.Add(ID_FIELD, typeof(System.Int32));
            dcc.Add(PARENT_ID_FIELD, typeof(System.Int32));
            dcc.Add(RATION_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));

            // 将节点ID定义为PrimaryKey
            this.PrimaryKey = new DataColumn[] {dcc[ID_FIELD]};
        }
		#endregion
	}
}
