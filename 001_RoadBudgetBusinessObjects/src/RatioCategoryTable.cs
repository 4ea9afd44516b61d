/*
 * Defines the rate category table as a simple list of IDs and names. The integer ID is the primary
 * key, so it must be unique and non-null, and rows can be found with Rows.Find. The ID is not
 * generated automatically, so callers supply it.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 费率类别对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RatioCategoryTable : DataTable
	{
		#region 公共字段
		public const string RATIO_CATEGORY_TABLE="费率类别";
        public const string ID_FIELD = "序号"; // 类别ID的字段名称
        public const string NAME_FIELD = "名称"; // 类别名称的字段名称
		#endregion

		#region 构造函数
        /// <summary>
        /// 新建一个类别容器（初始化数据表）
        /// </summary>
        public RatioCategoryTable()
        {
            TableName = RATIO_CATEGORY_TABLE;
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
            // Names have no uniqueness rule, so two categories may share a name, and a name may be
            // left as DBNull.
            dcc.Add(NAME_FIELD, typeof(System.String));

            // 将类别ID定义为PrimaryKey
            workDC = dcc[ID_FIELD];
            this.PrimaryKey = new DataColumn[] {workDC};

        }
		#endregion


	}
}
