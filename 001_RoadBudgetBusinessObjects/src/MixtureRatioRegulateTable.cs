/*
 * Defines a DataTable schema for ratio adjustments. Each row ties a ration index and a resource
 * index to the resource's code, name, unit and a double ratio. The public constructor names the
 * table and builds the columns. The protected constructor serves deserialization and leaves column
 * creation to the base class, which reads the columns from the stream.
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
	/// 混合料配比调整表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class MixtureRatioRegulateTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string MIXTURE_RATIO_REGULATE_TABLE = "混合料配比调整表";		// DataTable name

		////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string RATION_ID_FIELD = "定额序号";
		public const string RESOURCE_ID_FIELD = "资源序号";
		public const string RESOURCE_NO_FIELD = "资源代号";
		public const string NAME_FIELD = "名称";
		public const string UNIT_FIELD = "单位";
		public const string RATIO_FIELD = "配比";

        ////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public MixtureRatioRegulateTable()
		{
			this.TableName = MIXTURE_RATIO_REGULATE_TABLE;
			BuildDataTableColumns();
		}

        protected MixtureRatioRegulateTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;
			
			// The two int indices are plain columns with no key, so the same ration and resource
			// pair can appear in several rows.
			columns.Add(RATION_ID_FIELD, typeof(int));
			columns.Add(RESOURCE_ID_FIELD, typeof(int));
			columns.Add(RESOURCE_NO_FIELD, typeof(string));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(UNIT_FIELD, typeof(string));
			columns.Add(RATIO_FIELD, typeof(double));
		}
	}//End of Class
}
