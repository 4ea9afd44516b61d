using System.Data;

namespace RoadBudget.DataAccess.Common {
	/// <summary>
	/// Abstract base class implements factory design 
	/// pattern for creating data specific objects.
	/// </summary>
	/// 
	public abstract class DataProvider {
		/// <summary>
		/// Each call returns a new, unconfigured object; callers set connection strings, command
		/// text and parameters themselves.
		/// </summary>
		public abstract IDbCommand CreateDbCommand();
		public abstract IDbConnection CreateDbConnection();
		public abstract IDbDataAdapter CreateDbDataAdapter( bool enableCommandBuilder );
		public abstract IDbDataParameter CreateDbDataParameter();
	}
}
