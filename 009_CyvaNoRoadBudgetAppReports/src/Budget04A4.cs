using CyvaNo.RoadBudgetApp.Reports.Data;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>04表: the rates of other direct fee, field fee and indirect fee per rate item (TableBudgetR04).</summary>
    public class Budget04A4 : TableReportA4
    {
        public Budget04A4() : base("CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget04A4.rpx", ColumnNames(new TableBudgetR04()), 2, true)
        {
        }
    }
}
