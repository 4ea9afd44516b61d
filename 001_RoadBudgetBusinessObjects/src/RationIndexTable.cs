/*
 * Defines the ration index tree table, in which each node has an ID, a parent ID, a sort number, a
 * ration code, a name, a note and a work-contents text. Parent links are plain integers with no
 * relation set, so the shape of the tree rests entirely on the values callers store, and the sort
 * number is only a stored value.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额索引对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RationIndexTable : DataTable
	{
		#region 公共字段
		public const string TABLE_NAME = "定额树";

        public const string ID_FIELD = "序号"; // 节点ID字段名
        public const string PARENT_ID_FIELD = "父序号"; // 父节点ID字段名
        public const string RATION_NO_FIELD = "定额代号"; // 定额代号字段名
        public const string NAME_FIELD = "名称"; // 名称字段名
        public const string SORT_ID_FIELD = "排序号"; // 排序号字段名
        public const string NOTE_FIELD = "说明"; // 说明字段名
        public const string WORK_CONTENTS_FIELD = "工作内容"; // 工作内容字段名
		#endregion

		#region 构造函数
        public RationIndexTable()
        {
            Create();
        }
		#endregion

		#region 数据表初始化
        /// <summary>
        /// 初始化数据表
        /// </summary>
        protected void Create()
        {
            // Create sets the table name and adds the columns itself. Because it is protected, a
            // subclass can call it, but a second call on the same instance throws because the
            // columns already exist.
            TableName = TABLE_NAME;

            DataColumnCollection dcc = this.Columns;

            dcc.Add(ID_FIELD, typeof(System.Int32));
            dcc.Add(PARENT_ID_FIELD, typeof(System.Int32));
            dcc.Add(SORT_ID_FIELD, typeof(System.Int32));
            dcc.Add(RATION_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(NOTE_FIELD, typeof(System.String));
            dcc.Add(WORK_CONTENTS_FIELD, typeof(System.String));

            // 将节点ID定义为PrimaryKey
            this.PrimaryKey = new DataColumn[] {dcc[ID_FIELD]};
        }
		#endregion
	}
}
