/*
 * Defines the ration resource table, which links rations to resources: each row pairs a ration ID
 * with a resource ID and the amount of that resource the ration consumes. No key or constraint is
 * set, so the same pair may occur twice, and all three columns accept DBNull.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额资源对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RationResourceTable : DataTable
    {
        #region 公共字段
        public const string RATION_RESOURCE_TABLE = "定额资源";

        public const string RATION_ID_FIELD = "定额序号"; // 所属定额
        public const string RESOURCE_ID_FIELD = "资源序号"; // 资源
        public const string QUANTITY_FIELD = "资源数量"; // 该资源的消耗量
        #endregion

        #region 构造函数
        /// <summary>
        /// 新建RationResourceTable实例
        /// </summary>
        public RationResourceTable()
        {
            TableName = RATION_RESOURCE_TABLE;
            BuildDataTableColumns();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumnCollection dcc = this.Columns;

            dcc.Add(RATION_ID_FIELD, typeof(System.Int32));
            dcc.Add(RESOURCE_ID_FIELD, typeof(System.Int32));
            // Quantity is a double, so fractional amounts such as 0.35 are kept.
            dcc.Add(QUANTITY_FIELD, typeof(System.Double));
        }
        #endregion

        #region 序列化/反序列化
        /// <summary>
        /// Deserialization constructor; the schema comes from the serialized data.
        /// </summary>
        protected RationResourceTable(SerializationInfo info,StreamingContext context):base(info,context)
        {
        }
        #endregion
    }
}
