/*
 * Defines the rate table: each rate has its own integer ID and points to a rate standard, a
 * category and a project by their IDs, with a name, a numeric value and a description. Only the ID
 * is keyed. The three reference columns are plain integers with no relation or foreign-key
 * constraint set here, so this table does not reject an ID that matches no standard, category or
 * project.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 费率对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RatioTable : DataTable
	{
		#region 公共字段
		public const string RATIO_TABLE="费率";

        public const string ID_FIELD = "序号"; // 费率ID字段名
        public const string RATIO_STANDARD_ID_FIELD = "费率标准序号"; // 费率标准ID字段名
        public const string RATIO_CATEGORY_ID_FIELD = "费率类别序号"; // 费率类别ID字段名
        public const string RATIO_PROJECT_ID_FIELD = "费率项目序号"; // 费率项目ID字段名
        public const string NAME_FIELD = "名称"; // 费率名称字段名
        public const string VALUE_FIELD = "数值"; // 费率数值字段名
        public const string DESCRIPTION_FIELD = "描述"; // 费率描述字段名
		#endregion

		#region 构造函数
        /// <summary>
        /// 新建一个费率容器（初始化数据表）
        /// </summary>
        public RatioTable()
        {
            TableName = RATIO_TABLE;
            BuildDataTableColumns();
        }
		#endregion

		#region 数据表初始化
        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumn workDC;
            DataColumnCollection dcc;

            dcc = this.Columns;

            // 添加用于显示的列
            dcc.Add(ID_FIELD, typeof(System.Int32));
            dcc.Add(RATIO_STANDARD_ID_FIELD, typeof(System.Int32));
            dcc.Add(RATIO_CATEGORY_ID_FIELD, typeof(System.Int32));
            dcc.Add(RATIO_PROJECT_ID_FIELD, typeof(System.Int32));
            dcc.Add(NAME_FIELD, typeof(System.String));
            // The rate value is a double; a row added without it holds DBNull.
            dcc.Add(VALUE_FIELD, typeof(System.Double));
            dcc.Add(DESCRIPTION_FIELD, typeof(System.String));

            // 将费率ID定义为PrimaryKey
            workDC = dcc[ID_FIELD];
            // The primary key keeps IDs unique and lets Rows.Find look up a rate by its ID.
            this.PrimaryKey = new DataColumn[] {workDC};
        }
		#endregion

	}
}
