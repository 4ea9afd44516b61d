/*
 * Defines a three-column DataTable schema that records how much of a resource a ration uses: a
 * ration index, a resource index and a double quantity. The public constructor names the table and
 * builds the columns. The protected constructor is used by deserialization and takes its columns
 * from the stream. No key is set, so one ration may list the same resource twice, and nothing here
 * adds such rows together.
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
	/// 混合料定额资源表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class MixtureRationResourceTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string MIXTURE_RATION_RESOURCE_TABLE = "混合料定额资源";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string RATION_ID_FIELD = "定额序号";
		public const string RESOURCE_ID_FIELD = "资源序号";
		public const string QUANTITY_FIELD = "资源数量";

        ////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public MixtureRationResourceTable()
		{
			this.TableName = MIXTURE_RATION_RESOURCE_TABLE;
			BuildDataTableColumns();
		}

        protected MixtureRationResourceTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;

			columns.Add(RATION_ID_FIELD, typeof(int));
			columns.Add(RESOURCE_ID_FIELD, typeof(int));
			columns.Add(QUANTITY_FIELD, typeof(double));
		}
	}//End of Class
}
