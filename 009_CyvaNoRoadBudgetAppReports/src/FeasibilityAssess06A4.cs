using System.Data;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>可行性估算 06表: 08表's shape over TableFeasibilityAssessR06 and its _A summary rows.</summary>
    public class FeasibilityAssess06A4 : Budget08A4
    {
        public FeasibilityAssess06A4(string[] colNames, double[] sumFields, DataTable summaryRows)
            : base("CyvaNo.RoadBudgetApp.Reports.Reports.FeasibilityAssess.FeasibilityAssess06A4.rpx", colNames, sumFields, summaryRows)
        {
        }
    }
}
