/*
 * Defines a two-column DataTable that pairs an integer ratio-category id with a name string.
 * Neither column has a default or a key, so duplicate ids are allowed and unset cells stay DBNull.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace RoadBudget.BusinessObjects
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class NameFieldTable : DataTable
    {
        #region Constant Definations
        public const string NAME_FIELD_TABLE = "名称列";
        public const string RATIO_CATEGORY_ID_FIELD = "费率类别序号";
        public const string NAME_FIELD = "名称";
        
        #endregion

        public NameFieldTable()
        {
            // Set table name
            this.TableName = NAME_FIELD_TABLE;

            // Build table structure
            BuildDataTableColumns();
        }
    
        private void BuildDataTableColumns()
        {
            DataColumnCollection c = this.Columns;
            // The category id is an Int32 with no default, unique constraint or auto-increment.
            c.Add( RATIO_CATEGORY_ID_FIELD, typeof(System.Int32));        
            c.Add( NAME_FIELD, typeof(System.String));     
        }
    }
}
