/*
 * Reads rows from [定额], its tree, its resources and two mixture views through one shared data
 * adapter, using the same disposal guard, typed-table fill and quote escaping as RatioVisitor.
 * GetRation chains several of these lookups to fill one Ration. It also opens a ResourceVisitor
 * with the saved connection string. FindRation and GetRationProjectNameByNo instead run a scalar
 * command on the adapter's own connection, opening and closing it themselves.
 */
using System;
using System.Data;
using System.Data.OleDb;
using RoadBudget.DataAccess.Common;
using RoadBudget.BusinessObjects;


namespace RoadBudget.DataAccess
{
	public class RationVisitor : IDisposable {

		#region Field Members

		private DataProvider _dataProvider;
		private IDbDataAdapter _dataAdapter;
		/// <summary>
		/// Kept so GetRation can build a ResourceVisitor against the same database.
		/// </summary>
		private string _connectionString;

		#endregion


		#region Constructors
		public RationVisitor(string connectionString) {

			_connectionString = connectionString;

			_dataProvider = DataAccessConfiguration.DataProvider;
			_dataAdapter = _dataProvider.CreateDbDataAdapter(false);
			_dataAdapter.SelectCommand = _dataProvider.CreateDbCommand();
			_dataAdapter.SelectCommand.Connection = _dataProvider.CreateDbConnection();
			_dataAdapter.SelectCommand.Connection.ConnectionString = connectionString;

		}

		#endregion


		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {

			if (!disposing) {
				return;
			}

			if (_dataAdapter != null) {
				if (_dataAdapter.SelectCommand != null) {
					if (_dataAdapter.SelectCommand.Connection != null) {
						_dataAdapter.SelectCommand.Connection.Dispose();
					}
					_dataAdapter.SelectCommand.Dispose();
				}
				_dataAdapter = null;
			}

		}

		#endregion


		#region Methods

		/// <summary>
		/// Every [定额] row with this number is handled in turn. Its [序号] selects its resource,
		/// mixture-ratio and mixture-ration rows, and the collected resource ids are then looked up
		/// through ResourceVisitor. If no row has the number, nothing is added to the Ration. A
		/// disposed visitor throws from GetRationByNo.
		/// </summary>
		public Ration GetRation(string rationNo) {

			Ration ration = new Ration();
			DataTable dataTable;

			dataTable = GetRationByNo(rationNo);
			// The loop enumerates the rows of the table fetched above, so reassigning dataTable
			// inside it does not change what is being enumerated.
			foreach (DataRow row1 in dataTable.Rows) {
				// Rows.Add with ItemArray copies values by column position. Each Ration table must
				// therefore list its columns in the same order as the SELECT * result.
				ration.Tables["定额"].Rows.Add(row1.ItemArray);
				// The cast needs [序号] to hold an Int32; any other type throws
				// InvalidCastException.
				int id = (int)row1["序号"];

				dataTable = GetRationResourceById(id);
				foreach (DataRow row2 in dataTable.Rows) {
					ration.Tables["定额资源"].Rows.Add(row2.ItemArray);
				}

				dataTable = GetMixtureRatioById(id);
				foreach (DataRow row2 in dataTable.Rows) {
					ration.Tables["混合料配比视图"].Rows.Add(row2.ItemArray);
				}

				dataTable = GetRationMixtureRationById(id);
				foreach (DataRow row2 in dataTable.Rows) {
					ration.Tables["混合料定额视图"].Rows.Add(row2.ItemArray);
				}

				// The ids come from every row now in the Ration's [定额资源] table, which includes
				// rows copied for earlier matched rations as well as this one.
				int[] ids = new int[ration.Tables["定额资源"].Rows.Count];
				int i = 0;
				foreach (DataRow row2 in ration.Tables["定额资源"].Rows) {
					ids[i++] = (int)row2["资源序号"];
				}

				// This lookup runs through a separate visitor with its own connection, built from
				// the connection string the constructor saved.
				dataTable = new ResourceVisitor(_connectionString).GetResourceByIds(ids);
				foreach (DataRow row2 in dataTable.Rows) {
					ration.Tables["资源"].Rows.Add(row2.ItemArray);
				}

			}

			return ration;

		}

		public RationTable GetRations() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationTable dataTable = new RationTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RationTable GetRationByNo(string no) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationTable dataTable = new RationTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额] WHERE [定额代号] = '" + EscapeText(no) + "'";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public bool FindRation(string no) {
		
			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}
			
			// A separate command on the adapter's connection leaves the adapter's SELECT text
			// untouched.
			IDbCommand command = _dataProvider.CreateDbCommand();
			command.Connection = _dataAdapter.SelectCommand.Connection;
			command.CommandText = "SELECT * FROM [定额] WHERE [定额代号] = '" + EscapeText(no) + "'";
			command.CommandType = CommandType.Text;

			command.Connection.Open();
			// ExecuteScalar returns the first column of the first row, or null when nothing
			// matches. A matching row whose first column is DBNull still gives a non-null result,
			// so any match yields true.
			object result = command.ExecuteScalar();
			command.Connection.Close();

			return result != null;

		}

		/// <summary>
		/// The project id is the number minus its last three characters, so "1203005" looks up tree
		/// node 1203. A short or non-numeric number, a missing node or any other failure returns an
		/// empty string.
		/// </summary>
		public string GetRationProjectNameByNo(string no) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			try {
				int id = Convert.ToInt32(no.Substring(0, no.Length - 3));
				IDbConnection connection = _dataAdapter.SelectCommand.Connection;
				IDbCommand command = _dataProvider.CreateDbCommand();
				command.Connection = connection;
				command.CommandText = "SELECT [名称] FROM [定额树] WHERE [序号] =" + id;

				connection.Open();
				object value = command.ExecuteScalar();
				connection.Close();
				// When no node has this id, ExecuteScalar returns null and ToString throws
				// NullReferenceException, which the catch turns into the empty string.
				return value.ToString();
			} catch {
				return string.Empty;
			}

		}

		public RationTable GetRationByName(string name) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationTable dataTable = new RationTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额] WHERE [名称] = '" + EscapeText(name) + "'";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RationResourceTable GetRationResourceById(int id) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationResourceTable dataTable = new RationResourceTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额资源");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额资源] WHERE [定额序号] = " + id.ToString();
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RationResourceTable GetRationResourceByIds(int[] ids) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationResourceTable dataTable = new RationResourceTable();
			dataSet.Tables.Add(dataTable);
			// Returns before any SQL is built. With no ids, the loop would leave a bare WHERE and
			// ids[ids.Length - 1] would throw IndexOutOfRangeException. A null array throws
			// NullReferenceException here.
			if (ids.Length == 0) return dataTable;

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额资源");
			string commandText = "SELECT * FROM [定额资源] WHERE ";
			// Writes one OR term per id but the last, which follows the loop so no trailing OR
			// remains. For example, ids {4, 9, 12} give [定额序号] = 4 OR [定额序号] = 9 OR [定额序号] = 12.
			for (int i = 0; i < ids.Length - 1; i++) {
				commandText += ("[定额序号] = " + ids[i].ToString() + " OR ");
			}
			commandText += ("[定额序号] = " + ids[ids.Length - 1].ToString());
			_dataAdapter.SelectCommand.CommandText = commandText;
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public MixtureRatioTable GetMixtureRatioById(int id) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			MixtureRatioTable dataTable = new MixtureRatioTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "混合料配比视图");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [混合料配比视图] WHERE [定额序号] = " + id.ToString();
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public MixtureRatioTable GetMixtureRatioByIds(int[] ids) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			MixtureRatioTable dataTable = new MixtureRatioTable();
			dataSet.Tables.Add(dataTable);
			// Same empty-array exit and OR chain as GetRationResourceByIds, here over [混合料配比视图].
			if (ids.Length == 0) return dataTable;

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "混合料配比视图");
			string commandText = "SELECT * FROM [混合料配比视图] WHERE ";
			for (int i = 0; i < ids.Length - 1; i++) {
				commandText += ("[定额序号] = " + ids[i].ToString() + " OR ");
			}
			commandText += ("[定额序号] = " + ids[ids.Length - 1].ToString());
			_dataAdapter.SelectCommand.CommandText = commandText;
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RationMixtureRationTable GetRationMixtureRationById(int id) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationMixtureRationTable dataTable = new RationMixtureRationTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "混合料定额视图");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [混合料定额视图] WHERE [定额序号] = " + id.ToString();
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RationTreeTable GetRationTree() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationTreeTable dataTable = new RationTreeTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额树");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额树]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		/// <summary>
		/// Runs the same query and mapping as GetRationTree; only the typed table that receives the
		/// rows differs.
		/// </summary>
		public RationIndexTable GetRationIndex() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationIndexTable dataTable = new RationIndexTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额树");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额树]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		/// <summary>
		/// Same query and mapping as GetRations.
		/// </summary>
		public RationTable GetAllRations() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RationTable dataTable = new RationTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "定额");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [定额]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		/// <summary>
		/// Same quote doubling as the copy in RatioVisitor: ' becomes '', and null stays null,
		/// which concatenates as nothing.
		/// </summary>
		private static string EscapeText(string value) {
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion

	}
}
