/*
 * Builds a view table that lists, for each ration, the mixture rations it uses: the owning ration
 * ID, the mixture ration's ID, code, name and unit, and the quantity consumed. The table has no
 * key or constraint, so one ration can list many mixture rations, and repeated pairs are not
 * rejected.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额所用混合料定额对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RationMixtureRationTable : DataTable
    {
        #region 公共字段
        public const string RATION_MIXTURE_RATION_TABLE = "混合料定额视图";

        public const string RATION_ID_FIELD = "定额序号";
        public const string MIXTURE_RATION_ID_FIELD = "配比定额序号";
        public const string MIXTURE_RATION_NO_FIELD = "定额代号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "消耗量";
        #endregion

        #region 构造函数
        /// <summary>
        /// 新建RationMixtureRationTable实例
        /// </summary>
        public RationMixtureRationTable()
        {
            TableName = RATION_MIXTURE_RATION_TABLE;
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
            dcc.Add(MIXTURE_RATION_ID_FIELD, typeof(System.Int32));
            // The mixture ration's code is stored under the column name 定额代号, the same name
            // RationTable uses for its own code column.
            dcc.Add(MIXTURE_RATION_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(UNIT_FIELD, typeof(System.String));
            dcc.Add(QUANTITY_FIELD, typeof(System.Double));
        }
        #endregion

        #region 序列化/反序列化
        /// <summary>
        /// Deserialization constructor; the columns come from the serialized data.
        /// </summary>
        protected RationMixtureRationTable(SerializationInfo info,StreamingContext context):base(info,context)
        {
        }
        #endregion
    }
}
