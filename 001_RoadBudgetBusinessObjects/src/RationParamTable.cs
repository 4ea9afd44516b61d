/*
 * Defines the ration parameter table, which attaches named parameters to a ration through four
 * columns: a ration ID, a 64-bit identifier, a name and a parameter string. The class also lists
 * the known identifiers with their display names. Each identifier is a distinct power of two, so
 * several can be combined into one long value without losing any of them.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额参数对应的DataTable
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class RationParamTable : DataTable
    {
        #region 公共字段
        public const string TABLE_NAME = "定额参数表";

        public const string FIELD_RATION_ID = "定额序号";
        public const string FIELD_ID = "标识";
        public const string FIELD_NAME = "名称";
        public const string FIELD_PARAM = "参数";
        #endregion

        #region 参数标识
        /// <summary>
        /// For example, PARAM_INSIDE | PARAM_MIXTURE is 1 | 4 = 5, and 5 &amp; PARAM_GRAVEL is 0,
        /// so a combined value still shows which flags it contains.
        /// </summary>
        public static readonly long PARAM_INSIDE = 1L;
        public static readonly string NAME_INSIDE = "洞内";
        public static readonly long PARAM_GRAVEL = 2L;
        public static readonly string NAME_GRAVEL = "改砾石";
        public static readonly long PARAM_MIXTURE = 4L;
        public static readonly string NAME_MIXTURE = "集中拌";
        public static readonly long PARAM_PRESS = 8L;
        public static readonly string NAME_PRESS = "压实";
        #endregion

        #region 构造函数
        /// <summary>
        /// 新建RationParamTable实例
        /// </summary>
        public RationParamTable()
        {
            TableName = TABLE_NAME;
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

            dcc.Add(FIELD_RATION_ID, typeof(System.Int32));
            // Int64 matches the long type of the PARAM_ constants, so they can be stored without
            // conversion.
            dcc.Add(FIELD_ID, typeof(System.Int64));
            dcc.Add(FIELD_NAME, typeof(System.String));
            dcc.Add(FIELD_PARAM, typeof(System.String));
        }
        #endregion

        #region 序列化/反序列化
        /// <summary>
        /// Deserialization constructor; the schema is restored from the data.
        /// </summary>
        protected RationParamTable(SerializationInfo info,StreamingContext context):base(info,context)
        {
        }
        #endregion
    }
}
