/*
 * Works out a feasibility-assessment estimate over a project dataset. It prices the ration,
 * quantity and formula tables, totals the first-part fees into fixed rows of the variable table,
 * and rolls amounts up the project tree. From the tree it derives summary totals, per-unit
 * indicators and cost shares. Calculate fixes the order of the steps, and each step reads what the
 * one before it wrote. The steps share state through Project.Tables and Ratio: the tree's 金额/fee
 * columns and the ValueTable rows, which are addressed by fixed index. Project change events stay
 * off for the whole run.
 */
using System;
using System.Collections;
using System.Data;
using RoadBudget.BusinessObjects;
using CyvaNo.RoadBudgetApp;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.SystemTracer;

namespace RoadBudget.BusinessServices
{
    /// <summary>
    /// 可行性评估模型计算器
    /// </summary>
    public class FeasibilityAssessComputeEngine : BaseComputeEngine
    {
        /// <summary>
        /// Tree-node identifiers matched against 标识号. GUID1 selects the rows summed in
        /// FillVariableTable and ComputeProjectItemFee. GUID2–GUID4 receive fee totals in
        /// CaculateSpecialTreeNodes. GUID1 and GUID5–GUID12 fill the fixed-order itemGuids array in
        /// CalculateProjectTree.
        /// </summary>
        readonly string GUID1 = "BE89F426-FDA9-42FA-8983-071EEDC0949A";
        readonly string GUID2 = "92F4F0DD-7B6B-463A-82E7-E1F8F20F3ED9";
        readonly string GUID3 = "E08A8AF6-6F64-4261-909B-C12FA680FDAC";
        readonly string GUID4 = "D38DC473-31B1-4E0B-87F5-42E2AA67F0C3";
        readonly string GUID5 = "A91D5D8B-CA41-4898-A41D-6CE347CD3460";
        readonly string GUID6 = "D208717C-C5A2-4520-B191-4ADE5037F749";
        readonly string GUID7 = "E8C2C14B-2115-4720-81E4-E13B85F2C451";
        readonly string GUID8 = "8B21CDD7-7166-4A3A-9A99-3D6A009E061C";
        readonly string GUID9 = "37988422-BC32-4288-ADCA-B8E0DCDCB497";
        readonly string GUID10 = "C8D2088C-FD77-49F2-B1DA-DF72145F1366";
        readonly string GUID11 = "7B3BE99D-0EC9-4AEA-802F-142F566A5756";
        readonly string GUID12 = "2C6DEE03-A918-4C2F-85C3-9B8973446EA7";

        #region ---构造函数---
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FeasibilityAssessComputeEngine()
            : base() { }

        /// <summary>
        /// 用指定的工程数据集，计价数据集，取费数据集构造函数
        /// </summary>
        /// <param name="project">工程数据集</param>
        /// <param name="price">计价数据集</param>
        /// <param name="ratio">取费数据集</param>
        public FeasibilityAssessComputeEngine(ProjectFile project, PriceFile price, RatioFile ratio)
            : base(project, price, ratio) { }
        #endregion

        #region ---计算工程数据集---
        /// <summary>
        /// 计算数量表的费用
        /// </summary>
        /// <returns>计算是否成功</returns>
        bool ComputeQuantityTable()
        {
            // Returns false without touching any table when there is no project; any exception in
            // the loop is logged and also gives false.
            if (Project == null)
            {
                return false;
            }
            try
            {
                DataTable table = Project.Tables["数量计算表"];
                ResetDefaultValue(table);
                //获取工程属性
                double taxRate = Project.Property.综合税率;
                double profitRate = Project.Property.计划利润率;
                double workRate = Project.Property.施工技术装备费率;
                //依次计算数量表中的每一项数量单价项目的各种费用
                foreach (DataRow row in table.Rows)
                {
                    // The four fee columns form one base that drives all three derived fees, and
                    // the rates are percentages, hence the 0.01. Example: 直接费 100, 其他直接费 10, 现场经费
                    // 5 and 间接费 5 give a base of 120; with a 施工技术装备费率 of 3, the fee is 120 × 3 ×
                    // 0.01 = 3.6.
                    double denominator = ConvertDoubleType(row["直接费"]);
                    double denominator1 = ConvertDoubleType(row["其他直接费"]);
                    double denominator2 = ConvertDoubleType(row["现场经费"]);
                    double denominator3 = ConvertDoubleType(row["间接费"]);
                    //如果需要计算施工技术装备费，则计算施工技术装备费
                    if (Convert.ToBoolean(row["计算施工技术装备费"]))
                    {
                        row["施工技术装备费"] = (denominator + denominator1 + denominator2 + denominator3) * workRate * 0.01;
                    }
                    else
                    {
                        row["施工技术装备费"] = 0d;
                    }
                    //如果需要计算计划利润，则计算计划利润
                    if (Convert.ToBoolean(row["计算计划利润"]))
                    {
                        row["计划利润"] = (denominator + denominator1 + denominator2 + denominator3) * profitRate * 0.01;
                    }
                    else
                    {
                        row["计划利润"] = 0d;
                    }
                    //如果需要计算税金，则计算税金
                    if (Convert.ToBoolean(row["计算税金"]))
                    {
                        // The tax base adds the 计划利润 written just above on this same row, so
                        // profit must be set before tax. Example: base 120 and profit rate 7 give
                        // a profit of 8.4; a tax rate of 3.41 then gives (120 + 8.4) × 0.0341 =
                        // 4.37844. If 计算计划利润 is off, the profit is 0 and the tax base is the four
                        // fees alone.
                        double profit = Convert.ToDouble(row["计划利润"]);
                        row["税金"] = (denominator + denominator1 + denominator2 + denominator3 + profit) * taxRate * 0.01;
                    }
                    else
                    {
                        row["税金"] = 0d;
                    }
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
        /// 计算定额计算表的费用
        /// </summary>
        /// <returns>计算是否成功</returns>
        bool ComputeRationTable()
        {
            // There is no separate null check here: a missing Project throws inside the try, which
            // logs the error and returns false.
            try
            {
                //创建项目管理对象和获取定额计算表
                ProjectManager manager = new ProjectManager();
                DataTable table = Project.Tables["定额计算表"];
                //获取工程属性
                double taxRate = Project.Property.综合税率;
                double profitRate = Project.Property.计划利润率;
                double workRate = Project.Property.施工技术装备费率;
                //获取变量表
                DataTable valuetable = Project.Tables["ValueTable"];
                //依次计算定额表中的每一项数量单价项目的各种费用
                foreach (DataRow row in table.Rows)
                {
                    // Each row loads its ration by 定额序号. If the ration is missing or its Calculate
                    // fails, the method returns false at once: earlier rows keep their new values
                    // and later rows are left as they were.
                    int RationID = Convert.ToInt32(row["定额序号"]);//从Ration取得定额信息
                    Ration ration = manager.ReadRationForCalculation(Project, RationID);
                    if (ration != null && ration.Calculate())
                    {
                        // The ration's budget fees are per unit, so they are scaled by the row's
                        // 工程量. Example: a BudgetHumanFee of 12.5 and a 工程量 of 4 give 人工费 50. 定额单价,
                        // by contrast, is the unscaled sum of the ration's three per-unit fees.
                        row["人工费"] = ration.BudgetHumanFee * ConvertDoubleType(row["工程量"]);
                        row["材料费"] = ration.BudgetMaterialFee * ConvertDoubleType(row["工程量"]);
                        row["机械使用费"] = ration.BudgetMachineFee * ConvertDoubleType(row["工程量"]);
                        row["定额单价"] = ration.RationHumanFee + ration.RationMachineFee + ration.RationMaterialFee;
                        // Row 9 of the variable table adds the ration's HumanQuantity once for
                        // each ration row, without multiplying by 工程量. Two rows using the same
                        // ration therefore add its HumanQuantity twice.
                        valuetable.Rows[9][1] = ConvertDoubleType(valuetable.Rows[9][1]) + ration.HumanQuantity;
                    }
                    else
                    {
                        return false;
                    }
                    //计算定额的费用
                    row["施工技术装备费费率"] = workRate;
                    //根据工程属性中的税率和费率计算定额行各种费用值
                    row["综合税率"] = taxRate;
                    row["计划利润率"] = profitRate;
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
        /// 计算公式计算表的费用
        /// </summary>
        /// <returns>计算是否成功</returns>
        protected bool ComputeFormulaTable()
        {
            if (Project == null)
            {
                return false;
            }
            try
            {
                //获取变量表和公式计算表
                CalculatorControl.ValueTable valuetable = Project.Tables["ValueTable"] as CalculatorControl.ValueTable;
                bool haveError = false;
                string errorMessage = "";
                DataTable table = Project.Tables["公式计算表"];
                //依次计算公式计算表中的每一项数量单价项目的各种费用
                foreach (DataRow row in table.Rows)
                {
                    // Each expression is evaluated against the variable table. Its result
                    // therefore depends on the ValueTable values written earlier in the run, such
                    // as rows 0–11 from FillVariableTable and row 8 from CalculateProjectTree.
                    string Expression = row["计算公式"].ToString();
                    // A formula that cannot be evaluated stops the pass, and its row keeps its
                    // old 金额.
                    double value = CalculatorControl.Calculate(valuetable, Expression, ref haveError, ref errorMessage);
                    if (haveError)
                        throw new Exception(errorMessage);
                    row["金额"] = value;
                }
            }
            catch (Exception e)
            {
                string message = "计算建安工程费的公式计算表时发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
                return false;
            }

            return true;
        }
        #endregion


        #region ---更新第一部分变量表信息---
        /// <summary>
        /// 计算可行性研究估算报告表的的第一部分费用
        /// </summary>
        /// <returns>计算是否成功</returns>
        private bool FillVariableTable()
        {
            // Totals ration and quantity rows whose top tree ancestor is GUID1 into ValueTable
            // rows 0–7. It then computes row 10 from the management-fee template and row 11 as the
            // price-rise reserve.
            if (Project == null)
            {
                return false;
            }
            //加载第一部分费用计算表
            XmlFileManager manager = new XmlFileManager();
            try
            {
                XmlFile file = null;
                //保存第一部分费用计算表到工程数据集
                DataTable table = Project.Tables["ValueTable"];
                //从各种费用表中读取数据显示到第一部分费用计算表
                DataTable rationtable = Project.Tables["定额计算表"];
                DataTable quantitytable = Project.Tables["数量计算表"];
                // Each accumulator ends up in one ValueTable row, column 1; the mapping to rows is
                // set in the block that starts with totalWorth.
                double totalValue = 0;
                double totalWorth = 0;
                double totalWorkFee = 0;
                double totalMachineValue = 0;
                double totalRationProfit = 0;
                double totalRationTax = 0;
                double totalRationValue = 0;
                double totalValue1 = 0;
                //显示定额费用到表中
                foreach (DataRow row in rationtable.Rows)
                {
                    // The (int) cast needs 树节点序号 stored as int; a null or another numeric type
                    // throws, and the method logs the error and returns false. Each lookup walks
                    // up the tree through GetTopParentGuid, rescanning 工程树 at every level.
                    int sortId = (int)row["树节点序号"];
                    string guid = GetTopParentGuid(sortId);
                    if (guid == GUID1)
                    {
                        totalValue += ConvertDoubleType(row["直接工程费"]);
                        totalWorth += ConvertDoubleType(row["定额直接工程费"]);
                        totalWorkFee += ConvertDoubleType(row["间接费"]);
                        totalMachineValue += ConvertDoubleType(row["施工技术装备费"]);
                        totalRationProfit += ConvertDoubleType(row["计划利润"]);
                        totalRationTax += ConvertDoubleType(row["税金"]);
                        totalRationValue += ConvertDoubleType(row["定额建安工程费"]);
                        totalValue1 += ConvertDoubleType(row["建安工程费"]);
                    }
                }
                //显示数量费用到表中
                foreach (DataRow row in quantitytable.Rows)
                {
                    int sortId = (int)row["树节点序号"];
                    string guid = GetTopParentGuid(sortId);
                    if (guid == GUID1)
                    {
                        // Quantity rows have no separate ration-based columns. Their 直接工程费 is
                        // added to both direct-cost totals, and their 金额 to both installation-cost
                        // totals.
                        totalValue += ConvertDoubleType(row["直接工程费"]);
                        totalWorth += ConvertDoubleType(row["直接工程费"]);
                        totalWorkFee += ConvertDoubleType(row["间接费"]);
                        totalMachineValue += ConvertDoubleType(row["施工技术装备费"]);
                        totalRationProfit += ConvertDoubleType(row["计划利润"]);
                        totalRationTax += ConvertDoubleType(row["税金"]);
                        totalRationValue += ConvertDoubleType(row["金额"]);
                        totalValue1 += ConvertDoubleType(row["金额"]);
                    }
                }
                //显示第一部分费用表中
                table.Rows[0][1] = totalWorth;
                table.Rows[1][1] = totalValue;
                table.Rows[2][1] = totalWorkFee;
                table.Rows[3][1] = totalMachineValue;
                table.Rows[4][1] = totalRationProfit;
                table.Rows[5][1] = totalRationTax;
                table.Rows[6][1] = totalRationValue;
                table.Rows[7][1] = totalValue1;
                //计算建设单位管理费
                DataRow projectrow = Project.Tables["工程属性"].Rows[0];
                // The rate template is opened from the application root on every call. If it is
                // missing, or lacks the 建设单位管理费费率表 table, an exception is logged and the method
                // returns false.
                string FilePath = TracerConfiguration.AppRoot + "\\Templates\\ConstructManagementRatio.xml";
                file = manager.Open(new FileConstructManagementRatio(), FilePath);
                TableConstructManagementRatio ratioTable = file.Tables["建设单位管理费费率表"] as TableConstructManagementRatio;
                string buildedType = projectrow["建管费累进办法"].ToString();
                // The management fee is looked up from the accumulation method in 建管费累进办法, applied
                // to totalRationValue (the row 6 total).
                table.Rows[10][1] = ratioTable.GetConstructManagementFee(buildedType, totalRationValue);
                //计算基本预备费
                int year = 0;
                // A DBNull year count or rise rate counts as 0. The casts need the stored values
                // to be exactly int and double.
                if (projectrow["上涨计费年限"] != DBNull.Value)
                {
                    year = (int)projectrow["上涨计费年限"];
                }
                double rate = 0;
                if (projectrow["年造价上涨率"] != DBNull.Value)
                {
                    rate = (double)projectrow["年造价上涨率"];
                }
                // value becomes (1 + rate)^year by repeated multiplication. Example: 3 years at
                // 0.05 give 1.157625, so row 11 is totalValue1 × 0.157625. Zero years give a
                // factor of 1 and a reserve of 0.
                double value = 1;
                for (int i = 0; i < year; i++)
                {
                    value *= 1 + rate;
                }
                table.Rows[11][1] = totalValue1 * (value - 1);
                // Marks the variable-table edits as accepted, so they no longer count as pending
                // changes on this table.
                table.AcceptChanges();
            }
            catch (Exception e)
            {
                string message = "计算第一部分变量表时发生错误,错误信息：";
                // The error is logged and the compute stops; the variable table may be left with
                // only the template rows or partial totals.
                TracerLog.WriteError(message + e.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region ---统计工程树的费用---
        /// <summary>
        /// 计算工程树的费用
        /// </summary>
        /// <returns>计算是否成功</returns>
        private bool ComputeProjectTree()
        {
            try
            {
                DataTable table = Project.Tables["工程树"];
                //统计每一个分项工程
                foreach (DataRow row in table.Rows)
                {
                    int sortId = Convert.ToInt32(row["序号"]);
                    //找到分项工程的子节点
                    //如果找到，则进行下一次循环，
                    DataRow[] rows = table.Select("父序号=" + sortId);
                    if (rows.Length == 0)
                    {
                        //如果没有找到，则需要统计分项工程的金额
                        double sum = 0;
                        double work = 0;
                        double profit = 0;
                        double tax = 0;
                        //统计分项工程的金额
                        ComputeProjectItemFee(sortId, ref sum, ref work, ref profit, ref tax);
                        //保存分项工程的金额
                        row["金额"] = sum * CalculateSeed;
                        row["税金"] = tax;
                        row["计划利润"] = profit;
                        row["施工技术装备费"] = work;
                    }
                }

                //计算工程树的金额、费用和技术经济指标等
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
        /// 统计分项工程的金额
        /// </summary>
        /// <param name="itemId">工程树节点</param>
        /// <param name="sum">建安工程费</param>
        /// <param name="work">施工技术装备费</param>
        /// <param name="profit">计划利润</param>
        /// <param name="tax">税金</param>
        private void ComputeProjectItemFee(int itemId, ref double sum, ref double work, ref double profit, ref double tax)
        {
            // Sums one leaf's rows from the three pricing tables into the four ref outputs.
            DataTable rationTable = Project.Tables["定额计算表"];
            DataTable quantityTable = Project.Tables["数量计算表"];
            DataTable formulaTable = Project.Tables["公式计算表"];
            // The outputs are zeroed first. If a Compute call throws, the partial sums reached so
            // far stay in the outputs, and the error is logged rather than rethrown, so the caller
            // stores those partial values.
            sum = 0;
            work = 0;
            profit = 0;
            tax = 0;
            try
            {
                //统计该分项工程的建安工程费
                string filterStr = "树节点序号=" + itemId;
                string compStr = "Sum(建安工程费)";
                // DataTable.Compute returns DBNull when no row matches the filter; that value goes
                // through ConvertDoubleType like any other.
                sum = ConvertDoubleType(rationTable.Compute(compStr, filterStr));
                compStr = "Sum(计划利润)";
                profit = ConvertDoubleType(rationTable.Compute(compStr, filterStr));
                compStr = "Sum(税金)";
                tax = ConvertDoubleType(rationTable.Compute(compStr, filterStr));
                compStr = "Sum(施工技术装备费)";
                work = ConvertDoubleType(rationTable.Compute(compStr, filterStr));
                filterStr = "树节点序号=" + itemId;
                compStr = "Sum(金额)";
                sum += ConvertDoubleType(quantityTable.Compute(compStr, filterStr));
                compStr = "Sum(计划利润)";
                profit += ConvertDoubleType(quantityTable.Compute(compStr, filterStr));
                compStr = "Sum(税金)";
                tax += ConvertDoubleType(quantityTable.Compute(compStr, filterStr));
                compStr = "Sum(施工技术装备费)";
                work += ConvertDoubleType(quantityTable.Compute(compStr, filterStr));
                filterStr = "树节点序号=" + itemId;
                compStr = "Sum(金额)";
                // Formula rows add only their 金额 to sum; they carry no profit, tax or equipment
                // fee.
                sum += ConvertDoubleType(formulaTable.Compute(compStr, filterStr));
                if (GetTopParentGuid(itemId) == GUID1)
                {
                    // For nodes under GUID1, the three fees are taken back out of the installation
                    // cost. Example: sum 1000, tax 30, work 20 and profit 50 leave 900 in 金额.
                    sum = sum - tax - work - profit;
                }
            }
            catch (Exception e)
            {
                string message = "获取指定分项工程的费用发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
            }
        }
        #endregion

        #region ---获取工程树信息---
        /// <summary>
        /// 获取最顶层的父节点的标识号
        /// </summary>
        /// <param name="itemId">序号</param>
        /// <returns>父节点的标识号</returns>
        string GetTopParentGuid(int itemId)
        {
            // Follows 父序号 links upward, one full table scan per level, until a row with parent 0
            // is reached, and returns that row's 标识号. It returns an empty string when there is no
            // project or no row has this 序号. Ids are compared as strings.
            if (Project == null)
            {
                return "";
            }
            DataTable table = Project.Tables["工程树"];
            string guid = "";
            foreach (DataRow row in table.Rows)
            {
                if (row["序号"].ToString() != itemId.ToString())
                {
                    continue;
                }
                //检查父节点是否存在，不存在则结束搜寻
                //存在则继续搜寻父节点的父节点
                int parentItemId = (int)row["父序号"];
                if (parentItemId == 0)
                {
                    guid = row["标识号"].ToString();
                    break;
                }
                else
                {
                    guid = GetTopParentGuid(parentItemId);
                    break;
                }
            }

            return guid;
        }

        /// <summary>
        /// 获取序号对应的GUID
        /// </summary>
        /// <param name="itemId">序号</param>
        /// <returns>GUID</returns>
        string GetItemGuid(int itemId)
        {
            // Returns the 标识号 of the first row whose 序号 matches, or an empty string when there is
            // no project or no match.
            if (Project == null)
            {
                return "";
            }
            DataTable table = Project.Tables["工程树"];
            string guid = "";
            foreach (DataRow row in table.Rows)
            {
                if (row["序号"].ToString() == itemId.ToString())
                {
                    guid = row["标识号"].ToString();
                    break;
                }
            }

            return guid;
        }

        /// <summary>
        /// Returns the 排序号 of the first row whose 序号 matches, or -1 when there is no project or no
        /// match; the cast needs 排序号 stored as int.
        /// </summary>
        int GetSortId(int itemId)
        {
            if (Project == null)
            {
                return -1;
            }
            DataTable table = Project.Tables["工程树"];
            int sortId = -1;
            foreach (DataRow row in table.Rows)
            {
                if (row["序号"].ToString() == itemId.ToString())
                {
                    sortId = (int)row["排序号"];
                    break;
                }
            }

            return sortId;
        }
        #endregion

        #region ---计算工程树的金额、费用和技术经济指标等---
        /// <summary>
        /// 计算工程树的金额、费用和技术经济指标等
        /// </summary>
        private void CalculateProjectTree()
        {
            //计算特殊的树节点 如：工程特殊项目
            CaculateSpecialTreeNodes();
            //把顶层节点添加到数组中
            ArrayList rows = new ArrayList();
            // In one pass, the top-level nodes (父序号 "0") are collected and every node's 金额 is set
            // to the sum over its leaf descendants. Leaves keep the values written by
            // ComputeProjectTree and CaculateSpecialTreeNodes.
            foreach (DataRow row in Project.Tables["工程树"].Rows)
            {
                if (row["父序号"].ToString() == 0.ToString())
                {
                    rows.Add(row);
                }
                row["金额"] = CalculateNodeValue((int)row["序号"], "金额");
            }
            //获取指定的节点
            double[] values = new double[9];
            double weishu = 0;
            string[] itemGuids = { GUID1, GUID5, GUID6, GUID7, GUID8, GUID9, GUID10, GUID11, GUID12 };
            foreach (DataRow row in rows)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (itemGuids[i] == row["标识号"].ToString())
                    {
                        values[i] = (double)row["金额"];
                    }
                }
                // The divisor for values[7] is the 数量 of the same top node that supplies
                // values[6].
                if (GUID10 == row["标识号"].ToString())
                {
                    weishu = ConvertDoubleType(row["数量"]);
                }
            }
            //处理第四部分,合计和技术经济指标 金额
            values[3] = values[0] + values[1] + values[2];
            values[6] = values[3] + values[4] + values[5];
            if (weishu != 0)
                values[7] = values[6] / weishu;
            //将合并的数据写会工程树的根节点
            foreach (DataRow row in rows)
            {
                // Every matched top node is overwritten from values, including the slots that were
                // only read and not recomputed.
                for (int i = 0; i < values.Length; i++)
                {
                    if (itemGuids[i] == row["标识号"].ToString())
                    {
                        row["金额"] = values[i];
                    }
                }
            }

            //将合并的数据写到变量表
            DataTable tableValue = Project.Tables["ValueTable"];
            // Putting values[3] into variable row 8 lets the second formula pass in Calculate use
            // it.
            tableValue.Rows[8][1] = values[3];
            //全树统计节点费用比例和技术经济指标
            foreach (DataRow row in Project.Tables["工程树"].Rows)
            {
                double weishu1 = 0;
                double weishu2 = 0;
                double weishu3 = 0;
                string showValue = "";
                double money = (double)row["金额"];
                // If a column holds DBNull or a non-double value, its cast throws and the empty
                // catch keeps whatever was assigned before the throw. Example: 数量 5 with 数量1
                // DBNull leaves weishu2 and weishu3 at 0, so the display is "0.00".
                try
                {
                    weishu1 = (double)row["数量"];
                    weishu2 = (double)row["数量1"];
                    weishu3 = (double)row["数量2"];
                }
                catch { }
                // Example: 金额 1000 with 数量1 8 shows "125.00"; if 数量2 is 4, the display becomes
                // "125.00 / 250.00".
                if (weishu2 != 0)
                {
                    double value = money / weishu2;
                    showValue = value.ToString("F2");
                }
                else
                {
                    showValue = "0.00";
                }
                if (weishu3 != 0)
                {
                    double value = money / weishu3;
                    showValue += " / " + value.ToString("F2");
                }
                row["技术经济指标显示"] = showValue;
                // The numeric indicator divides by 数量, not by the 数量1/数量2 used for the display
                // text.
                if (weishu1 != 0)
                    row["技术经济指标"] = money / weishu1;
                else
                    row["技术经济指标"] = 0;
            }
            //计算各项费用比例
            if (values[6] != 0)
            {
                foreach (DataRow row in Project.Tables["工程树"].Rows)
                {
                    row["各项费用比例"] = (double)row["金额"] / values[6];
                }
            }
        }

        /// <summary>
        /// 使用递归查询的方法累计工程树中节点的费用
        /// </summary>
        /// <param name="id">要统计的节点</param>
        /// <param name="field">字段名</param>
        /// <returns>统计值</returns>
        private double CalculateNodeValue(int id, string field)
        {
            // A parent's own stored value is ignored: only its leaf descendants count. Rows.Find
            // needs a primary key on 工程树 and returns null for an unknown id, which gives 0. The
            // (double) cast throws on DBNull.
            double value = 0;
            DataRow[] rows = Project.Tables["工程树"].Select("父序号=" + id.ToString());
            //如果rows为null则是叶子节点直接读取节点的相应字段的值
            if (rows.Length == 0)
            {
                DataRow row = Project.Tables["工程树"].Rows.Find(id);
                if (row != null)
                {
                    value = (double)row[field];
                }
            }
            else//否则是父节点，需要统计下级所有叶子节点的值
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    value += CalculateNodeValue((int)rows[i]["序号"], field);
                }
            }
            return value;
        }

        /// <summary>
        /// 统计工程特殊项目的建安工程费
        /// </summary>
        private void CaculateSpecialTreeNodes()
        {
            double vWorkFee = 0;
            double vTaxFee = 0;
            double vProfitFee = 0;
            DataTable projecttable = Project.Tables["工程树"];
            ResetDefaultValue(projecttable);
            // Each node gets its subtree's fee sums. Leaves read back their own values and parents
            // are rebuilt from leaves only, so the order in which rows are visited does not change
            // the result.
            foreach (DataRow projectrow in projecttable.Rows)
            {
                int sort = (int)projectrow["序号"];
                projectrow["计划利润"] = CalculateNodeValue(sort, "计划利润");
                projectrow["税金"] = CalculateNodeValue(sort, "税金");
                projectrow["施工技术装备费"] = CalculateNodeValue(sort, "施工技术装备费"); ;
            }
            // The fee totals are taken from the direct children of node 1 only, and placed as
            // amounts on the equipment-fee, profit and tax nodes (GUID2, GUID3, GUID4).
            string strFilter = "父序号=1";
            string strSum = "Sum(施工技术装备费)";
            vWorkFee = ConvertDoubleType(projecttable.Compute(strSum, strFilter));
            strSum = "Sum(税金)";
            vTaxFee = ConvertDoubleType(projecttable.Compute(strSum, strFilter));
            strSum = "Sum(计划利润)";
            vProfitFee = ConvertDoubleType(projecttable.Compute(strSum, strFilter));
            // CalculateProjectTree calls this before its 金额 roll-up, so these amounts are in place
            // when that roll-up reads leaf values.
            foreach (DataRow row in projecttable.Rows)
            {
                if (row["标识号"].ToString() == GUID2)
                {
                    row["金额"] = vWorkFee;
                }
                if (row["标识号"].ToString() == GUID3)
                {
                    row["金额"] = vProfitFee;
                }
                if (row["标识号"].ToString() == GUID4)
                {
                    row["金额"] = vTaxFee;
                }
            }
        }
        #endregion

        #region ---取费综合费率---
        /// <summary>
        /// 更新定额计算表和数量单价表中的取费综合费率
        /// </summary>
        protected override void RefreshRatios()
        {
            try
            {
                // Returns before events are switched off, so nothing is left suspended when there
                // is no project or rate file.
                if (Project == null || Ratio == null)
                {
                    return;
                }
                //暂停费率表和定额计算表的事件，避免多次重算
                Ratio.SwitchEvents(false);
                //更新定额计算表
                DataTable table = Project.Tables["定额计算表"];
                DataTable ratiotable = Ratio.Tables["费率计算表"];
                ResetDefaultValue(table);
                ResetDefaultValue(ratiotable);
                foreach (DataRow row in table.Rows)
                {
                    //获取取费类别
                    string ratioType = row["取费类别"].ToString();
                    //在费率计算表中查询指定取费类别的费率值
                    DataRow[] found = ratiotable.Select("费率项目='" + ratioType.Replace("'", "''") + "'");
                    //如果对应取费类别的费率存在，则更新该费率
                    if (found.Length > 0)
                    {
                        row["现场经费综合费率"] = found[0]["现场经费费率"];
                        row["其他直接费综合费率"] = found[0]["其他直接费费率"];
                        row["间接费综合费率"] = found[0]["间接费费率"];
                    }
                    else//如果对应取费类别的费率不存在，则使用估算费率更新该费率
                    {
                        row["现场经费综合费率"] = 0d;
                        row["其他直接费综合费率"] = 0d;
                        row["间接费综合费率"] = 0d;
                    }
                }
                //更新单价计算表
                DataTable assessTable = Ratio.Tables["估算费率"];
                ResetDefaultValue(assessTable);
                foreach (DataRow row in table.Rows)
                {
                    // Every ration row takes 其他工程指标 from the first row of the estimate-rate table;
                    // an empty table throws and is logged, and the rate events are switched back on.
                    DataRow found = assessTable.Rows[0];
                    row["其他工程指标"] = found["其他工程指标"];
                }
                // Quantity rows are looked up in 费率计算表, as the ration rows are.
                table = Project.Tables["数量计算表"];
                //更新数量计算费费率
                foreach (DataRow row in table.Rows)
                {
                    //获取取费类别
                    string ratioType = row["取费类别"].ToString();
                    //在费率计算表中查询指定取费类别的费率值
                    DataRow[] found = ratiotable.Select("费率项目='" + ratioType.Replace("'", "''") + "'");
                    //如果对应取费类别的费率存在，则更新该费率
                    if (found.Length > 0)
                    {
                        row["现场经费费率"] = found[0]["现场经费费率"];
                        row["其他直接费费率"] = found[0]["其他直接费费率"];
                        row["间接费费率"] = found[0]["间接费费率"];
                    }
                    else//如果对应取费类别的费率不存在，则使用估算费率更新该费率
                    {
                        row["现场经费费率"] = 0d;
                        row["其他直接费费率"] = 0d;
                        row["间接费费率"] = 0d;
                    }
                }
                //费率表内容没变，所以提交改变
                Ratio.AcceptChanges();
                //恢复费率表和定额计算表的事件，避免多次重算
                Ratio.SwitchEvents(true);

            }
            catch (Exception e)
            {
                Ratio.SwitchEvents(true);
                string message = "更新定额计算表和数量单价表中的取费综合费率发生错误,错误信息：";
                TracerLog.WriteError(message + e.Message);
            }
        }
        #endregion

        #region ---计价军过程---
        /// <summary>
        /// 计算成果数据集中的数据
        /// </summary>
        public override bool Calculate()
        {

            // A null Project throws here, before the try, so the exception reaches the caller. The
            // finally turns events back on after any early return false or exception.
            Project.SwitchEvents(false);
            try
            {
            CalculateProjectTreeQuantity(Project.Tables["工程树"]);//增加计算工程数量
            // The variable table is rebuilt from the template before the ration table is priced,
            // so row 9 starts from its template value and ComputeRationTable then adds each
            // ration's labour quantity to it; its sums are taken after the quantity pass.
            if (!LoadVariableTable())
            {
                return false;
            }
            // RefreshRatios returns nothing: its failures are only logged, and the run goes on
            // with whatever rates were written.
            RefreshRatios();
            if (!ComputeRationTable())
            {
                return false;
            }
            // The quantity table is priced after the ration table and before FillVariableTable,
            // because FillVariableTable reads both tables' fee columns.
            if (!ComputeQuantityTable())
            {
                return false;
            }
            if (!FillVariableTable()) //第一部分计算。
            {
                return false;
            }
            // Formula and tree passes run twice. The first tree pass writes the part total into
            // variable row 8, the second formula pass can read it, and the second tree pass then
            // uses the updated formula amounts.
            if (!ComputeFormulaTable())
            {
                return false;
            }
            if (!ComputeProjectTree())
            {
                return false;
            }
            if (!ComputeFormulaTable())
            {
                return false;
            }
            if (!ComputeProjectTree())
            {
                return false;
            }
            // Changes are accepted only on full success; an early false leaves the project's edits
            // pending.
            Project.AcceptChanges();

            return true;
            }
            finally
            {
                Project.SwitchEvents(true);
            }
        }
        #endregion
    }
}
