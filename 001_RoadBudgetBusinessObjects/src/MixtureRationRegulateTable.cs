/*
 * Defines a DataTable schema for adjusting mixture rations. Each row links a ration index to a
 * second ration index, together with that ration's code, name, unit and a double consumption
 * amount. The public constructor names the table and adds the columns in this order. The protected
 * constructor restores a serialized table whose columns come from the stream.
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
	/// 混合料定额调整表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class MixtureRationRegulateTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string MIXTURE_RATION_REGULATE_TABLE = "混合料定额调整表";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string RATION_ID_FIELD = "定额序号";
		public const string MIXTURE_RATION_ID_FIELD = "配比定额序号";
		public const string MIXTURE_RATION_NO_FIELD = "定额代号";
		public const string NAME_FIELD = "名称";
		public const string UNIT_FIELD = "单位";
		public const string QUANTITY_FIELD = "消耗量";

        ////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public MixtureRationRegulateTable()
		{
			this.TableName = MIXTURE_RATION_REGULATE_TABLE;
			BuildDataTableColumns();
		}

        protected MixtureRationRegulateTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;
			
			columns.Add(RATION_ID_FIELD, typeof(int));
			columns.Add(MIXTURE_RATION_ID_FIELD, typeof(int));
			// This column name is the same string as RATION_NO_FIELD in AssistantRationTable, so
			// code that looks columns up by name treats both tables alike.
			columns.Add(MIXTURE_RATION_NO_FIELD, typeof(string));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(UNIT_FIELD, typeof(string));
			columns.Add(QUANTITY_FIELD, typeof(double));
		}
	}//End of Class
}
