/*
 * Defines a fixed-schema DataTable of fee and tax rows keyed by a UUID string. It has a computed
 * sum column and an integer Flat flag that marks whether a row takes part (1) or not (0). Rows are
 * looked up by symbol or by flag through Select filters, and ResetData returns every row to the
 * not-taking-part state with default values.
 */
namespace CyvaNo.RoadBudgetApp.Data.Project
{
	using System;
	using System.Data;
	
	/// <summary>
	///		机械施工表的DataSet绑定类
	/// </summary>
	public class TableYLF : DataTable
	{
		#region 常量
		public const string TABLE_NAME = "TableYLF";

		public const string FIELD_UUID = "UUID";
		public const string FIELD_SYMBOL = "代号";
		public const string FIELD_NAME = "名称";
		public const string FIELD_SUM = "合计";
		public const string FIELD_YLF = "养路费";
		public const string FIELD_SYS = "使用税";
		public const string FIELD_YLFJL = "养路费计量";
		public const string FIELD_SYSJL = "使用税计量";
		public const string FIELD_MONTH = "年工作月";
		public const string FIELD_TB = "年工作台班";
		public const string FIELD_FLAT = "Flat";
		#endregion

		public TableYLF()
		{
			Create();
		}
		private void Create()
		{
			this.TableName = TableYLF.TABLE_NAME;
			this.Columns.Add(TableYLF.FIELD_UUID, typeof(string));			// string 到数据库记录的键
			this.Columns.Add(TableYLF.FIELD_SYMBOL, typeof(string));		// string 代号
			this.Columns.Add(TableYLF.FIELD_NAME, typeof(string));			// string 名称
			this.Columns.Add(TableYLF.FIELD_YLF, typeof(double)).DefaultValue = 0.0;		// double 养路费
			this.Columns.Add(TableYLF.FIELD_SYS, typeof(double)).DefaultValue = 0.0;		// double 使用税
			this.Columns.Add(TableYLF.FIELD_YLFJL, typeof(double)).DefaultValue = 0.0;	// double 养路费计量
			this.Columns.Add(TableYLF.FIELD_SYSJL, typeof(double)).DefaultValue = 0.0;	// double 税计量
			this.Columns.Add(TableYLF.FIELD_MONTH, typeof(double)).DefaultValue = 0.0;	// double 年工作月
			// The default of 1.0 gives new rows a nonzero divisor in the sum expression.
			this.Columns.Add(TableYLF.FIELD_TB, typeof(double)).DefaultValue = 1.0;			// double 年工作台班
			this.Columns.Add(TableYLF.FIELD_SUM, typeof(double));	// double 合计 = (养路费*养路费计量*年工作月+使用税*使用税计量)/年工作台班
			this.Columns.Add(TableYLF.FIELD_FLAT, typeof(Int32)).DefaultValue = 0;	// Int32(1/0) true/false = 用户参加/未参加运算

			// The sum is an expression column: the table computes it, recomputes it whenever an
			// input changes, and it cannot be set directly.
			this.Columns[TableYLF.FIELD_SUM].Expression = 
				"("+TableYLF.FIELD_YLF+"*"+TableYLF.FIELD_YLFJL+"*"+TableYLF.FIELD_MONTH+"+"
				+TableYLF.FIELD_SYS+"*"+TableYLF.FIELD_SYSJL+")/"+TableYLF.FIELD_TB;
			// UUID is the primary key, so each row needs a unique, non-null UUID.
			this.PrimaryKey = new DataColumn[]{this.Columns[TableYLF.FIELD_UUID]};
		}
		/// <summary>
		///		通过代号得到记录
		/// </summary>
		/// <param name="symbol">代号</param>
		/// <returns></returns>
		public DataRow GetRowBySymbol(string symbol)
		{
			// Single quotes are doubled so that a symbol such as O'K stays a valid filter literal,
			// and null is treated as empty. Only the first match is returned, or null if nothing
			// matches.
			string filter = "代号='"+(symbol ?? string.Empty).Replace("'", "''")+"'";
			DataRow[] rows = this.Select(filter);
			if( rows.Length > 0 )
			{
				return rows[0];
			}
			return null;
		}

		/// <summary>
		///		通过Flat状态得到记录数组
		/// </summary>
		/// <param name="flat">状态</param>
		/// <returns></returns>
		public DataRow[] GetRowsByFlat(int flat)
		{
			string filter = "Flat="+flat + "";
			
			return this.Select(filter);
		}
		/// <summary>
		///		重置数据
		/// </summary>
		public void ResetData()
		{
			// Every row is kept but unflagged and reset to defaults. AcceptChanges then commits
			// these values, so the rows are not left marked as modified.
			foreach( DataRow row in this.Rows )
			{
				row[TableYLF.FIELD_FLAT] = 0;
				row[TableYLF.FIELD_MONTH] = 0;
				row[TableYLF.FIELD_SYS] = 0;
				row[TableYLF.FIELD_YLF] = 0;
				row[TableYLF.FIELD_YLFJL] = 0;
				row[TableYLF.FIELD_SYSJL] = 0;
				row[TableYLF.FIELD_TB] = 1;
			}
			this.AcceptChanges();
		}
	}
}
