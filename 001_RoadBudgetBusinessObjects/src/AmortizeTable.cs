/*
 * A DataTable of amortization rows, each carrying an amount from a source ID to a destination ID.
 * It offers queries that total the amounts for one destination or for one source and destination
 * pair, and a query that picks out the rows for a destination. The constructor builds the columns
 * once, and each query scans or filters the live Rows collection.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 分摊费用 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class AmortizeTable : DataTable
	{
		public const String TABLE_NAME = "摊销表";

		public const String FIELD_SRC_ID = "源序号";
		public const String FIELD_DES_ID = "目标序号";
		public const String FIELD_SUM = "摊销值";
		
		public AmortizeTable()
		{
			TableName = TABLE_NAME;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(FIELD_SRC_ID, typeof(int));
			columns.Add(FIELD_DES_ID, typeof(int));
			columns.Add(FIELD_SUM, typeof(double)).DefaultValue=0d;
		}

		/// <summary>
		/// 获得关联到 desID 的总摊销价格
		/// </summary>
		/// <param name="desID"></param>
		/// <returns></returns>
		public double GetItemAmortizeFee(int desID)
		{
			// Sums every row whose destination matches, so duplicate rows add up, and returns 0
			// when nothing matches. Example: rows (1→5, 10), (2→5, 2.5) and (1→6, 4) give 12.5 for
			// desID 5, and the two-argument overload gives 10 for (1, 5).
			double amortizeFee = 0;
			foreach( DataRow row in this.Rows )
			{
				if( (int)row[FIELD_DES_ID] == desID )
				{
				  amortizeFee += (double)row[FIELD_SUM];
				}
			}
			
			return amortizeFee;
		}

		/// <summary>
		///  获得 srcID 到 desID 的价格
		/// </summary>
		/// <param name="srcID"></param>
		/// <param name="desID"></param>
		/// <returns></returns>
		public double GetItemAmortizeFee(int srcID, int desID)
		{
			double amortizeFee = 0;
			foreach( DataRow row in this.Rows )
			{
				if( (int)row[FIELD_DES_ID] == desID && (int)row[FIELD_SRC_ID] == srcID )
				{
					amortizeFee += (double)row[FIELD_SUM];
				}
			}
			
			return amortizeFee;
		}

		/// <summary>
		/// 获得关联目标序号为 desID 的源序号列表
		/// </summary>
		/// <param name="desID"></param>
		/// <returns></returns>
		public System.Collections.ArrayList GetSrcIDsByDesID(int desID)
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			// The filter spells out the destination column's name, so it must change together with
			// FIELD_DES_ID. The returned list holds the matching DataRow objects themselves.
			DataRow[] rows = Select( "目标序号=" + desID );
			foreach( DataRow row in rows )
			{
				arrayList.Add( row );
			}
			return arrayList;
		}


	}
}
