/*
 * Serves resource and machine price queries through ResourceVisitor. Each query is wrapped so that
 * the database file behind its connection string is decoded first and encoded again in a finally
 * block. A DbCoder that follows ConnectionString holds the file path for the resource queries.
 * GetMachinePriceByNo builds its own coder from the machine database connection string.
 */
namespace RoadBudget.BusinessServices
{
	using RoadBudget.DataAccess;
	using RoadBudget.BusinessObjects;
	using CyvaNo.Security.FileServices;

	public class ResourceManager
	{
		private string		_connectionString;
		/// <summary>
		/// Starts with no path, so its Decode and Encode do nothing until the constructor assigns a
		/// connection string.
		/// </summary>
		private DbCoder		_coder	=	new DbCoder();
		
		#region constructors
		public ResourceManager(string connectionString)
		{
			InternalConstruct(connectionString);
		}

		private void InternalConstruct(string connectionString)
		{
			_connectionString	=	connectionString;
			_coder.ConnectionString	= connectionString;
		}
		
		#endregion

		#region public properties
		public string ConnectionString
		{
			get { return _connectionString; }
			set 
			{ 
				_connectionString	=	value; 
				// Keeps the coder's file matching the database the visitor opens; without this, a
				// later query would decode a different file than the one it reads.
				_coder.ConnectionString = _connectionString;
			}
		}

		#endregion

		#region public methods
		public ResourceTable GetResources()
		{
			// The file is decoded before the visitor opens it and re-encoded after, even if the
			// query throws.
			_coder.Decode("KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			// Stays null if the visitor throws; the exception propagates once Encode has run.
			ResourceTable resources	=	null;
			try
			{
				// The using block disposes the visitor before the finally block encodes the file.
				using(ResourceVisitor visitor = new ResourceVisitor(_connectionString))
					resources	=	visitor.GetResources();
			}
			finally
			{
				_coder.Encode();
			}
			return resources;
		}

		public ResourceTable GetResourceByNo(string no)
		{
			// Same decode, query and encode sequence as GetResources, looking up by number.
			_coder.Decode("KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			ResourceTable resources	=	null;
			try
			{
				using(ResourceVisitor visitor = new ResourceVisitor(_connectionString))
					resources	=	visitor.GetResourceByNo(no);
			}
			finally
			{
				_coder.Encode();
			}
			return resources;
		}

		public ResourceTable GetResourceByName(string name)
		{
			// Same sequence again, looking up by name.
			_coder.Decode("KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			ResourceTable resources	=	null;
			try
			{
				using(ResourceVisitor visitor = new ResourceVisitor(_connectionString))
					resources	=	visitor.GetResourceByName(name);
			}
			finally
			{
				_coder.Encode();
			}
			return resources;
		}
		public MachinePriceTable GetMachinePriceByNo(string no)
		{
			MachinePriceTable resources	=	null;
			// This query reads the machine database, so the decode/encode pair targets that file.
			string cnn = new DBConnectionManager().GetConnectionString(DataAccessConfiguration.MachineDataBaseName);
			// A local coder leaves the shared _coder pointing at the resource database.
			DbCoder machineCoder = new DbCoder();
			machineCoder.ConnectionString = cnn;
			machineCoder.Decode("KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			
			try
			{
				using(ResourceVisitor visitor = new ResourceVisitor(cnn))
					resources	=	visitor.GetMachinePriceByNo(no);
			}
			finally
			{
				machineCoder.Encode();
			}
			return resources;
		}


		#endregion
	}
}
