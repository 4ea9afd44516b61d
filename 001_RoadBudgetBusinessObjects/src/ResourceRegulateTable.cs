/*
 * Defines a DataTable schema for adjusting a ration's resources. Each row links a ration index and
 * its own index to a resource code, name, unit, base price and four double quantity columns. The
 * public constructor names the table and adds the ten columns. The protected constructor restores
 * a serialized table and leaves the columns to the base class, which reads them from the stream.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 资源调整表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class ResourceRegulateTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string RESOURCE_REGULATE_TABLE = "资源调整表";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string RATION_ID_FIELD = "定额序号";
		public const string ID_FIELD = "序号";
		public const string RESOURCE_NO_FIELD = "资源代号";
		public const string NAME_FIELD = "名称";
		public const string UNIT_FIELD = "单位";
		public const string RATION_UNIT_PRICE_FIELD = "定额基价";
		public const string RATION_QUANTITY_FIELD = "定额消耗";
		public const string OPTIMUM_QUANTITY_FIELD = "最优调整";
		public const string QUANTITY_FIELD = "调整结果";
		public const string NO_OPTIMUM_QUANTITY_FIELD = "非最优调整";

        ////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ResourceRegulateTable()
		{
			this.TableName = RESOURCE_REGULATE_TABLE;
			BuildDataTableColumns();
		}

        protected ResourceRegulateTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;
			
			// No key, relation or auto-increment is set, so the caller supplies both indices and
			// nothing stops the same pair from repeating.
			columns.Add(RATION_ID_FIELD, typeof(int));
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(RESOURCE_NO_FIELD, typeof(string));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(UNIT_FIELD, typeof(string));
			columns.Add(RATION_UNIT_PRICE_FIELD, typeof(double));
			columns.Add(RATION_QUANTITY_FIELD, typeof(double));
			// The optimum, result and non-optimum columns are independent doubles. Nothing in this
			// table derives the result from the other two, so any link among them is kept by the
			// code that fills them.
			columns.Add(OPTIMUM_QUANTITY_FIELD, typeof(double));
			columns.Add(QUANTITY_FIELD, typeof(double));
			columns.Add(NO_OPTIMUM_QUANTITY_FIELD, typeof(double));
		}
	}//End of Class
}
