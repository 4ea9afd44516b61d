namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>03-1表: 03表's columns over TableBudgetR03_1, with its own layout.</summary>
    public class Budget03_1A4 : Budget03A4
    {
        public Budget03_1A4() : base("CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget03_1A4.rpx")
        {
        }
    }
}
