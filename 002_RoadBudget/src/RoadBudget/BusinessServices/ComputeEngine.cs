/*
 * Prices a road budget project held in the ProjectFile's tables. It fills per-row fees in the
 * ration and quantity tables, loads totals into ValueTable, evaluates the formula table against
 * ValueTable, and rolls leaf amounts up the 工程树 tree. Calculate fixes the order of these passes,
 * because each one reads columns and ValueTable rows written by earlier ones. ValueTable rows are
 * reached by fixed index: rows 0–7, 10 and 11 come from FillVariableTable, row 8 from
 * CalculateProjectTree and row 9 from ComputeRationTable. Most steps catch exceptions, log them
 * through TracerLog and return false, which stops Calculate.
 */
using System;
using RoadBudget.BusinessObjects;
using CyvaNo.SystemTracer;
using CyvaNo.RoadBudgetApp.Controls;
using System.Data;
using System.Collections;

namespace RoadBudget.BusinessServices
{
    /// <summary>
    /// Calculate overrides the base entry point, and the private helpers below carry out its passes
    /// over Project.Tables.
    /// </summary>
    public class ComputeEngine : BaseComputeEngine
    {
        /// <summary>
        /// Twelve tree identifiers compared with the 标识号 column: GUID1 selects the subtree summed
        /// in FillVariableTable and net-priced in ComputeProjectItemFee; GUID2–GUID4 receive
        /// special totals; GUID1 and GUID5–GUID12 map to the nine slots of the sums array in
        /// CalculateProjectTree.
        /// </summary>
        private readonly string GUID1 = "BE89F426-FDA9-42FA-8983-071EEDC0949A";
        private readonly string GUID2 = "92F4F0DD-7B6B-463A-82E7-E1F8F20F3ED9";
        private readonly string GUID3 = "E08A8AF6-6F64-4261-909B-C12FA680FDAC";
        private readonly string GUID4 = "D38DC473-31B1-4E0B-87F5-42E2AA67F0C3";
        private readonly string GUID5 = "C687CA11-90FC-4BFA-863B-54C0B974F4E4";
        private readonly string GUID6 = "006A15F9-B81D-438C-BB90-E2D49470BDFE";
        private readonly string GUID7 = "D2369E72-D78F-403A-B23E-7E043BA264AF";
        private readonly string GUID8 = "927E3386-8064-4FC4-A621-569114D314BE";
        private readonly string GUID9 = "335B57CA-7624-4A4B-933C-7B95E5AFF101";
        private readonly string GUID10 = "8153E369-3FB3-4CCE-BEB2-7F92259503E0";
        private readonly string GUID11 = "1FD13EC9-321D-4A8C-BC8D-8308F78E8ED5";
        private readonly string GUID12 = "74ADE214-E97C-47DA-BC6B-31ECA489DFDD";

        public ComputeEngine()
        {
        }

        /// <summary>
        /// Hands the project, price and ratio files to the base engine; the parameterless
        /// constructor leaves Project to the base class, which is why helpers test Project for
        /// null.
        /// </summary>
        public ComputeEngine(ProjectFile project, PriceFile price, RatioFile ratio)
            : base(project, price, ratio)
        {
        }

        public override bool Calculate()
        {
            // Row-change events stay off while every table is rewritten, and are switched back on
            // when the run ends, after AcceptChanges or a failed step.
            Project.SwitchEvents(false);
            // Project.AcceptChanges is reached only after every pass succeeds, so an early false
            // return leaves the project's changes unaccepted.
            try
            {
            //首先计算各项工程量表的工程树序号
            CalculateProjectTreeQuantity(Project.Tables["工程树"]);

            // The variable table is rebuilt from the template before the ration pass, because
            // ComputeRationTable adds each ration's HumanQuantity onto row 9 of that table; its
            // sums are taken after the ration and quantity passes, from the rows they priced.
            if (!LoadVariableTable())
                return false;
            RefreshRatios();
            // The ration and quantity passes write the fee columns that FillVariableTable later
            // sums.
            if (!ComputeRationTable())
                return false;

            if (!ComputeQuantityTable())
                return false;

            // FillVariableTable must follow both detail passes, whose columns it sums, and precede
            // the formula pass, whose formulas read ValueTable.
            if (!FillVariableTable())
                return false;

            if (!ComputeFormulaTable())
                return false;

            if (!ComputeProjectTree())
                return false;

            // The first tree pass writes ValueTable row 8, and formula amounts reach leaf 金额
            // through ComputeProjectItemFee, so formulas that read row 8, and tree totals built
            // from those formulas, are only current after this second formula and tree pass.
            if (!ComputeFormulaTable())
                return false;

            if (!ComputeProjectTree())
                return false;
            Project.AcceptChanges();
            return true;
            }
            finally
            {
                Project.SwitchEvents(true);
            }
        }

 
        /// <summary>
        /// Adds 施工技术装备费, 计划利润 and 税金 to each quantity row from its own cost columns and the
        /// project's rates, which are percentages multiplied by 0.01. Example: 直接费 1000, 其他直接费 50,
        /// 现场经费 30, 间接费 20 give a base of 1100; a profit rate of 7 gives 77, and a tax rate of 3.41
        /// gives (1100 + 77) × 0.0341 = 40.1357.
        /// </summary>
        private bool ComputeQuantityTable()
        {
            if (Project == null)
                return false;
            try
            {
                DataTable quantityTable = Project.Tables["数量计算表"];
                ResetDefaultValue(quantityTable);

                double tax = Project.Property.综合税率;
                double profit = Project.Property.计划利润率;
                double tecequipment = Project.Property.施工技术装备费率;

                foreach (DataRow row in quantityTable.Rows)
                {
                    double work = ConvertDoubleType(row["直接费"]);
                    double other = ConvertDoubleType(row["其他直接费"]);
                    double site = ConvertDoubleType(row["现场经费"]);
                    double indircet = ConvertDoubleType(row["间接费"]);
                    // A row whose flag is off gets 0.0 rather than keeping its previous value, so
                    // turning a flag off clears the fee on the next run.
                    if (System.Convert.ToBoolean(row["计算施工技术装备费"]))
                        row["施工技术装备费"] = (work + other + site + indircet) * tecequipment * 0.01;
                    else
                        row["施工技术装备费"] = 0.0;

                    if (System.Convert.ToBoolean(row["计算计划利润"]))
                        row["计划利润"] = (work + other + site + indircet) *profit * 0.01;
                    else
                        row["计划利润"] = 0.0;

                    // The tax base includes 计划利润, so profit must be written before tax; when the
                    // profit flag is off, the 0.0 just stored is added.
                    if (System.Convert.ToBoolean(row["计算税金"]))
                    {
                        double profitdouble = System.Convert.ToDouble(row["计划利润"]);
                        row["税金"] = (work + other + site + indircet + profitdouble) * tax * 0.01;
                    }
                    else
                        row["税金"] = 0.0;
                }
            }
            catch (Exception e)
            {
                string message = "计算建安工程费的数量单价计算表时发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prices each ration row from its Ration record: the three fees are per-unit budget fees
        /// times 工程量, so BudgetHumanFee 12.5 and 工程量 40 give 人工费 500. A missing ration or a failed
        /// Ration.Calculate returns false without a log entry and leaves earlier rows already
        /// updated.
        /// </summary>
        private bool ComputeRationTable()
        {
            try
            {
                ProjectManager manager = new ProjectManager();
                DataTable rationTable = Project.Tables["定额计算表"];
                double tax = Project.Property.综合税率;
                double profit = Project.Property.计划利润率;
                double tecequipment = Project.Property.施工技术装备费率;

                DataTable valueTable = Project.Tables["ValueTable"];
                foreach (DataRow row in rationTable.Rows)
                {
                    int rationId = System.Convert.ToInt32(row["定额序号"]);
                    // The ration is loaded by 定额序号 on every row, so rows sharing a ration still
                    // read it once each.
                    Ration ration = manager.ReadRationForCalculation(this.Project, rationId);
                    if (ration == null || !ration.Calculate())
                        return false;

                    row["人工费"] = ration.BudgetHumanFee * (ConvertDoubleType(row["工程量"]));
                    row["材料费"] = ration.BudgetMaterialFee * (ConvertDoubleType(row["工程量"]));
                    row["机械使用费"] = ration.BudgetMachineFee * (ConvertDoubleType(row["工程量"]));

                    // 定额单价 is the ration's own unit price, the sum of its ration fees, not
                    // multiplied by 工程量.
                    row["定额单价"] = ration.RationHumanFee + ration.RationMachineFee + ration.RationMaterialFee;
                    // ValueTable row 9 accumulates HumanQuantity once per row, unscaled by 工程量,
                    // starting from whatever LoadVariableTable left there.
                    valueTable.Rows[9][1] = ConvertDoubleType(valueTable.Rows[9][1]) + ration.HumanQuantity;
                    // The project's three rates are copied onto each row, so later reads of the
                    // row carry the rates used for this run.
                    row["施工技术装备费费率"] = tecequipment;
                    row["综合税率"] = tax;
                    row["计划利润率"] = profit;
                }
            }
            catch (Exception e)
            {
                string message = "计算建安工程费的定额计算表时发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Evaluates every 计算公式 against ValueTable and stores the result in 金额. Returns false
        /// as soon as a formula cannot be evaluated.
        /// </summary>
        private bool ComputeFormulaTable()
        {
            if (Project == null)
                return false;

            try
            {
                // The as cast yields null when the table is not a CalculatorControl.ValueTable.
                CalculatorControl.ValueTable valueTable = Project.Tables["ValueTable"] as CalculatorControl.ValueTable;
                bool formulaError = false;
                string errorInfo = "";

                DataTable formulaTable = Project.Tables["公式计算表"];
                foreach (DataRow row in formulaTable.Rows)
                {
                    string formula = row["计算公式"].ToString();
                    // formulaError and errorInfo are shared across rows, but the throw below ends
                    // the loop at the first error, so rows already evaluated keep their new 金额.
                    double result = CalculatorControl.Calculate(valueTable,formula, ref formulaError, ref errorInfo);
                    if (formulaError)
                        throw new Exception(errorInfo);
                    row["金额"] = result;
                }
            }
            catch (Exception e)
            {
                string message = "计算建安工程费的公式计算表时发生错误,错误信息：";
                TracerLog.WriteError(message +e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes part-one totals, the management fee and the price-escalation allowance into
        /// fixed row positions of ValueTable. Formulas refer to these rows by index, so the
        /// template's row order must not change. Returns false when a sum or the fee template
        /// cannot be read.
        /// </summary>
        private bool FillVariableTable()
        {
            if (Project == null)
            {
                return false;
            }
            XmlFileManager manager = new XmlFileManager();
            try
            {
                XmlFile file = null;
                DataTable table = this.Project.Tables["ValueTable"];
                DataTable rationTable = this.Project.Tables["定额计算表"];
                DataTable quantityTable = this.Project.Tables["数量计算表"];
                double workTable = 0;
                double workRationTable = 0;
                double indirectTable = 0;
                double tecTable = 0;
                double profitTable = 0;
                double taxTable = 0;
                double rationTotalTable = 0;
                double workconditionTable = 0;


                // Only rows whose tree node lies under the GUID1 top-level node count.
                foreach (DataRow row in rationTable.Rows)
                {
                    // The cast requires 树节点序号 to hold a boxed int; any other type throws and the
                    // whole fill fails.
                    int itemId = (int)row["树节点序号"];
                    if (GetTopParentGuid(itemId) != GUID1)
                        continue;
                    workTable += ConvertDoubleType(row["直接工程费"]);
                    workRationTable += ConvertDoubleType(row["定额直接工程费"]);
                    indirectTable += ConvertDoubleType(row["间接费"]);
                    tecTable += ConvertDoubleType(row["施工技术装备费"]);
                    profitTable += ConvertDoubleType(row["计划利润"]);
                    taxTable += ConvertDoubleType(row["税金"]);
                    rationTotalTable += ConvertDoubleType(row["定额建安工程费"]);
                    workconditionTable += ConvertDoubleType(row["建安工程费"]);
                }

                foreach(DataRow row in quantityTable.Rows)
                {
                    int itemId = (int)row["树节点序号"];
                    if (GetTopParentGuid(itemId) != GUID1)
                        continue;
                    // Quantity rows add the same value to the ration-based and actual totals,
                    // 直接工程费 to both direct-cost sums and 金额 to both 建安 sums, while ration rows
                    // supply separate ration and actual columns.
                    workTable += ConvertDoubleType(row["直接工程费"]);
                    workRationTable += ConvertDoubleType(row["直接工程费"]);
                    indirectTable += ConvertDoubleType(row["间接费"]);
                    tecTable += ConvertDoubleType(row["施工技术装备费"]);
                    profitTable += ConvertDoubleType(row["计划利润"]);
                    taxTable += ConvertDoubleType(row["税金"]);
                    rationTotalTable += ConvertDoubleType(row["金额"]);
                    workconditionTable += ConvertDoubleType(row["金额"]);
                }

                

                table.Rows[0][1] = workRationTable;//定额直接工程费
                table.Rows[1][1] = workTable;//直接工程费
                table.Rows[2][1] = indirectTable;//间接工程费
                table.Rows[3][1] = tecTable;//施工技术装备费
                table.Rows[4][1] = profitTable;//计划利润
                table.Rows[5][1] = taxTable;//税金
                table.Rows[6][1] = rationTotalTable;//定额建安工程费
                table.Rows[7][1] = workconditionTable;//建安工程费

                //计算建设单位管理费
                DataRow projectProperty = this.Project.Tables["工程属性"].Rows[0];
                // The fee is looked up in a rate table read from the Templates folder under the
                // application root on each run, using the 建管费累进办法 method named in the project's
                // first 工程属性 row and the ration-based total as its base.
                string fileName = TracerConfiguration.AppRoot + "\\Templates\\ConstructManagementRatio.xml";
                file = manager.Open(new FileConstructManagementRatio(),fileName);
                TableConstructManagementRatio ratioTable = file.Tables["建设单位管理费费率表"] as TableConstructManagementRatio;
                string methodName = projectProperty["建管费累进办法"].ToString();
                table.Rows[10][1] = ratioTable.GetConstructManagementFee(methodName, rationTotalTable);
                
                // Null escalation years or rate fall back to 0, which makes the allowance below
                // zero.
                int increaseCostYears=0;
                if(projectProperty["上涨计费年限"]!=System.DBNull.Value)
                    increaseCostYears =(int) projectProperty["上涨计费年限"];
                double costIncrease = 0;
                if (projectProperty["年造价上涨率"] != System.DBNull.Value)
                    costIncrease = (double)projectProperty["年造价上涨率"];
                double costIncreaseTotal = 1;
                // Escalation compounds yearly, and the rate is used as a fraction: 3 years at 0.05
                // give 1.05³ = 1.157625, so 建安工程费 1,000,000 yields an allowance of 157,625.
                for (int i = 0; i < increaseCostYears; i++)
                    costIncreaseTotal *= 1+ costIncrease;
                table.Rows[11][1] = workconditionTable * (costIncreaseTotal - 1);
                // Accepting here covers only ValueTable; the rest of the project is accepted at
                // the end of Calculate.
                table.AcceptChanges();
            }
            catch (Exception e)
            {
                string message = "计算第一部分变量表时发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only leaf nodes get amounts from the detail tables here. Parent nodes are filled by
        /// summing in CalculateProjectTree. Returns false when the tree cannot be summed.
        /// </summary>
        private bool ComputeProjectTree()
        {
            try
            {
                DataTable treeTable = Project.Tables["工程树"];

                foreach (DataRow row in treeTable.Rows)
                {
                    int itemId = System.Convert.ToInt32(row["序号"]);
                    // A node counts as a leaf when no row names it as 父序号.
                    DataRow[] subItems = treeTable.Select("父序号=" + itemId);
                    if (subItems.Length > 0)
                        continue;

                    double workFee = 0;
                    double tecFee = 0;
                    double profit = 0;
                    double tax = 0;
                    // The second argument receives the combined 金额 total and the third the 施工技术装备费
                    // total, following ComputeProjectItemFee's parameter order.
                    ComputeProjectItemFee(itemId,ref workFee, ref tecFee, ref profit, ref tax);
                    // CalculateSeed is a base-engine factor applied to 金额 only; the other three
                    // columns are stored unscaled.
                    row["金额"] = workFee * this.CalculateSeed;
                    row["税金"] = tax;
                    row["计划利润"] = profit;
                    row["施工技术装备费"] = tecFee;
                }
                // Leaf columns must all be written before the rollup, which reads them from the
                // leaves.
                CalculateProjectTree();
            }
            catch (Exception e)
            {
                string message = "统计工程树节点金额时发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Totals one tree node's rows across the ration, quantity and formula tables; the formula
        /// table contributes only to sum. Under the GUID1 subtree the fees are taken back out:
        /// 建安工程费 1000, quantity 金额 200 and formula 金额 50 give 1250, and profit 70, tax 40 and
        /// equipment 10 reduce it to 1130. An exception is logged and the values summed up to that
        /// point are kept.
        /// </summary>
        private void ComputeProjectItemFee(int itemId,ref double sum,ref double work, ref double profit,ref double tax)
        {
            DataTable rationTable = Project.Tables["定额计算表"];
            DataTable quantityTable = Project.Tables["数量计算表"];
            DataTable formulaTable = Project.Tables["公式计算表"];
            sum = 0;
            work = 0;
            profit = 0;
            tax = 0;

            try
            {
                string wherestring = "树节点序号=" + itemId;
                string computestring="Sum(建安工程费)";
                // DataTable.Compute returns DBNull when no row matches the filter, so each result
                // goes through ConvertDoubleType.
                sum = ConvertDoubleType(rationTable.Compute(computestring, wherestring));

                computestring = "Sum(计划利润)";
                profit = ConvertDoubleType(rationTable.Compute(computestring, wherestring));

                computestring = "Sum(税金)";
                tax = ConvertDoubleType(rationTable.Compute(computestring, wherestring));

                computestring = "Sum(施工技术装备费)";
                work = ConvertDoubleType(rationTable.Compute(computestring, wherestring));

                wherestring = "树节点序号=" + itemId;
                computestring = "Sum(金额)";
                sum += ConvertDoubleType(quantityTable.Compute(computestring, wherestring));

                computestring = "Sum(计划利润)";
                profit += ConvertDoubleType(quantityTable.Compute(computestring, wherestring));

                computestring = "Sum(税金)";
                tax += ConvertDoubleType(quantityTable.Compute(computestring, wherestring));

                computestring = "Sum(施工技术装备费)";
                work += ConvertDoubleType(quantityTable.Compute(computestring, wherestring));

                wherestring = "树节点序号=" + itemId;
                computestring = "Sum(金额)";
                sum += ConvertDoubleType(formulaTable.Compute(computestring, wherestring));
                if (GetTopParentGuid(itemId) == GUID1)
                    sum = sum - tax - work - profit;

            }
            catch (Exception e)
            {
                string message = "获取指定分项工程的费用发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
            }
        }
   
        /// <summary>
        /// Walks 父序号 links upward until a row with 父序号 0 and returns that root's 标识号. Returns an
        /// empty string when Project is null or the id is not in the tree; each step scans the tree
        /// table, and FillVariableTable calls this once per detail row.
        /// </summary>
        private string GetTopParentGuid(int itemId)
        {
            if (Project == null)
                return "";
            DataTable treeTable = Project.Tables["工程树"];
            string guid="";
            foreach (DataRow row in treeTable.Rows)
            {
                // Ids are compared as strings, so the match works whatever numeric type 序号 holds.
                if (row["序号"].ToString() != itemId.ToString())
                    continue;
                int parentId = (int)row["父序号"];
                if (parentId == 0)
                {
                    guid = row["标识号"].ToString();
                    break;
                }
                else
                {
                    guid = GetTopParentGuid(parentId);
                    break;
                }
              
            }
            return guid;
        }

        /// <summary>
        /// Returns the 标识号 of the row whose 序号 matches, or an empty string when there is none.
        /// </summary>
        private string GetItemGuid(int itemId)
        {
            if (Project == null)
                return "";
            DataTable treeTable = Project.Tables["工程树"];
            string guid = "";
            foreach (DataRow row in treeTable.Rows)
            {
                if (row["序号"].ToString() != itemId.ToString())
                    continue;
                else
                {
                    guid = row["标识号"].ToString();
                    break;
                }
            }
            return guid;
        }

        /// <summary>
        /// Returns the row's 排序号, or -1 when Project is null or no row matches.
        /// </summary>
        private int GetSortId(int itemId)
        {
            if (Project == null)
                return -1;
            DataTable treeTable = Project.Tables["工程树"];
            int sortId = -1;
            foreach (DataRow row in treeTable.Rows)
            {
                if (row["序号"].ToString() != itemId.ToString())
                    continue;
                else
                {
                    sortId = (int)row["排序号"];
                    break;
                }
            }
            return sortId;
        }
        /// <summary>
        /// Rolls leaf values up to every node, then overwrites the top-level summary nodes with
        /// combined totals, publishes one total to ValueTable row 8, and fills per-node indicators
        /// and cost shares.
        /// </summary>
        private void CalculateProjectTree()
        {
            // The special nodes' 金额 is set first so the rollup below sees it.
            CaculateSpecialTreeNodes();

            ArrayList nodeArray = new ArrayList();
            foreach (DataRow row in Project.Tables["工程树"].Rows)
            {
                string s = row["父序号"].ToString();
                if (s == 0.ToString())
                    nodeArray.Add(row);
                // Every node, not only the top-level ones, gets the sum of its leaves; a leaf
                // keeps its own value.
                row["金额"]=CalculateNodeValue((int)row["序号"],"金额");
            }

            // Slots follow the guids array. Example: slots 0–2 of 100, 20 and 5 give slot 3 = 125;
            // slots 4 and 5 of 10 and 15 give slot 6 = 150; slot 7 of 30 gives slot 8 = 120. A
            // slot whose node is absent stays 0.
            double[] sums = new double[9];
            string[] guids = { GUID1,GUID5,GUID6,GUID7,GUID8,GUID9,GUID10,GUID11,GUID12};
            foreach (DataRow row in nodeArray)
            {
                for(int i=0;i<sums.Length;i++)
                {
                    if(guids[i]==row["标识号"].ToString())
                        sums[i]=(double)row["金额"];
                }
            }
            //计算合计
            sums[3] = sums[0] + sums[1] + sums[2];
            sums[6] = sums[3] + sums[4] + sums[5];
            sums[8] = sums[6] - sums[7];
            foreach (DataRow row in nodeArray)
            {
                for (int i = 0; i < sums.Length; i++)
                {
                    if (guids[i] == row["标识号"].ToString())
                        row["金额"] = sums[i];
                }
            }
            // Row 8 receives slot 3, the first combined total, for the formulas of the second
            // formula pass.
            DataTable valueTable = Project.Tables["ValueTable"];
            valueTable.Rows[8][1] = sums[3];

            //计算技术单位技术指标列，各项费用比例列
            foreach (DataRow row in Project.Tables["工程树"].Rows)
            {
                double dQuantity = 0.0;
                double dQuantity1 = 0.0;
                double dQuantity2 = 0.0;
                string strQuantity = "";

                double dAmount = (double)row["金额"];
                try
                {
                    // The casts run in order, so if 数量 cannot be cast, 数量1 and 数量2 also stay 0 for
                    // this row.
                    dQuantity = (double)row["数量"];
                    dQuantity1 = (double)row["数量1"];
                    dQuantity2 = (double)row["数量2"];
                }
                catch { ;}

                // The display shows 金额 per 数量1 and, when 数量2 is nonzero, per 数量2: 金额 1500 with 数量1
                // 10 and 数量2 4 shows "150.00 / 375.00"; 数量1 0 shows "0.00" in the first place.
                if (dQuantity1 != 0.0f)
                {
                    double dValue = dAmount / dQuantity1;
                    strQuantity = dValue.ToString("F2");
                }
                else
                {
                    strQuantity = "0.00";
                }

                if (dQuantity2 != 0.0f)
                {
                    
                    double dValue = dAmount / dQuantity2;
                    strQuantity = strQuantity + " / " + dValue.ToString("F2");
                }

                row["技术经济指标显示"] = strQuantity;
                // 技术经济指标 uses 数量, not 数量1, and is 0 when 数量 is 0.
                if (dQuantity != 0.0f)
                    row["技术经济指标"] = dAmount / dQuantity;
                else
                    row["技术经济指标"] = 0;
 
            }

            // Shares use slot 8; when it is 0 the loop is skipped and 各项费用比例 keeps its previous
            // values. Example: 金额 30 against a slot-8 total of 120 gives 0.25.
            if (sums[8] != 0)
            {
                foreach (DataRow row in Project.Tables["工程树"].Rows)
                    row["各项费用比例"] = (double)row["金额"] / sums[8];
            }
            
        }

        /// <summary>
        /// Recursively sums a field over the leaves below a node; intermediate nodes' own values
        /// are ignored. An id with no children and no matching row adds 0.
        /// </summary>
        private double CalculateNodeValue(int id, string field)
        {
            double sum = 0;
            DataRow[] subrows = Project.Tables["工程树"].Select("父序号=" + id);
            if (subrows.Length == 0)
            {
                // Rows.Find needs a primary key on 工程树, and without one it throws.
                DataRow row = Project.Tables["工程树"].Rows.Find(id);
                if (row is DataRow)
                    sum = (double)row[field];
            }
            else
            {
                for (int i = 0; i < subrows.Length; i++)
                    sum += CalculateNodeValue((int)subrows[i]["序号"],field);
            }
            return sum;
        }

        /// <summary>
        /// Writes the leaf-summed 计划利润, 税金 and 施工技术装备费 to every node, then totals each over the
        /// direct children of node 1 and stores those totals as 金额 on the GUID2, GUID3 and GUID4
        /// nodes.
        /// </summary>
        private void CaculateSpecialTreeNodes()
        {
            double sum1 = 0;
            double sum2 = 0;
            double sum3 = 0;

            DataTable projectTable = Project.Tables["工程树"];
            // The tree's values are reset before the three columns are recomputed, so values from
            // an earlier run are not carried over.
            ResetDefaultValue(projectTable);

            foreach (DataRow row in projectTable.Rows)
            {
                int id = (int)row["序号"];
                row["计划利润"] = CalculateNodeValue(id, "计划利润");
                row["税金"] = CalculateNodeValue(id, "税金");
                row["施工技术装备费"] = CalculateNodeValue(id, "施工技术装备费");
            }

            // Only rows whose 父序号 is 1 enter these totals; their values are already leaf sums from
            // the loop above.
            string wherestring = "父序号=1";
            string computestring = "Sum(施工技术装备费)";
             sum1 =ConvertDoubleType(projectTable.Compute(computestring, wherestring));

            computestring = "Sum(税金)";
            sum2 = ConvertDoubleType(projectTable.Compute(computestring, wherestring));

            computestring = "Sum(计划利润)";
            sum3 = ConvertDoubleType(projectTable.Compute(computestring, wherestring));

            // GUID2 takes the 施工技术装备费 total, GUID3 the 计划利润 total and GUID4 the 税金 total.
            foreach (DataRow row in projectTable.Rows)
            {
                string guid = row["标识号"].ToString();
                if (guid == GUID2)
                    row["金额"] = sum1;

                if (guid == GUID3)
                    row["金额"] = sum3;

                if (guid == GUID4)
                    row["金额"] = sum2;

            }
        }



    }
}
