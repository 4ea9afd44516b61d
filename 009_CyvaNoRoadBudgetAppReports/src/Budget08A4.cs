using System;
using System.Data;
using DataDynamics.ActiveReports;

namespace CyvaNo.RoadBudgetApp.Reports
{
    /// <summary>
    /// 08表, one tree leaf's resources over up to four rations: 序号, 工料机名称, 单位, 单价 and
    /// the 12 columns colNames names (定额, 数量, 金额 of each ration; a null leaves a column
    /// empty). Above the captions, the ration's project, item, unit, quantity and ration number
    /// (the first five columns of its summaryRows row); in the page footer the sums of labour,
    /// material, machine, direct and rated direct cost (sumFields), and a line per fee column of
    /// summaryRows after those five, rates left out. The engine numbers the merged pages itself.
    /// </summary>
    public class Budget08A4 : TableReportA4
    {
        private const int HeadValues = 33;
        private const int SumLabels = 6;
        private const int FeeRows = 11;
        private static readonly string[] SumNames = { "人工费", "材料费", "机械使用费", "直接工程费", "定额直接工程费" };

        public Budget08A4() : this("CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget08A4.rpx", new string[12], null, null)
        {
        }

        public Budget08A4(string[] colNames, double[] sumFields, DataTable summaryRows)
            : this("CyvaNo.RoadBudgetApp.Reports.Reports.Budget.Budget08A4.rpx", colNames, sumFields, summaryRows)
        {
        }

        protected Budget08A4(string layout, string[] colNames, double[] sumFields, DataTable summaryRows)
            : base(layout, DetailFields(colNames), 3, false)
        {
            if (sumFields != null)
            {
                for (int k = 0; k < SumNames.Length; k++)
                    ((Label)PageFooter.Controls[SumLabels + k]).Text = SumNames[k] + "：" + sumFields[k].ToString("0.##");
            }
            if (summaryRows == null)
                return;
            int row = 0;
            for (int c = 5; c < summaryRows.Columns.Count; c++)
            {
                if (summaryRows.Columns[c].ColumnName.EndsWith("费率"))
                    continue;
                for (int g = 0; g < 4 && g < summaryRows.Rows.Count; g++)
                {
                    Label value = (Label)PageFooter.Controls[FeeRows + row * 5 + 1 + g];
                    object amount = summaryRows.Rows[g][c];
                    value.Text = amount is double ? ((double)amount).ToString("0.##") : Convert.ToString(amount);
                    FormatNumberField(value);
                }
                row++;
            }
            for (int g = 0; g < 4 && g < summaryRows.Rows.Count; g++)
            {
                for (int r = 0; r < 5; r++)
                    ((Label)PageHeader.Controls[HeadValues + g * 5 + r]).Text = Convert.ToString(summaryRows.Rows[g][r]);
            }
        }

        private static string[] DetailFields(string[] colNames)
        {
            string[] fields = new string[4 + colNames.Length];
            fields[0] = "序号";
            fields[1] = "工料机名称";
            fields[2] = "单位";
            fields[3] = "单价";
            colNames.CopyTo(fields, 4);
            return fields;
        }
    }
}
