/*
 * Binds the 07表 layout's detail boxes to TableFeasibilityAssessR07's columns, in the same order.
 */
using CyvaNo.RoadBudgetApp.Reports.Data;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>可行性估算 07表: the rates per rate item (TableFeasibilityAssessR07).</summary>
    public class FeasibilityAssess07A4 : TableReportA4
    {
        /// <summary>
        /// From field 2 on, zero prints blank; true makes it print its own page number and total.
        /// </summary>
        public FeasibilityAssess07A4() : base("CyvaNo.RoadBudgetApp.Reports.Reports.FeasibilityAssess.FeasibilityAssess07A4.rpx", ColumnNames(new TableFeasibilityAssessR07()), 2, true)
        {
        }
    }
}
