/*
 * Builds the schema for the freight-rate ration resource table, in which each row links a ration
 * ID to a resource ID and the quantity consumed. No primary key or constraint is set, so the same
 * ration and resource pair may appear more than once, and every column accepts DBNull.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 运费，材料预算价格运费定额对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class FreightRationResourceTable : System.Data.DataTable
	{
		#region 公共字段
		public const string FREIGHT_RATION_RESOURCE_TABLE="材料运价定额资源";

        public const string RATION_ID_FIELD = "定额序号"; // 所属材料运价定额
        public const string RESOURCE_ID_FIELD = "资源序号"; // 资源
        public const string QUANTITY_FIELD = "数量"; // 该资源的消耗量
		#endregion

		#region 构造函数
        /// <summary>
        /// 新建材料运价定额资源容器（初始化数据表）
        /// </summary>
        public FreightRationResourceTable()
        {
            TableName = FREIGHT_RATION_RESOURCE_TABLE;
            BuildDataTableColumns();
        }
		#endregion

		#region 数据表初始化
        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumnCollection dcc;

            dcc = this.Columns;

            // 添加用于显示的列
            dcc.Add(RATION_ID_FIELD, typeof(System.Int32));
            dcc.Add(RESOURCE_ID_FIELD, typeof(System.Int32));
            // Quantity is a double, so fractional consumption amounts are kept.
            dcc.Add(QUANTITY_FIELD, typeof(System.Double));
        }
		#endregion

	}
}
