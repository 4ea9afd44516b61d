using CyvaNo.RoadBudgetApp.Reports.Data;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>投标 04-1表: other direct fee, field fee and indirect fee per work item (TableBidR04_1).</summary>
    public class Bid04_1A4 : TableReportA4
    {
        public Bid04_1A4() : base("CyvaNo.RoadBudgetApp.Reports.Reports.Bid.Bid04_1A4.rpx", ColumnNames(new TableBidR04_1()), 2, true)
        {
        }
    }
}
