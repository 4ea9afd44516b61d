/*
 * Turns a cost solution's project files into paginated report documents numbered 01 to 08 and
 * attaches them to one project's ActiveReports list. BuildReports is the entry point: it picks the
 * project whose 标识 matches ReportFileId, then either clears the list and runs every builder in
 * order or replaces only the document named by ReportNo. Each builder fills a typed DataTable from
 * the project's tree, calculation and resource tables, or from the solution's price and ratio
 * files. It then binds that table to an ActiveReports layout sized by the paper, font-zoom and
 * margin settings and runs it. Wide tables are split into column groups whose pages are
 * interleaved into one document. Progress goes out through the ReportProcess event using the
 * shared _count and _cur counters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using CyvaNo.RoadBudgetApp.Reports;
using CyvaNo.RoadBudgetApp.Reports.Data;
using DataDynamics;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using CyvaNo.SystemTracer;

namespace CyvaNo.RoadBudgetApp.Reports.ReportEngines
{
    /// <summary>
    /// 可行性研究报表引擎类
    /// </summary>
    public class ReportEngineFeasibilityAssess:IReportEngine
    {
        #region 私有常量

        /// <summary>
        /// Tree depths checked by BuildR02, using GetProjectTreeTier's depths where a root node is
        /// depth 1: depth 2 fills 项, depth 3 fills 目 and depth 4 fills 节; nodes at any other depth
        /// fill none of these.
        /// </summary>
        private const int T2 = 2;
        private const int T3 = 3;
        private const int T4 = 4;

        #endregion

        #region 私有变量

        /// <summary>
        /// Solution passed to the constructor; it supplies the project files, the price and ratio
        /// files, and the 项目名称 printed in the report headers.
        /// </summary>
        private Solution _solution = null;
        /// <summary>
        /// Backing delegate for the ReportProcess event; OnReportProcess invokes it only when at
        /// least one handler is attached.
        /// </summary>
        private ReportEventHandler reportProcess; 

        /// <summary>
        /// Marker values compared with the 标识号 column of tree rows. GUID1 selects the node under
        /// which 03 and 06 collect branches and leaves, and GUID5 and GUID6 the nodes whose leaves
        /// feed 04 and 05. GUID2 to GUID4 mark the rows BuildR01 moves behind their siblings, and
        /// GUID10 the rows whose 合计 make up the 01 grand total.
        /// </summary>
        private readonly string GUID1 = "BE89F426-FDA9-42FA-8983-071EEDC0949A";
        private readonly string GUID2 = "92F4F0DD-7B6B-463A-82E7-E1F8F20F3ED9";
        private readonly string GUID3 = "E08A8AF6-6F64-4261-909B-C12FA680FDAC";
        private readonly string GUID4 = "D38DC473-31B1-4E0B-87F5-42E2AA67F0C3";
        private readonly string GUID5 = "A91D5D8B-CA41-4898-A41D-6CE347CD3460";
        private readonly string GUID6 = "D208717C-C5A2-4520-B191-4ADE5037F749";
        private readonly string GUID10 = "C8D2088C-FD77-49F2-B1DA-DF72145F1366";
        
        /// <summary>
        /// Layout settings exposed through the IReportEngine properties; _paperKind, _zoomFont and
        /// _paperMargins are applied to each report layout before it runs.
        /// </summary>
        private float _zoomX = 1.0f;
        private float _zoomY = 1.0f;
        private float _zoomFont = 1.0f;
        private PaperKind _paperKind = PaperKind.A4;
        /// <summary>
        /// Margins are in hundredths of an inch, as System.Drawing.Printing.Margins defines them;
        /// builders divide by 100 before calling SetMargins, so 39 becomes 0.39.
        /// </summary>
        private Margins _paperMargins = new Margins(39, 39, 39, 39);
        /// <summary>
        /// Identifier compared in BuildReports with the 标识 of the solution file and of each project
        /// file, to choose which project receives the reports.
        /// </summary>
        private string _reportFileId = "";
        /// <summary>
        /// Report number to rebuild alone, such as "01" or "06"; the empty string makes
        /// BuildReports rebuild all eight.
        /// </summary>
        private string _reportNo = "";
        private bool _printDate = true;
        /// <summary>
        /// Progress counters shared by the builders: _count is the number of reports in the current
        /// run, set to 8 or 1 by BuildReports, and _cur goes up by one as each builder finishes, so
        /// handlers see values from 0 up to _count.
        /// </summary>
        private int _count = 0;
        private int _cur = 0;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sol">造价方案</param>
        public ReportEngineFeasibilityAssess(Solution sol)
        {
            // Only stores the solution; no report is built until BuildReports is called.
            _solution = sol;
        }

        #endregion

        #region 私有方法

        //转换数字
        private double ConvertDoubleType(object o)
        {
            if (o == System.DBNull.Value) return 0d;
            else return Convert.ToDouble(o);
        }

        //获取价格文件
        private XmlFile GetPriceFile(string name)
        {
            // Returns the first price file whose 价格属性 row 0 has the given 名称. Callers get null
            // when no solution is set or no file matches, and treat that as having no price data.
            if (_solution == null) return null;
            XmlFile p = null;
            foreach (XmlFile f in _solution.PriceFiles)
            {
                if (f.Tables["价格属性"].Rows[0]["名称"].ToString() == name)
                {
                    p = f;
                    break;
                }
            }
            return p;
        }

        //获取费率文件
        private XmlFile GetRatioFile(string name)
        {
            // Same lookup as GetPriceFile, over the solution's ratio files and their 费率属性 table;
            // null when nothing matches.
            if (_solution == null) return null;
            XmlFile r = null;
            foreach (XmlFile f in _solution.RatioFiles)
            {
                if (f.Tables["费率属性"].Rows[0]["名称"].ToString() == name)
                {
                    r = f;
                    break;
                }
            }
            return r;
        }

        //排序工程树
        private ProjectTreeTable SortProjectTree(ProjectTreeTable treeTable)
        {
            // Produces a depth-first copy of the tree with each parent before its children: roots
            // (父序号 0) in 排序号 order, each followed at once by its whole subtree, also in 排序号 order.
            // For roots A (排序号 1) and B (2), where A has child A1, the result is A, A1, B. Rows
            // are copied by ItemArray, so the source must share ProjectTreeTable's column layout.
            // Rows whose parent chain never reaches 0 are left out.
            if (treeTable == null) return null;
            ProjectTreeTable sortedTable = new ProjectTreeTable();
            DataRow[] rows = treeTable.Select("父序号=" + 0.ToString(), "排序号");
            foreach (DataRow r in rows)
            {
                sortedTable.Rows.Add(r.ItemArray);
                RecurseProjectTreeChildren(sortedTable, treeTable, (int)r["序号"]);
            }
            return sortedTable;
        }
        private void RecurseProjectTreeChildren(ProjectTreeTable sortedTable, ProjectTreeTable treeTable, int parentId)
        {
            // Adds the children of parentId in 排序号 order, each followed by its own descendants;
            // the recursion ends at nodes with no children.
            if (sortedTable == null || treeTable == null) return;
            DataRow[] rows = treeTable.Select("父序号=" + parentId.ToString(), "排序号");
            foreach (DataRow r in rows)
            {
                sortedTable.Rows.Add(r.ItemArray);
                RecurseProjectTreeChildren(sortedTable, treeTable, (int)r["序号"]);
            }
        }

        //获取报表标题
        private string GetReportTitle(ProjectFile f, string name)
        {
            // Looks up the display title for the report code name, for example "01". The lookup
            // reads the report tree file named in the project's 工程属性, resolved against
            // TracerConfiguration.AppRoot and opened again on each call. Any exception, such as a
            // missing file or table, is swallowed and the title stays as found so far, normally
            // empty.
            string reportTitle = string.Empty;
            try
            {
                string reportTreeFileName = f.Tables["工程属性"].Rows[0]["报表树文件"].ToString();
                reportTreeFileName = TracerConfiguration.AppRoot + "\\" + reportTreeFileName;
                ReportTreeFile treeFile = new ReportTreeFile();
                XmlFileManager xmlMgr = new XmlFileManager();
                XmlFile openedFile = xmlMgr.Open(treeFile, reportTreeFileName);
                DataRowCollection rows = openedFile.Tables["报表树"].Rows;
                foreach (DataRow r in rows)
                {
                    if (r["代号"].ToString() == name)
                    {
                        reportTitle = r["标题"].ToString();
                        break;
                    }
                }
            }
            catch
            {
            }
            return reportTitle;
        }

        //建立01表格/报表
        private bool BuildR01(Solution sol, ProjectFile prj, int dynColCount)
        {
            // Builds report 01, which sets the solution's projects side by side: one money column
            // per project plus a 合计 column, with rows from different projects merged by tree
            // position and name. Rows from unit-project trees and from construction-project trees
            // form two separate blocks, and the finished document is attached to prj.
            if (sol == null) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成01表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            // r01 is the final table. The two tree tables collect rows from 单位工程 and 建设项目 files
            // and carry the extra tree columns needed to sort them.
            TableFeasibilityAssessR01 r01 = new TableFeasibilityAssessR01();
            TableFeasibilityAssessR01 r01_tree1 = new TableFeasibilityAssessR01();
            TableFeasibilityAssessR01 r01_tree2 = new TableFeasibilityAssessR01();

            ArrayList colName = new ArrayList();
            // Each project name becomes a double column in all three tables, added in the same
            // order, so once the tree columns are removed the tree tables line up column for
            // column with r01. colName keeps the same order for the page headers.
            foreach (ProjectFile f in sol.ProjectFiles)
            {
                DataRow pr = f.Tables["工程属性"].Rows[0];
                string name = pr["工程名称"].ToString();
                colName.Add(name);
                r01.Columns.Add(name, typeof(double));
                r01_tree1.Columns.Add(name, typeof(double));
                r01_tree2.Columns.Add(name, typeof(double));
            }

            // The tree columns go after the project columns: 标识号 for the marker lookups, 序号 and
            // 父序号 for the hierarchy, 排序号 for sibling order. Because they are last, removing them
            // restores r01's layout.
            r01_tree1.Columns.Add("标识号", typeof(string));
            r01_tree1.Columns.Add("序号", typeof(int));
            r01_tree1.Columns.Add("父序号", typeof(int));
            r01_tree1.Columns.Add("排序号", typeof(int));
            r01_tree2.Columns.Add("标识号", typeof(string));
            r01_tree2.Columns.Add("序号", typeof(int));
            r01_tree2.Columns.Add("父序号", typeof(int));
            r01_tree2.Columns.Add("排序号", typeof(int));

            foreach (ProjectFile f in sol.ProjectFiles)
            {
                DataRow pr = f.Tables["工程属性"].Rows[0];
                string name = pr["工程名称"].ToString();
                // A project of any other 工程类别 adds no rows to either tree table, though its name
                // still has a column.
                if (pr["工程类别"].ToString() == ProjectType.单位工程.ToString())
                {
                    DataTable projTree = f.Tables["工程树"];
                    foreach (DataRow r in projTree.Rows)
                    {
                        AddR01Row(r01_tree1, r, name);
                    }
                }
                if (pr["工程类别"].ToString() == ProjectType.建设项目.ToString())
                {
                    DataTable projTree = f.Tables["工程树"];
                    foreach (DataRow r in projTree.Rows)
                    {
                        AddR01Row(r01_tree2, r, name);
                    }
                }
            }

            //增加对只读估算项的特殊处理
            int sort1 = 1000;

            DataRow[] rows;
            // The matched marker rows get 排序号 1000, 1001 and 1002 in GUID2, GUID3, GUID4 order,
            // which puts them after siblings numbered below 1000 when SortR01Tree orders them.
            // Only the first match of each marker is changed, and the counter restarts at 1000 for
            // the second tree.
            rows = r01_tree1.Select("标识号='" + GUID2 + "'");
            if (rows.Length > 0) { rows[0]["排序号"] = sort1++; }
            rows = r01_tree1.Select("标识号='" + GUID3 + "'");
            if (rows.Length > 0) { rows[0]["排序号"] = sort1++; }
            rows = r01_tree1.Select("标识号='" + GUID4 + "'");
            if (rows.Length > 0) { rows[0]["排序号"] = sort1++; }
            sort1 = 1000;
            rows = r01_tree2.Select("标识号='" + GUID2 + "'");
            if (rows.Length > 0) { rows[0]["排序号"] = sort1++; }
            rows = r01_tree2.Select("标识号='" + GUID3 + "'");
            if (rows.Length > 0) { rows[0]["排序号"] = sort1++; }
            rows = r01_tree2.Select("标识号='" + GUID4 + "'");
            if (rows.Length > 0) { rows[0]["排序号"] = sort1++; }

            double totalCost = 0d;
            // Grand total: the 合计 of every GUID10 row in both trees, taken before sorting and,
            // like each amount AddR01Row writes, in units of ten thousand.
            rows = r01_tree1.Select("标识号='" + GUID10 + "'");
            foreach (DataRow r in rows)
            {
                totalCost += ConvertDoubleType(r["合计"]);
            }
            rows = r01_tree2.Select("标识号='" + GUID10 + "'");
            foreach (DataRow r in rows)
            {
                totalCost += ConvertDoubleType(r["合计"]);
            }

            // Sorting has to happen while the tree columns still exist, because SortR01Tree walks
            // 父序号, 序号 and 排序号.
            DataTable sort_tree1 = SortR01Tree(r01_tree1);
            DataTable sort_tree2 = SortR01Tree(r01_tree2);

            // Dropping the four tree columns leaves each ItemArray in r01's column order, which
            // the positional copies below depend on.
            sort_tree1.Columns.Remove("标识号");
            sort_tree1.Columns.Remove("序号");
            sort_tree1.Columns.Remove("父序号");
            sort_tree1.Columns.Remove("排序号");
            sort_tree2.Columns.Remove("标识号");
            sort_tree2.Columns.Remove("序号");
            sort_tree2.Columns.Remove("父序号");
            sort_tree2.Columns.Remove("排序号");

            // Unit-project rows come first, then a blank separator row, then the
            // construction-project rows.
            foreach (DataRow dr in sort_tree1.Rows)
            {
                r01.Rows.Add(dr.ItemArray);
            }
            r01.Rows.Add(r01.NewRow());
            foreach (DataRow dr in sort_tree2.Rows)
            {
                r01.Rows.Add(dr.ItemArray);
            }
            // 技术经济指标 = 合计 / 总数量 for rows with a nonzero quantity; for example 合计 250 and 总数量 5
            // give 50. Rows without a quantity, the blank separator among them, keep whatever the
            // column already held.
            foreach (DataRow r in r01.Rows)
            {
                double techIndex = ConvertDoubleType(r["总数量"]);
                if (techIndex != 0d)
                {
                    r["技术经济指标"] = ConvertDoubleType(r["合计"]) / techIndex;
                }
            }

            // A blank row, then the 建设项目总造价 row carrying the grand total with a ratio of 100.
            r01.Rows.Add(r01.NewRow());
            DataRow lastRow = r01.NewRow();
            lastRow["工程或费用名称"] = "建设项目总造价";
            lastRow["合计"] = totalCost;
            lastRow["各项费用比例(%)"] = 100.0d;
            r01.Rows.Add(lastRow);

            // Each row's share of the grand total in percent: 合计 25 against a total of 500 gives
            // 5. The grand-total row works out to 100 again; when the total is 0 no ratio is
            // written and that row keeps the 100 set above.
            foreach (DataRow r in r01.Rows)
            {
                double testCost = ConvertDoubleType(r["合计"]);
                if (testCost != 0d && totalCost != 0d)
                {
                    r["各项费用比例(%)"] = testCost * 100d / totalCost;
                }
            }


            // Marks all rows as unchanged before the table is bound as a data source.
            r01.AcceptChanges();

            // Header fields for 01 come from the solution's own properties instead of a project's
            // 工程属性, since the report spans all projects.
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = _solution.Property.编制范围;
            pb.Maker = _solution.Property.编制人;
            pb.Auditor = _solution.Property.复核人;

            Document docu = new Document();
            ArrayList pageList = new ArrayList();
            int maxPageCount = 0;
            // Splits the project columns into pages of dynColCount columns, and the final slot of
            // the last group is overwritten with 合计. With dynColCount 4, three projects give
            // (3+4)/4 = 1 group with 合计 in slot 3. Four projects give (4+4)/4 = 2 groups, the
            // second holding only 合计. Slots past the last project stay null.
            int groupCount = (colName.Count + dynColCount) / dynColCount;
            for (int i = 0; i < groupCount; i++)
            {
                string[] headColText = new string[dynColCount];
                for (int j = 0; j < dynColCount; j++)
                {
                    int index = i * dynColCount + j;
                    if (index < colName.Count)
                    {
                        headColText[j] = colName[index].ToString();
                    }
                }
                if (i == groupCount - 1)
                {
                    headColText[dynColCount - 1] = "合计"; //specially handling the last column
                }

                // Each group gets its own layout instance, with its header texts and its GroupNo
                // out of GroupCount, but every group binds the same r01 table.
                FeasibilityAssess01A4 r01a4 = new FeasibilityAssess01A4(headColText);
                r01a4.ShowPrintDate = _printDate;
                r01a4.ReportTitle = GetReportTitle(prj, "01");
                r01a4.ReportName = "01";
                r01a4.SetProjectInfo(pb);
                r01a4.DataSource = r01;
                r01a4.Document.Name = "01";
                r01a4.GroupNo = i + 1;
                r01a4.GroupCount = groupCount;
                r01a4.Zoom(_paperKind);
                r01a4.ZoomFont(_zoomFont);
                r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
                r01a4.Run();

                // maxPageCount ends up as the page count of the last group's document, which
                // bounds the interleaving loop below.
                maxPageCount = r01a4.Document.Pages.Count;
                pageList.Add(r01a4.Document);
            }

            // Interleaves pages by index: page 1 of every group, then page 2 of every group, and
            // so on. With two groups of three pages the order is G1P1, G2P1, G1P2, G2P2, G1P3,
            // G2P3.
            for (int j = 0; j < maxPageCount; j++)
            {
                foreach (Document doc in pageList)
                {
                    docu.Pages.Add(doc.Pages[j]);
                }
            }

            // The merged document is named "01" so that a single-report rebuild in BuildReports
            // can find and replace it.
            docu.Name = "01";
            prj.ActiveReports.Add(docu);

            // Advances _cur and reports completion; these args pass 1 and 1 where the opening
            // event passed 1 and 0.
            int temp1 = _count;
            int temp2 = _cur = _cur + 1;
            e = new ReportEventArgs(temp1, temp2, "01表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //添加01行
        private void AddR01Row(DataTable table, DataRow r, string colName)
        {
            // Merges a tree row into the report table, so rows with the same 父序号 and 名称 from
            // different projects share one report row. On a match, the amount is written into this
            // project's column and added to 合计, 数量 is added to 总数量, and 备注 is joined on with a
            // space. Amounts are divided by 10000, so 1,250,000 becomes 125. Single quotes in the
            // name are doubled to keep the Select filter valid.
            int parentId = (int)r["父序号"];
            string name = r["名称"].ToString();
            DataRow[] rows = table.Select("父序号=" + parentId.ToString() +
                " AND 工程或费用名称='"+name.Replace("'", "''")+"'");
            if (rows.Length > 0)
            {
                rows[0][colName] = ConvertDoubleType(r["金额"]) / 10000;
                rows[0]["总数量"] = ConvertDoubleType(rows[0]["总数量"]) + ConvertDoubleType(r["数量"]);
                rows[0]["合计"] = ConvertDoubleType(rows[0]["合计"]) + ConvertDoubleType(r["金额"]) / 10000;
                rows[0]["备注"] = rows[0]["备注"].ToString() +" "+ r["备注"].ToString();
            }
            else
            {
                // First occurrence: the row keeps this tree row's 标识号, 序号, 父序号 and 排序号, so
                // SortR01Tree follows the tree structure of whichever project supplied the row
                // first.
                DataRow dr = table.NewRow();
                dr["标识号"] = r["标识号"];
                dr["序号"] = r["序号"];
                dr["父序号"] = r["父序号"];
                dr["排序号"] = r["排序号"];
                dr["项次"] = r["编号"];
                dr["工程或费用名称"] = r["名称"];
                dr["单位"] = r["单位"];
                dr[colName] = ConvertDoubleType(r["金额"]) / 10000;
                dr["总数量"] = r["数量"];
                dr["合计"] = ConvertDoubleType(r["金额"]) / 10000;
                dr["备注"] = r["备注"];
                table.Rows.Add(dr);
            }
        }

        //排序01建筑树
        private DataTable SortR01Tree(DataTable treeTable)
        {
            // Same walk as SortProjectTree, on the generic DataTable used by 01, but it also
            // rewrites 排序号 to 1, 2, 3 within each sibling set before copying. The renumbering is
            // written into the source rows, so treeTable changes too. Clone copies the columns
            // only, giving an empty table with the same layout.
            DataTable sortedTable = treeTable.Clone();
            DataRow[] rows = treeTable.Select("父序号=" + 0.ToString(), "排序号");
            int sort = 1;
            foreach (DataRow r in rows)
            {
                r["排序号"] = sort++;
                sortedTable.Rows.Add(r.ItemArray);
                RecurseR01TreeChildren(sortedTable, treeTable, (int)r["序号"]);
            }
            return sortedTable;
        }
        private void RecurseR01TreeChildren(DataTable sortedTable, DataTable treeTable, int parentId)
        {
            // Numbering restarts at 1 for each parent, so 排序号 becomes a position among siblings:
            // children ordered 5, 9, 1000 get 1, 2, 3.
            if (sortedTable == null || treeTable == null) return;
            DataRow[] rows = treeTable.Select("父序号=" + parentId.ToString(), "排序号");
            int sort = 1;
            foreach (DataRow r in rows)
            {
                r["排序号"] = sort++;
                sortedTable.Rows.Add(r.ItemArray);
                RecurseR01TreeChildren(sortedTable, treeTable, (int)r["序号"]);
            }
        }

         //建立02表格/报表
        private bool BuildR02(ProjectFile f)
        {
            // Builds report 02 for one project: its whole tree, one report row per node, in the
            // parent-before-children order SortProjectTree gives.
            if (f == null) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成02表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            //生成数据表格
            TableFeasibilityAssessR02 r = new TableFeasibilityAssessR02();
            ProjectTreeTable projTree = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
            int treeTier;
            DataRow newRow;
            foreach (DataRow row in projTree.Rows)
            {
                // Depth decides which numbering column a node fills. Depth 2 prints its 编号 under
                // 项, and depths 3 and 4 print their sibling position (排序号) under 目 and 节. Roots
                // and deeper nodes leave all three empty.
                treeTier = GetProjectTreeTier(projTree, (int)row["序号"]);
                newRow = r.NewRow();
                if (treeTier == T2)
                {
                    newRow["项"] = row["编号"].ToString();
                }
                else if (treeTier == T3)
                {
                    newRow["目"] = row["排序号"].ToString();
                }
                else if (treeTier == T4)
                {
                    newRow["节"] = row["排序号"].ToString();
                }
                newRow["工程或费用名称"] = row["名称"];
                newRow["单位"] = row["单位"];
                // A nonzero second quantity is shown after the first as "数量1 / 数量2", for example
                // "12.5 / 3"; otherwise only 数量1 is shown.
                if (ConvertDoubleType(row["数量2"]) == 0)
                {
                    newRow["总数量"] = row["数量1"].ToString();
                }
                else
                {
                    newRow["总数量"] = row["数量1"].ToString() + " / " + row["数量2"].ToString();
                }
                // Amounts are shown in units of ten thousand, and the stored ratio is multiplied
                // by 100, so 0.125 prints as 12.5.
                newRow["预算金额"] = ConvertDoubleType(row["金额"]) / 10000;
                newRow["技术经济指标"] = row["技术经济指标显示"];
                newRow["各项费用比例"] = ConvertDoubleType(row["各项费用比例"]) * 100;
                newRow["备注"] = row["备注"];
                r.Rows.Add(newRow);
            }
            r.AcceptChanges();

            // Header fields: the project name comes from the solution, while the range and the
            // people come from this project's 工程属性 row.
            DataRow c = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            FeasibilityAssess02A4 r01a4 = new FeasibilityAssess02A4();
            r01a4.ShowPrintDate = _printDate;
            r01a4.ReportTitle = GetReportTitle(f, "02");
            r01a4.ReportName = "02";
            r01a4.SetProjectInfo(pb);
            r01a4.DataSource = r;
            r01a4.Document.Name = "02";
            r01a4.Zoom(_paperKind);
            r01a4.ZoomFont(_zoomFont);
            r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
            r01a4.Run();
            // The document name "02" set above is what BuildReports matches when rebuilding only
            // this report.
            f.ActiveReports.Add(r01a4.Document);

            e = new ReportEventArgs(_count, _cur = _cur + 1, "02表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //获取工程树的级别
        private int GetProjectTreeTier(DataTable projectTree, int curId)
        {
            // Returns the depth of node curId, counting a root (父序号 0) as 1, so in a chain root,
            // child, grandchild the grandchild gives 3. It finds the parent by scanning the rows
            // with a string compare of 序号, then recurses on that parent. A node id missing from
            // the table also counts as depth 1.
            int tier = 1;
            int parentId = 0;
            foreach (DataRow r in projectTree.Rows)
            {
                if (r["序号"].ToString() == curId.ToString())
                {
                    parentId = (int)r["父序号"]; break;
                }
            }
            if (parentId != 0)
            {
                tier += GetProjectTreeTier(projectTree, parentId);
            }
            return tier;
        }

        private string GetChineseNumber(int num)
        {
            // Returns the Chinese numeral for 1 to 20. Zero, negatives and anything above 20 give
            // an empty string, so rows in 04 and 05 past the twentieth leaf get no 序号 text.
            string[] chineseString = new string[]{
                "零","一",	"二",	"三",	"四",	"五",	"六",	"七",	"八",	"九",
                "十",	"十一",	"十二",	"十三",	"十四",	"十五",	"十六",	"十七",	"十八",	"十九",	"二十"
            };
            if (num > 0 && num < chineseString.Length) return chineseString[num];
            return string.Empty;
        }

        //建立03表格/报表
        private bool BuildR03(ProjectFile f, int dynColCount)
        {
            // Builds report 03, a resource quantity table. It has one row per project resource and
            // one column per non-read-only child of the GUID1 node, each cell holding the resource
            // quantity used by every ration under that child's leaves. A dynColCount of 0 returns
            // false before any event is raised, which also keeps the group division below from
            // dividing by zero.
            if (f == null) return false;
            if (dynColCount == 0) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成03表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            TableFeasibilityAssessR03 r = new TableFeasibilityAssessR03();

            // Resource rows are taken in 序号 order, and rows with code "999" are left out. At this
            // point each report row's 序号 is still the resource's own 序号, which
            // AddResourceQuantityToR03 uses to find it.
            DataView sortedView = new DataView(f.Tables["资源"]);
            sortedView.Sort = "序号";
            DataRow newRow;
            foreach (DataRowView rv in sortedView)
            {
                newRow = r.NewRow();
                newRow["序号"] = rv.Row["序号"];
                newRow["规格名称"] = rv.Row["名称"];
                newRow["单位"] = rv.Row["单位"];
                if (rv["资源代号"].ToString() != "999")
                {
                    r.Rows.Add(newRow);
                }
            }

            //sort tables
            ProjectTreeTable sortedProjectTree = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);

            #region get project tree leaves
            // Without a GUID1 node the method returns false with no document and no completion
            // event, so _cur is not advanced.
            DataRow[] refRows = sortedProjectTree.Select("标识号='" + GUID1 + "'");
            if (refRows == null || refRows.Length == 0) return false;
            // Direct children of the GUID1 node; each becomes one quantity column named after the
            // child.
            DataRow[] sortedProjectTreeRows = sortedProjectTree.Select("父序号=" + refRows[0]["序号"].ToString());
            #endregion

            #region outer loop
            ArrayList coln = new ArrayList();
            DataRow[] rows;
            foreach (DataRow row in sortedProjectTreeRows)
            {
                // Read-only children get no column.
                if ((bool)row["只读"]) continue;
                //get leaves
                ProjectTreeTable leaves = new ProjectTreeTable();
                // Collects the leaves under this child; a child without children is its own single
                // leaf.
                RecursiveGetLeaves(sortedProjectTree, leaves, row);
                string colName = row["名称"].ToString();
                DataColumn dc = r.Columns.Add(colName, typeof(double));
                coln.Add(colName);

                #region inner loop
                // For every ration calculation row hung on a leaf, that ration's resource
                // quantities are added into this child's column.
                foreach (DataRow leaf in leaves.Rows)
                {
                    rows = f.Tables["定额计算表"].Select("树节点序号=" + leaf["序号"].ToString());
                    foreach (DataRow computeRow in rows)
                    {
                        AddResourceQuantityToR03(f, (int)computeRow["定额序号"], r, dc.ColumnName);
                    }
                }
                #endregion inner loop

            }
            #endregion outer loop

            //重新计算总数量
            double total;
            // 总数量 is the sum of every column from index 6 onward, which takes in the branch
            // columns appended above; DBNull cells count as 0. For branch values 20 and 35 the
            // total is 55.
            foreach (DataRow row in r.Rows)
            {
                total = 0d;
                for (int col = 6; col < r.Columns.Count; col++)
                {
                    total += ConvertDoubleType(row[col]);
                }
                row["总数量"] = total;
            }

            //计算场外运输损耗率
            XmlFile pf = GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
            // With the project's price file found, a resource whose 规格名称 matches a 材料价格计算表 名称 with
            // a nonzero 场外运输损耗率 gets a loss of rate × 总数量 × 0.01 added to its total. For 总数量 200
            // and rate 2 the loss is 4 and 总数量 becomes 204. Without a price file the totals stay
            // as summed.
            if (pf != null)
            {
                var priceTable = pf.Tables["材料价格计算表"];
                DataRow[] tmpPriceRows;
                foreach (DataRow row in r.Rows)
                {
                    // Single quotes are doubled for the Select filter, and only the first matching
                    // price row is used.
                    tmpPriceRows = priceTable.Select("名称='" + row["规格名称"].ToString().Replace("'", "''") + "'");
                    if (tmpPriceRows.Length > 0)
                    {
                        double rate = ConvertDoubleType(tmpPriceRows[0]["场外运输损耗率"]);
                        if (rate != 0)
                        {
                            row["场外运输损耗率(%)"] = rate;
                            row["场外运输损耗量"] = ConvertDoubleType(row["场外运输损耗率(%)"]) * ConvertDoubleType(row["总数量"]) * 0.01;
                            row["总数量"] = ConvertDoubleType(row["总数量"]) + ConvertDoubleType(row["场外运输损耗量"]);
                        }
                    }
                }
            }


            // Renumbering to 1, 2, 3 happens only now, after every quantity lookup by the original
            // resource 序号 is done.
            int index = 1;
            foreach (DataRow row in r.Rows)
            {
                row["序号"] = index.ToString();
                index++;
            }

            r.AcceptChanges();

            DataRow c = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            Document docu = new Document();
            ArrayList pageList = new ArrayList();
            int maxPageCount = 0;
            // Ceiling division into pages of dynColCount branch columns: 10 branches at 8 per page
            // give (10+7)/8 = 2 groups. Unlike 01, no 合计 slot is reserved. With no branch columns
            // there are no groups, and the attached document has no pages.
            int groupCount = (coln.Count +dynColCount-1)/ dynColCount;
            for (int i = 0; i < groupCount; i++)
            {
                string[] headColText = new string[dynColCount];
                for (int j = 0; j < dynColCount; j++)
                {
                    int index2 = i * dynColCount + j;
                    if (index2 < coln.Count)
                    {
                        headColText[j] = coln[index2].ToString();
                    }
                }

                FeasibilityAssess03A4 r01a4 = new FeasibilityAssess03A4(headColText);
                r01a4.ShowPrintDate = _printDate;
                r01a4.ReportTitle = GetReportTitle(f, "03");
                r01a4.ReportName = "03";
                r01a4.SetProjectInfo(pb);
                r01a4.DataSource = r;
                r01a4.Document.Name = "03";
                r01a4.GroupNo = i + 1;
                r01a4.GroupCount = groupCount;
                r01a4.Zoom(_paperKind);
                r01a4.ZoomFont(_zoomFont);
                r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
                r01a4.Run();

                maxPageCount = r01a4.Document.Pages.Count;
                pageList.Add(r01a4.Document);
            }

            // Pages are interleaved by index as in 01, bounded by the last group's page count.
            for (int j = 0; j < maxPageCount; j++)
            {
                foreach (Document doc in pageList)
                {
                    docu.Pages.Add(doc.Pages[j]);
                }
            }

            docu.Name = "03";
            f.ActiveReports.Add(docu);

            e = new ReportEventArgs(_count, _cur = _cur + 1, "03表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //添加定额资源到03表格
        private void AddResourceQuantityToR03(ProjectFile f, int rationId, DataTable r03, string colName)
        {
            // Adds one ration's resource usage to column colName of 03. The amount of work comes
            // from the first 定额计算表 row for this ration. Each 定额资源 row then adds 资源数量 × 工程量 to the
            // 03 row whose 序号 equals the resource's 序号, so 资源数量 0.5 and 工程量 40 add 20. Nothing is
            // added when the ration has no calculation row or no 定额 row, and a resource without a
            // 03 row, such as a dropped code "999" one, is passed over.
            DataRow[] qCompRows = f.Tables["定额计算表"].Select("定额序号=" + rationId.ToString());
            if (qCompRows.Length == 0) return;
            DataRow[] rations = f.Tables["定额"].Select("序号=" + rationId.ToString());
            if (rations.Length == 0) return;
            double q = ConvertDoubleType(qCompRows[0]["工程量"]);
            DataRow[] rationResourceRows = f.Tables["定额资源"].Select("定额序号=" + rationId.ToString());
            DataRow[] r03Rows;
            int resourceId; 
            double fq;
            foreach (DataRow r in rationResourceRows)
            {
                resourceId = (int)r["资源序号"];
                fq = ConvertDoubleType(r["资源数量"]) * q;
                // 序号 is matched as quoted text, so the comparison works on the value's string
                // form.
                r03Rows = r03.Select("序号='" + resourceId.ToString() + "'");
                foreach (DataRow r03Row in r03Rows)
                {
                    r03Row[colName] = ConvertDoubleType(r03Row[colName]) + fq;
                }
            }
        }

        //建立04表格/报表
        private bool BuildR04(ProjectFile f)
        {
            // Builds report 04: one numbered row per leaf under the GUID5 node, each followed by
            // the ration, quantity and formula items hung on that leaf. Without a GUID5 node the
            // report still runs, on an empty table.
            if (f == null) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成04表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            TableFeasibilityAssessR04 r = new TableFeasibilityAssessR04();

            ProjectTreeTable sortedProjectTree = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);

            //get leaves
            ProjectTreeTable leaves = new ProjectTreeTable();
            DataRow[] refRows = sortedProjectTree.Select("标识号='" + GUID5 + "'");
            if (refRows.Length > 0)
            {
                RecursiveGetLeaves(sortedProjectTree, leaves, refRows[0]);
            }

            DataTable r04RationTable = f.Tables["定额计算表"];
            DataTable r04QuantityTable = f.Tables["数量计算表"];
            DataTable r04FormulaTable = f.Tables["公式计算表"];

            // outerIndex counts every leaf, read-only ones included, so the numbering skips them:
            // leaves A, B (read-only) and C print as 一 and 三.
            int outerIndex = 1;
            string r04RationSumCol = "";
            string r04RationSumSortFilter = "";
            string r04QuantitySumCol = "";
            string r04QuantitySumSortFilter = "";
            string r04FormulaSumCol = "";
            string r04FormulaSumSortFilter = "";

            DataRow newRow;
            int innerIndex;
            foreach (DataRow leaf in leaves.Rows)
            {
                newRow = r.NewRow();
                newRow["序号"] = GetChineseNumber(outerIndex);
                newRow["设备工具器具规格名称"] = leaf["名称"];
                newRow["单位"] = leaf["单位"];
                newRow["数量"] = leaf["数量"];
                //金额=定额*工程量+工程量计算式中的子节点+公式计算式中的子节点
                r04RationSumCol = "Sum(建安工程费)";
                // The leaf's amount is the sum of 建安工程费 in 定额计算表 plus the sums of 金额 in 数量计算表 and
                // 公式计算表, each limited to rows whose 树节点序号 is this leaf. Compute returns DBNull
                // when no rows match, which ConvertDoubleType turns into 0, so sums of 1000, 250
                // and none give 1250.
                r04RationSumSortFilter = "树节点序号=" + leaf["序号"].ToString();
                newRow["金额"] = ConvertDoubleType(r04RationTable.Compute(r04RationSumCol, r04RationSumSortFilter));

                r04QuantitySumCol = "Sum(金额)";
                r04QuantitySumSortFilter = "树节点序号=" + leaf["序号"].ToString();
                newRow["金额"] = (double)newRow["金额"] + ConvertDoubleType(r04QuantityTable.Compute(r04QuantitySumCol, r04QuantitySumSortFilter));

                r04FormulaSumCol = "Sum(金额)";
                r04FormulaSumSortFilter = "树节点序号=" + leaf["序号"].ToString();
                newRow["金额"] = (double)newRow["金额"] + ConvertDoubleType(r04FormulaTable.Compute(r04FormulaSumCol, r04FormulaSumSortFilter));

                newRow["说明"] = leaf["备注"];
                // Detail items are numbered 1, 2, 3 across the three sources in turn through the
                // shared ref counter, so two ration rows and one quantity row become 1, 2 and 3.
                if (!(bool)leaf["只读"])
                {
                    r.Rows.Add(newRow);
                    innerIndex = 1;
                    AddRationComputeItemsToR04(r, r04RationTable, (int)leaf["序号"], ref innerIndex);
                    AddQuantityComputeItemsToR04(r, r04QuantityTable, (int)leaf["序号"], ref innerIndex);
                    AddFormulaComputeItemsToR04(r, r04FormulaTable, (int)leaf["序号"], ref innerIndex);
                }

                outerIndex++;
            }

            r.AcceptChanges();

            DataRow c = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            FeasibilityAssess04A4 r01a4 = new FeasibilityAssess04A4();
            r01a4.ShowPrintDate = _printDate;
            r01a4.ReportTitle = GetReportTitle(f, "04");
            r01a4.ReportName = "04";
            r01a4.SetProjectInfo(pb);
            r01a4.DataSource = r;
            r01a4.Document.Name = "04";
            r01a4.Zoom(_paperKind);
            r01a4.ZoomFont(_zoomFont);
            r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
            r01a4.Run();
            f.ActiveReports.Add(r01a4.Document);

            e = new ReportEventArgs(_count, _cur = _cur + 1, "04表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //添加定额计算到04表格
        private void AddRationComputeItemsToR04(DataTable des, DataTable src, int treeId, ref int subId)
        {
            // Copies each ration calculation row of the leaf as a detail line, taking 工程名称, 工程量,
            // 工程单价 and 建安工程费. It advances subId once per row so the caller's numbering carries on.
            DataRow[] srcRows = src.Select("树节点序号=" + treeId.ToString());
            foreach (DataRow sr in srcRows)
            {
                DataRow desRow = des.NewRow();
                desRow["序号"] = subId.ToString();
                desRow["设备工具器具规格名称"] = sr["工程名称"];
                desRow["单位"] = sr["单位"];
                desRow["数量"] = sr["工程量"];
                desRow["单价"] = sr["工程单价"];
                desRow["金额"] = sr["建安工程费"];
                des.Rows.Add(desRow);
                subId++;
            }
        }

        //添加工程量计算式到04表格
        private void AddQuantityComputeItemsToR04(DataTable des, DataTable src, int treeId, ref int subId)
        {
            // Same as the ration items, but from the quantity table's 名称, 数量, 单价 and 金额.
            DataRow[] srcRows = src.Select("树节点序号=" + treeId.ToString());
            foreach (DataRow sr in srcRows)
            {
                DataRow desRow = des.NewRow();
                desRow["序号"] = subId.ToString();
                desRow["设备工具器具规格名称"] = sr["名称"];
                desRow["单位"] = sr["单位"];
                desRow["数量"] = sr["数量"];
                desRow["单价"] = sr["单价"];
                desRow["金额"] = sr["金额"];
                des.Rows.Add(desRow);
                subId++;
            }
        }

        //添加公式计算式到04表格
        private void AddFormulaComputeItemsToR04(DataTable des, DataTable src, int treeId, ref int subId)
        {
            // Formula items carry only a name, an amount and a note; their 单位, 数量 and 单价 stay
            // empty.
            DataRow[] srcRows = src.Select("树节点序号=" + treeId.ToString());
            foreach (DataRow sr in srcRows)
            {
                DataRow desRow = des.NewRow();
                desRow["序号"] = subId.ToString();
                desRow["设备工具器具规格名称"] = sr["名称"];
                desRow["金额"] = sr["金额"];
                desRow["说明"] = sr["备注"];
                des.Rows.Add(desRow);
                subId++;
            }
        }

        //递归获取树的子叶
        private void RecursiveGetLeaves(DataTable src, DataTable des, DataRow row)
        {
            // Adds to des every leaf under row, depth first: a node with no children is copied by
            // ItemArray and ends that branch. Children are taken in the order Select returns them.
            // Called on a leaf, it adds that row itself.
            DataRow[] tmpRows = src.Select("父序号=" + row["序号"].ToString());
            if (tmpRows.Length == 0)
            {
                des.Rows.Add(row.ItemArray); return;
            }
            foreach (DataRow r in tmpRows)
            {
                RecursiveGetLeaves(src, des, r);
            }
        }

        //建立05表格/报表
        private bool BuildR05(ProjectFile f)
        {
            // Builds report 05 the same way as 04, from the leaves under the GUID6 node, with
            // 说明及计算式 describing each detail item.
            if (f == null) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成05表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            TableFeasibilityAssessR05 r = new TableFeasibilityAssessR05();

            ProjectTreeTable sortedProjectTree = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);

            //get leaves
            ProjectTreeTable leaves = new ProjectTreeTable();
            DataRow[] refRows = sortedProjectTree.Select("标识号='" + GUID6 + "'");
            if (refRows.Length > 0)
            {
                RecursiveGetLeaves(sortedProjectTree, leaves, refRows[0]);
            }

            DataTable r05RationTable = f.Tables["定额计算表"];
            DataTable r05QuantityTable = f.Tables["数量计算表"];
            DataTable r05FormulaTable = f.Tables["公式计算表"];

            // As in 04, read-only leaves use up a numeral without printing a row.
            int outerIndex = 1;
            string r05RationSumCol = "";
            string r05RationSumSortFilter = "";
            string r05QuantitySumCol = "";
            string r05QuantitySumSortFilter = "";
            string r05FormulaSumCol = "";
            string r05FormulaSumSortFilter = "";

            DataRow newRow;
            int innerIndex;
            foreach (DataRow leaf in leaves.Rows)
            {
                newRow = r.NewRow();
                newRow["序号"] = GetChineseNumber(outerIndex);
                newRow["费用名称及回收金额项目"] = leaf["名称"];
                newRow["说明及计算式"] = "";
                //金额=定额*工程量+工程量计算式中的子节点+公式计算式中的子节点
                r05RationSumCol = "Sum(建安工程费)";
                r05RationSumSortFilter = "树节点序号=" + leaf["序号"].ToString();
                newRow["金额"] = ConvertDoubleType(r05RationTable.Compute(r05RationSumCol, r05RationSumSortFilter));

                r05QuantitySumCol = "Sum(金额)";
                r05QuantitySumSortFilter = "树节点序号=" + leaf["序号"].ToString();
                newRow["金额"] = (double)newRow["金额"] + ConvertDoubleType(r05QuantityTable.Compute(r05QuantitySumCol, r05QuantitySumSortFilter));

                r05FormulaSumCol = "Sum(金额)";
                r05FormulaSumSortFilter = "树节点序号=" + leaf["序号"].ToString();
                newRow["金额"] = (double)newRow["金额"] + ConvertDoubleType(r05FormulaTable.Compute(r05FormulaSumCol, r05FormulaSumSortFilter));

                newRow["备注"] = leaf["备注"];
                if (!(bool)leaf["只读"])
                {
                    r.Rows.Add(newRow);
                    innerIndex = 1;
                    AddRationComputeItemsToR05(r, r05RationTable, (int)leaf["序号"], ref innerIndex);
                    AddQuantityComputeItemsToR05(r, r05QuantityTable, (int)leaf["序号"], ref innerIndex);
                    AddFormulaComputeItemsToR05(r, r05FormulaTable, (int)leaf["序号"], ref innerIndex);
                }

                outerIndex++;
            }

            r.AcceptChanges();

            DataRow c = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            FeasibilityAssess05A4 r01a4 = new FeasibilityAssess05A4();
            r01a4.ShowPrintDate = _printDate;
            r01a4.ReportTitle = GetReportTitle(f, "05");
            r01a4.ReportName = "05";
            r01a4.SetProjectInfo(pb);
            r01a4.DataSource = r;
            r01a4.Document.Name = "05";
            r01a4.Zoom(_paperKind);
            r01a4.ZoomFont(_zoomFont);
            r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
            r01a4.Run();
            f.ActiveReports.Add(r01a4.Document);

            e = new ReportEventArgs(_count, _cur = _cur + 1, "05表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //添加定额计算到05表格
        private void AddRationComputeItemsToR05(DataTable des, DataTable src, int treeId, ref int subId)
        {
            // Ration items show no calculation text; their amount is the row's 建安工程费.
            DataRow[] srcRows = src.Select("树节点序号=" + treeId.ToString());
            foreach (DataRow sr in srcRows)
            {
                DataRow desRow = des.NewRow();
                desRow["序号"] = subId.ToString();
                desRow["费用名称及回收金额项目"] = sr["工程名称"];
                desRow["说明及计算式"] = "";
                desRow["金额"] = sr["建安工程费"];
                des.Rows.Add(desRow);
                subId++;
            }
        }

        //添加工程量计算式到05表格
        private void AddQuantityComputeItemsToR05(DataTable des, DataTable src, int treeId, ref int subId)
        {
            // 说明及计算式 is built as 数量, "x", 单价, so 3 and 150 give "3x150".
            DataRow[] srcRows = src.Select("树节点序号=" + treeId.ToString());
            foreach (DataRow sr in srcRows)
            {
                DataRow desRow = des.NewRow();
                desRow["序号"] = subId.ToString();
                desRow["费用名称及回收金额项目"] = sr["名称"];
                desRow["说明及计算式"] = sr["数量"].ToString()+"x"+sr["单价"].ToString();
                desRow["金额"] = sr["金额"];
                des.Rows.Add(desRow);
                subId++;
            }
        }

        //添加公式计算式到05表格
        private void AddFormulaComputeItemsToR05(DataTable des, DataTable src, int treeId, ref int subId)
        {
            // Formula items show their 计算公式 text as the explanation and carry their 备注 across.
            DataRow[] srcRows = src.Select("树节点序号=" + treeId.ToString());
            foreach (DataRow sr in srcRows)
            {
                DataRow desRow = des.NewRow();
                desRow["序号"] = subId.ToString();
                desRow["费用名称及回收金额项目"] = sr["名称"];
                desRow["说明及计算式"] = sr["计算公式"];
                desRow["金额"] = sr["金额"];
                desRow["备注"] = sr["备注"];
                des.Rows.Add(desRow);
                subId++;
            }
        }

        //建立06表格/报表
        private bool BuildR06(ProjectFile f, int dynColCount)
        {
            // Builds report 06: one document per non-read-only leaf under the GUID1 node that has
            // ration rows, listing its rations and their resources. The documents are then joined
            // into one, with page numbers drawn across the whole set. Unlike the other builders,
            // the opening event is raised only after the tree is walked, and its progress
            // arguments carry the leaf count and index in place of 1 and 0.
            if (f == null) return false;

            ProjectTreeTable sortedProjectTree = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);

            #region leaf nodes
            ProjectTreeTable leaves = new ProjectTreeTable();
            DataRow[] circuitousRows = sortedProjectTree.Select("标识号='" + GUID1 + "'");
            if (circuitousRows.Length > 0)
            {
                RecursiveGetLeaves(sortedProjectTree, leaves, circuitousRows[0]);
            }
            #endregion

            ArrayList docList = new ArrayList();
            DataTable r06Ration = f.Tables["定额计算表"];

            int curIndex = 0;
            // totalIndex counts every leaf, including those skipped below as read-only or as
            // having no rations, so curIndex can finish below it.
            int totalIndex = leaves.Rows.Count;
            ReportEventArgs reportEventArgs = new ReportEventArgs(_count, _cur, "正在生成06表...", totalIndex, 0, "准备生成数据...");
            OnReportProcess(reportEventArgs);

            foreach (DataRow row in leaves.Rows)
            {
                if ((bool)row["只读"]) continue;
                TableFeasibilityAssessR06 r06 = new TableFeasibilityAssessR06();
                TableFeasibilityAssessR06_A r06a = new TableFeasibilityAssessR06_A();
                DataRow[] rationRows = r06Ration.Select("树节点序号=" + row["序号"].ToString());
                ArrayList dynamicFields = new ArrayList();
                double[] sumFields = new double[5];
                // A leaf with no ration rows is skipped and gets no document.
                if (rationRows.Length == 0) continue;
                BuildR06Tables(f, rationRows, dynamicFields, ref sumFields, r06, r06a);

                //进行资源排序
                DataView v = new DataView(r06);
                // Copies the resources in 序号 order, renumbered 1, 2, 3, except the 定额基价 row, which
                // is set aside with an empty 序号 and appended last. When no such row exists, the
                // appended row is blank.
                v.Sort = "序号";
                DataTable newTab = r06.Clone();
                DataRow drSum = newTab.NewRow();
                int newOrder = 1;
                foreach (DataRowView dr in v)
                {
                    if (dr["工料机名称"].ToString() != "定额基价")
                    {
                        // Rows.Add returns the added row, so its 序号 is overwritten in the same
                        // statement.
                        newTab.Rows.Add(dr.Row.ItemArray)["序号"] = newOrder++;
                    }
                    else
                    {
                        drSum.ItemArray = dr.Row.ItemArray;
                        drSum["序号"] = DBNull.Value;
                    }
                }
                newTab.Rows.Add(drSum);
                newTab.AcceptChanges();


                //build documents
                curIndex++;
                reportEventArgs = new ReportEventArgs(_count, _cur, "正在生成06表...", totalIndex, curIndex, "正在生成[" + row["名称"].ToString() + "]...");
                OnReportProcess(reportEventArgs);
                // Each leaf's name becomes the header project name of its own document.
                Document docu = BuildR06Document(f, row["名称"].ToString(), dynamicFields, sumFields, newTab, r06a, dynColCount);
                docList.Add(docu);
            }

            //merge documents
            reportEventArgs = new ReportEventArgs(_count, _cur, "正在生成06表...", totalIndex, curIndex, "正在合并报表...");
            OnReportProcess(reportEventArgs);
            Document doc = new Document();
            doc.Name = "06";
            // Leaf documents are joined in leaf order.
            foreach (Document d in docList)
            {
                doc.Pages.AddRange(d.Pages);
            }

            //add page count
            Budget08A4 b8a4 = new Budget08A4();
            // A Budget08A4 layout is created only to size itself to the current paper, font zoom
            // and margins; its font and page-number rectangles are then used to stamp numbers on
            // the merged pages.
            b8a4.Zoom(_paperKind);
            b8a4.ZoomFont(_zoomFont);
            b8a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
            // Numbers are drawn after merging, so they run from 1 to N across all leaves and do
            // not restart per leaf.
            DrawPageNumber(doc, b8a4.Font, b8a4.PageNoRect, b8a4.PageTotalRect);

            f.ActiveReports.Add(doc);

            reportEventArgs = new ReportEventArgs(_count, _cur = _cur + 1, "06表生成完毕...", totalIndex, curIndex, "报表生成完毕...");
            OnReportProcess(reportEventArgs);
            return true;
        }

        //DrawPageNumber
        private void DrawPageNumber(Document doc, Font font, RectangleF pageNoRect, RectangleF pageTotalRect)
        {
            // Writes the running page number into pageNoRect and the total page count into
            // pageTotalRect on every page, right-aligned, vertically centred and in black; in a
            // 7-page document page 3 shows 3 and 7.
            int count = doc.Pages.Count;
            int cur = 1;
            foreach (Page p in doc.Pages)
            {
                p.ForeColor = Color.Black;
                p.TextAlignment = TextAlignment.Right;
                p.VerticalTextAlignment = VerticalTextAlignment.Middle;
                p.Font = font;
                p.DrawText(cur.ToString(), pageNoRect);
                p.DrawText(count.ToString(), pageTotalRect);
                cur++;
            }
        }

        //建立R06文档并返回
        private Document BuildR06Document(ProjectFile f, string projectName, ArrayList dynamicFields, double[] sumFields, DataTable r06, DataTable r06_A, int dynColCount)
        {
            // Renders one leaf's 06 tables. Columns come in triples per ration (指标, 数量, 金额), four
            // rations per group when dynColCount is 12, and the last group's final triple is
            // replaced by the fixed total columns. r06_A holds one summary row per ration plus its
            // 合计 row and is split the same way, one row per triple.
            DataRow c = f.Tables["工程属性"].Rows[0];

            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = projectName;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            Document docu = new Document();
            ArrayList pageList = new ArrayList();
            int maxPageCount = 0;
            // With dynColCount 12, three rations give 9 fields and (9+12)/12 = 1 group, whose
            // slots 9 to 11 then hold the totals. Four rations give 12 fields and 2 groups, the
            // second showing only totals.
            int groupCount = (dynamicFields.Count + dynColCount) / dynColCount;
            for (int i = 0; i < groupCount; i++)
            {
                // Each group gets a fresh summary table with dynColCount/3 rows, one per triple of
                // header slots.
                TableFeasibilityAssessR06_A R06_A= new TableFeasibilityAssessR06_A();
                string[] headColText = new string[dynColCount];
                for (int j = 0; j < dynColCount; j++)
                {
                    int index = i * dynColCount + j;
                    if (index < dynamicFields.Count)
                    {
                        headColText[j] = dynamicFields[index].ToString();
                    }
                }
                
                for (int j = 0; j < dynColCount/3; j++)
                {
                    // Row j of a group takes summary row i × dynColCount / 3 + j, so with 12
                    // columns group 1 (i = 1) takes rows 4 to 7. Rows past the last ration stay
                    // blank.
                    int index = i* dynColCount / 3 + j;
                    R06_A.Rows.Add(R06_A.NewRow());
                    if (index < dynamicFields.Count / 3)
                    {
                        R06_A.Rows[j].ItemArray = r06_A.Rows[index].ItemArray;
                    }
                }

                // Slots 9, 10 and 11 and summary row 3 are the last triple and the last row when
                // dynColCount is 12, the value BuildReports passes. They receive the fixed total
                // columns and the 合计 row from the end of r06_A, so with three rations rows 0 to 2
                // hold the rations and row 3 the total.
                if (i == groupCount - 1)
                {
                    headColText[9] = "18EFEAA6-62AD-475D-AB71-0C8F46367578_指标";
                    headColText[10] = "18EFEAA6-62AD-475D-AB71-0C8F46367578_数量";
                    headColText[11] = "18EFEAA6-62AD-475D-AB71-0C8F46367578_金额";
                    R06_A.Rows[3].ItemArray = r06_A.Rows[r06_A.Rows.Count - 1].ItemArray;
                }

                // Each group binds the full r06 table together with its own header texts, the five
                // sums and its summary rows.
                FeasibilityAssess06A4 r06a4 = new FeasibilityAssess06A4(headColText, sumFields, R06_A);
                r06a4.ShowPrintDate = _printDate;
                r06a4.ReportTitle = GetReportTitle(f, "06");
                r06a4.ReportName = "06";
                r06a4.SetProjectInfo(pb);
                r06a4.DataSource = r06;
                r06a4.Document.Name = "06";
                r06a4.Zoom(_paperKind);
                r06a4.ZoomFont(_zoomFont);
                r06a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
                r06a4.Run();

                maxPageCount = r06a4.Document.Pages.Count;
                pageList.Add(r06a4.Document);
            }

            // Pages are interleaved by index across the groups, as in 01 and 03.
            for (int j = 0; j < maxPageCount; j++)
            {
                foreach (Document doc in pageList)
                {
                    docu.Pages.Add(doc.Pages[j]);
                }
            }

            docu.Name = "06";
            return docu;
        }

        //BuildR06Tables
        private void BuildR06Tables(ProjectFile f, DataRow[] rationRows, ArrayList dynamicFields, ref double[] sumFields, TableFeasibilityAssessR06 r06, TableFeasibilityAssessR06_A r06_A)
        {
            // Fills r06 and r06_A from one leaf's ration rows. For each ration it adds a summary
            // row to r06_A and adds its cost sums to sumFields in the order the comment below
            // names. It also appends to r06 a triple of columns named with a fresh GUID and lists
            // them in dynamicFields in the same order, so BuildR06Document's header slots line up
            // with them.
            ProjectManager pm = new ProjectManager();

            double direct = 0d;
            double other = 0d;
            double otherDirect = 0d;
            double onSitcost = 0d;
            double indirect = 0d;
            double total = 0d;

            foreach (DataRow r in rationRows)
            {
                int rationId = Convert.ToInt32(r["定额序号"]);
                double q = ConvertDoubleType(r["工程量"]);

                DataRow row_A = r06_A.NewRow();
                row_A["工程项目"] = r["项目"].ToString();
                row_A["工程细目"] = r["工程名称"].ToString();
                row_A["指标单位"] = r["单位"].ToString();
                // 指标表号 is the ration code reformatted by FormatRationNo, together with its
                // adjustment status.
                row_A["指标表号"] = FormatRationNo( r["定额代号"].ToString(), r["调整状态"].ToString());
                row_A["工程数量"] = q.ToString();
                row_A["直接费"] = ConvertDoubleType(r["直接费"]);
                row_A["其他工程费"] = ConvertDoubleType(r["其他工程费"]);
                row_A["其他工程费费率"] = ConvertDoubleType(r["其他工程指标"]);
                row_A["其他直接费"] = ConvertDoubleType(r["其他直接费"]);
                row_A["其他直接费费率"] = ConvertDoubleType(r["其他直接费综合费率"]);
                row_A["现场经费"] = ConvertDoubleType(r["现场经费"]);
                row_A["现场经费费率"] = ConvertDoubleType(r["现场经费综合费率"]);
                row_A["间接费"] = ConvertDoubleType(r["间接费"]);
                row_A["间接费费率"] = ConvertDoubleType(r["间接费综合费率"]);
                // Direct engineering cost plus indirect cost; these per-ration values, like the
                // other cost fields, are summed into the 合计 row added after the loop.
                row_A["直接工程费与间接费合计"] = ConvertDoubleType(r["直接工程费"]) + ConvertDoubleType(r["间接费"]);

                r06_A.Rows.Add(row_A);

                //sumFields =人工，材料，机械，直接工程费，定额直接工程费
                sumFields[0] += ConvertDoubleType(r["人工费"]);
                // The five running sums are shared by every ration of the leaf and go to
                // BuildR06Document unchanged.
                sumFields[1] += ConvertDoubleType(r["材料费"]);
                sumFields[2] += ConvertDoubleType(r["机械使用费"]);
                sumFields[3] += ConvertDoubleType(r["直接工程费"]);
                sumFields[4] += ConvertDoubleType(r["定额直接工程费"]);

                direct += ConvertDoubleType(row_A["直接费"]);
                other += ConvertDoubleType(row_A["其他工程费"]);
                otherDirect += ConvertDoubleType(row_A["其他直接费"]);
                onSitcost += ConvertDoubleType(row_A["现场经费"]);
                indirect += ConvertDoubleType(row_A["间接费"]);
                total += ConvertDoubleType(row_A["直接工程费与间接费合计"]);

                // A new GUID per ration keeps its three column names unique even when the same
                // ration appears twice.
                string guid = Guid.NewGuid().ToString();

                r06.Columns.Add(guid + "_指标", typeof(double));
                r06.Columns.Add(guid + "_数量", typeof(double));
                r06.Columns.Add(guid + "_金额", typeof(double));
                dynamicFields.Add(guid + "_指标");
                dynamicFields.Add(guid + "_数量");
                dynamicFields.Add(guid + "_金额");

                // ProjectManager.ReadRation loads the ration's own resource list. Each resource is
                // matched to an r06 row by name and unit together, so the same name in two units
                // stays as two rows.
                Ration ration = pm.ReadRation(f, rationId);
                foreach (DataRow re in ration.Tables["资源"].Rows)
                {
                    string n = re["名称"].ToString();
                    string u = re["单位"].ToString();
                    double p = ConvertDoubleType(re["预算单价"]);
                    // Per resource, 指标 is the amount per unit of work, 数量 = 指标 × 工程量 and 金额 = 数量 ×
                    // 预算单价, so 0.8, 50 and 12 give 40 and 480. Both are also added to the fixed
                    // total columns that BuildR06Document shows in the last group.
                    double resNorm = ration.GetResourceQuantity((int)re["序号"]); 

                    DataRow[] search = r06.Select("工料机名称='" + n.Replace("'", "''") + "' AND 单位='" + u.Replace("'", "''") + "'");

                    if (search.Length > 0)
                    {
                        search[0][guid + "_指标"] = resNorm;
                        search[0][guid + "_数量"] = resNorm * q;
                        search[0][guid + "_金额"] = resNorm * q * p;
                        search[0]["18EFEAA6-62AD-475D-AB71-0C8F46367578_数量"] = ConvertDoubleType(search[0]["18EFEAA6-62AD-475D-AB71-0C8F46367578_数量"]) + resNorm * q;
                        search[0]["18EFEAA6-62AD-475D-AB71-0C8F46367578_金额"] = ConvertDoubleType(search[0]["18EFEAA6-62AD-475D-AB71-0C8F46367578_金额"]) + resNorm * q * p;
                    }
                    else
                    {
                        DataRow newResRow = r06.NewRow();
                        // A new row takes its 序号, name, unit and price from the first ration that
                        // used the resource; later rations fill only their own columns and the
                        // totals.
                        newResRow["序号"] = (int)re["序号"];
                        newResRow["工料机名称"] = n;
                        newResRow["单位"] = u;
                        newResRow["单价"] = p;
                        newResRow[guid + "_指标"] = resNorm;
                        newResRow[guid + "_数量"] = resNorm * q;
                        newResRow[guid + "_金额"] = resNorm * q * p;
                        newResRow["18EFEAA6-62AD-475D-AB71-0C8F46367578_数量"] = ConvertDoubleType(newResRow["18EFEAA6-62AD-475D-AB71-0C8F46367578_数量"]) + resNorm * q;
                        newResRow["18EFEAA6-62AD-475D-AB71-0C8F46367578_金额"] = ConvertDoubleType(newResRow["18EFEAA6-62AD-475D-AB71-0C8F46367578_金额"]) + resNorm * q * p;
                        r06.Rows.Add(newResRow);
                    }
                }
            }

            // The 合计 row is appended last, since BuildR06Document reads it as the final row of
            // r06_A; its 指标单位 cell holds the label.
            DataRow drSum = r06_A.NewRow();
            drSum["指标单位"] = "合计";
            drSum["直接费"] = direct;
            drSum["其他工程费"] = other;
            drSum["其他直接费"] = otherDirect;
            drSum["现场经费"] = onSitcost;
            drSum["间接费"] = indirect;
            drSum["直接工程费与间接费合计"] = total;
            r06_A.Rows.Add(drSum);

            r06.AcceptChanges();
            r06_A.AcceptChanges();

        }

        //格式化成本表号
        private string FormatRationNo(string rationNo,string changedStatus)
        {
            // Formats a ration code by splitting on every '0' and joining the non-empty pieces
            // with '-', so "1020003" splits into 1, 2, "", "", 3 and becomes "1-2-3". A nonempty
            // changedStatus is appended after "改 ", so status "A" gives "1-2-3改 A".
            string chargeType = rationNo;

            string[] rs = chargeType.Split(new char[] { '0' });
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < rs.Length; i++)
            {
                if (rs[i] != "")
                {
                    if (i < rs.Length - 1)
                    {
                        str.Append(rs[i] + "-");
                    }
                    else
                    {
                        str.Append(rs[i]);
                    }
                }
            }

            if (changedStatus != "")
            {
                str.Append("改 " + changedStatus);
            }

            return str.ToString();
        }

        //建立07表格/报表
        private bool BuildR07(ProjectFile f)
        {
            // Builds report 07 by copying the rows of the project's ratio file 费率计算表 by ItemArray,
            // so the report table receives values in the source table's column order. If no ratio
            // file matches the project's 费率文件 name, the report runs on an empty table.
            if (f == null) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成07表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            //生成数据表格
            TableFeasibilityAssessR07 r = new TableFeasibilityAssessR07();
            XmlFile ratioFile = GetRatioFile(f.Tables["工程属性"].Rows[0]["费率文件"].ToString());
            if (ratioFile != null)
            {
                foreach (DataRow row in ratioFile.Tables["费率计算表"].Rows)
                {
                    r.Rows.Add(row.ItemArray);
                }
            }
            r.AcceptChanges();

            DataRow c = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            FeasibilityAssess07A4 r01a4 = new FeasibilityAssess07A4();
            r01a4.ShowPrintDate = _printDate;
            r01a4.ReportTitle = GetReportTitle(f, "07");
            r01a4.ReportName = "07";
            r01a4.SetProjectInfo(pb);
            r01a4.DataSource = r;
            r01a4.Document.Name = "07";
            r01a4.Zoom(_paperKind);
            r01a4.ZoomFont(_zoomFont);
            r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
            r01a4.Run();
            f.ActiveReports.Add(r01a4.Document);

            e = new ReportEventArgs(_count, _cur = _cur + 1, "07表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //建立08表格/报表
        private bool BuildR08(ProjectFile f)
        {
            // Builds report 08, a material price table, from the price file named in the project's
            // 价格文件; without a matching price file the report runs on an empty table.
            if (f == null) return false;
            ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成08表...", 1, 0, "准备生成数据...");
            OnReportProcess(e);

            //生成数据表格
            TableFeasibilityAssessR08 r = new TableFeasibilityAssessR08();
            XmlFile pf = GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
            if (pf != null)
            {
                //地方材料按所选资源序号排序
                //后面加上场外运输损耗率，场外运输损耗费，因为地方材料表及机械表列不一样
                //机械就是0了
                MaterialPriceComputeTable sortedTable = new MaterialPriceComputeTable();
                // Price rows in 序号 order are kept when their 名称 occurs in the project's 资源 table
                // or their 资源代号 is one of the codes IsMachineResource lists; the others are
                // dropped, and the kept rows are then numbered 1, 2, 3.
                DataView sortedView = new DataView(pf.Tables["材料价格计算表"]);
                sortedView.Sort = "序号";
                foreach (DataRowView rv in sortedView)
                {
                    DataRow[] rows = f.Tables["资源"].Select("名称='" + rv["名称"].ToString().Replace("'", "''") + "'");
                    if (rows.Length > 0 || IsMachineResource(rv["资源代号"].ToString()))
                    {
                        sortedTable.Rows.Add(rv.Row.ItemArray);
                    }
                }
                int ord = 1;
                DataRow newRow = null;
                foreach (DataRow row in sortedTable.Rows)
                {
                    // Columns are copied by name, so the report does not depend on the price
                    // table's column order.
                    newRow = r.NewRow();
                    newRow["序号"] = ord++;
                    newRow["规格名称"] = row["名称"];
                    newRow["单位"] = row["单位"];
                    newRow["原价"] = row["原价"];
                    newRow["供应地点"] = row["供应地点"];
                    newRow["运输方式"] = row["运输方式"];
                    newRow["单位毛重"] = row["单位毛重"];
                    newRow["运杂费构成说明或计算式"] = row["运杂费构成说明或计算式"];
                    newRow["运杂费"] = row["运杂费"];
                    newRow["原价运杂费"] = row["原价运杂费"];
                    newRow["场外运输损耗率"] = row["场外运输损耗率"];
                    newRow["场外运输损耗费"] = row["场外运输损耗费"];
                    newRow["采购及保管率"] = row["采购及保管率"];
                    newRow["采购及保管费"] = row["采购及保管费"];
                    newRow["预算单价"] = row["预算单价"];
                    r.Rows.Add(newRow);
                }
                r.AcceptChanges();
            }

            DataRow c = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag pb = new ProjectPropertyBag();
            pb.Name = _solution.Property.项目名称;
            pb.Range = c["编制范围"].ToString();
            pb.Maker = c["编制人"].ToString();
            pb.Auditor = c["复核人"].ToString();

            FeasibilityAssess08A4 r01a4 = new FeasibilityAssess08A4();
            r01a4.ShowPrintDate = _printDate;
            r01a4.ReportTitle = GetReportTitle(f, "08");
            r01a4.ReportName = "08";
            r01a4.SetProjectInfo(pb);
            r01a4.DataSource = r;
            r01a4.Document.Name = "08";
            r01a4.Zoom(_paperKind);
            r01a4.ZoomFont(_zoomFont);
            r01a4.SetMargins((float)_paperMargins.Left / 100, (float)_paperMargins.Top / 100, (float)_paperMargins.Right / 100, (float)_paperMargins.Bottom / 100);
            r01a4.Run();
            f.ActiveReports.Add(r01a4.Document);

            e = new ReportEventArgs(_count, _cur = _cur + 1, "08表生成完毕...", 1, 1, "报表生成完毕...");
            OnReportProcess(e);
            return true;
        }

        //判断是否是机械资源
        private bool IsMachineResource(string no)
        {
            // True only when no equals one of the listed codes exactly as text; leading zeros or
            // spaces make it false.
            string[] ms = new string[] { "3",
                "263",
                "264",
                "265",
                "266",
                "267",
                "268",
                "269"};
            bool flag = false;
            foreach (string m in ms)
            {
                if (m == no)
                {
                    flag = true; break;
                }
            }
            return flag;
        }

        #endregion

        #region IReportEngine 成员

        /// <summary>
        /// Explicit accessors keep the handlers in the private reportProcess delegate, which
        /// OnReportProcess raises.
        /// </summary>
        public event ReportEventHandler ReportProcess
        {
            add
            {
                reportProcess += value;
            }
            remove
            {
                reportProcess -= value;
            }
        }

        /// <summary>
        /// 横向缩展
        /// </summary>
        public float ZoomX { get { return _zoomX; } set { _zoomX = value; } }

        /// <summary>
        /// 纵向缩展
        /// </summary>
        public float ZoomY { get { return _zoomY; } set { _zoomY = value; } }

        /// <summary>
        /// 字体缩展
        /// </summary>
        public float ZoomFont { get { return _zoomFont; } set { _zoomFont = value; } }

        /// <summary>
        /// 纸张类型
        /// </summary>
        public PaperKind PaperKind { get { return _paperKind; } set { _paperKind = value; } }

        /// <summary>
        /// 页边距
        /// </summary>
        public Margins PaperMargins { get { return _paperMargins; } set { _paperMargins = value; } }

        /// <summary>
        /// 报表文件标识
        /// </summary>
        public string ReportFileId { get { return _reportFileId; } set { _reportFileId = value; } }

        /// <summary>
        /// 报表编号
        /// </summary>
        public string ReportNo { get { return _reportNo; } set { _reportNo = value; } }

        /// <summary>
        /// 打印日期
        /// </summary>
        public bool PrintDate { get { return _printDate; } set { _printDate = value; } }

        /// <summary>
        /// 创建报表
        /// </summary>
        /// <returns></returns>
        public bool BuildReports()
        {
            // When ReportFileId names the solution file itself, nothing is built and true is
            // returned.
            string solId = _solution.SolutionFile.FileDescriptor.Rows[0]["标识"].ToString();
            if (_reportFileId == solId)
            {
                return true;
            }
            else
            {
                ProjectFile proj = null;
                // Otherwise the first project whose 标识 equals ReportFileId receives the reports;
                // with no match the method returns false.
                foreach (ProjectFile pf in _solution.ProjectFiles)
                {
                    string solId1 = pf.FileDescriptor.Rows[0]["标识"].ToString();
                    if (_reportFileId == solId1)
                    {
                        proj = pf; break;
                    }
                }
                if (proj == null) return false;
                // Full rebuild: the project's document list is cleared, then the eight builders
                // run in order 01 to 08. Pages hold 4 project columns in 01, 8 branch columns in
                // 03 and 12 dynamic columns in 06. The builders' return values are not checked, so
                // true comes back even when a builder stops early.
                if (_reportNo == "")//all
                {
                    _count = 8;
                    _cur = 0;
                    proj.ActiveReports.Clear();
                    BuildR01(_solution, proj, 4);
                    BuildR02(proj);
                    BuildR03(proj, 8);
                    BuildR04(proj);
                    BuildR05(proj);
                    BuildR06(proj, 12);
                    BuildR07(proj);
                    BuildR08(proj);
                }
                else//single
                {
                    // Single rebuild: the first document named ReportNo is removed, then only the
                    // matching builder runs. An unknown ReportNo removes any document with that
                    // name, builds nothing and still returns true.
                    Document docu = null;
                    foreach (Document doc in proj.ActiveReports)
                    {
                        if (doc.Name == _reportNo)
                        {
                            docu = doc;
                            break;
                        }
                    }
                    if(docu!=null)
                        proj.ActiveReports.Remove(docu);

                    // _count is 1, so progress for a single report runs from 0 to 1.
                    _count = 1;
                    _cur = 0;
                    if (_reportNo == "01")
                    {
                        BuildR01(_solution, proj, 4);
                    }
                    else if (_reportNo == "02")
                    {
                        BuildR02(proj);
                    }
                    else if (_reportNo == "03")
                    {
                        BuildR03(proj, 8);
                    }
                    else if (_reportNo == "04")
                    {
                        BuildR04(proj);
                    }
                    else if (_reportNo == "05")
                    {
                        BuildR05(proj);
                    }
                    else if (_reportNo == "06")
                    {
                        BuildR06(proj, 12);
                    }
                    else if (_reportNo == "07")
                    {
                        BuildR07(proj);
                    }
                    else if (_reportNo == "08")
                    {
                        BuildR08(proj);
                    }
                }
            }
            return true;
        }

        #endregion

        //引发Event事件
        protected virtual void OnReportProcess(ReportEventArgs e)
        {
            // Builders report their progress through here at their start and on completion;
            // handlers run synchronously on the calling thread.
            if (reportProcess != null)
            {
                reportProcess(this, e);
            }
        }
    }
}
