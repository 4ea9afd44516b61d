/*
 * Defines the machine price table, with one row per machine resource identified by resource ID,
 * code and name. The remaining columns are all doubles: four fixed-cost parts and their total, the
 * machine labour, the fuel, power and water inputs, the road-maintenance fee and tax, and a
 * variable-cost total. Both totals are stored as ordinary columns, and nothing here computes them
 * from their parts.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	[DesignerCategory("Code")]
	[Serializable] public class MachinePriceTable : DataTable
	{
        public const string MACHINE_PRICE_TABLE = "机械价格";
        #region 字段
        public const string RESOURCE_ID_FIELD = "资源序号";
        public const string RESOURCE_NO_FIELD  = "资源代号";
        public const string NAME_FIELD = "名称";
        public const string DEPRECIATION_FEE_FIELD = "折旧费";
        public const string USUAL_REPAIR_FEE_FIELD = "经常修理费";
        public const string MAIN_REPAIR_FEE_FIELD = "大修理费";
        public const string INSTALL_AND_OTHER_EQUIP_FEE_FIELD = "安装拆卸及辅助设施费";
        public const string UNCHANGEABLE_FEE_FIELD = "不变费用";
        public const string HUMAN_FIELD = "机械工";
        public const string GAS_FIELD = "汽油";
        public const string DIESEL_OIL_FIELD = "柴油";
        public const string HEAVY_OIL_FIELD = "重油";
        public const string COAL_FIELD = "煤";
        public const string ELETRICITY_FIELD = "电";
        public const string WATER_FIELD = "水";
        public const string WOOD_FIELD = "木柴";
        public const string MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD = "养路费及车船税";
        public const string CHANGEABLE_FEE_FIELD = "可变费用";
        #endregion

        public MachinePriceTable()
        {
            TableName = MACHINE_PRICE_TABLE;
            BuildDataTableColumns();
        }

        /// <summary>
        /// No primary key, uniqueness or non-null rule is set, so duplicate resource IDs and empty
        /// cells are accepted. Lookups must use Select or a scan, because Rows.Find needs a primary
        /// key.
        /// </summary>
        private void BuildDataTableColumns()
        {
            DataColumnCollection cols = this.Columns;
            cols.Add(RESOURCE_ID_FIELD, typeof(System.Int32));
            cols.Add(RESOURCE_NO_FIELD, typeof(System.String));
            cols.Add(NAME_FIELD, typeof(System.String));
            cols.Add(DEPRECIATION_FEE_FIELD, typeof(System.Double));
            cols.Add(USUAL_REPAIR_FEE_FIELD, typeof(System.Double));
            cols.Add(MAIN_REPAIR_FEE_FIELD, typeof(System.Double));
            cols.Add(INSTALL_AND_OTHER_EQUIP_FEE_FIELD, typeof(System.Double));
            // The fixed-cost total is stored, not derived: the column has no Expression, so
            // editing one of the parts does not update it.
            cols.Add(UNCHANGEABLE_FEE_FIELD, typeof(System.Double));
            cols.Add(HUMAN_FIELD, typeof(System.Double));
            cols.Add(GAS_FIELD, typeof(System.Double));
            cols.Add(DIESEL_OIL_FIELD, typeof(System.Double));
            cols.Add(HEAVY_OIL_FIELD, typeof(System.Double));
            cols.Add(COAL_FIELD, typeof(System.Double));
            cols.Add(ELETRICITY_FIELD, typeof(System.Double));
            cols.Add(WATER_FIELD, typeof(System.Double));
            cols.Add(WOOD_FIELD, typeof(System.Double));
            cols.Add(MAINTAIN_ROAD_FEE_AND_USE_TAX_FIELD, typeof(System.Double));
            // The variable-cost total is likewise a plain stored value with no Expression.
            cols.Add(CHANGEABLE_FEE_FIELD, typeof(System.Double));
        }
	}
}
