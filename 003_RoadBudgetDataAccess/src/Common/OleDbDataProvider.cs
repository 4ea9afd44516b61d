/*
 * Creates OleDb objects behind the DataProvider interfaces; every call returns a new, unconfigured
 * instance owned by the caller.
 */
using System.Data;
using System.Data.OleDb;

namespace RoadBudget.DataAccess.Common {
	/// <summary>
	/// A utility clss that creates OleDb specific data 
	/// access objects
	/// </summary>
	public class OleDbDataProvider : DataProvider {
		public override IDbCommand CreateDbCommand() {
			return new OleDbCommand();
		}

		public override IDbConnection CreateDbConnection() {
			return new OleDbConnection();
		}

		public override IDbDataAdapter CreateDbDataAdapter( bool enableCommandBuilder ) {
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
			if ( enableCommandBuilder ) {
				// The builder hooks itself to the adapter and generates insert, update and delete
				// commands from its SelectCommand, so the local need not be kept.
				OleDbCommandBuilder dataAdapterBuilder = new OleDbCommandBuilder( dataAdapter );
			}
			return dataAdapter;
		}

		public override IDbDataParameter CreateDbDataParameter() {
			return new OleDbParameter();
		}
	}
}
