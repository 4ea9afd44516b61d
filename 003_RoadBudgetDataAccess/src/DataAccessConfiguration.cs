/*
 * Loads data-access settings from the "DataAccessConfiguration" configuration section into static
 * fields and hands out a provider factory chosen by them. Configure must run before the properties
 * are read, since the fields stay null until then. A missing section, a missing key or an
 * unreadable value falls back to the matching default, so Configure does not throw on bad
 * configuration. The fields are shared by every caller, and a later Configure call overwrites
 * them.
 */
using System;
using System.Configuration;
using System.Collections.Specialized;
using CyvaNo.SystemTracer;
using RoadBudget.DataAccess.Common;

namespace RoadBudget.DataAccess
{
	public class DataAccessConfiguration
	{
		/// <summary>
		/// Keys looked up in the configuration section; each has a matching default below.
		/// </summary>
		private const string DATA_PROVIDER = "DataAccess.DataProvider";
		private const string MACHINE_DATABASE_NAME = "DataAccess.MachineDataBaseName";
		private const string RATIO_DATABASE_NAME = "DataAccess.RatioDataBaseName";
		private const string DB_CONNECTION_FILE = "DataAccess.DBConnectionFile";

		/// <summary>
		/// The provider default is compared against DataProviderType names in the DataProvider
		/// property.
		/// </summary>
		private const string DATA_PROVIDER_DEFAULT = "OleDb";
		private const string MACHINE_DATABASE_NAME_DEFAULT = "Machine";
		private const string RATIO_DATABASE_NAME_DEFAULT = "Ratio";
		private const string DB_CONNECTION_FILE_DEFAULT = @"Data\DBConnection.xml";

		/// <summary>
		/// Written only by Configure; null before it runs.
		/// </summary>
		private static string _dataProvider;
		private static string _machineDataBaseName;
		private static string _ratioDataBaseName;
		private static string _dbConnectionFile;

		/// <summary>
		/// Returns the stored string, or defaultValue when the key is absent; an empty value is
		/// returned as is. A null settings collection throws inside the try and also yields the
		/// default.
		/// </summary>
		public static string ReadSetting(NameValueCollection settings, string key, string defaultValue)
		{
			try
			{
				object obj = settings[key];
				if (obj == null)
				{
					return defaultValue;
				}
				else
				{
					return (string) obj;
				}
			}
			catch(Exception)
			{
				return defaultValue;
			}
		}

		public static bool ReadSetting(NameValueCollection settings, string key, bool defaultValue)
		{
			try
			{
				object obj = settings[key];
				if (obj == null)
				{
					return defaultValue;
				}
				else
				{
					// Convert.ToBoolean accepts "true" or "False" in any case; a value such as
					// "yes" or "1" throws FormatException, and the catch returns the default.
					return Convert.ToBoolean((string) obj);
				}
			}
			catch(Exception)
			{
				return defaultValue;
			}
		}

		public static int ReadSetting(NameValueCollection settings, string key, int defaultValue)
		{
			try
			{
				object obj = settings[key];
				if (obj == null)
				{
					return defaultValue;
				}
				else
				{
					// "42" gives 42; "4.5" throws FormatException and "99999999999" throws
					// OverflowException, both turned into the default by the catch.
					return Convert.ToInt32((string) obj);
				}
			}
			catch(Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads dataaccess configuration information from configuration file.
		/// </summary>
		public static void Configure()
		{
			NameValueCollection settings;

			try
			{
				// A missing section gives null, and a section of another type fails the cast; both
				// end in the defaults branch below.
				settings = (NameValueCollection) ConfigurationSettings.GetConfig("DataAccessConfiguration");
			}
			catch (Exception)
			{
				settings = null;
			}
			if (settings == null)
			{
				_dataProvider = DataAccessConfiguration.DATA_PROVIDER_DEFAULT;
				_machineDataBaseName = DataAccessConfiguration.MACHINE_DATABASE_NAME_DEFAULT;
				_ratioDataBaseName = DataAccessConfiguration.RATIO_DATABASE_NAME_DEFAULT;
				_dbConnectionFile = DataAccessConfiguration.DB_CONNECTION_FILE_DEFAULT;

				return;
			}

			// With a section present, each key falls back to its own default on its own.
			_dataProvider = DataAccessConfiguration.ReadSetting(settings, DataAccessConfiguration.DATA_PROVIDER, DataAccessConfiguration.DATA_PROVIDER_DEFAULT);
			_machineDataBaseName = DataAccessConfiguration.ReadSetting(settings, DataAccessConfiguration.MACHINE_DATABASE_NAME, DataAccessConfiguration.MACHINE_DATABASE_NAME_DEFAULT);
			_ratioDataBaseName = DataAccessConfiguration.ReadSetting(settings, DataAccessConfiguration.RATIO_DATABASE_NAME, DataAccessConfiguration.RATIO_DATABASE_NAME_DEFAULT);
			_dbConnectionFile = DataAccessConfiguration.ReadSetting(settings, DataAccessConfiguration.DB_CONNECTION_FILE, DataAccessConfiguration.DB_CONNECTION_FILE_DEFAULT);
		}

		/// <summary>
		/// Makes a relative data source in the connection string absolute to the application root.
		/// </summary>
		private static string BuildConncetionString(string configString)
		{
			bool isRelativePath = (configString.IndexOf(@":") > -1 ||
				configString.IndexOf(@"\\") > -1) ? false : true;

			string[] connectionParts = configString.Split(';');
			for(int i=0; i<connectionParts.Length; i++)
			{
				if (connectionParts[i].ToUpper().IndexOf("DATA SOURCE") > -1)
				{
					if (isRelativePath)
					{
						connectionParts[i] = "Data Source=" + TracerConfiguration.AppRoot + @"\" +
							connectionParts[i].Substring( connectionParts[i].IndexOf("=") + 1 );
					}
					break;
				}
			}

			string returnStr = string.Empty;
			int maxIndex = connectionParts.Length - 1;
			for(int i=0; i<=maxIndex; i++)
			{
				if (i < maxIndex)
				{
					returnStr += connectionParts[i] + ";";
				}
				else
				{
					returnStr += connectionParts[i];
				}
			}

			return returnStr;
		}

		public static DataProvider DataProvider
		{
			get
			{
				// Each read returns a new factory. The match is case-sensitive, so "SqlServer"
				// selects SqlDataProvider while "sqlserver" does not.
				if (_dataProvider == DataProviderType.OleDb.ToString())
				{
					return new OleDbDataProvider();
				}
				
				if (_dataProvider == DataProviderType.SqlServer.ToString())
				{
					return new SqlDataProvider();
				}

				// An unknown value, or null before Configure, is logged and then served by OleDb.
				TracerLog.WriteError("Data provider type " + _dataProvider + " is not supported.");
				return new OleDbDataProvider();
			}
		}

		public static string DBConnectionFile
		{
			// Before Configure this is null; the default is the relative path
			// Data\DBConnection.xml.
			get	{ return _dbConnectionFile; }
		}

		public static string MachineDataBaseName
		{
			get	{ return _machineDataBaseName; }
		}

		public static string RatioDataBaseName
		{
			get	{ return _ratioDataBaseName; }
		}
	}
}
