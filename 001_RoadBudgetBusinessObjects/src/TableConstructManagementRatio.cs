/*
 * Holds construction management fee rates, one row per standard with eleven rate columns, and
 * computes a fee from them bracket by bracket. GetStandard and GetConstructManagementFee both find
 * the row by standard name using an escaped filter. The fee method first divides the amount by
 * 10000 and walks the bracket bounds in RationConstructFeeStd. It charges each bracket's width at
 * that row's percentage and multiplies the sum back by 10000.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 建设单位管理费费率表
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class TableConstructManagementRatio : DataTable
	{
		////////////////////////////////////////////////////////////////////////////////
		//// Fields
		public const string TABLE_NAME = "建设单位管理费费率表";		// DataTable name

        public const string FIELD_STANDARD = "标准";

        public const string FIELD_F00 = "F00";
        public const string FIELD_F01 = "F01";
        public const string FIELD_F02 = "F02";
        public const string FIELD_F03 = "F03";
        public const string FIELD_F04 = "F04";
        public const string FIELD_F05 = "F05";
        public const string FIELD_F06 = "F06";
        public const string FIELD_F07 = "F07";
        public const string FIELD_F08 = "F08";
        public const string FIELD_F09 = "F09";
        public const string FIELD_F10 = "F10";

		////////////////////////////////////////////////////////////////////////////////
		//// Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public TableConstructManagementRatio()
		{
			this.TableName = TABLE_NAME;
			this.BuildDataTableColumns();
		}

		/// <summary>
		/// Create DataColumn in DataTable
		/// </summary>
		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = this.Columns;

            // Column 0 is the standard, so rate Fnn sits at ordinal nn + 1. The fee method reads
            // rates by ordinal, so reordering these columns changes which rate each bracket uses.
            columns.Add(FIELD_STANDARD, typeof(string));		// 标准

            columns.Add(FIELD_F00, typeof(double));		// F0
            columns.Add(FIELD_F01, typeof(double));		// F1
            columns.Add(FIELD_F02, typeof(double));		// F2
            columns.Add(FIELD_F03, typeof(double));		// F3
            columns.Add(FIELD_F04, typeof(double));		// F4
            columns.Add(FIELD_F05, typeof(double));		// F5
            columns.Add(FIELD_F06, typeof(double));		// F6
            columns.Add(FIELD_F07, typeof(double));		// F7
            columns.Add(FIELD_F08, typeof(double));		// F8
            columns.Add(FIELD_F09, typeof(double));		// F9
            columns.Add(FIELD_F10, typeof(double));		// F10
		}

        /// <summary>
        /// Doubling single quotes turns a name such as a'b into 'a''b' in the filter without ending
        /// the literal early; null becomes an empty string instead of throwing.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Returns the first row whose standard equals the given name, or null when no row does.
        /// </summary>
        public DataRow GetStandard(string standard)
        {
            string filter = FIELD_STANDARD + "='" + EscapeFilterValue(standard) + "'";

            DataRow[] rows = Select(filter);
            if (rows.Length > 0)
            {
                return rows[0];
            }
            return null;
        }

        /// <summary>
        /// 标段表中节点的定义数组(单位：万元)
        /// 标段划分：0万元到500万元，500万元到1000万元，...
        /// </summary>
        public static readonly double[] RationConstructFeeStd = { 0, 500,    1000,    5000,    10000,
	                                                                 30000,  50000,   100000,  150000,
	                                                                 200000};

        public double GetConstructManagementFee(string standard, double rationConstructfee)
        {
            double fee = 0;
            double lowerLimit = 0;
            double upperLimit = 0;
            double ratio = 0;

            // Dividing by 10000 puts the amount in the same units as the bracket bounds; for
            // example, 60000000 becomes 6000.
            double limitcost = rationConstructfee / 10000;
            DataRow[] rowss = this.Select(FIELD_STANDARD + "='" + EscapeFilterValue(standard) + "'");
            if (rowss.Length > 0)
            {
                // Bracket i runs from bound i to bound i + 1 and is charged at the rate in column
                // i + 2. A full bracket adds its whole width; the bracket holding the amount adds
                // only the part reached, and then the loop stops.
                for (int i = 0; i < RationConstructFeeStd.Length - 1; i++)
                {
                    lowerLimit = RationConstructFeeStd[i];
                    upperLimit = RationConstructFeeStd[i + 1];
                    ratio = rowss[0].IsNull(i + 1) ? (double)0 : (double)rowss[0][i + 1];
                    ratio = (double)rowss[0][i + 2];

                    // Example with rates F01 = 2, F02 = 1.5, F03 = 1, F04 = 0.8 and an amount of
                    // 6000: 500×2/100 = 10, 500×1.5/100 = 7.5, 4000×1/100 = 40, then
                    // (6000−5000)×0.8/100 = 8. The total is 65.5, returned as 655000.
                    if (limitcost > upperLimit)
                    {
                        fee += (upperLimit - lowerLimit) * ratio / 100;
                    }
                    else
                    {
                        fee += (limitcost - lowerLimit) * ratio / 100;
                        break;
                    }
                }
                // True only when the amount exceeds the last bound, 200000, which means the loop
                // finished without breaking; the excess is then charged at column 11, F10.
                if (limitcost > upperLimit)
                {
                    ratio = (double)rowss[0][RationConstructFeeStd.Length + 1];
                    fee += (limitcost - upperLimit) * ratio / 100;
                }
            }
            // No matching standard gives 0. An amount of 0 also yields 0, because the first
            // bracket adds nothing and the loop stops.
            return fee * 10000;
        }
    }
}
