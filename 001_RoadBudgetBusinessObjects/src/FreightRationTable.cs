/*
 * Defines the freight-rate ration table: an integer ID, a code, a name, a unit, separate labour,
 * material and machine factors, and a description. The ID is the only key. Unlike in RationTable,
 * the factor columns have no default value, so a row added without them holds DBNull in those
 * cells.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 材料运价定额对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class FreightRationTable : DataTable
	{
		#region 公共字段
		public const string FREIGHT_RATION_TABLE="材料运价定额";

        public const string ID_FIELD = "序号"; // 定额ID字段名
        public const string RATION_NO_FIELD = "定额代号"; // 定额代号字段名
        public const string NAME_FIELD = "名称"; // 定额名称字段名
        public const string UNIT_FIELD = "单位"; // 定额单位字段名
        public const string HUMAN_FACTOR_FIELD = "人工系数"; // 定额人工系数字段名
        public const string MATERIAL_FACTOR_FIELD = "材料系数"; // 定额材料系数字段名
        public const string MACHINE_FACTOR_FIELD = "机械系数"; // 定额机械系数字段名
        public const string DESCRIPTION_FIELD = "描述"; // 定额描述字段名
		#endregion

		#region 构造函数
        /// <summary>
        /// 新建材料运价定额容器（初始化数据表）
        /// </summary>
        public FreightRationTable()
        {
            TableName = FREIGHT_RATION_TABLE;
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

            // The ID is not auto-incremented, so callers must supply it for every row.
            dcc.Add(ID_FIELD, typeof(System.Int32));
            dcc.Add(RATION_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(UNIT_FIELD, typeof(System.String));
            dcc.Add(HUMAN_FACTOR_FIELD, typeof(System.Double));
            dcc.Add(MATERIAL_FACTOR_FIELD, typeof(System.Double));
            dcc.Add(MACHINE_FACTOR_FIELD, typeof(System.Double));
            dcc.Add(DESCRIPTION_FIELD, typeof(System.String));
 
            // 将定额ID定义为PrimaryKey
            workDC = dcc[ID_FIELD];
            // Making ID the primary key keeps it unique and non-null, lets Rows.Find look up a
            // ration by its ID, and makes adding a row with a duplicate ID throw.
            this.PrimaryKey = new DataColumn[] {workDC};
        }
		#endregion

	}
}
