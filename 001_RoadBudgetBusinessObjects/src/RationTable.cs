/*
 * Defines the ration table: an integer ID key, a code, a name, a unit, labour, material and
 * machine factors, and a description. Each factor defaults to 1, so a ration added without factors
 * carries 1 in all three instead of DBNull. The ID is not generated automatically, so callers must
 * supply it, and it must be unique.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RationTable : DataTable
	{
		#region 公共字段
		public const string RATION_TABLE = "定额";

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
        /// 新建定额容器（初始化数据表）
        /// </summary>
        public RationTable()
        {
            TableName = RATION_TABLE;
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
            dcc.Add(RATION_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(UNIT_FIELD, typeof(System.String));
            // DataColumn converts the int 1 to the column's double type, so the stored default is
            // 1.0; the next two columns work the same way.
            dcc.Add(HUMAN_FACTOR_FIELD, typeof(System.Double)).DefaultValue = 1;
            dcc.Add(MATERIAL_FACTOR_FIELD, typeof(System.Double)).DefaultValue = 1;
            dcc.Add(MACHINE_FACTOR_FIELD, typeof(System.Double)).DefaultValue = 1;
            // The description has no default, so it stays DBNull unless it is set.
            dcc.Add(DESCRIPTION_FIELD, typeof(System.String));

            // 将定额ID定义为PrimaryKey
            this.PrimaryKey = new DataColumn[] {dcc[ID_FIELD]};
        }
		#endregion

		#region 序列化/反序列化
        /// <summary>
        /// Deserialization constructor; it skips BuildDataTableColumns because the columns,
        /// defaults and key are restored with the data.
        /// </summary>
        protected RationTable(SerializationInfo info,StreamingContext context):base(info,context)
        {
        }
		#endregion
	}
}
