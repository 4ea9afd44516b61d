/*
 * Holds resource rows (code, name and spec, unit, rated price, consumption, category) keyed by a
 * GUID column and sums them into a fee summary. The constructor names the table and builds its
 * columns. FeeString then reads the current rows and totals the cost per category into one display
 * string.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace RationExplorer.Objects
{
    [Serializable]
    public class ResourceComputeTable : DataTable
    {
        public const string TABLE_NAME = "资源表";
        public const string SYMBOL_FIELD = "资源代号";
        public const string NAME_FIELD = "名称和规格";
        public const string UNIT_FIELD = "单位";
        public const string PRICE_FIELD = "定额价";
        public const string QUANTITY_FIELD = "消耗量";
        public const string CATEGORY_FIELD = "类别";
        public const string UUID_FIELD = "GUID";

        public ResourceComputeTable()
        {
            this.TableName = TABLE_NAME;
            BuildDataTableColumns();
        }

        /// <summary>
        /// Lets a serialized table be rebuilt; its columns come from the serialized data, not from
        /// BuildDataTableColumns.
        /// </summary>
        protected ResourceComputeTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private void BuildDataTableColumns()
        {
            DataColumnCollection columns = this.Columns;
            columns.Add(UUID_FIELD, typeof(string));
            columns.Add(SYMBOL_FIELD, typeof(string));
            columns.Add(NAME_FIELD, typeof(string));
            columns.Add(UNIT_FIELD, typeof(string));
            columns.Add(PRICE_FIELD, typeof(double));
            columns.Add(QUANTITY_FIELD, typeof(double));
            columns.Add(CATEGORY_FIELD, typeof(string));
            // With GUID as primary key, adding a second row with the same GUID throws a
            // ConstraintException.
            PrimaryKey = new DataColumn[] { Columns[UUID_FIELD] };
        }

        public string FeeString()
        {
            //计算定额基价和人工费，材料费和机械费
            double LABOURFEE = 0;
            double MATERFEE = 0;
            double MACHINEFEE = 0;
            // The empty filter and sort keep every row in these states, which leaves out deleted
            // rows.
            DataRow[] rows = Select(string.Empty, string.Empty, DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
            foreach (DataRow row in rows)
            {
                string RESCATEGORY = string.Empty;
                double RESPRICE = 0;
                double RESQUANTITY = 0;
                // If a row's price or quantity is missing or not numeric, the failed value stays
                // 0, so that row adds nothing.
                try
                {
                    RESCATEGORY = row[CATEGORY_FIELD].ToString();
                    RESPRICE = Convert.ToDouble(row[PRICE_FIELD].ToString());
                    RESQUANTITY = Convert.ToDouble(row[QUANTITY_FIELD].ToString());
                }
                catch
                { }
                double COST = RESPRICE * RESQUANTITY;
                // Only the exact categories 人工, 材料 and 机械 are counted, and rows of any other
                // category are ignored. For example, labour 50 × 2 and material 10 × 3 give a base
                // price of 130.00.
                if (RESCATEGORY == "人工")
                    LABOURFEE += COST;
                else if (RESCATEGORY == "材料")
                    MATERFEE += COST;
                else if (RESCATEGORY == "机械")
                    MACHINEFEE += COST;
            }
            double RATIONFEE = LABOURFEE + MATERFEE + MACHINEFEE;
            return "定额基价：" + RATIONFEE.ToString("F2") + "    其中人工费：" + LABOURFEE.ToString("F2") + "    材料费：" + MATERFEE.ToString("F2") + "     机械费：" + MACHINEFEE.ToString("F2");
        }
    }
}
