/*
 * Reads resource categories, resources and machine prices from the database into typed tables. The
 * constructor builds one adapter, command and connection through the configured provider, and
 * every query method reuses them. Each method sets the adapter's table mapping and command text,
 * fills a fresh DataSet that holds a new typed table, and returns that table. Calls on one
 * instance must not overlap, because each call overwrites the shared command and mappings. After
 * Dispose the adapter is null, and every query method then throws ObjectDisposedException.
 */
#region Names Space
using System;
using System.Data;
using RoadBudget.BusinessObjects;
using RoadBudget.DataAccess.Common;
#endregion

namespace RoadBudget.DataAccess
{
	/// <summary>
	/// 资源数据访问
	/// </summary>
	public class ResourceVisitor : IDisposable
	{
		#region Private Field
		/// <summary>
		/// 数据库提供者
		/// </summary>
		private DataProvider _dataProvider;
		/// <summary>
		/// 数据适配器
		/// </summary>
		private IDbDataAdapter _dataAdapter;
		#endregion
		#region Constructor
		/// <summary>
		/// Only the command text and mappings change later; the connection string given here serves
		/// every query on this instance.
		/// </summary>
		public ResourceVisitor(string connectionString)
		{		        
			this._dataProvider = DataAccessConfiguration.DataProvider;			
			// The adapter does not create its own command, so the select command and its
			// connection are built and wired up here one by one.
			this._dataAdapter = this._dataProvider.CreateDbDataAdapter(false);
			this._dataAdapter.SelectCommand = this._dataProvider.CreateDbCommand();
			this._dataAdapter.SelectCommand.Connection = this._dataProvider.CreateDbConnection();
			this._dataAdapter.SelectCommand.Connection.ConnectionString = connectionString;
		}
		#endregion		
		#region Public Method
		/// <summary>
		/// 释放资源
		/// </summary>
		public void Dispose()
		{
            this.Dispose (true);
            GC.SuppressFinalize (this);
		}
		#endregion

		#region Protected Method
		/// <summary>
		/// 释放内存实现方法
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{			
			// When disposing is false nothing is released; only the explicit Dispose path frees
			// the connection and command.
			if (!disposing)
			{
				return;
			}	
			// The connection is disposed before the command that holds it. A second Dispose finds
			// the adapter null and does nothing.
			if (this._dataAdapter != null)
			{
				if (this._dataAdapter.SelectCommand != null)
				{
					if (this._dataAdapter.SelectCommand.Connection != null)
					{
						this._dataAdapter.SelectCommand.Connection.Dispose();
					}
					this._dataAdapter.SelectCommand.Dispose();
				}
				// Clearing the adapter is what makes the query methods report the object as
				// disposed.
				this._dataAdapter = null;
			}
		}
		#endregion

		#region Private Method
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">原始值</param>
		/// <returns>转义后的值</returns>
		private static string EscapeSqlString(string value)
		{
			// Doubling each single quote keeps the value inside the quoted SQL literal, so
			// "O'Neil" becomes "O''Neil". Null stays null, and concatenating null adds nothing,
			// which gives an empty literal.
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion

		#region ResourceCategory Method
		/// <summary>
		/// 读取所有资源类型
		/// </summary>
		/// <returns>返回值</returns>
		public ResourceCategoryTable GetResourceCategories()
		{
			// Each query method starts with this check, because the adapter is null once Dispose
			// has run.
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												
			DataSet dataSet = new DataSet();
			ResourceCategoryTable resourceCategoryTable = new ResourceCategoryTable();
			dataSet.Tables.Add(resourceCategoryTable);
			// The mappings are shared across methods, so an earlier call's mapping is cleared
			// before the source table "Table" is mapped to the name of the typed table.
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源类别");
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [资源类别]";
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			// Fill writes rows into the DataSet table named by the mapping, and the typed table
			// added above is what gets returned, so that table's name has to match.
			this._dataAdapter.Fill(dataSet);	
            return resourceCategoryTable;
		}

		/// <summary>
		/// 根据指定序号读取资源类型
		/// </summary>
		/// <param name="id">序号</param>
		/// <returns>返回值</returns>
		public ResourceCategoryTable GetResourceCategoryById(int id)
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												
			DataSet dataSet = new DataSet();
			ResourceCategoryTable resourceCategoryTable = new ResourceCategoryTable();
			dataSet.Tables.Add(resourceCategoryTable);
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源类别");
			// The integer is appended as text, so an id of 5 gives "... WHERE [序号] = 5". If no row
			// matches, the returned table is empty.
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [资源类别] WHERE [序号] = " + id;
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return resourceCategoryTable;
		}

		#endregion

		#region Resource Method
		/// <summary>
		/// 读取所有资源
		/// </summary>
		/// <returns>返回值</returns>
		public ResourceTable GetResources()
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												

			DataSet dataSet = new DataSet();
			ResourceTable resourceTable = new ResourceTable();
			dataSet.Tables.Add( resourceTable );
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源");
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [资源]";
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return resourceTable;

		}

		/// <summary>
		/// 根据指定的序号读取资源
		/// </summary>
		/// <param name="id">序号</param>
		/// <returns>返回值</returns>
		public ResourceTable GetResourceById(int id)
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												

			DataSet dataSet = new DataSet();
			ResourceTable resourceTable = new ResourceTable();
			dataSet.Tables.Add( resourceTable );
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源");
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [资源] WHERE [序号] = " + id;
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return resourceTable;

		}

		/// <summary>
		/// 根据资源代号读取资源
		/// </summary>
		/// <param name="no">资源代号</param>
		/// <returns>返回值</returns>
		public ResourceTable GetResourceByNo( string no )
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												
			DataSet dataSet = new DataSet();
			ResourceTable resourceTable = new ResourceTable();
			dataSet.Tables.Add( resourceTable );
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源");
			// The code is wrapped in quotes after its single quotes are doubled, and it must match
			// the column exactly.
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [资源] WHERE [资源代号] = '" + EscapeSqlString(no) + "'";
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return resourceTable;
				
		}

		/// <summary>
		/// Finds resources whose [名称] equals the given name exactly and returns every matching row,
		/// or an empty table if none match.
		/// </summary>
		public ResourceTable GetResourceByName( string name )
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												
			DataSet dataSet = new DataSet();
			ResourceTable resourceTable = new ResourceTable();
			dataSet.Tables.Add( resourceTable );
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源");
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [资源] WHERE [名称] = '" + EscapeSqlString(name) + "'";
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return resourceTable;
		}

		/// <summary>
		/// 根据多个序号读取资源
		/// </summary>
		/// <returns>返回值</returns>
		public ResourceTable GetResourceByIds( int[] ids )
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												
			DataSet dataSet = new DataSet();
			ResourceTable resourceTable = new ResourceTable();
			dataSet.Tables.Add( resourceTable );
			
			// An empty array returns the empty table without running a query. A null array throws
			// NullReferenceException when Length is read.
			if( ids.Length == 0 )
			{
				return resourceTable;
			}				

			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "资源");
			// 组织SQL语句
			string strSQL = "SELECT * FROM [资源] WHERE "; 
			// Every id except the last gets a trailing OR. For {3, 7, 9} the condition becomes
			// "[序号] = 3 OR [序号] = 7 OR [序号] = 9".
			for(int i=0; i< ids.Length-1; i++ )
			{
				strSQL += "[序号] = " + ids[i] + " OR ";
			}		
			// Adding the last id separately keeps the statement from ending in a dangling OR.
			strSQL += "[序号] = " + ids[ids.Length-1] ;
			this._dataAdapter.SelectCommand.CommandText = strSQL;
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return resourceTable;
		}

		#endregion

		#region MachinePrice Method
		/// <summary>
		/// 根据资源代号读取机械单价
		/// </summary>
		/// <param name="no">资源代号</param>
		/// <returns>返回值</returns>
		public MachinePriceTable GetMachinePriceByNo( string no )
		{
			if( this._dataAdapter == null )
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}												
			DataSet dataSet = new DataSet();
			MachinePriceTable machinePriceTable = new MachinePriceTable();
			dataSet.Tables.Add( machinePriceTable );
			this._dataAdapter.TableMappings.Clear();
			this._dataAdapter.TableMappings.Add("Table", "机械价格");
			// This reads from the [机械价格] table. The quoted code is compared with [资源代号], as in
			// GetResourceByNo.
			this._dataAdapter.SelectCommand.CommandText = "SELECT * FROM [机械价格] WHERE [资源代号] =  '" + EscapeSqlString(no) + "'";
			this._dataAdapter.SelectCommand.CommandType = CommandType.Text;			
			this._dataAdapter.Fill(dataSet);	
			return machinePriceTable;

		}

		#endregion
	}
}
