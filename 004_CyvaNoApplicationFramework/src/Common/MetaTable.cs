using System.Data;

namespace CyvaNo.ApplicationFramework.Common
{
    /// <summary>
    /// This class defines the structure of the Meta Tables used in this project
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class MetaTable : DataTable
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MetaTable()
        {
            this.Create(null);
        }

        /// <summary>
        /// Constructor with table name
        /// </summary>
        /// <param name="tableName"></param>
        public MetaTable(string tableName)
        {
            this.Create(tableName);
        }

        /// <summary>
        /// Creates the representive table structure.  Has three columns: UniqueID, Key and Properties.
        /// UniqueID is the primary key of the MetaTable.
        /// </summary>
        /// <param name="tableName">tableName</param>
        private void Create(string tableName)
        {
            if (tableName != string.Empty || tableName != null)
            {
                TableName = tableName;
            }

            DataColumn column;
            // Adding a row with a null, duplicate or over-50-character UniqueID makes DataTable
            // throw.
            column = Columns.Add(FIELD.UniqueID, typeof(string));
            column.AllowDBNull = false;
            column.MaxLength = 50;
            column.Unique = true;

            // This column is stored as "Key" even though its constant is named INDEX.
            column = Columns.Add(FIELD.INDEX, typeof(string));
            // Rows added without a value get an empty string here instead of DBNull.
            column.DefaultValue = string.Empty;
            column.MaxLength = 100;

            column = Columns.Add(FIELD.PROPERTIES, typeof(string));
            column.DefaultValue = string.Empty;
            column.MaxLength = 1000;

            // Making UniqueID the primary key lets callers look up rows with Rows.Find by that
            // value.
            this.PrimaryKey = new DataColumn[] { Columns[FIELD.UniqueID] };
        }

        /// <summary>
        /// FIELD names
        /// </summary>
        public struct FIELD
        {
            public const string UniqueID = "UniqueID";
            public const string INDEX = "Key";
            public const string PROPERTIES = "Properties";
        }

        /// <summary>
        /// Maximum length of the given fields
        /// </summary>
        public struct MAXLEN
        {
            /// <summary>
            /// These values must match the MaxLength values set in Create, or checks against them
            /// will disagree with the table.
            /// </summary>
            public const int UniqueID = 50;
            public const int INDEX = 100;
            public const int PROPERTIES = 1000;
        }
    }
}
