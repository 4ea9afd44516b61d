/*
 * Takes a file path from the Data Source entry of a connection string and decodes or encodes that
 * file in place through FileCrypto. Each operation clears a read-only attribute first and sets
 * ReadOnly again afterwards. With an empty path or no such file, both methods return without doing
 * anything.
 */
namespace RoadBudget.BusinessServices
{
	using System;
	using System.IO;
	using CyvaNo.Security.FileServices;

	public class DbCoder
	{
		private string		_path	= string.Empty;

		#region constructors
		public DbCoder()
		{
		}

		public DbCoder(string connectionString)
		{
			_path	=	ParseConnectionString(connectionString);
		}

		#endregion

		#region public properties
		public string ConnectionString
		{
			set
			{
				_path	=	ParseConnectionString(value);
			}
		}


		#endregion

		#region public methods
		public void Decode(string key, string iv, string hs)
		{
			if(_path	==	string.Empty || !File.Exists(_path))
				return;
			FileAttributes fa	=	File.GetAttributes(_path);
			if((int)(fa & FileAttributes.ReadOnly)	==	(int)FileAttributes.ReadOnly)
				File.SetAttributes(_path, fa & ~FileAttributes.ReadOnly);
			
			FileCrypto fc	=	new FileCrypto();
			fc.DecodeAccessData(_path, key, iv, hs);
			// Restores the attributes read before the change, with ReadOnly added even if it was
			// not set before.
			File.SetAttributes(_path, fa|FileAttributes.ReadOnly);
		}
		
		public void Encode()
		{
			if(_path	==	string.Empty || !File.Exists(_path))
				return;
			FileAttributes fa	=	File.GetAttributes(_path);
			if((int)(fa & FileAttributes.ReadOnly)	==	(int)FileAttributes.ReadOnly)
				File.SetAttributes(_path, fa & ~FileAttributes.ReadOnly);
			
			FileCrypto fc	=	new FileCrypto();
			fc.EncodeAccessData(_path, null, null, null);
			File.SetAttributes(_path, fa|FileAttributes.ReadOnly);
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Example: "Provider=X;Data Source=C:\db.mdb" splits into two items, and the second gives
		/// "C:\db.mdb", the text after its first '='. If several items match, the last one wins. If
		/// none matches, the result is an empty string.
		/// </summary>
		protected string ParseConnectionString(string s)
		{
			string[] strings	=	s.Split(new char[1]{';'});
			string result	=	string.Empty;
			foreach(string item in strings)
				if(item.IndexOf("Data Source",0) != -1)
				{
					int pos	=	item.IndexOf("=", 0);
					if(pos != -1)
						result	=	item.Substring(pos + 1);
				}
			return result;
		}
		#endregion
	}
}
