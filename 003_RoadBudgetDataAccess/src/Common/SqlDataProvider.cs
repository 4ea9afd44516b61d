/*
 * SQL Server counterpart of the OleDb factory: each call hands back a fresh SqlClient object for
 * the caller to set up and dispose.
 */
using System.Data;
using System.Data.SqlClient;

namespace RoadBudget.DataAccess.Common {
	/// <summary>
	/// A utility clss that creates Sql Client specific data 
	/// access objects
	/// </summary>
	public class SqlDataProvider : DataProvider {
		public override IDbCommand CreateDbCommand() {
			return new SqlCommand();
		}

		public override IDbConnection CreateDbConnection() {
			return new SqlConnection();
		}

		public override IDbDataAdapter CreateDbDataAdapter( bool enableCommandBuilder ) {
			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			if ( enableCommandBuilder ) {
				// Constructing the builder is enough; it stays attached to the adapter and
				// supplies the update commands derived from the select command.
				SqlCommandBuilder dataAdapterBuilder = new SqlCommandBuilder( dataAdapter );
			}
			return dataAdapter;
		}

		public override IDbDataParameter CreateDbDataParameter() {
			return new SqlParameter();
		}
	}
}
