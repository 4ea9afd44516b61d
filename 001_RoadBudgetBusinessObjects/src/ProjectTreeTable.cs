/*
 * Defines the project tree as a self-referencing DataTable, where each row names its parent
 * through PARENT_ID_FIELD and is keyed by an auto-increment ID_FIELD. The integer PROPERTY_FIELD
 * packs several flags. The low bits forbid edit, delete, add peer or add child when set. Bits 0x10
 * to 0x40 mark no inheritance, amortization and a specific temp fee. The 0xf00 nibble holds the
 * amortization mode. Static helpers test a raw property value, and instance helpers read or
 * rewrite a single flag on a row while keeping the other bits.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class ProjectTreeTable : DataTable
    {
        /// <summary>
        /// These four bits are prohibitions: a set bit denies the action, so the Allow* helpers
        /// return the negation.
        /// </summary>
        public static readonly int EDIT = 1;
        public static readonly int DELETE = 2;
        public static readonly int ADD_PEER = 4;
        public static readonly int ADD_CHILD = 8;

        public static readonly int PT_NOINHERIT = 0x10;   // 不可以继承
        public static readonly int PT_AMORTIZE = 0x20;    // 摊销父节点的标定费用
        public static readonly int PT_SPECIFIC_TEMP_FEE = 0x40;    // 施工辅助费是否特征
        /// <summary>
        /// The mode values live in the 0xf00 nibble and are read and written as a whole by
        /// GetAmortizedMode and SetAmortizedMode.
        /// </summary>
        public static readonly int AMORTIZE_MODE_QUANTITY = 0x100;   // 根据数量摊销
        public static readonly int AMORTIZE_MODE_SUM = 0x200;        // 根据人工费+材料费+机械使用费摊销

        #region Constant Definations
        public const int ROOT_ID = 0;
        public const int BID_ROOT_ID = 433;       // 投标报价单工程树根结点号
        /// <summary>
        /// This value also seeds ID_FIELD's auto-increment, so ids from 500 upward are handed out
        /// to new rows.
        /// </summary>
        public const int MAX_STANDARD_ITEM = 500; // 最大标准项目的结点号

        public const string PROJECT_TREE_TABLE = "工程树";
        public const string GUID_FIELD = "标识号";
        public const string ID_FIELD = "序号";
        public const string PARENT_ID_FIELD = "父序号";
        public const string SORT_ID_FIELD = "排序号";
        public const string ICON_ID_FIELD = "图标号";
        public const string NO_FIELD = "编号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string QUANTITY_FIELD = "数量";          // 数量显示
        /// <summary>
        /// GetQuantity and GetQuantity1 both read this column, not QUANTITY_FIELD.
        /// </summary>
        public const string QUANTITY1_FIELD = "数量1";         // 数量
        public const string QUANTITY2_FIELD = "数量2";        // 测设数量
        public const string SUM_FIELD = "金额";
        public const string ECONOMY_INDEX_FIELD = "技术经济指标";
        public const string ECONOMY_INDEX_DISPLAY_FIELD = "技术经济指标显示";
        public const string FEE_RATIO_FIELD = "各项费用比例";
        public const string READ_ONLY_FIELD = "只读";
        public const string PROPERTY_FIELD = "属性";
        public const string NOTE_FIELD = "备注";
        public const string WORK_TECH_EQUIP_FEE_FIELD = "施工技术装备费";
        public const string PLAN_PROFIT_FIELD = "计划利润";
        public const string TAX_FIELD = "税金";
        public const string REGULATE_FACTOR_FIELD = "调价系数";
        #endregion

        public ProjectTreeTable()
        {
            // Set table name
            this.TableName = PROJECT_TREE_TABLE;

            // Build table structure
            BuildDataTableColumns();
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;
            c.Add(GUID_FIELD, typeof(System.String));
            c.Add(ID_FIELD, typeof(System.Int32));
            c.Add(PARENT_ID_FIELD, typeof(System.Int32));
            c.Add(SORT_ID_FIELD, typeof(System.Int32));
            c.Add(ICON_ID_FIELD, typeof(System.Int32));
            c.Add(NO_FIELD, typeof(System.String)).DefaultValue = string.Empty;
            c.Add(NAME_FIELD, typeof(System.String)).DefaultValue = string.Empty;
            c.Add(UNIT_FIELD, typeof(System.String)).DefaultValue = string.Empty;
            c.Add(QUANTITY_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add(QUANTITY1_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add(QUANTITY2_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add(SUM_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add(ECONOMY_INDEX_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add(ECONOMY_INDEX_DISPLAY_FIELD, typeof(System.String)).DefaultValue = "";
            c.Add(FEE_RATIO_FIELD, typeof(System.Double)).DefaultValue = 0;
            c.Add(READ_ONLY_FIELD, typeof(System.Boolean)).DefaultValue = false;
            c.Add(PROPERTY_FIELD, typeof(System.Int32)).DefaultValue = 0;
            c.Add(NOTE_FIELD, typeof(System.String));
            c.Add(WORK_TECH_EQUIP_FEE_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(PLAN_PROFIT_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(TAX_FIELD, typeof(System.Double)).DefaultValue = 0.0;
            c.Add(REGULATE_FACTOR_FIELD, typeof(System.Double)).DefaultValue = 1.0;

            // With the seed at 500 and the default step of 1, new rows get ids 500, 501 and so on.
            // Rows loaded with explicit lower ids keep those ids.
            c[ID_FIELD].AutoIncrement = true;
            c[ID_FIELD].AutoIncrementSeed = MAX_STANDARD_ITEM;

            // Making ID_FIELD the primary key makes ids unique, so adding a duplicate id throws a
            // ConstraintException.
            this.PrimaryKey = new DataColumn[] { c[ID_FIELD] };
        }

        #region Member Methods
        /// <summary>
        /// Filters rows on the id column and reads the first match. If no row matches, it returns
        /// 0. A DBNull quantity is written back as 0.0 before the cast, so the call changes the row
        /// and its RowState.
        /// </summary>
        public double GetQuantity1(int id)
        {
            double quantity = 0;
            DataRow[] drs = this.Select(string.Format("序号=" + id));

            if (drs.Length > 0)
            {
                if (drs[0][QUANTITY1_FIELD] == DBNull.Value)
                    drs[0][QUANTITY1_FIELD] = 0.0;
                quantity = (double)(drs[0][QUANTITY1_FIELD]);
            }

            return quantity;
        }

        /// <summary>
        /// Forwards to GetQuantity1, so the result comes from QUANTITY1_FIELD and not from
        /// QUANTITY_FIELD.
        /// </summary>
        public double GetQuantity(int id)
        {
            return GetQuantity1(id);
        }

        /// <summary>
        /// For example, a property of 5 (EDIT | ADD_PEER) gives false here and from AllowAddPeer,
        /// but true from AllowDelete and AllowAddChild.
        /// </summary>
        public static bool AllowEdit(int property)
        {
            return !((property & EDIT) == EDIT);
        }

        public static bool AllowDelete(int property)
        {
            return !((property & DELETE) == DELETE);
        }

        public static bool AllowAddPeer(int property)
        {
            return !((property & ADD_PEER) == ADD_PEER);
        }

        public static bool AllowAddChild(int property)
        {
            return !((property & ADD_CHILD) == ADD_CHILD);
        }

        /// <summary>
        /// Inheritance is allowed unless bit 0x10 is set.
        /// </summary>
        public static bool CanInherit(int property)
        {
            return !((property & PT_NOINHERIT) == PT_NOINHERIT);
        }

        public static bool IsAmortized(int property)
        {
            return (property & PT_AMORTIZE) == PT_AMORTIZE;
        }

        public static bool IsSpecificTempFee(int property)
        {
            return (property & PT_SPECIFIC_TEMP_FEE) == PT_SPECIFIC_TEMP_FEE;
        }

        /// <summary>
        /// Does the same test as IsSpecificTempFee, but reads the value from the row. The (int)
        /// cast throws InvalidCastException if the cell is DBNull. New rows default to 0, so they
        /// pass.
        /// </summary>
        public bool GetSpecificTempFee(DataRow r)
        {
            int property = (int)(r[PROPERTY_FIELD]);
            if ((property & PT_SPECIFIC_TEMP_FEE) != PT_SPECIFIC_TEMP_FEE)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Sets or clears only bit 0x40, so the other flags and the mode nibble are kept.
        /// </summary>
        public void SetSpecificTempFee(DataRow r, bool isSpecificTempFee)
        {
            int property = (int)(r[PROPERTY_FIELD]);
            if (isSpecificTempFee) property |= PT_SPECIFIC_TEMP_FEE;
            else property &= ~PT_SPECIFIC_TEMP_FEE;
            r[PROPERTY_FIELD] = property;
        }

        /// <summary>
        /// Returns only the 0xf00 nibble. For example, a property of 0x125 gives 0x100, and a value
        /// of 0 means no mode is set.
        /// </summary>
        public int GetAmortizedMode(DataRow r)
        {
            int property = (int)(r[PROPERTY_FIELD]);
            return property & 0xf00;
        }

        /// <summary>
        /// Any mode other than the two constants is ignored without notice. Otherwise the whole
        /// nibble is cleared before the new mode is ORed in, so the two modes never coexist. For
        /// example, 0x225 with mode 0x100 becomes 0x125.
        /// </summary>
        public void SetAmortizedMode(DataRow r, int mode)
        {
            if (mode != AMORTIZE_MODE_QUANTITY && mode != AMORTIZE_MODE_SUM)
                return;

            int property = (int)(r[PROPERTY_FIELD]);
            property &= ~0xf00;
            property |= mode;
            r[PROPERTY_FIELD] = property;
        }

        /// <summary>
        /// Reads bit 0x20 from the row; like the other row helpers, it cannot handle a DBNull
        /// property.
        /// </summary>
        public bool GetAmortized(DataRow r)
        {
            int property = (int)(r[PROPERTY_FIELD]);
            if ((property & PT_AMORTIZE) != PT_AMORTIZE)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Sets or clears only bit 0x20, and the amortization mode stored in the 0xf00 nibble is
        /// left as it was.
        /// </summary>
        public void SetAmortized(DataRow r, bool amortized)
        {
            int property = (int)(r[PROPERTY_FIELD]);
            if (amortized)
                property |= PT_AMORTIZE;
            else
                property &= ~PT_AMORTIZE;
            r[PROPERTY_FIELD] = property;
        }

        #endregion
    }
}
