/*
 * Defines a DataTable for analysing resources. Each row has an index, code, name, unit, ration
 * price, quantity and budget price, plus an amount that the DataTable computes itself. The
 * constructor names the table and calls Create. Create adds the columns, keys the table on the
 * index and attaches the amount expression.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

 using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 资源分析表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class ResourceAnalyseTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string TABLE_NAME = "资源分析表";		// DataTable name

        ////////////////////////////////////////////////////////////////////////////////
        //// Table field names for db and dataset
        public const string ID_FIELD = "序号";
        public const string RESOURCE_NO_FIELD = "资源代号";
        public const string NAME_FIELD = "名称";
        public const string UNIT_FIELD = "单位";
        public const string RATION_UNIT_PRICE_FIELD = "定额单价";
        public const string PRICE_FIELD = "预算单价";
        public const string QUANTITY_FIELD = "数量";
        public const string SUM_FIELD = "金额";

		////////////////////////////////////////////////////////////////////////////////
		//// Constructor
		public ResourceAnalyseTable()
		{
			this.TableName = TABLE_NAME;
			Create();
		}

		////////////////////////////////////////////////////////////////////////////////
		//// Create DataTable columns
		private void Create()
		{
			System.Data.DataColumnCollection columns = this.Columns;
			
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(RESOURCE_NO_FIELD, typeof(string));
            columns.Add(NAME_FIELD, typeof(string));
            columns.Add(UNIT_FIELD, typeof(string));
            columns.Add(RATION_UNIT_PRICE_FIELD, typeof(double));
            columns.Add(QUANTITY_FIELD, typeof(double));
            columns.Add(PRICE_FIELD, typeof(double));
			columns.Add(SUM_FIELD, typeof(double));

            // The key makes a duplicate or null index throw when a row is added, and it lets
            // Rows.Find locate a row by its index.
            this.PrimaryKey = new DataColumn[] { columns[ID_FIELD] };
        
            // The amount is a read-only computed column equal to quantity times budget price, e.g.
            // 2.5 × 40 = 100. It is DBNull when either cell is DBNull, and the ration price plays
            // no part in it.
            columns[SUM_FIELD].Expression = QUANTITY_FIELD + "*" + PRICE_FIELD;
        }
	}//End of Class
}
