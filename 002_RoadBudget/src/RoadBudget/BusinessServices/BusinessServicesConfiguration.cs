/*
 * Loads the database connection file once at configuration time. The encoded file under the
 * application root is decoded, read into a DBConnectionFile through XmlFileManager, then encoded
 * again. The loaded XmlFile is kept in a static field.
 */
namespace RoadBudget.BusinessServices
{
	using RoadBudget.BusinessObjects;
	using RoadBudget.DataAccess;
	using CyvaNo.SystemTracer;
	using CyvaNo.Security.FileServices;

	public class BusinessServicesConfiguration
	{
		/// <summary>
		/// Null until Configure has run; the DBConnectionFile property returns it unchanged.
		/// </summary>
		private static XmlFile _dbConnectionFile;

		public static void Configure()
			
		{
			_dbConnectionFile	=	BuildDBConnectionFile();
			
		}

		private static XmlFile BuildDBConnectionFile()
		{
			string fullName		=	TracerConfiguration.AppRoot 
										+ "\\" + DataAccessConfiguration.DBConnectionFile;
			FileCrypto fc = new FileCrypto();
			fc.DecodeFile(fullName, "KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			XmlFile dbConnectionFile;
			try
			{
				dbConnectionFile = new XmlFileManager().Open(new DBConnectionFile(), fullName);
			}
			finally
			{
				// Runs in finally, so the file goes back to its encoded form even when Open
				// throws; that exception then leaves Configure without setting the field.
				fc.EncodeFile(fullName, "KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");
			}
			return dbConnectionFile;
		}
		public static XmlFile DBConnectionFile
		{
			get
			{
				return _dbConnectionFile;
			}
		}
	}
}
