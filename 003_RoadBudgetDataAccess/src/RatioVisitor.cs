/*
 * Reads rows from the [费率标准], [费率项目], [费率类别], [费率] and [指标费率查询] sources through one data adapter
 * built from the configured DataProvider. Each query method takes the same steps: fail once
 * disposed, add a typed table to a new DataSet, map the adapter's default result name onto it, set
 * the SELECT text, call Fill and return the typed table. String filters are put into the SQL after
 * EscapeText doubles their single quotes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using RoadBudget.DataAccess.Common;
using RoadBudget.BusinessObjects;


namespace RoadBudget.DataAccess
{
	public class RatioVisitor : IDisposable {


		#region Field Members

		private DataProvider _dataProvider;
		/// <summary>
		/// Every query shares this adapter, and each call overwrites the command text and table
		/// mapping left by the one before. A null value here marks the object as disposed.
		/// </summary>
		private IDbDataAdapter _dataAdapter;

		#endregion


		#region Constructors
		/// <summary>
		/// The connection only gets its string here and is not opened. Fill opens and closes it
		/// around each query when it finds it closed.
		/// </summary>
		public RatioVisitor(string connectionString) {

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

		/// <summary>
		/// Disposes the connection before the command that holds it, then nulls the adapter. A
		/// second Dispose finds the adapter null and does nothing, and every later query throws
		/// ObjectDisposedException.
		/// </summary>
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
		
		public RatioStandardTable GetRatioStandards() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RatioStandardTable dataTable = new RatioStandardTable();
			dataSet.Tables.Add(dataTable);

			// The mapping collection stays on the shared adapter, and adding a second mapping for
			// the source name "Table" would throw. The old mapping is therefore cleared first.
			_dataAdapter.TableMappings.Clear();
			// Fill names its first result set "Table", and this mapping sends those rows into the
			// DataSet table named [费率标准]. The returned typed table is filled only if it carries
			// that name.
			_dataAdapter.TableMappings.Add("Table", "费率标准");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [费率标准]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RatioProjectTable GetRatioProjects() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RatioProjectTable dataTable = new RatioProjectTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "费率项目");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [费率项目]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RatioCategoryTable GetRatioCategories() {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RatioCategoryTable dataTable = new RatioCategoryTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "费率类别");
			_dataAdapter.SelectCommand.CommandText = "SELECT * FROM [费率类别]";
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public RatioTable GetRatios(string ratioStandard, string ratioCategory, string ratioName) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			RatioTable dataTable = new RatioTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "费率");
			string commandText = "SELECT * FROM [费率] WHERE ";
			// Standard and category are matched by name through subqueries that turn each name
			// into its [序号]. If either name matches no row, the IN list is empty and no rows come
			// back.
			commandText += ("[费率标准序号] IN (SELECT [序号] FROM [费率标准] WHERE [名称] = '" + EscapeText(ratioStandard) + "')");
			commandText += " AND ";
			commandText += ("[费率类别序号] IN (SELECT [序号] FROM [费率类别] WHERE [名称] = '" + EscapeText(ratioCategory) + "')");
			commandText += " AND ";
			commandText += ("[名称] = '" + EscapeText(ratioName) + "'");
			_dataAdapter.SelectCommand.CommandText = commandText;
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public NameFieldTable GetDistinctRatioName(int standardId) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			NameFieldTable dataTable = new NameFieldTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "名称列");
			// DISTINCT applies to the pair of columns, not only to [名称]. A name used under two
			// categories of this standard therefore gives two rows.
			_dataAdapter.SelectCommand.CommandText = "SELECT DISTINCT ([名称]), [费率类别序号] FROM [费率] WHERE [费率标准序号] = " + standardId.ToString();
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		public AssessRatioDBTable GetAssessRatios(string area, string projectType, string roadClass, string constructCondition, string terrain) {

			if (_dataAdapter == null) {
				throw (new ObjectDisposedException(GetType().FullName));
			}

			DataSet dataSet = new DataSet();
			AssessRatioDBTable dataTable = new AssessRatioDBTable();
			dataSet.Tables.Add(dataTable);

			_dataAdapter.TableMappings.Clear();
			_dataAdapter.TableMappings.Add("Table", "指标费率查询");
			string commandText = "SELECT * FROM [指标费率查询] WHERE ";
			commandText += ("[地区] = '" + EscapeText(area) + "'");
			commandText += " AND ";
			commandText += ("[工程类别] = '" + EscapeText(projectType) + "'");
			commandText += " AND ";
			commandText += ("[路线等级] = '" + EscapeText(roadClass) + "'");
			commandText += " AND ";
			commandText += ("[建设情况] = '" + EscapeText(constructCondition) + "'");
			commandText += " AND ";
			commandText += ("[地形] = '" + EscapeText(terrain) + "'");
			_dataAdapter.SelectCommand.CommandText = commandText;
			_dataAdapter.SelectCommand.CommandType = CommandType.Text;

			_dataAdapter.Fill(dataSet);
			return dataTable;

		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its SQL literal, so O'Hara becomes
		/// O''Hara. A null stays null, and concatenating null adds nothing, so a null filter
		/// compares the column with an empty string.
		/// </summary>
		private static string EscapeText(string value) {
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion

	}
}
