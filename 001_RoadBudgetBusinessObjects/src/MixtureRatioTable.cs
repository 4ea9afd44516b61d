/*
 * Builds a view table for mixture ratios that joins a ration ID with a resource's ID, code, name
 * and unit, plus two ratio values. RATION_RATIO_FIELD holds the ratio given by the ration, and
 * RATIO_FIELD holds the adjusted result; both are doubles. No key or constraint is set, so
 * repeated ration and resource pairs are kept just as callers add them, and any column may hold
 * DBNull.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 混合料配比对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class MixtureRatioTable : System.Data.DataTable
    {
        #region 公共字段
        public const string MIXTURE_RATIO_TABLE = "混合料配比视图";

        // 对应的定额属性字段
        public const string RATION_ID_FIELD = "定额序号";
        
        // 对应的资源属性字段
        public const string RESOURCE_ID_FIELD = "资源序号";
        public const string RESOURCE_NO_FIELD = "资源代号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";

        // 混合料配比对应的属性字段
        public const string RATION_RATIO_FIELD = "定额配比";
        public const string RATIO_FIELD = "调整结果";
        #endregion

        #region 构造函数
        /// <summary>
        /// 新建MixtureRatioTable实例
        /// </summary>
        public MixtureRatioTable()
        {
            TableName = MIXTURE_RATIO_TABLE;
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
            dcc.Add(RESOURCE_NO_FIELD, typeof(System.String));
            dcc.Add(NAME_FIELD, typeof(System.String));
            dcc.Add(UNIT_FIELD, typeof(System.String));

            dcc.Add(RATION_RATIO_FIELD, typeof(System.Double));
            dcc.Add(RATIO_FIELD, typeof(System.Double));
        }
        #endregion

        #region 序列化/反序列化
        /// <summary>
        /// Deserialization constructor; the columns are restored from the serialized data rather
        /// than rebuilt by BuildDataTableColumns.
        /// </summary>
        protected MixtureRatioTable(SerializationInfo info,StreamingContext context):base(info,context)
        {
        }
        #endregion
    }
}
