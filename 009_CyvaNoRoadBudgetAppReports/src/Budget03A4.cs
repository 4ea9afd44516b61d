using CyvaNo.RoadBudgetApp.Reports.Data;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>
    /// 03表: the building and installation cost of each work item (TableBudgetR03), with the rates
    /// of equipment fee, profit and tax in the captions of their columns.
    /// </summary>
    public class Budget03A4 : TableReportA4
    {
        public struct RATIO
        {
            public double EQUIP;
            public double PROFIT;
            public double TAX;
        }

        public Budget03A4() : this("CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget03A4.rpx")
        {
        }

        protected Budget03A4(string layout) : base(layout, ColumnNames(new TableBudgetR03()), 3, true)
        {
        }

        public void SetRatio(RATIO ratio)
        {
            Caption(14).Text = TableBudgetR03.WORK_TECH_EQUIP_FEE_FIELD + "(" + ratio.EQUIP + ")";
            Caption(15).Text = TableBudgetR03.PLAN_PROFIT_FIELD + "(" + ratio.PROFIT + ")";
            Caption(16).Text = TableBudgetR03.TAX_FIELD + "(" + ratio.TAX + ")";
        }
    }
}
