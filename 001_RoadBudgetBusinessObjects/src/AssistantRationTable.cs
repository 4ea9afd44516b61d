/*
 * Defines a DataTable schema for assistant ration entries. Each row carries a parent index, its
 * own index, a code, a name, a unit and a double consumption value. The public constructor names
 * the table and builds the six columns. The protected constructor restores a serialized table and
 * takes its columns from the stream rather than from BuildDataTableColumns.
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
	/// 辅助定额表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class AssistantRationTable : DataTable
	{
        ////////////////////////////////////////////////////////////////////////////////
        //// Declarations
        public const string TABLE_NAME = "辅助定额";		// DataTable name

        ////////////////////////////////////////////////////////////////////////////////
		//// Table field names for db and dataset
		public const string PARENT_ID_FIELD = "父序号";
		public const string ID_FIELD = "序号";
		public const string RATION_NO_FIELD = "定额代号";
		public const string NAME_FIELD = "名称";
		public const string UNIT_FIELD = "单位";
		public const string QUANTITY_FIELD = "消耗量";

        ////////////////////////////////////////////////////////////////////////////////
        //// Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public AssistantRationTable()
		{
			this.TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

        protected AssistantRationTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
		
		////////////////////////////////////////////////////////////////////////////////
		//// Build DataColumn in DataTable
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;
			
			// PARENT_ID and ID are both int, so a row can point at another row's index; no
			// relation or constraint checks that the parent exists.
			columns.Add(PARENT_ID_FIELD, typeof(int));
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(RATION_NO_FIELD, typeof(string));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(UNIT_FIELD, typeof(string));
			columns.Add(QUANTITY_FIELD, typeof(double));

			// With the default seed 0 and step 1, rows added without an index get 0, 1, 2 and so
			// on; a value set explicitly overrides the counter.
			columns[ID_FIELD].AutoIncrement = true;
		}
	}//End of Class
}
