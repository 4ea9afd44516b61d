/*
 * Builds a connection string from a named entry in the configured XML connection file.
 * GetConnectionString finds the first "数据库连接表" row whose "名称" equals the name, appends its
 * provider, data source, user and password values in that order, and passes the result to
 * BuildConnectionString. For strings containing JET in any case, a data source path that does not
 * exist as given is retried under the application root.
 */
using System;
using System.Data;
using System.IO;
using RoadBudget.BusinessObjects;
using CyvaNo.SystemTracer;

namespace RoadBudget.BusinessServices
{
	/// <summary>
	/// Summary description for DBConnectionManager.
	/// </summary>
	public class DBConnectionManager
	{
		public string GetConnectionString(string name)
		{
			string connectionString = string.Empty;
			XmlFile dbConnectionFile = BusinessServicesConfiguration.DBConnectionFile;

			// Values are appended as stored with no separator added, so each stored value must
			// carry its own ';' and key=value text.
			foreach(DataRow dr in dbConnectionFile.Tables["数据库连接表"].Rows)
			{
				if(dr["名称"].ToString() == name)
				{
					connectionString += dr["数据库提供程序"].ToString();
					connectionString += dr["数据源"].ToString();
					connectionString += dr["用户名"].ToString();
					connectionString += dr["密码"].ToString();
					break;
				}
			}
			connectionString = BuildConnectionString(connectionString);
			return connectionString;
		}

		public string BuildConnectionString(string configString)
		{
			string connectionString = configString;
			if(configString.ToUpper().IndexOf("JET") > -1)
			{
				//Microsoft.Jet.OLEDB.4.0
				string[] configInfos = configString.Split(';');
				for(int i = 0; i < configInfos.Length; i++)
				{
					if(configInfos[i].ToUpper().IndexOf("DATA SOURCE") > -1)
					{
						//文件
						string fileName = configInfos[i].Substring(configInfos[i].ToUpper().IndexOf("=")+ 1);

						if(!File.Exists(fileName))
						{
							fileName = TracerConfiguration.AppRoot + "\\" + fileName;
						}
						if(File.Exists(fileName))
						{
							configInfos[i] = @"Data Source=" + fileName;
							break;
						}
						else
						{
							TracerLog.WriteError(this.GetType().FullName + "ConnectionString (" + fileName + ") not correct.");
							break;
						}
					}
				}

				// Rejoins the parts with ';' between them, so only the data source part can differ
				// from the input.
				connectionString = "";
				for(int i = 0; i < configInfos.Length; i++)
				{
					if(i < configInfos.Length - 1)
					{
						connectionString += configInfos[i] + ";";
					}
					else
					{
						connectionString += configInfos[i];
					}
				}
			}
			return connectionString;
		}
	}

}
