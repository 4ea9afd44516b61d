/*
 * Fills the 05表 layout like 08表: twelve ration columns, footer sums and fee lines, and per-ration
 * header values.
 */
using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>建议估算 05表: 08表's shape over TableProposeAssessR05 and its _A summary rows.</summary>
    public class ProposeAssess05A4 : Budget08A4
    {
        private const string Layout = "CyvaNo.RoadBudgetApp.Reports.Reports.ProposeAssess.ProposeAssess05A4.rpx";

        /// <summary>
        /// Twelve null column names leave those boxes unbound, and the nulls skip the footer sums,
        /// fee lines and header values.
        /// </summary>
        public ProposeAssess05A4() : base(Layout, new string[12], null, null)
        {
        }

        public ProposeAssess05A4(string[] colNames, double[] sumFields, DataTable summaryRows)
            : base(Layout, colNames, sumFields, summaryRows)
        {
        }
    }
}
