/*
 * Builds up to fifteen budget report documents for one project file of a solution. Each report
 * fills a typed DataTable from the project's DataSet tables (工程树, 资源, 定额计算表 and others), and from
 * the solution's price and rate files, then runs an ActiveReports layout over it. BuildReports is
 * the entry point: it finds the project whose 标识 equals ReportFileId, then rebuilds either every
 * report or only the one named by ReportNo, adding each finished Document to that project's
 * ActiveReports list. Wide reports split their dynamic columns into groups of fixed width, run one
 * layout per group and interleave the pages. The paper kind, font zoom, margins and PrintDate are
 * read by each builder, so set them before BuildReports; _count and _cur carry progress into the
 * ReportProcess event.
 */
using System;
namespace CyvaNo.RoadBudgetApp.Reports.ReportEngines
{
	/// <summary>
	/// Implements IReportEngine over one Solution. The public surface is the settings properties,
	/// ReportFileId, ReportNo, BuildReports and the ReportProcess event, and all report builders
	/// are private.
	/// </summary>
	public class ReportEngineBudget : RoadBudget.BusinessObjects.IReportEngine
	{
		/// <summary>
		/// Tier numbers compared with the result of GetProjectTreeTier in BuildR01: a node at tier
		/// T2 fills 项, T3 fills 目 and T4 fills 节, while nodes at any other tier fill none of the
		/// three.
		/// </summary>
		private const int T2 = 2;
		private const int T3 = 3;
		private const int T4 = 4;
		/// <summary>
		/// Solution given to the constructor. It supplies the project files, the price and rate
		/// files and the 项目名称 printed on the reports, and BuildReports reads its SolutionFile, so
		/// it must not be null when reports are built.
		/// </summary>
		private RoadBudget.BusinessObjects.Solution _solution;
		private float _zoomX = 1.0f;
		private float _zoomY = 1.0f;
		private float _zoomFont = 1.0f;
		/// <summary>
		/// Passed to Zoom on every layout run; A4 unless PaperKind is set.
		/// </summary>
		private System.Drawing.Printing.PaperKind _paperKind = System.Drawing.Printing.PaperKind.A4;
		/// <summary>
		/// Margins are in hundredths of an inch (System.Drawing.Printing.Margins). Each builder
		/// divides every side by 100 before calling SetMargins, so the default 39 arrives as 0.39.
		/// </summary>
		private System.Drawing.Printing.Margins _paperMargins = new System.Drawing.Printing.Margins(39, 39, 39, 39);

        /// <summary>
        /// Fixed 标识号 values matched against project tree rows. GUID1 marks the node whose leaves
        /// feed reports 02, 03, 03-1 and 08, GUID5 feeds 05 and GUID6 feeds 06. GUID2, GUID3, GUID4
        /// and GUID12 are used only by BuildR01_1.
        /// </summary>
        private readonly string GUID1 = "BE89F426-FDA9-42FA-8983-071EEDC0949A";
        private readonly string GUID2 = "92F4F0DD-7B6B-463A-82E7-E1F8F20F3ED9";
        private readonly string GUID3 = "E08A8AF6-6F64-4261-909B-C12FA680FDAC";
        private readonly string GUID4 = "D38DC473-31B1-4E0B-87F5-42E2AA67F0C3";
        private readonly string GUID5 = "C687CA11-90FC-4BFA-863B-54C0B974F4E4";
        private readonly string GUID6 = "006A15F9-B81D-438C-BB90-E2D49470BDFE";
        private readonly string GUID12 = "74ADE214-E97C-47DA-BC6B-31ECA489DFDD";
		/// <summary>
		/// Compared in BuildReports with the 标识 in the first FileDescriptor row of the solution
		/// file and then of each project file, to pick the project whose reports are built.
		/// </summary>
		private string _reportFileId = "";
		/// <summary>
		/// Compared with each builder's document name in BuildReports; a value that matches no
		/// branch there removes the old document of that name but builds nothing.
		/// </summary>
		private string _reportNo = "";
		/// <summary>
		/// Copied to ShowPrintDate of every layout before it runs.
		/// </summary>
		private bool _printDate = true;
		/// <summary>
		/// _count is the number of reports in the current BuildReports run (15 or 1) and _cur the
		/// number finished so far. Every builder passes both in its ReportEventArgs, and each one
		/// that adds its document raises _cur by one.
		/// </summary>
		private int _count = 0;
		private int _cur = 0;

        /// <summary>
        /// Only stores the solution. GetPriceFile and GetRatioFile return null for a null solution,
        /// but BuildReports and every builder read it directly.
        /// </summary>
        public ReportEngineBudget(RoadBudget.BusinessObjects.Solution sol)
        {
            _solution = sol;
        }

        private double ConvertDoubleType(object o)
        {
            if (o == System.Convert.DBNull)
            {
                return 0.0;
            }
            return System.Convert.ToDouble(o);
        }

        /// <summary>
        /// Returns the first price file of the solution whose 价格属性 table has, in its first row, a
        /// 名称 equal to name. Returns null when there is no solution or no match. Every price file
        /// needs at least one 价格属性 row, because Rows[0] is read without a check. Callers pass the
        /// project's 价格文件 property, so that text is what ties a project to its prices.
        /// </summary>
        private RoadBudget.BusinessObjects.XmlFile GetPriceFile(string name)
        {
            if (_solution == null)
            {
                return null;
            }
            RoadBudget.BusinessObjects.XmlFile ret = null;
            foreach (RoadBudget.BusinessObjects.XmlFile file in _solution.PriceFiles)
            {
                if (file.Tables["价格属性"].Rows[0]["名称"].ToString() == name)
                {
                    ret = file;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same lookup as GetPriceFile over the rate files, matched by 名称 in the first 费率属性 row.
        /// Callers pass the project's 费率文件 property; no match gives null.
        /// </summary>
        private RoadBudget.BusinessObjects.XmlFile GetRatioFile(string name)
        {
            if (_solution == null)
            {
                return null;
            }
            RoadBudget.BusinessObjects.XmlFile ret = null;
            foreach (RoadBudget.BusinessObjects.XmlFile file in _solution.RatioFiles)
            {
                if (file.Tables["费率属性"].Rows[0]["名称"].ToString() == name)
                {
                    ret = file;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns a new ProjectTreeTable with the rows of treeTable in depth-first order. Each
        /// root (父序号 0) comes in ascending 排序号, followed at once by its whole subtree from
        /// RecurseProjectTreeChildren. Example: roots A (排序号 2) and B (排序号 1), with C under B, come
        /// out as B, C, A. Rows that cannot be reached from a root are left out, and the input
        /// table is not changed. A null table gives null.
        /// </summary>
        private RoadBudget.BusinessObjects.ProjectTreeTable SortProjectTree(RoadBudget.BusinessObjects.ProjectTreeTable treeTable)
        {
            if (treeTable == null)
            {
                return null;
            }
            RoadBudget.BusinessObjects.ProjectTreeTable ret = new RoadBudget.BusinessObjects.ProjectTreeTable();
            // The sort argument of Select orders the roots by ascending 排序号. 序号 is then cast to
            // int, so the tree columns must hold ints.
            System.Data.DataRow[] rows = treeTable.Select("父序号=" + 0, "排序号");
            foreach (System.Data.DataRow r in rows)
            {
                // ItemArray copies values by position; this works because both tables are
                // ProjectTreeTable with the same columns.
                ret.Rows.Add(r.ItemArray);
                RecurseProjectTreeChildren(ret, treeTable, (int)r["序号"]);
            }
            return ret;
        }

        /// <summary>
        /// Appends the children of parentId in 排序号 order, recursing into each child before moving
        /// to its next sibling. A row that is its own ancestor would recurse without end, so the
        /// 父序号 links must form a tree.
        /// </summary>
        private void RecurseProjectTreeChildren(RoadBudget.BusinessObjects.ProjectTreeTable sortedTable, RoadBudget.BusinessObjects.ProjectTreeTable treeTable, int parentId)
        {
            if (sortedTable == null || treeTable == null)
                return;
            System.Data.DataRow[] rows = treeTable.Select("父序号=" + parentId, "排序号");
            foreach (System.Data.DataRow r in rows)
            {
                sortedTable.Rows.Add(r.ItemArray);
                RecurseProjectTreeChildren(sortedTable, treeTable, (int)r["序号"]);
            }
        }

        /// <summary>
        /// Looks up the printed title of a report by its 代号, such as "01" or "02-1", in the
        /// project's report tree file. The file named by 报表树文件 is opened again on every call, and
        /// the first 报表树 row whose 代号 matches supplies 标题. Any exception, such as a missing file,
        /// table or column, is swallowed and the title stays empty, as it does when no row matches.
        /// </summary>
        private string GetReportTitle(RoadBudget.BusinessObjects.ProjectFile f, string name)
        {
            var title = string.Empty;
            try
            {
                var filepath = f.Tables["工程属性"].Rows[0]["报表树文件"].ToString();
                // The stored path is joined to AppRoot with a backslash, so 报表树文件 must hold a path
                // relative to the application root.
                filepath = CyvaNo.SystemTracer.TracerConfiguration.AppRoot + @"\" + filepath;
                var xmlMgr = new RoadBudget.BusinessServices.XmlFileManager();
                var rptTreeFile = xmlMgr.Open(new RoadBudget.BusinessObjects.ReportTreeFile(), filepath);
                var rows = rptTreeFile.Tables["报表树"].Rows;
                foreach (System.Data.DataRow row in rows)
                {
                    if (row["代号"].ToString() == name)
                    {
                        title = row["标题"].ToString();
                        break;
                    }
                }
            }
            catch {}
            return title;
        }

        /// <summary>
        /// Builds report 01-1, which sets the trees of all project files of sol side by side: one
        /// numeric column per project, named by its 工程名称, plus 总数量, 合计, 技术经济指标 and 各项费用比例(%). Rows
        /// of 主体工程 projects form a first block and rows of 投资估算 projects a second, with a blank row
        /// between them; a blank row and a total row close the table. The document is stored with
        /// prj. Returns false only for a null sol.
        /// </summary>
        private bool BuildR01_1(RoadBudget.BusinessObjects.Solution sol, RoadBudget.BusinessObjects.ProjectFile prj, int dynColCount)
        {
            if(sol == null) {
                return false;
            }
            // r01_1col is the table bound to the layout. r01_1row1 and r01_1row2 collect the 主体工程
            // rows and the 投资估算 rows; all three get the same project columns in the same order.
            var r01_1col = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR01_1();
            var r01_1row1 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR01_1();
            var r01_1row2 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR01_1();
            var dynList = new System.Collections.ArrayList();
            // One column per project, in solution order. Two projects with the same 工程名称 make
            // Columns.Add throw DuplicateNameException. dynList keeps the same order for the
            // column groups further down.
            foreach (RoadBudget.BusinessObjects.ProjectFile file in sol.ProjectFiles) {
                var propRow = file.Tables["工程属性"].Rows[0];
                string name = propRow["工程名称"].ToString();
                dynList.Add(name);
                r01_1col.Columns.Add(name, typeof(double));
                r01_1row1.Columns.Add(name, typeof(double));
                r01_1row2.Columns.Add(name, typeof(double));
            }
            // The tree columns are added to the two work tables only. They drive merging,
            // reordering and sorting, and are removed before the rows are copied into r01_1col.
            r01_1row1.Columns.Add("标识号", typeof(string));
            r01_1row1.Columns.Add("序号", typeof(int));
			r01_1row1.Columns.Add("父序号", typeof(int));
            r01_1row1.Columns.Add("排序号", typeof(int));
            r01_1row2.Columns.Add("标识号", typeof(string));
            r01_1row2.Columns.Add("序号", typeof(int));
			r01_1row2.Columns.Add("父序号", typeof(int));
            r01_1row2.Columns.Add("排序号", typeof(int));
            // A project whose 工程类别 is neither 主体工程 nor 投资估算 still has a column but contributes no
            // rows.
            foreach (RoadBudget.BusinessObjects.ProjectFile file in sol.ProjectFiles) {
                var propRow = file.Tables["工程属性"].Rows[0];
                string name = propRow["工程名称"].ToString();
                
                // 工程类别 is stored as text and compared with the name that ToString() gives the enum
                // member.
                if(propRow["工程类别"].ToString() == RoadBudget.BusinessObjects.ProjectType.主体工程.ToString()) {
                    var projectTree = file.Tables["工程树"];
                    foreach(System.Data.DataRow treeRow in projectTree.Rows) {
                        AddR01_1Row(r01_1row1, treeRow, name);
                    }
                }
                
                if(propRow["工程类别"].ToString() == RoadBudget.BusinessObjects.ProjectType.投资估算.ToString()) {
                    var projectTree = file.Tables["工程树"];
                    foreach(System.Data.DataRow treeRow in projectTree.Rows) {
                        AddR01_1Row(r01_1row2, treeRow, name);
                    }
                }
            }
            // 调整排序号
            {
                // Rows with 标识号 GUID2, GUID3 and GUID4 get 排序号 1000, 1001 and 1002. This places
                // them after any siblings with a lower 排序号, and in that order among themselves.
                // Example: siblings 1, 2, 3 plus the GUID3 row sort as 1, 2, 3, GUID3. Only the
                // first row with each id is changed, in both blocks.
                var selectedRows = r01_1row1.Select("标识号='" + this.GUID2 + "'");
                if(selectedRows.Length > 0) {
                    selectedRows[0]["排序号"] = 1000;
                }
                selectedRows = r01_1row1.Select("标识号='" + this.GUID3 + "'");
                if(selectedRows.Length > 0) {
                    selectedRows[0]["排序号"] = 1001;
                }
                selectedRows = r01_1row1.Select("标识号='" + this.GUID4 + "'");
                if(selectedRows.Length > 0) {
                    selectedRows[0]["排序号"] = 1002;
                }
                selectedRows = r01_1row2.Select("标识号='" + this.GUID2 + "'");
                if(selectedRows.Length > 0) {
                    selectedRows[0]["排序号"] = 1000;
                }
                selectedRows = r01_1row2.Select("标识号='" + this.GUID3 + "'");
                if(selectedRows.Length > 0) {
                    selectedRows[0]["排序号"] = 1001;
                }
                selectedRows = r01_1row2.Select("标识号='" + this.GUID4 + "'");
                if(selectedRows.Length > 0) {
                    selectedRows[0]["排序号"] = 1002;
                }
            }
            // 计算合计
            {
                // prjSum adds 合计 over every row with 标识号 GUID12 in both blocks. It becomes the 合计
                // of the total row and the divisor for every share. It must be taken before the
                // helper columns, 标识号 among them, are removed.
                double prjSum = 0;
                var selectedRows = r01_1row1.Select("标识号='" + this.GUID12 + "'");
                foreach(System.Data.DataRow row in selectedRows) {
                    prjSum += this.ConvertDoubleType(row["合计"]);
                }
                selectedRows = r01_1row2.Select("标识号='" + this.GUID12 + "'");
                foreach(System.Data.DataRow row in selectedRows) {
                    prjSum += this.ConvertDoubleType(row["合计"]);
                }
                // SortR01_1Tree returns depth-first copies. As a side effect it renumbers 排序号
                // inside the work tables, which are not used again afterwards.
                var r1_1_tr1 = SortR01_1Tree(r01_1row1);
                var r1_1_tr2 = SortR01_1Tree(r01_1row2);
                // After the four helper columns are removed, each sorted copy has the same columns
                // in the same order as r01_1col. The ItemArray copies below rely on this, because
                // they match values by position.
                r1_1_tr1.Columns.Remove("标识号");
                r1_1_tr1.Columns.Remove("序号");
                r1_1_tr1.Columns.Remove("父序号");
                r1_1_tr1.Columns.Remove("排序号");
                r1_1_tr2.Columns.Remove("标识号");
                r1_1_tr2.Columns.Remove("序号");
                r1_1_tr2.Columns.Remove("父序号");
                r1_1_tr2.Columns.Remove("排序号");
                foreach(System.Data.DataRow row in r1_1_tr1.Rows) {
                    r01_1col.Rows.Add(row.ItemArray);
                }
                // This blank row separates the 主体工程 block from the 投资估算 block.
                r01_1col.Rows.Add(r01_1col.NewRow());
                foreach(System.Data.DataRow row in r1_1_tr2.Rows) {
                    r01_1col.Rows.Add(row.ItemArray);
                }
                // 技术经济指标 is 合计 divided by 总数量 wherever 总数量 is not zero; for example, 50000 / 2
                // gives 25000. Rows with an empty or zero 总数量, the blank separator among them,
                // keep it empty.
                foreach(System.Data.DataRow row in r01_1col.Rows) {
                    double count = this.ConvertDoubleType(row["总数量"]);
                    if(count != 0) {
                        row["技术经济指标"] = this.ConvertDoubleType(row["合计"]) / count;
                    }
                }

                // A blank row and then the 建设项目总造价 row close the table. The total row gets prjSum
                // as 合计 and a preset share of 100.
                r01_1col.Rows.Add(r01_1col.NewRow());
                {
                    var totalRow = r01_1col.NewRow();
                    totalRow["工程或费用名称"] = "建设项目总造价";
                    totalRow["合计"] = prjSum;
                    totalRow["各项费用比例(%)"] = 100.0;
                    r01_1col.Rows.Add(totalRow);
                }
                // Each row's share is 合计 × 100 / prjSum; for example, 25000 of 100000 gives 25.
                // Rows without 合计 keep an empty share, and so does every row when prjSum is 0,
                // while the total row keeps its preset 100.
                foreach(System.Data.DataRow row in r01_1col.Rows) {
                    double money = this.ConvertDoubleType(row["合计"]);
                    if(money != 0 && prjSum != 0) {
                        row["各项费用比例(%)"] = money * 100.0 / prjSum;
                    }
                }
            }
            r01_1col.AcceptChanges();
            // The header fields come from the solution's properties. The single-project reports
            // instead read 编制范围, 编制人 and 复核人 from the project's 工程属性 row.
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = this._solution.Property.编制范围;
            prjProBag.Maker = this._solution.Property.编制人;
            prjProBag.Auditor = this._solution.Property.复核人;
            var doc = new DataDynamics.ActiveReports.Document.Document();
            var docsList = new System.Collections.ArrayList();
            int pageCount = 0;
            // Splits the project columns into groups of dynColCount, one layout run per group;
            // dynColCount must be above 0. The formula (n + dynColCount) / dynColCount leaves the
            // last slot of the last group past the last project, which is where 合计 goes. With 5
            // projects and 4 columns: 9 / 4 = 2 groups; group 1 holds projects 0–3, and group 2
            // holds project 4 in slot 0 and 合计 in slot 3. With 4 projects, the second group holds
            // only 合计.
            int groupCount = (dynList.Count + dynColCount) / dynColCount;
            for(int i=0; i<groupCount; i++) {
                var colNames = new string[dynColCount];
                for(int j=0; j<dynColCount; j++) {
                    int dcIndex = i * dynColCount + j;
                    // Slots past the last project stay null in colNames.
                    if(dcIndex >= dynList.Count) {
                        break;
                    }
                    colNames[j] = dynList[dcIndex].ToString();
                }
                if(i == groupCount-1) {
                    colNames[dynColCount-1] = "合计";
                }
                // Every group gets its own layout over the same data table. Only colNames, GroupNo
                // and GroupCount differ between the runs.
                Budget01_1A4 rpt = new Budget01_1A4(colNames);
                rpt.ShowPrintDate = this._printDate;
                rpt.ReportTitle = GetReportTitle(prj, "01-1");
                rpt.ReportName = "01-1";
                rpt.SetProjectInfo(prjProBag);
                rpt.DataSource = r01_1col;
                rpt.Document.Name = "01-1";
                rpt.GroupNo = i+1;
                rpt.GroupCount = groupCount;
                rpt.Zoom(this._paperKind);
                rpt.ZoomFont(this._zoomFont);
                // Converts hundredths of an inch to inches for SetMargins, for example 39 to 0.39.
                rpt.SetMargins(this._paperMargins.Left / 100.0f,
                    this._paperMargins.Top / 100.0f,
                    this._paperMargins.Right / 100.0f,
                    this._paperMargins.Bottom / 100.0f);
                rpt.Run();
                // pageCount is overwritten on every run, so the page count of the last group's run
                // is the one used for interleaving.
                pageCount = rpt.Document.Pages.Count;
                docsList.Add(rpt.Document);
            }
            // Interleaves the pages: for each page index, that page from every group, in group
            // order. Example: 2 groups of 3 pages give g1p1, g2p1, g1p2, g2p2, g1p3, g2p3. Every
            // group document is indexed with the last group's page count.
            for(int i=0; i<pageCount; i++) {
                foreach(DataDynamics.ActiveReports.Document.Document d in docsList) {
                    doc.Pages.Add(d.Pages[i]);
                }
            }
            // The name 01-1 is what BuildReports matches when it removes this document before a
            // single-report rebuild.
            doc.Name = "01-1";
            prj.ActiveReports.Add(doc);
            // _cur is raised before the event is built, so the event already counts this report as
            // done.
            this.OnReportProcess(new RoadBudget.BusinessObjects.ReportEventArgs(_count, ++_cur, "01-1表生成完毕...", 1, 1, "报表生成完毕..."));
            return true;
        }

        /// <summary>
        /// Adds one tree row r of a project to table, under that project's column colName. If a row
        /// with the same 父序号 and 工程或费用名称 exists, colName takes this row's 金额, 总数量 and 合计 add 数量 and
        /// 金额, and 备注 is joined with a space. Otherwise a new row copies the tree fields. The match
        /// uses the raw 父序号 number, so rows from two projects merge only when their parents carry
        /// the same 序号 in both trees.
        /// </summary>
        private void AddR01_1Row(System.Data.DataTable table, System.Data.DataRow r, string colName)
        {
            int parentId = (int)r["父序号"];
            string prjName = r["名称"].ToString();
            var rows = table.Select("父序号=" + parentId + " AND 工程或费用名称='" + prjName + "'");
            if(rows.Length > 0) {
                // The project column takes this row's 金额, while 总数量 and 合计 accumulate over every
                // merged row; for example, 总数量 3 plus 数量 2 gives 5. Empty cells count as 0.
                rows[0][colName] = r["金额"];
                rows[0]["总数量"] = this.ConvertDoubleType(rows[0]["总数量"]) + this.ConvertDoubleType(r["数量"]);
                rows[0]["合计"] = this.ConvertDoubleType(rows[0]["合计"]) + this.ConvertDoubleType(r["金额"]);
                rows[0]["备注"] = rows[0]["备注"].ToString() + " " + r["备注"].ToString();
            } else {
                var row = table.NewRow();
                row["标识号"] = r["标识号"];
                row["序号"] = r["序号"];
                row["父序号"] = r["父序号"];
                row["排序号"] = r["排序号"];
                row["项次"] = r["编号"];
                row["工程或费用名称"] = r["名称"];
                row["单位"] = r["单位"];
                row[colName] = r["金额"];
                row["总数量"] = r["数量"];
                row["合计"] = r["金额"];
                row["备注"] = r["备注"];
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Works like SortProjectTree, but on any DataTable, and renumbers 排序号 1, 2, 3… within each
        /// set of siblings. Each number is written into the row of treeTable before that row is
        /// copied, so the copy carries the new number. The sibling order was already fixed by
        /// Select. Example: siblings with 排序号 1000, 3 and 7 come out ordered 3, 7, 1000 and
        /// renumbered 1, 2, 3.
        /// </summary>
        private System.Data.DataTable SortR01_1Tree(System.Data.DataTable treeTable)
        {
            // Clone copies the columns and constraints but no rows.
            var ret = treeTable.Clone();
            var rows = treeTable.Select("父序号=" + 0, "排序号");
            int rank = 1;
            foreach(System.Data.DataRow r in rows) {
                r["排序号"] = rank++;
                ret.Rows.Add(r.ItemArray);
                RecurseR01_1TreeChildren(ret, treeTable, (int)r["序号"]);
            }
            return ret;
        }

        /// <summary>
        /// Recursive step of SortR01_1Tree: renumbers and appends the children of parentId, each
        /// one followed by its own subtree.
        /// </summary>
        private void RecurseR01_1TreeChildren(System.Data.DataTable sortedTable, System.Data.DataTable treeTable, int parentId)
        {
            if (sortedTable == null || treeTable == null)
                return;
            var rows = treeTable.Select("父序号=" + parentId, "排序号");
            int rank = 1;
            foreach (System.Data.DataRow r in rows) {
                r["排序号"] = rank++;
                sortedTable.Rows.Add(r.ItemArray);
                RecurseR01_1TreeChildren(sortedTable, treeTable, (int)r["序号"]);
            }
        }

        /// <summary>
        /// Builds report 02-1, a resource quantity table across all projects of sol. It has one
        /// column per project, named by its 工程名称, filled from GetResourceQuantity, plus 总数量 summed
        /// over the projects. Resources are merged by name and unit in AddR02_1Row, ordered by the
        /// 序号 they had in the first project that lists them, and renumbered from 1. Returns false
        /// only for a null sol.
        /// </summary>
        private bool BuildR02_1(RoadBudget.BusinessObjects.Solution sol, RoadBudget.BusinessObjects.ProjectFile prj, int dynColCount)
        {
            if(sol == null) {
                return false;
            }
            var r02_1table = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR02_1();
            var dynList = new System.Collections.ArrayList();
            foreach(RoadBudget.BusinessObjects.ProjectFile f in sol.ProjectFiles) {
                var propRow = f.Tables["工程属性"].Rows[0];
                string name = propRow["工程名称"].ToString();
                dynList.Add(name);
                r02_1table.Columns.Add(name, typeof(double));
                var resTable = f.Tables["资源"];
                foreach(System.Data.DataRow row in resTable.Rows) {
                    // Resources named 定额基价 with unit 元 are left out; a 定额基价 row with any other
                    // unit is kept.
                    if(row["名称"].ToString() == "定额基价" && row["单位"].ToString() == "元") {
                        continue;
                    }
                    // The cast needs 序号 in the 资源 table to hold an int.
                    var qty = this.GetResourceQuantity(f, (int)row["序号"]);
                    this.AddR02_1Row(r02_1table, row, name, qty);
                }
            }
            r02_1table.AcceptChanges();
            // Rows are sorted through a DataView on 序号, copied into an empty clone and numbered 1,
            // 2, 3…, so the printed 序号 no longer shows the projects' own ids.
            var view = new System.Data.DataView(r02_1table);
            view.Sort = "序号";
            var tempTable = r02_1table.Clone();
            int num = 1;
            foreach(System.Data.DataRowView r in view) {
                // Rows.Add(object[]) returns the new DataRow, so its 序号 is overwritten in the same
                // statement.
                tempTable.Rows.Add(r.Row.ItemArray)["序号"] = num++;
            }
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = this._solution.Property.编制范围;
            prjProBag.Maker = this._solution.Property.编制人;
            prjProBag.Auditor = this._solution.Property.复核人;
            var doc = new DataDynamics.ActiveReports.Document.Document();
            var docsList = new System.Collections.ArrayList();
            int pageCount = 0;
            // Ceiling division with no slot reserved for a total: 7 projects with 5 columns per
            // group give (7 + 4) / 5 = 2 groups, and 5 projects give 1.
            int groupCount = (dynList.Count + dynColCount - 1) / dynColCount;
            for(int i=0; i<groupCount; i++) {
                var colNames = new string[dynColCount];
                for(int j=0; j<dynColCount; j++) {
                    int dcIndex = i * dynColCount + j;
                    if(dcIndex >= dynList.Count) {
                        break;
                    }
                    colNames[j] = dynList[dcIndex].ToString();
                }
                Budget02_1A4 rpt = new Budget02_1A4(colNames);
                rpt.ShowPrintDate = this._printDate;
                rpt.ReportTitle = GetReportTitle(prj, "02-1");
                rpt.ReportName = "02-1";
                rpt.SetProjectInfo(prjProBag);
                rpt.DataSource = tempTable;
                rpt.Document.Name = "02-1";
                rpt.GroupNo = i+1;
                rpt.GroupCount = groupCount;
                rpt.Zoom(this._paperKind);
                rpt.ZoomFont(this._zoomFont);
                rpt.SetMargins(this._paperMargins.Left / 100.0f,
                    this._paperMargins.Top / 100.0f,
                    this._paperMargins.Right / 100.0f,
                    this._paperMargins.Bottom / 100.0f);
                rpt.Run();
                pageCount = rpt.Document.Pages.Count;
                docsList.Add(rpt.Document);
            }
            for(int i=0; i<pageCount; i++) {
                foreach(DataDynamics.ActiveReports.Document.Document d in docsList) {
                    doc.Pages.Add(d.Pages[i]);
                }
            }
            doc.Name = "02-1";
            prj.ActiveReports.Add(doc);
            this.OnReportProcess(new RoadBudget.BusinessObjects.ReportEventArgs(_count, ++_cur, "02-1表生成完毕...", 1, 1, "报表生成完毕..."));
            return true;
        }

        /// <summary>
        /// Adds resource row r of one project under colName with quantity qty. A row with the same
        /// 规格名称 and 单位 takes qty in colName and adds it to 总数量. Otherwise a new row starts with 序号
        /// from r and 总数量 equal to qty. Example: 12.5 from one project and 7.5 from another give
        /// 总数量 20.
        /// </summary>
        private void AddR02_1Row(System.Data.DataTable table, System.Data.DataRow r, string colName, double qty)
        {
            string resName = r["名称"].ToString();
            string resUnit = r["单位"].ToString();
            var rows = table.Select("规格名称='" + resName + "' AND 单位='" + resUnit + "'");
            if(rows.Length > 0) {
                rows[0][colName] = qty;
                rows[0]["总数量"] = this.ConvertDoubleType(rows[0]["总数量"]) + qty;
            } else {
                var row = table.NewRow();
                row["序号"] = r["序号"];
                row["规格名称"] = r["名称"];
                row["单位"] = r["单位"];
                row[colName] = qty;
                row["总数量"] = qty;
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns the total quantity of resource resId in a project. For each 定额资源 row of that
        /// resource, 资源数量 is multiplied by the 工程量 of the first 定额计算表 row with the same 定额序号, and
        /// the products are summed. Example: 2.5 per unit in a ration of 工程量 10, plus 1 per unit in
        /// one of 工程量 4, gives 29. Links with no 定额计算表 row add nothing, and an unused resource
        /// gives 0.
        /// </summary>
        private double GetResourceQuantity(RoadBudget.BusinessObjects.ProjectFile file, int resId)
        {
            double ret = 0.0;
            var rationComputeTable = file.Tables["定额计算表"];
            var rationResourceTable = file.Tables["定额资源"];
            var selectedRows = rationResourceTable.Select("资源序号=" + resId);
            foreach(System.Data.DataRow r in selectedRows) {
                var rationId = (int)r["定额序号"];
                var selectedRow2 = rationComputeTable.Select("定额序号=" + rationId);
                if(selectedRow2.Length > 0) {
                    ret += this.ConvertDoubleType(r["资源数量"]) * this.ConvertDoubleType(selectedRow2[0]["工程量"]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds report 03-1: one summary row per leaf under the GUID1 node, each followed by that
        /// leaf's detail rows. The sums cover rows whose 树节点序号 equals the leaf's 序号. 定额基价 and 直接费
        /// add all three calculation tables; the six fees from 其他直接费 to 税金 add the ration and
        /// quantity tables; 人工费, 材料费 and 机械使用费 come from the ration table alone. The project's
        /// three rates go to the layout through SetRatio.
        /// </summary>
        private bool BuildR03_1(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r03_1 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR03_1();
            // 工程树 must be a ProjectTreeTable. Otherwise the as cast gives null, SortProjectTree
            // returns null, and the Select below throws NullReferenceException.
            RoadBudget.BusinessObjects.ProjectTreeTable sortedTable = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
            RoadBudget.BusinessObjects.ProjectTreeTable leaves = new RoadBudget.BusinessObjects.ProjectTreeTable();
            // Only leaves under the first row with 标识号 GUID1 are reported. Without such a row,
            // leaves stays empty and the report has no data rows.
            var selectedRows = sortedTable.Select("标识号='" + GUID1 + "'");
            if(selectedRows.Length > 0) {
                RecursiveGetLeaves(sortedTable, leaves, selectedRows[0]);
            }
            var r3col1 = f.Tables["定额计算表"];
            var r3col2 = f.Tables["数量计算表"];
            var r3col3 = f.Tables["公式计算表"];
            int subId = 1;
            // The ...ByTreeId2 strings and rt2col1ByTreeId3 all become the same 树节点序号 filter for
            // the current leaf. rt1col1ByTreeId1, rt2col1ByTreeId1 and rt1col1ByTreeId3 hold the
            // aggregate expression for each Compute call.
            string rt1col1ByTreeId1 = "";
            string rt1col1ByTreeId2 = "";
            string rt1col1ByTreeId3 = "";
            string rt2col1ByTreeId1 = "";
            string rt2col1ByTreeId2 = "";
            string rt2col1ByTreeId3 = "";
            // The first progress event reports leaves.Rows.Count and index 0 before any row is
            // built. One more event follows each leaf, and a last one follows the raise of _cur.
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成03_1表...", leaves.Rows.Count, 0, "准备生成数据...");
            this.OnReportProcess(re);
            int rowProIndex = 0;
            foreach(System.Data.DataRow row in leaves.Rows) {
                rt1col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                rt2col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                rt2col1ByTreeId3 = "树节点序号=" + row["序号"].ToString();
                var r03_1row = r03_1.NewRow();
                // subId advances for every leaf, read-only ones included, so 序号 follows the leaf's
                // position among all leaves.
                r03_1row["序号"] = subId++;
                r03_1row["工程名称"] = row["名称"];
                r03_1row["单位"] = row["单位"];
                r03_1row["工程量"] = row["数量"];
                rt1col1ByTreeId1 = "Sum(定额基价)";
                // Compute returns DBNull when no row matches, which ConvertDoubleType turns into
                // 0. Example: ration 1200, quantity 300 and formula 50 give 定额基价 1550.
                r03_1row["定额基价"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(直接费)";
                r03_1row["定额基价"] = (double)r03_1row["定额基价"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));
                rt1col1ByTreeId3 = "Sum(金额)";
                r03_1row["定额基价"] = (double)r03_1row["定额基价"] + this.ConvertDoubleType(r3col3.Compute(rt1col1ByTreeId3, rt2col1ByTreeId3));

                rt1col1ByTreeId1 = "Sum(人工费)";
                // These three columns take Compute's result as it is, so a leaf with no ration
                // rows leaves them empty rather than 0.
                r03_1row["人工费"] = r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2);

                rt1col1ByTreeId1 = "Sum(材料费)";
                r03_1row["材料费"] = r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2);

                rt1col1ByTreeId1 = "Sum(机械使用费)";
                r03_1row["机械使用费"] = r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2);

                rt1col1ByTreeId1 = "Sum(直接费)";
                r03_1row["直接费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(直接费)";
                r03_1row["直接费"] = (double)r03_1row["直接费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));
                rt1col1ByTreeId3 = "Sum(金额)";
                r03_1row["直接费"] = (double)r03_1row["直接费"] + this.ConvertDoubleType(r3col3.Compute(rt1col1ByTreeId3, rt2col1ByTreeId3));

                rt1col1ByTreeId1 = "Sum(其他直接费)";
                r03_1row["其他直接费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(其他直接费)";
                r03_1row["其他直接费"] = (double)r03_1row["其他直接费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(现场经费)";
                r03_1row["现场经费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(现场经费)";
                r03_1row["现场经费"] = (double)r03_1row["现场经费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(间接费)";
                r03_1row["间接费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(间接费)";
                r03_1row["间接费"] = (double)r03_1row["间接费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(施工技术装备费)";
                r03_1row["施工技术装备费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(施工技术装备费)";
                r03_1row["施工技术装备费"] = (double)r03_1row["施工技术装备费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(计划利润)";
                r03_1row["计划利润"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(计划利润)";
                r03_1row["计划利润"] = (double)r03_1row["计划利润"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(税金)";
                r03_1row["税金"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(税金)";
                r03_1row["税金"] = (double)r03_1row["税金"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));
                // The summary row is skipped for a 只读 leaf, but that leaf's detail rows are still
                // appended.
                if(!(bool)row["只读"]) {
                    r03_1.Rows.Add(r03_1row);
                }
                // Detail rows come in table order: ration rows first, then quantity rows, then
                // formula rows.
                var rationList = r3col1.Select(rt1col1ByTreeId2);
                var quantityList = r3col2.Select(rt2col1ByTreeId2);
                var formulaList = r3col3.Select(rt2col1ByTreeId3);
                this.AddComputeItemsToR03_1(r03_1, rationList, quantityList, formulaList);
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成03_1表...", leaves.Rows.Count, rowProIndex, "正在生成数据...");
                this.OnReportProcess(re);
                rowProIndex++;
            }
            r03_1.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            // Apart from 项目名称, the header fields come from the project's 工程属性 row.
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            // The rates are read as doubles, with empty cells as 0, and handed to the layout; this
            // method does not apply them to the data rows.
            Budget03_1A4.RATIO ratio = new Budget03_1A4.RATIO();
            ratio.EQUIP = this.ConvertDoubleType(prjPropRow["施工技术装备费率"]);
            ratio.PROFIT = this.ConvertDoubleType(prjPropRow["计划利润率"]);
            ratio.TAX = this.ConvertDoubleType(prjPropRow["综合税率"]);
            Budget03_1A4 rept = new Budget03_1A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "03-1");
            rept.ReportName = "03-1";
            rept.SetProjectInfo(prjProBag);
            rept.SetRatio(ratio);
            rept.DataSource = r03_1;
            rept.Document.Name = "03-1";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            // _cur is raised once the document is added, and the closing event reports the new
            // value.
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "03_1表生成完毕...", leaves.Rows.Count, rowProIndex, "03_1表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Appends one detail row per calculation row, each with 序号 0.0, in the order ration,
        /// quantity, formula. Ration rows copy every fee column and prefix 工程名称 with the formatted
        /// ration number. Quantity rows also put 直接费 into 定额基价 and set the three cost components to
        /// zero. Formula rows put 金额 into both 定额基价 and 直接费, set everything else to zero and leave
        /// the unit empty.
        /// </summary>
        private void AddComputeItemsToR03_1(System.Data.DataTable r03_1, System.Data.DataRow[] rationRows, System.Data.DataRow[] quantityRows, System.Data.DataRow[] formulaRows)
        {
            foreach(System.Data.DataRow row in rationRows) {
                var r03_1row = r03_1.NewRow();
                r03_1row["序号"] = 0.0;
                // The ration number is marked as changed when 调整状态 holds any text. For 定额代号
                // "102003" with an adjustment, the name therefore starts with "1-2-3改 ".
                r03_1row["工程名称"] = this.FormatRationNo(
                    row["定额代号"].ToString(),
                    !row["调整状态"].ToString().Equals(""))
                    + row["工程名称"];
                r03_1row["单位"] = row["单位"];
                r03_1row["工程量"] = row["工程量"];
                r03_1row["定额基价"] = row["定额基价"];
                r03_1row["人工费"] = row["人工费"];
                r03_1row["材料费"] = row["材料费"];
                r03_1row["机械使用费"] = row["机械使用费"];
                r03_1row["直接费"] = row["直接费"];
                r03_1row["其他直接费"] = row["其他直接费"];
                r03_1row["现场经费"] = row["现场经费"];
                r03_1row["间接费"] = row["间接费"];
                r03_1row["施工技术装备费"] = row["施工技术装备费"];
                r03_1row["计划利润"] = row["计划利润"];
                r03_1row["税金"] = row["税金"];
                r03_1.Rows.Add(r03_1row);
            }
            foreach(System.Data.DataRow row in quantityRows) {
                var r03_1row = r03_1.NewRow();
                r03_1row["序号"] = 0.0;
                r03_1row["工程名称"] = row["名称"];
                r03_1row["单位"] = row["单位"];
                r03_1row["工程量"] = row["数量"];
                r03_1row["定额基价"] = row["直接费"];
                r03_1row["人工费"] = 0.0;
                r03_1row["材料费"] = 0.0;
                r03_1row["机械使用费"] = 0.0;
                r03_1row["直接费"] = row["直接费"];
                r03_1row["其他直接费"] = row["其他直接费"];
                r03_1row["现场经费"] = row["现场经费"];
                r03_1row["间接费"] = row["间接费"];
                r03_1row["施工技术装备费"] = row["施工技术装备费"];
                r03_1row["计划利润"] = row["计划利润"];
                r03_1row["税金"] = row["税金"];
                r03_1.Rows.Add(r03_1row);
            }
            foreach(System.Data.DataRow row in formulaRows) {
                var r03_1row = r03_1.NewRow();
                r03_1row["序号"] = 0.0;
                r03_1row["工程名称"] = row["名称"];
                r03_1row["单位"] = "";
                r03_1row["工程量"] = 0.0;
                r03_1row["定额基价"] = row["金额"];
                r03_1row["人工费"] = 0.0;
                r03_1row["材料费"] = 0.0;
                r03_1row["机械使用费"] = 0.0;
                r03_1row["直接费"] = row["金额"];
                r03_1row["其他直接费"] = 0.0;
                r03_1row["现场经费"] = 0.0;
                r03_1row["间接费"] = 0.0;
                r03_1row["施工技术装备费"] = 0.0;
                r03_1row["计划利润"] = 0.0;
                r03_1row["税金"] = 0.0;
                r03_1.Rows.Add(r03_1row);
            }
        }

        /// <summary>
        /// Splits rationNo at every '0' character, drops the empty pieces and joins the rest with
        /// '-'. It then appends "改 " when changed is true, or a single space otherwise. Example:
        /// "102003" splits into 1, 2, empty, 3 and becomes "1-2-3 ". A dash follows each non-empty
        /// piece that is not the last piece of the split, so "10200" gives "1-2-" because its last
        /// piece is empty.
        /// </summary>
        private string FormatRationNo(string rationNo, bool changed)
        {
            string src = rationNo;
            char[] splitor = {'0'};
            string[] strArr = src.Split(splitor);
            System.Text.StringBuilder ret = new System.Text.StringBuilder();
            for (int i=0; i<strArr.Length; i++)
            {
                if (!strArr[i].Equals(""))
                    if (i < strArr.Length - 1)
                        ret.Append(strArr[i] + "-");
                    else
                        ret.Append(strArr[i]);
            }
            if (changed)
                ret.Append("改 ");
            else
                ret.Append(" ");
            return ret.ToString();
        }

        /// <summary>
        /// Builds report 01: a row for every node of the project tree in depth-first order. Each
        /// row carries the tier-dependent numbering in 项, 目 or 节, the node's name, unit and
        /// quantity, and its amount, indicator, share and remark.
        /// </summary>
        private bool BuildR01(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r01 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR01();
            RoadBudget.BusinessObjects.ProjectTreeTable sortedTable = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成01表...", sortedTable.Rows.Count, 0, "准备生成数据...");
            this.OnReportProcess(re);
            int rowProIndex = 0;
            foreach(System.Data.DataRow row in sortedTable.Rows) {
                // GetProjectTreeTier looks the node up by 序号 in the sorted copy, which carries the
                // same 序号 and 父序号 values as the tree. Example: a root is tier 1; its child is tier
                // 2 and takes 项 from 编号; a grandchild is tier 3 and takes 目 from 排序号.
                int tier = GetProjectTreeTier(sortedTable, (int)row["序号"]);
                var r01row = r01.NewRow();
                if(tier == T2)
                    r01row["项"] = row["编号"].ToString();
                else if(tier == T3)
                    r01row["目"] = row["排序号"].ToString();
                else if(tier == T4)
                    r01row["节"] = row["排序号"].ToString();
                r01row["工程或费用名称"] = row["名称"];
                r01row["单位"] = row["单位"];
                // 总数量 is 数量1 alone when 数量2 is empty or 0; otherwise both are joined with a slash,
                // for example "3.5 / 1200".
                if(this.ConvertDoubleType(row["数量2"]) == 0.0)
                    r01row["总数量"] = row["数量1"].ToString();
                else
                    r01row["总数量"] = row["数量1"].ToString() + " / " + row["数量2"].ToString();
                r01row["预算金额"] = row["金额"];
                r01row["技术经济指标"] = row["技术经济指标显示"];
                // The value is multiplied by 100 here, so 0.25 becomes 25; an empty value gives 0.
                r01row["各项费用比例"] = this.ConvertDoubleType(row["各项费用比例"]) * 100.0;
                r01row["备注"] = row["备注"];
                r01.Rows.Add(r01row);
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成01表...", sortedTable.Rows.Count, rowProIndex, "正在生成数据...");
                this.OnReportProcess(re);
                rowProIndex++;
            }
            r01.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget01A4 rept = new Budget01A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "01");
            rept.ReportName = "01";
            rept.SetProjectInfo(prjProBag);
            rept.DataSource = r01;
            rept.Document.Name = "01";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "01表生成完毕...", sortedTable.Rows.Count, rowProIndex, "01表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Returns the depth of node curId, counting a root as 1, by following 父序号 links up to a
        /// parent of 0. Example: a node whose parent has 父序号 0 is tier 2. An id missing from the
        /// table counts as a root and gives 1.
        /// </summary>
        private int GetProjectTreeTier(System.Data.DataTable projectTree, int curId)
        {
            int ret = 1;
            int parentId = 0;
            var rows = projectTree.Select("序号=" + curId);
            if(rows.Length > 0)
                parentId = (int)rows[0]["父序号"];
            if(parentId != 0)
                ret += GetProjectTreeTier(projectTree, parentId);
            return ret;
        }

        /// <summary>
        /// Maps 1 to 20 to the Chinese numeral strings in the table. 0, negative numbers and
        /// anything above 20 give an empty string, so reports 05 and 06 print no 序号 from their 21st
        /// leaf on.
        /// </summary>
        private string GetChineseNumber(int num)
        {
            string[] s = {"零","一","二","三","四","五","六","七","八","九","十","十一","十二","十三","十四","十五","十六","十七","十八","十九","二十"};
            if(num > 0 && num < s.Length) {
                return s[num];
            } else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds report 02: one row per project resource and one quantity column per direct child
        /// of the GUID1 node. 总数量 sums those columns, and when the project's price file lists the
        /// resource, an off-site transport loss is added to it. Returns false with no document for
        /// a null file or a dynColCount of 0; the second check keeps the group division below from
        /// dividing by zero.
        /// </summary>
        private bool BuildR02(RoadBudget.BusinessObjects.ProjectFile f, int dynColCount)
        {
            if(f == null || dynColCount == 0) {
                return false;
            }
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成02表...", 1, 0, "准备生成数据...");
            this.OnReportProcess(re);
            // 生成表
            var r02 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR02();
            var resDataView = new System.Data.DataView(f.Tables["资源"]);
            resDataView.Sort = "序号";
            // Rows come in ascending 序号 of the 资源 table and keep that 序号 until the renumbering at
            // the end, because AddResourceQuantityToR02 finds rows by it.
            foreach(System.Data.DataRowView row in resDataView) {
                var r02row = r02.NewRow();
                r02row["序号"] = row.Row["序号"];
                r02row["规格名称"] = row.Row["名称"];
                r02row["单位"] = row.Row["单位"];
                // Resources whose 资源代号 is "999" get no row, so no quantities are collected for
                // them.
                if(row["资源代号"].ToString() != "999") {
                    r02.Rows.Add(r02row);
                }
            }
            // 生成动态列
            {
                // A tree without a GUID1 row ends the build here with false, no document and no
                // change to _cur.
                var sortedTree = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
                var rows = sortedTree.Select("标识号='" + GUID1 + "'");
                if(rows == null || rows.Length == 0) {
                    return false;
                }
                // The direct children of the GUID1 node, taken from the sorted copy, each become
                // one column holding the quantities of all leaves below that child.
                var treeItems = sortedTree.Select("父序号=" + rows[0]["序号"].ToString());
                var dynList = new System.Collections.ArrayList();
                {
                    foreach(System.Data.DataRow treeRow in treeItems) {
                        if((bool)treeRow["只读"]) {
                            continue;
                        }
                        var treeLeafTable = new RoadBudget.BusinessObjects.ProjectTreeTable();
                        this.RecursiveGetLeaves(sortedTree, treeLeafTable, treeRow);
                        string dynColName = treeRow["名称"].ToString();
                        // The column is named by the child's 名称. Two children with the same name
                        // make Columns.Add throw DuplicateNameException.
                        var dynCol = r02.Columns.Add(dynColName, typeof(double));
                        dynList.Add(dynColName);
                        foreach(System.Data.DataRow leafRow in treeLeafTable.Rows) {
                            var ration = f.Tables["定额计算表"].Select("树节点序号=" + leafRow["序号"].ToString());
                            foreach(System.Data.DataRow rationRow in ration) {
                                // Every ration row of every leaf below the child adds its
                                // resources into this child's column.
                                this.AddResourceQuantityToR02(f, (int)rationRow["定额序号"], r02, dynCol.ColumnName);
                            }
                        }
                    }
                }
                foreach(System.Data.DataRow row in r02.Rows) {
                    double sum = 0;
                    // 总数量 sums every column from index 6 on, which includes all dynamic columns
                    // added above. Adding or moving a fixed column of TableBudgetR02 at or after
                    // that index changes what is summed. Empty cells count as 0.
                    for(int i=6; i<r02.Columns.Count; i++) {
                        sum += this.ConvertDoubleType(row[i]);
                    }
                    row["总数量"] = sum;
                }
                // The loss step runs only when the project's 价格文件 names a price file of the
                // solution; otherwise 总数量 stays the plain sum.
                var pg = this.GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
                if(pg != null) {
                    var matTable = pg.Tables["材料价格计算表"];
                    foreach(System.Data.DataRow row in r02.Rows) {
                        var rows2 = matTable.Select("名称='" + row["规格名称"] + "'");
                        if(rows2.Length > 0) {
                            double d1 = this.ConvertDoubleType(rows2[0]["场外运输损耗率"]);
                            if(d1 != 0) {
                                row["场外运输损耗率(%)"] = d1;
                                // Loss = rate × 总数量 × 0.01, added onto 总数量: a rate of 2 on 500
                                // gives a loss of 10 and 总数量 510. A zero or empty rate leaves the
                                // row unchanged. Only the first material row with the same 名称 is
                                // used.
                                row["场外运输损耗量"] = this.ConvertDoubleType(row["场外运输损耗率(%)"])
                                    * this.ConvertDoubleType(row["总数量"]) * 0.01;
                                row["总数量"] = this.ConvertDoubleType(row["总数量"]) + this.ConvertDoubleType(row["场外运输损耗量"]);
                            }
                        }
                    }
                }
                int itemNo = 1;
                foreach(System.Data.DataRow row in r02.Rows) {
                    // Renumbering to 1, 2, 3… as strings comes last, after every lookup by the old
                    // 序号 is done.
                    row["序号"] = itemNo.ToString();
                    itemNo++;
                }
                r02.AcceptChanges();
                var prjPropRow = f.Tables["工程属性"].Rows[0];
                ProjectPropertyBag prjProBag = new ProjectPropertyBag();
                prjProBag.Name = this._solution.Property.项目名称;
                prjProBag.Range = prjPropRow["编制范围"].ToString();
                prjProBag.Maker = prjPropRow["编制人"].ToString();
                prjProBag.Auditor = prjPropRow["复核人"].ToString();
                var doc = new DataDynamics.ActiveReports.Document.Document();
                var docsList = new System.Collections.ArrayList();
                int pageCount = 0;
                // Ceiling division over 8 columns per group: 10 child columns give (10 + 7) / 8 =
                // 2 groups.
                int groupCount = (dynList.Count + dynColCount - 1) / dynColCount;
                for(int i=0; i<groupCount; i++) {
                    var colNames = new string[dynColCount];
                    for(int j=0; j<dynColCount; j++) {
                        int dcIndex = i * dynColCount + j;
                        if(dcIndex >= dynList.Count) {
                            break;
                        }
                        colNames[j] = dynList[dcIndex].ToString();
                    }
                    Budget02A4 rpt = new Budget02A4(colNames);
                    rpt.ShowPrintDate = this._printDate;
                    rpt.ReportTitle = GetReportTitle(f, "02");
                    rpt.ReportName = "02";
                    rpt.SetProjectInfo(prjProBag);
                    rpt.DataSource = r02;
                    rpt.Document.Name = "02";
                    rpt.GroupNo = i+1;
                    rpt.GroupCount = groupCount;
                    rpt.Zoom(this._paperKind);
                    rpt.ZoomFont(this._zoomFont);
                    rpt.SetMargins(this._paperMargins.Left / 100.0f,
                        this._paperMargins.Top / 100.0f,
                        this._paperMargins.Right / 100.0f,
                        this._paperMargins.Bottom / 100.0f);
                    rpt.Run();
                    pageCount = rpt.Document.Pages.Count;
                    docsList.Add(rpt.Document);
                }
                for(int i=0; i<pageCount; i++) {
                    foreach(DataDynamics.ActiveReports.Document.Document d in docsList) {
                        doc.Pages.Add(d.Pages[i]);
                    }
                }
                doc.Name = "02";
                f.ActiveReports.Add(doc);
                _cur++;
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "02表生成完毕...", 1, 1, "报表生成完毕...");
                this.OnReportProcess(re);
                return true;
            }
        }

        /// <summary>
        /// Adds the resource quantities of ration rationId into column colName of r02. Each 定额资源
        /// row of the ration adds 资源数量 × the ration's 工程量 to the r02 row with that resource 序号; for
        /// example, 0.4 per unit with 工程量 50 adds 20. Nothing is added unless the ration has both a
        /// 定额计算表 row and a 定额 row, and only the first 定额计算表 row supplies 工程量.
        /// </summary>
        private void AddResourceQuantityToR02(RoadBudget.BusinessObjects.ProjectFile f, int rationId, System.Data.DataTable r02, string colName)
        {
            var rationComputeRows = f.Tables["定额计算表"].Select("定额序号=" + rationId);
            if(rationComputeRows.Length == 0) {
                return;
            }
            var rationRows = f.Tables["定额"].Select("序号=" + rationId);
            if(rationRows.Length == 0) {
                return;
            }
            double rationQty = this.ConvertDoubleType(rationComputeRows[0]["工程量"]);
            var rationResourceRows = f.Tables["定额资源"].Select("定额序号=" + rationId);
            foreach(System.Data.DataRow rationResourceRow in rationResourceRows) {
                int resId = (int)rationResourceRow["资源序号"];
                var resQty = this.ConvertDoubleType(rationResourceRow["资源数量"]) * rationQty;
                // The r02 rows still hold the 资源 序号 here, compared as text, so this must run
                // before BuildR02 renumbers them. A resource with no r02 row, such as one left out
                // for code "999", is skipped.
                var resRows = r02.Select("序号='" + resId.ToString() + "'");
                foreach(System.Data.DataRow resRow in resRows) {
                    resRow[colName] = this.ConvertDoubleType(resRow[colName]) + resQty;
                }
            }
        }

        /// <summary>
        /// Builds report 03 with the same per-leaf sums as 03-1, taken under the GUID1 node, but
        /// with no detail rows.
        /// </summary>
        private bool BuildR03(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r03 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR03();
            RoadBudget.BusinessObjects.ProjectTreeTable sortedTable = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
            RoadBudget.BusinessObjects.ProjectTreeTable leaves = new RoadBudget.BusinessObjects.ProjectTreeTable();
            var selectRows = sortedTable.Select("标识号='" + GUID1 + "'");
            if(selectRows.Length > 0) {
                RecursiveGetLeaves(sortedTable, leaves, selectRows[0]);
            }
            var r3col1 = f.Tables["定额计算表"];
            var r3col2 = f.Tables["数量计算表"];
            var r3col3 = f.Tables["公式计算表"];
            int subId = 1;
            string rt1col1ByTreeId1 = "";
            string rt1col1ByTreeId2 = "";
            string rt1col1ByTreeId3 = "";
            string rt2col1ByTreeId1 = "";
            string rt2col1ByTreeId2 = "";
            string rt2col1ByTreeId3 = "";
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成03表...", leaves.Rows.Count, 0, "准备生成数据...");
            this.OnReportProcess(re);
            int rowProIndex = 0;
            // The per-leaf sums here repeat the ones in BuildR03_1, so a fee column changed in one
            // must be changed in the other for reports 03 and 03-1 to agree.
            foreach(System.Data.DataRow row in leaves.Rows) {
                rt1col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                rt2col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                rt2col1ByTreeId3 = "树节点序号=" + row["序号"].ToString();
                var r03row = r03.NewRow();
                r03row["序号"] = subId++;
                r03row["工程名称"] = row["名称"];
                r03row["单位"] = row["单位"];
                r03row["工程量"] = row["数量"];
                rt1col1ByTreeId1 = "Sum(定额基价)";
                r03row["定额基价"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(直接费)";
                r03row["定额基价"] = (double)r03row["定额基价"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));
                rt1col1ByTreeId3 = "Sum(金额)";
                r03row["定额基价"] = (double)r03row["定额基价"] + this.ConvertDoubleType(r3col3.Compute(rt1col1ByTreeId3, rt2col1ByTreeId3));

                rt1col1ByTreeId1 = "Sum(人工费)";
                r03row["人工费"] = r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2);

                rt1col1ByTreeId1 = "Sum(材料费)";
                r03row["材料费"] = r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2);

                rt1col1ByTreeId1 = "Sum(机械使用费)";
                r03row["机械使用费"] = r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2);

                rt1col1ByTreeId1 = "Sum(直接费)";
                r03row["直接费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(直接费)";
                r03row["直接费"] = (double)r03row["直接费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));
                rt1col1ByTreeId3 = "Sum(金额)";
                r03row["直接费"] = (double)r03row["直接费"] + this.ConvertDoubleType(r3col3.Compute(rt1col1ByTreeId3, rt2col1ByTreeId3));

                rt1col1ByTreeId1 = "Sum(其他直接费)";
                r03row["其他直接费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(其他直接费)";
                r03row["其他直接费"] = (double)r03row["其他直接费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(现场经费)";
                r03row["现场经费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(现场经费)";
                r03row["现场经费"] = (double)r03row["现场经费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(间接费)";
                r03row["间接费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(间接费)";
                r03row["间接费"] = (double)r03row["间接费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(施工技术装备费)";
                r03row["施工技术装备费"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(施工技术装备费)";
                r03row["施工技术装备费"] = (double)r03row["施工技术装备费"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(计划利润)";
                r03row["计划利润"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(计划利润)";
                r03row["计划利润"] = (double)r03row["计划利润"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                rt1col1ByTreeId1 = "Sum(税金)";
                r03row["税金"] = this.ConvertDoubleType(r3col1.Compute(rt1col1ByTreeId1, rt1col1ByTreeId2));
                rt2col1ByTreeId1 = "Sum(税金)";
                r03row["税金"] = (double)r03row["税金"] + this.ConvertDoubleType(r3col2.Compute(rt2col1ByTreeId1, rt2col1ByTreeId2));

                if(!(bool)row["只读"]) {
                    r03.Rows.Add(r03row);
                }

                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成03表...", leaves.Rows.Count, rowProIndex, "正在生成数据...");
                this.OnReportProcess(re);
                rowProIndex++;
            }
            r03.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget03A4.RATIO ratio = new Budget03A4.RATIO();
            ratio.EQUIP = this.ConvertDoubleType(prjPropRow["施工技术装备费率"]);
            ratio.PROFIT = this.ConvertDoubleType(prjPropRow["计划利润率"]);
            ratio.TAX = this.ConvertDoubleType(prjPropRow["综合税率"]);
            Budget03A4 rept = new Budget03A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "03");
            rept.ReportName = "03";
            rept.SetProjectInfo(prjProBag);
            rept.SetRatio(ratio);
            rept.DataSource = r03;
            rept.Document.Name = "03";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "03表生成完毕...", leaves.Rows.Count, rowProIndex, "03表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Copies into des every leaf below row, depth-first, where a leaf is a row that no other
        /// row names as its 父序号. A row without children is itself a leaf, so a GUID1 node with no
        /// children is returned as the only leaf.
        /// </summary>
        private void RecursiveGetLeaves(System.Data.DataTable src, System.Data.DataTable des, System.Data.DataRow row)
        {
            var selectedRows = src.Select("父序号=" + row["序号"].ToString());
            if(selectedRows.Length == 0) {
                des.Rows.Add(row.ItemArray);
                return;
            }
            foreach(System.Data.DataRow r in selectedRows) {
                RecursiveGetLeaves(src, des, r);
            }
        }

        /// <summary>
        /// Builds report 04 by copying every row of the 费率计算表 table in the project's rate file.
        /// When 费率文件 names no rate file, the report still runs with no data rows.
        /// </summary>
        private bool BuildR04(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r04 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR04();
            var rs = this.GetRatioFile(f.Tables["工程属性"].Rows[0]["费率文件"].ToString());
            RoadBudget.BusinessObjects.ReportEventArgs re;
            int tableRowCount = 0;
            int rowProIndex = 0;
            if(rs != null) {
                tableRowCount = rs.Tables["费率计算表"].Rows.Count;
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成04表...", tableRowCount, 0, "准备生成数据...");
                this.OnReportProcess(re);
                foreach(System.Data.DataRow row in rs.Tables["费率计算表"].Rows) {
                    // ItemArray copies by position, so TableBudgetR04 must have the columns of
                    // 费率计算表 in the same order. A row with more values than r04 has columns makes
                    // Rows.Add throw.
                    r04.Rows.Add(row.ItemArray);
                    re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成04表...", tableRowCount, rowProIndex, "正在生成数据...");
                    this.OnReportProcess(re);
                    rowProIndex++;
                }
            }
            r04.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget04A4 rept = new Budget04A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "04");
            rept.ReportName = "04";
            rept.SetProjectInfo(prjProBag);
            rept.DataSource = r04;
            rept.Document.Name = "04";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "04表生成完毕...", tableRowCount, rowProIndex, "04表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Builds report 05 from the leaves under the GUID5 node. Each leaf gets a summary row
        /// numbered in Chinese numerals, whose 金额 adds Sum(建安工程费) from the ration table to Sum(金额)
        /// from the quantity and formula tables. The leaf's detail rows follow, numbered 1, 2, 3….
        /// A read-only leaf gets neither kind of row but still uses up a numeral.
        /// </summary>
        private bool BuildR05(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r05 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR05();
            var sortedTable = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
            var leaves = new RoadBudget.BusinessObjects.ProjectTreeTable();
            var selectRows = sortedTable.Select("标识号='" + GUID5 + "'");
            if(selectRows.Length > 0) {
                RecursiveGetLeaves(sortedTable, leaves, selectRows[0]);
            }
            var r5col1 = f.Tables["定额计算表"];
            var r5col2 = f.Tables["数量计算表"];
            var r5col3 = f.Tables["公式计算表"];
            int subId = 1;
            string rt1col1ByTreeId1 = "";
            string rt1col1ByTreeId2 = "";
            string rt1col1ByTreeId3 = "";
            string rt2col1ByTreeId1 = "";
            string rt2col1ByTreeId2 = "";
            string rt2col1ByTreeId3 = "";
            int rowProIndex = 0;
            int rowCount = leaves.Rows.Count;
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成05表...", rowCount, 0, "准备生成数据...");
            this.OnReportProcess(re);
            foreach(System.Data.DataRow row in leaves.Rows) {
                var r05row = r05.NewRow();
                r05row["序号"] = this.GetChineseNumber(subId);
                r05row["设备工具器具规格名称"] = row["名称"];
                r05row["单位"] = row["单位"];
                r05row["数量"] = row["数量"];
                rt1col1ByTreeId1 = "Sum(建安工程费)";
                rt2col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                // Example: 建安工程费 8000 from rations, 500 from quantity rows and 200 from formula
                // rows give 金额 8700.
                r05row["金额"] = this.ConvertDoubleType(r5col1.Compute(rt1col1ByTreeId1, rt2col1ByTreeId2));
                rt1col1ByTreeId1 = "Sum(金额)";
                rt2col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                r05row["金额"] = (double)r05row["金额"] + this.ConvertDoubleType(r5col2.Compute(rt1col1ByTreeId1, rt2col1ByTreeId2));
                rt2col1ByTreeId3 = "树节点序号=" + row["序号"].ToString();
                r05row["金额"] = (double)r05row["金额"] + this.ConvertDoubleType(r5col3.Compute(rt1col1ByTreeId1, rt2col1ByTreeId3));
                r05row["说明"] = row["备注"];
                if(!(bool)row["只读"]) {
                    r05.Rows.Add(r05row);
                    // cSubId is passed by reference through the three helpers, so the detail
                    // numbers run on. Two ration rows, one quantity row and one formula row are
                    // numbered 1, 2, 3 and 4, and numbering starts again at 1 for the next leaf.
                    int cSubId = 1;
                    this.AddRationComputeItemsToR05(r05, r5col1, (int)row["序号"], ref cSubId);
                    this.AddQuantityComputeItemsToR05(r05, r5col2, (int)row["序号"], ref cSubId);
                    this.AddFormulaComputeItemsToR05(r05, r5col3, (int)row["序号"], ref cSubId);
                }
                subId++;
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成05表...", rowCount, rowProIndex, "正在生成数据...");
                this.OnReportProcess(re);
                rowProIndex++;
            }
            r05.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget05A4 rept = new Budget05A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "05");
            rept.ReportName = "05";
            rept.SetProjectInfo(prjProBag);
            rept.DataSource = r05;
            rept.Document.Name = "05";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "05表生成完毕...", rowCount, rowProIndex, "报表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Adds one 05 detail row per ration-table row of leaf treeId, taking 工程单价 as 单价 and 建安工程费
        /// as 金额, and advances subId once per row.
        /// </summary>
        private void AddRationComputeItemsToR05(System.Data.DataTable des, System.Data.DataTable src, int treeId, ref int subId)
        {
            var rows = src.Select("树节点序号=" + treeId);
            foreach(System.Data.DataRow row in rows) {
                var r = des.NewRow();
                r["序号"] = subId.ToString();
                r["设备工具器具规格名称"] = row["工程名称"];
                r["单位"] = row["单位"];
                r["数量"] = row["工程量"];
                r["单价"] = row["工程单价"];
                r["金额"] = row["建安工程费"];
                des.Rows.Add(r);
                subId = subId + 1;
            }
        }

        /// <summary>
        /// Same step as the ration helper for the quantity table, whose 单价 and 金额 are copied as
        /// they are.
        /// </summary>
        private void AddQuantityComputeItemsToR05(System.Data.DataTable des, System.Data.DataTable src, int treeId, ref int subId)
        {
            var rows = src.Select("树节点序号=" + treeId);
            foreach(System.Data.DataRow row in rows) {
                var r = des.NewRow();
                r["序号"] = subId.ToString();
                r["设备工具器具规格名称"] = row["名称"];
                r["单位"] = row["单位"];
                r["数量"] = row["数量"];
                r["单价"] = row["单价"];
                r["金额"] = row["金额"];
                des.Rows.Add(r);
                subId = subId + 1;
            }
        }

        /// <summary>
        /// Formula rows carry only a name, 金额, and 备注 placed in 说明; 单位, 数量 and 单价 stay empty.
        /// </summary>
        private void AddFormulaComputeItemsToR05(System.Data.DataTable des, System.Data.DataTable src, int treeId, ref int subId)
        {
            var rows = src.Select("树节点序号=" + treeId);
            foreach(System.Data.DataRow row in rows) {
                var r = des.NewRow();
                r["序号"] = subId.ToString();
                r["设备工具器具规格名称"] = row["名称"];
                r["金额"] = row["金额"];
                r["说明"] = row["备注"];
                des.Rows.Add(r);
                subId = subId + 1;
            }
        }

        /// <summary>
        /// Builds report 06 in the same way as 05, from the leaves under the GUID6 node, with the
        /// same 金额 sums and detail numbering. Its detail rows also carry a calculation text in
        /// 说明及计算式.
        /// </summary>
        private bool BuildR06(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r06 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR06();
            var sortedTable = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
            var leaves = new RoadBudget.BusinessObjects.ProjectTreeTable();
            var selectRows = sortedTable.Select("标识号='" + GUID6 + "'");
            if(selectRows.Length > 0) {
                RecursiveGetLeaves(sortedTable, leaves, selectRows[0]);
            }
            var r6col1 = f.Tables["定额计算表"];
            var r6col2 = f.Tables["数量计算表"];
            var r6col3 = f.Tables["公式计算表"];
            int subId = 1;
            string rt1col1ByTreeId1 = "";
            string rt1col1ByTreeId2 = "";
            string rt1col1ByTreeId3 = "";
            string rt2col1ByTreeId1 = "";
            string rt2col1ByTreeId2 = "";
            string rt2col1ByTreeId3 = "";
            int rowProIndex = 0;
            int rowCount = leaves.Rows.Count;
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成06表...", rowCount, 0, "准备生成数据...");
            this.OnReportProcess(re);
            foreach(System.Data.DataRow row in leaves.Rows) {
                var r06row = r06.NewRow();
                r06row["序号"] = this.GetChineseNumber(subId);
                r06row["费用名称及回收金额项目"] = row["名称"];
                r06row["说明及计算式"] = "";
                rt1col1ByTreeId1 = "Sum(建安工程费)";
                rt2col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                r06row["金额"] = this.ConvertDoubleType(r6col1.Compute(rt1col1ByTreeId1, rt2col1ByTreeId2));
                rt1col1ByTreeId1 = "Sum(金额)";
                rt2col1ByTreeId2 = "树节点序号=" + row["序号"].ToString();
                r06row["金额"] = (double)r06row["金额"] + this.ConvertDoubleType(r6col2.Compute(rt1col1ByTreeId1, rt2col1ByTreeId2));
                rt2col1ByTreeId3 = "树节点序号=" + row["序号"].ToString();
                r06row["金额"] = (double)r06row["金额"] + this.ConvertDoubleType(r6col3.Compute(rt1col1ByTreeId1, rt2col1ByTreeId3));
                r06row["备注"] = row["备注"];
                if(!(bool)row["只读"]) {
                    r06.Rows.Add(r06row);
                    int cSubId = 1;
                    this.AddRationComputeItemsToR06(r06, r6col1, (int)row["序号"], ref cSubId);
                    this.AddQuantityComputeItemsToR06(r06, r6col2, (int)row["序号"], ref cSubId);
                    this.AddFormulaComputeItemsToR06(r06, r6col3, (int)row["序号"], ref cSubId);
                }
                subId++;
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成06表...", rowCount, rowProIndex, "正在生成数据...");
                this.OnReportProcess(re);
                rowProIndex++;
            }
            r06.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget06A4 rept = new Budget06A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "06");
            rept.ReportName = "06";
            rept.SetProjectInfo(prjProBag);
            rept.DataSource = r06;
            rept.Document.Name = "06";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "06表生成完毕...", rowCount, rowProIndex, "报表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Ration rows give 工程名称 and 建安工程费, with an empty calculation text.
        /// </summary>
        private void AddRationComputeItemsToR06(System.Data.DataTable des, System.Data.DataTable src, int treeId, ref int subId)
        {
            var rows = src.Select("树节点序号=" + treeId);
            foreach(System.Data.DataRow row in rows) {
                var r = des.NewRow();
                r["序号"] = subId.ToString();
                r["费用名称及回收金额项目"] = row["工程名称"];
                r["说明及计算式"] = "";
                r["金额"] = row["建安工程费"];
                des.Rows.Add(r);
                subId = subId + 1;
            }
        }

        /// <summary>
        /// The calculation text is 数量 and 单价 joined by an asterisk, for example "3*150", each using
        /// the default ToString of the stored value.
        /// </summary>
        private void AddQuantityComputeItemsToR06(System.Data.DataTable des, System.Data.DataTable src, int treeId, ref int subId)
        {
            var rows = src.Select("树节点序号=" + treeId);
            foreach(System.Data.DataRow row in rows) {
                var r = des.NewRow();
                r["序号"] = subId.ToString();
                r["费用名称及回收金额项目"] = row["名称"];
                r["说明及计算式"] = row["数量"].ToString() + "*" + row["单价"].ToString();
                r["金额"] = row["金额"];
                des.Rows.Add(r);
                subId = subId + 1;
            }
        }

        /// <summary>
        /// Formula rows show their stored 计算公式 as the calculation text.
        /// </summary>
        private void AddFormulaComputeItemsToR06(System.Data.DataTable des, System.Data.DataTable src, int treeId, ref int subId)
        {
            var rows = src.Select("树节点序号=" + treeId);
            foreach(System.Data.DataRow row in rows) {
                var r = des.NewRow();
                r["序号"] = subId.ToString();
                r["费用名称及回收金额项目"] = row["名称"];
                r["说明及计算式"] = row["计算公式"];
                r["金额"] = row["金额"];
                r["备注"] = row["备注"];
                des.Rows.Add(r);
                subId = subId + 1;
            }
        }

        /// <summary>
        /// Builds report 07, a price list. It holds every project resource except those named 定额基价,
        /// in ascending 序号, followed by extra resources from the project's price file, and is
        /// padded to an even number of rows.
        /// </summary>
        private bool BuildR07(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r07 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR07();
            var resDataView = new System.Data.DataView(f.Tables["资源"]);
            resDataView.Sort = "序号";
            int rtIndex = 1;
            int rowProIndex = 0;
            // rowCount includes the skipped 定额基价 rows, so the last progress index can end below
            // it.
            int rowCount = resDataView.Count;
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成07表...", rowCount, 0, "准备生成数据...");
            this.OnReportProcess(re);
            foreach(System.Data.DataRowView row in resDataView) {
                if(row["名称"].ToString() == "定额基价") {
                    continue;
                }
                var r07row = r07.NewRow();
                r07row["序号"] = rtIndex++;
                r07row["名称"] = row.Row["名称"];
                r07row["单位"] = row.Row["单位"];
                r07row["代号"] = row.Row["资源代号"];
                r07row["预算金额"] = row.Row["预算单价"];
                r07.Rows.Add(r07row);
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成07表...", rowCount, rowProIndex, "正在生成数据...");
                this.OnReportProcess(re);
                rowProIndex++;
            }
            // Runs after the project rows, so the name-and-unit check sees every project resource
            // and the new rows are numbered after them.
            this.AddAssistantResourcesToR07(r07, f);
            // Pads to an even number of rows. With 7 rows, 7 / 2 is 3 while 7 / 2.0f is 3.5, so
            // one blank row makes 8; with 8 rows both give 4 and nothing is added.
            if((r07.Rows.Count / 2) != (r07.Rows.Count / 2.0f)) {
                r07.Rows.Add(r07.NewRow());
            }
            r07.AcceptChanges();
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget07A4 rept = new Budget07A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "07");
            rept.ReportName = "07";
            rept.SetProjectInfo(prjProBag);
            rept.DataSource = r07;
            rept.Document.Name = "07";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            _cur++;
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "07表生成完毕...", rowCount, rowProIndex, "报表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Appends price-file resources missing from r07 as 辅助资源 rows. A resource is skipped when
        /// it is named 定额基价, when a row with the same 名称 and 单位 already exists, or when its 预算单价 is
        /// 0 or empty. New rows are numbered one past the current row count; nothing is added when
        /// 价格文件 names no PriceFile.
        /// </summary>
        private void AddAssistantResourcesToR07(System.Data.DataTable r07, RoadBudget.BusinessObjects.ProjectFile prj)
        {
            string pgName = prj.Tables["工程属性"].Rows[0]["价格文件"].ToString();
            RoadBudget.BusinessObjects.PriceFile pg = this.GetPriceFile(pgName) as RoadBudget.BusinessObjects.PriceFile;
            if(pg == null) {
                return;
            }
            foreach(System.Data.DataRow row in pg.Tables["资源"].Rows) {
                string name = row["名称"].ToString();
                string unit = row["单位"].ToString();
                // An empty 预算单价 in the price file counts as 0.
                double price = this.ConvertDoubleType(row["预算单价"]);
                if(row["名称"].ToString() == "定额基价")
                    continue;
                // The check also sees rows added earlier in this loop, so a name and unit listed
                // twice in the price file is added only once.
                if(CheckResource(r07, name, unit))
                    continue;
                if(price == 0.0)
                    continue;
                var r07row = r07.NewRow();
                r07row["序号"] = r07.Rows.Count + 1;
                r07row["代号"] = row["资源代号"];
                r07row["名称"] = name;
                r07row["单位"] = unit;
                r07row["预算金额"] = price;
                r07row["备注"] = "辅助资源";
                r07.Rows.Add(r07row);
            }
        }

        /// <summary>
        /// Scans src in row order for a row whose 名称 and 单位, as text, both equal name and unit;
        /// returns true at the first match.
        /// </summary>
        private bool CheckResource(System.Data.DataTable src, string name, string unit)
        {
            bool ret = false;
            foreach(System.Data.DataRow row in src.Rows) {
                if(row["名称"].ToString() == name && row["单位"].ToString() == unit) {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds report 08. For each non-read-only leaf under the GUID1 node that has ration rows,
        /// BuildR08Tables fills a resource table with three columns per ration plus a ration
        /// summary table. BuildR08Document then lays these out in column groups. All leaf documents
        /// are joined into one, and page numbers are drawn across the whole.
        /// </summary>
        private bool BuildR08(RoadBudget.BusinessObjects.ProjectFile f, int dynColCount)
        {
            if(f == null) {
                return false;
            }
            RoadBudget.BusinessObjects.ProjectTreeTable sortedTable = this.SortProjectTree(f.Tables["工程树"] as RoadBudget.BusinessObjects.ProjectTreeTable);
            RoadBudget.BusinessObjects.ProjectTreeTable leaves = new RoadBudget.BusinessObjects.ProjectTreeTable();
            var selectRows = sortedTable.Select("标识号='" + GUID1 + "'");
            if(selectRows.Length > 0) {
                RecursiveGetLeaves(sortedTable, leaves, selectRows[0]);
            }
            var docs = new System.Collections.ArrayList();
            var r8col1 = f.Tables["定额计算表"];
            int rowCount = leaves.Rows.Count;
            int rtIndex = 0;
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成08表...", rowCount, 0, "准备生成数据...");
            this.OnReportProcess(re);
            foreach(System.Data.DataRow row in leaves.Rows) {
                if((bool)row["只读"])
                    continue;
                var r08 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR08();
                var r08_A = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR08_A();
                var rationRows = r8col1.Select("树节点序号=" + row["序号"].ToString());
                var dynamicFields = new System.Collections.ArrayList();
                // sumFields collects five totals over the leaf's rations, in this order: 人工费, 材料费,
                // 机械使用费, 直接工程费 and 定额直接工程费.
                double[] sumFields = new double[5];
                // A leaf without ration rows is skipped after its tables are created, so it adds
                // no document and no pages.
                if(rationRows.Length == 0)
                    continue;
                this.BuildR08Tables(f, rationRows, dynamicFields, ref sumFields, r08, r08_A);
                var r08view = new System.Data.DataView(r08);
                r08view.Sort = "序号";
                var r08temp = r08.Clone();
                var r08_totalRow = r08temp.NewRow();
                {
                    int itemNo = 1;
                    // Copies r08 in ascending 序号, numbering the rows 1, 2, 3…. The row named 定额基价
                    // is held back and appended last with an empty 序号; without such a row, the
                    // appended row is blank.
                    foreach(System.Data.DataRowView r in r08view) {
                        if(r["工料机名称"].ToString() != "定额基价") {
                            r08temp.Rows.Add(r.Row.ItemArray)["序号"] = itemNo++;
                        } else {
                            r08_totalRow.ItemArray = r.Row.ItemArray;
                            r08_totalRow["序号"] = System.DBNull.Value;
                        }
                    }
                    r08temp.Rows.Add(r08_totalRow);
                }
                r08temp.AcceptChanges();
                // rtIndex counts only the leaves that reach this point, so it can end below
                // rowCount.
                re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成08表...", rowCount, rtIndex++, "正在生成[" + row["名称"].ToString() + "]...");
                this.OnReportProcess(re);
                var doc = this.BuildR08Document(f,
                    row["名称"].ToString(),
                    dynamicFields,
                    sumFields,
                    r08temp,
                    r08_A,
                    dynColCount);
                docs.Add(doc);
            }
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成08表...", rowCount, rtIndex, "正在合并报表...");
            this.OnReportProcess(re);
            var finalDoc = new DataDynamics.ActiveReports.Document.Document();
            finalDoc.Name = "08";
            // Pages are appended leaf by leaf, so each leaf's pages stay together, in tree order.
            foreach(DataDynamics.ActiveReports.Document.Document d in docs) {
                finalDoc.Pages.AddRange(d.Pages);
            }
            // cfg is never run. It gets the same paper kind, font zoom and margins as the report
            // runs, and then supplies Font, PageNoRect and PageTotalRect for the page numbers.
            var cfg = new Budget08A4();
            cfg.Zoom(this._paperKind);
            cfg.ZoomFont(this._zoomFont);
            cfg.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            // Numbering runs across the joined document: 3 leaves of 2 pages each are numbered 1
            // to 6, and every page shows 6 as the total.
            this.DrawPageNumber(finalDoc, cfg.Font, cfg.PageNoRect, cfg.PageTotalRect);
            f.ActiveReports.Add(finalDoc);
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, ++_cur, "08表生成完毕...", rowCount, rtIndex, "报表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// On every page of doc, draws the page number in pageNoRect and the page count in
        /// pageTotalRect, in black, right-aligned and vertically centred, counting from 1 in page
        /// order.
        /// </summary>
        private void DrawPageNumber(DataDynamics.ActiveReports.Document.Document doc,
            System.Drawing.Font font,
            System.Drawing.RectangleF pageNoRect,
            System.Drawing.RectangleF pageTotalRect)
        {
            int totalCount = doc.Pages.Count;
            int pageNo = 1;
            foreach(DataDynamics.ActiveReports.Document.Page p in doc.Pages) {
                p.ForeColor = System.Drawing.Color.Black;
                p.TextAlignment = DataDynamics.ActiveReports.TextAlignment.Right;
                p.VerticalTextAlignment = DataDynamics.ActiveReports.VerticalTextAlignment.Middle;
                p.Font = font;
                p.DrawText(pageNo.ToString(), pageNoRect);
                p.DrawText(totalCount.ToString(), pageTotalRect);
                pageNo++;
            }
        }

        /// <summary>
        /// Lays out one leaf's 08 data in groups of dynColCount dynamic columns and interleaves the
        /// pages. dynamicFields holds three columns per ration, so with 12 columns each group shows
        /// four rations. The last three slots of the last group show the total columns named by the
        /// fixed id, and r08_B gives each group the r08_A summary rows of its own rations.
        /// dynColCount must be a multiple of 3 and at least 12, because slots 9 to 11 and summary
        /// row 3 are written.
        /// </summary>
        private DataDynamics.ActiveReports.Document.Document BuildR08Document(RoadBudget.BusinessObjects.ProjectFile f,
            string projectName,
            System.Collections.ArrayList dynamicFields,
            double[] sumFields,
            System.Data.DataTable r08,
            System.Data.DataTable r08_A,
            int dynColCount)
        {
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            // The header name is the leaf's 名称, not the solution's 项目名称 used by the other reports.
            prjProBag.Name = projectName;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            var doc = new DataDynamics.ActiveReports.Document.Document();
            var docsList = new System.Collections.ArrayList();
            int pageCount = 0;
            // Because n is a multiple of 3, slots 9 to 11 of the last group always fall past the
            // last ration column. 5 rations give 15 fields and (15 + 12) / 12 = 2 groups: the
            // second holds ration 5 in slots 0 to 2 and the totals in 9 to 11. 4 rations also give
            // 2 groups, and the second holds only the totals.
            int groupCount = (dynamicFields.Count + dynColCount) / dynColCount;
            for(int i=0; i<groupCount; i++) {
                var r08_B = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR08_A();
                var colNames = new string[dynColCount];
                for(int j=0; j<dynColCount; j++) {
                    int dcIndex = i * dynColCount + j;
                    if(dcIndex >= dynamicFields.Count) {
                        break;
                    }
                    colNames[j] = dynamicFields[dcIndex].ToString();
                }
                // Fills dynColCount / 3 summary rows for this group. Row j takes r08_A row i ×
                // dynColCount / 3 + j, the ration shown in column triple j, while that ration
                // exists; later rows stay blank. With 12 columns, group 2 takes r08_A rows 4 to 7.
                for(int j=0; j<dynColCount/3; j++) {
                    int dcIndex = i * dynColCount/3 + j;
                    r08_B.Rows.Add(r08_B.NewRow());
                    if (dcIndex < dynamicFields.Count/3) {
                        r08_B.Rows[j].ItemArray = r08_A.Rows[dcIndex].ItemArray;
                    }
                }
                if(i == groupCount-1) {
                    colNames[9] = "58AEDA91-23B2-4560-A5E4-51BE6D483F82_定额";
                    colNames[10] = "58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量";
                    colNames[11] = "58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额";
                    // Row 3 of the last group gets the last r08_A row, the 合计 row appended by
                    // BuildR08Tables, which lines it up with the total column triple.
                    r08_B.Rows[3].ItemArray = r08_A.Rows[r08_A.Rows.Count-1].ItemArray;
                }
                // The layout receives the column names, the five sums and this group's summary
                // rows; every group reads the same r08 rows.
                Budget08A4 rpt = new Budget08A4(colNames, sumFields, r08_B);
                rpt.ShowPrintDate = this._printDate;
                rpt.ReportTitle = GetReportTitle(f, "08");
                rpt.ReportName = "08";
                rpt.SetProjectInfo(prjProBag);
                rpt.DataSource = r08;
                rpt.Document.Name = "08";
                rpt.Zoom(this._paperKind);
                rpt.ZoomFont(this._zoomFont);
                rpt.SetMargins(this._paperMargins.Left / 100.0f,
                    this._paperMargins.Top / 100.0f,
                    this._paperMargins.Right / 100.0f,
                    this._paperMargins.Bottom / 100.0f);
                rpt.Run();
                pageCount = rpt.Document.Pages.Count;
                docsList.Add(rpt.Document);
            }
            for(int i=0; i<pageCount; i++) {
                foreach(DataDynamics.ActiveReports.Document.Document d in docsList) {
                    doc.Pages.Add(d.Pages[i]);
                }
            }
            doc.Name = "08";
            return doc;
        }

        /// <summary>
        /// Fills r08 and r08_A for one leaf's ration rows. Each ration adds an r08_A row with its
        /// fees and rates, plus three r08 columns named by a fresh Guid with _定额, _数量 and _金额. Each
        /// of its resources fills those columns, merged by 工料机名称 and 单位 into one r08 row, whose
        /// 58AEDA91… _数量 and _金额 columns accumulate across all rations. A closing r08_A row
        /// labelled 合计 carries the fee sums.
        /// </summary>
        private void BuildR08Tables(RoadBudget.BusinessObjects.ProjectFile f,
            System.Data.DataRow[] rationRows,
            System.Collections.ArrayList dynamicFields,
            ref double[] sumFields,
            System.Data.DataTable r08,
            System.Data.DataTable r08_A)
        {
            RoadBudget.BusinessServices.ProjectManager mgr = new RoadBudget.BusinessServices.ProjectManager();
            double sum1 = 0.0;
            double sum2 = 0.0;
            double sum3 = 0.0;
            double sum4 = 0.0;
            double sum5 = 0.0;
            foreach(System.Data.DataRow row in rationRows) {
                int rationId = System.Convert.ToInt32(row["定额序号"]);
                double rationQty = this.ConvertDoubleType(row["工程量"]);
                var r08_A_row = r08_A.NewRow();
                r08_A_row["工程项目"] = row["项目"].ToString();
                r08_A_row["工程细目"] = row["工程名称"].ToString();
                r08_A_row["定额单位"] = row["单位"].ToString();
                // Uses the string overload, which appends 改 and the status text when 调整状态 is not
                // empty, and nothing otherwise.
                r08_A_row["定额表号"] = this.FormatRationNo(row["定额代号"].ToString(), row["调整状态"].ToString());
                r08_A_row["工程数量"] = rationQty.ToString();
                r08_A_row["直接费"] = this.ConvertDoubleType(row["直接费"]);
                r08_A_row["其他直接费"] = this.ConvertDoubleType(row["其他直接费"]);
                r08_A_row["其他直接费费率"] = this.ConvertDoubleType(row["其他直接费综合费率"]);
                r08_A_row["现场经费"] = this.ConvertDoubleType(row["现场经费"]);
                r08_A_row["现场经费费率"] = this.ConvertDoubleType(row["现场经费综合费率"]);
                r08_A_row["间接费"] = this.ConvertDoubleType(row["间接费"]);
                r08_A_row["间接费费率"] = this.ConvertDoubleType(row["间接费综合费率"]);
                // 直接工程费与间接费合计 is 直接工程费 plus 间接费; for example, 9000 + 600 gives 9600.
                r08_A_row["直接工程费与间接费合计"] = this.ConvertDoubleType(row["直接工程费"])
                    + this.ConvertDoubleType(row["间接费"]);
                r08_A.Rows.Add(r08_A_row);
                sumFields[0] += this.ConvertDoubleType(row["人工费"]);
                sumFields[1] += this.ConvertDoubleType(row["材料费"]);
                sumFields[2] += this.ConvertDoubleType(row["机械使用费"]);
                sumFields[3] += this.ConvertDoubleType(row["直接工程费"]);
                sumFields[4] += this.ConvertDoubleType(row["定额直接工程费"]);
                sum1 += this.ConvertDoubleType(r08_A_row["直接费"]);
                sum2 += this.ConvertDoubleType(r08_A_row["其他直接费"]);
                sum3 += this.ConvertDoubleType(r08_A_row["现场经费"]);
                sum4 += this.ConvertDoubleType(r08_A_row["间接费"]);
                sum5 += this.ConvertDoubleType(r08_A_row["直接工程费与间接费合计"]);
                // A new Guid per ration keeps the column names unique, so the same ration code
                // appearing twice under a leaf gets two separate column triples.
                string rationUniqueId = System.Guid.NewGuid().ToString();
                r08.Columns.Add(rationUniqueId + "_定额", typeof(double));
                r08.Columns.Add(rationUniqueId + "_数量", typeof(double));
                r08.Columns.Add(rationUniqueId + "_金额", typeof(double));
                dynamicFields.Add(rationUniqueId + "_定额");
                dynamicFields.Add(rationUniqueId + "_数量");
                dynamicFields.Add(rationUniqueId + "_金额");
                // ReadRation loads the ration's resource data through ProjectManager. Its 资源 rows
                // give the name, unit and 预算单价, and GetResourceQuantity gives the quantity stored
                // as _定额.
                var rationData = mgr.ReadRation(f, rationId);
                foreach(System.Data.DataRow resRow in rationData.Tables["资源"].Rows) {
                    string resName = resRow["名称"].ToString();
                    string resUnit = resRow["单位"].ToString();
                    double resPrice = this.ConvertDoubleType(resRow["预算单价"]);
                    double resQty = rationData.GetResourceQuantity((int)resRow["序号"]);
                    // Rows are matched by name and unit, not by 序号. A new row therefore keeps the
                    // 序号 of the resource that created it, and that 序号 sets the print order in
                    // BuildR08.
                    var resRows = r08.Select("工料机名称='" + resName + "' AND 单位='" + resUnit + "'");
                    if(resRows.Length > 0) {
                        // Example: 0.5 per unit, ration 工程量 20 and price 100 give _定额 0.5, _数量 10
                        // and _金额 1000, and add 10 and 1000 to the two total columns.
                        resRows[0][rationUniqueId + "_定额"] = resQty;
                        resRows[0][rationUniqueId + "_数量"] = resQty * rationQty;
                        resRows[0][rationUniqueId + "_金额"] = resQty * rationQty * resPrice;
                        resRows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"]
                            = this.ConvertDoubleType(resRows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"]) + resQty * rationQty;
                        resRows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"]
                            = this.ConvertDoubleType(resRows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"]) + resQty * rationQty * resPrice;
                    } else {
                        var newRow = r08.NewRow();
                        newRow["序号"] = (int)resRow["序号"];
                        newRow["工料机名称"] = resName;
                        newRow["单位"] = resUnit;
                        newRow["单价"] = resPrice;
                        newRow[rationUniqueId + "_定额"] = resQty;
                        newRow[rationUniqueId + "_数量"] = resQty * rationQty;
                        newRow[rationUniqueId + "_金额"] = resQty * rationQty * resPrice;
                        // A fresh row's total cells read as DBNull unless the column has a
                        // default, so ConvertDoubleType starts them at 0. The 58AEDA91… columns
                        // are never added here, so TableBudgetR08 must provide them.
                        newRow["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"]
                            = this.ConvertDoubleType(newRow["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"]) + resQty * rationQty;
                        newRow["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"]
                            = this.ConvertDoubleType(newRow["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"]) + resQty * rationQty * resPrice;
                        r08.Rows.Add(newRow);
                    }
                }
            }
            {
                // The 合计 row carries only the five fee sums; BuildR08Document places it as summary
                // row 3 of the last group.
                var lastRow = r08_A.NewRow();
                lastRow["定额单位"] = "合计";
                lastRow["直接费"] = sum1;
                lastRow["其他直接费"] = sum2;
                lastRow["现场经费"] = sum3;
                lastRow["间接费"] = sum4;
                lastRow["直接工程费与间接费合计"] = sum5;
                r08_A.Rows.Add(lastRow);
                r08.AcceptChanges();
                r08_A.AcceptChanges();
            }
        }

        /// <summary>
        /// Splits and joins the same way as the bool overload, but leaves no trailing space on an
        /// unchanged number. A non-empty changedStatus appends "改 " followed by the status, so
        /// "102003" with status S gives "1-2-3改 S".
        /// </summary>
        private string FormatRationNo(string rationNo, string changedStatus)
        {
            string src = rationNo;
            char[] splitor = {'0'};
            string[] strArr = src.Split(splitor);
            System.Text.StringBuilder ret = new System.Text.StringBuilder();
            for (int i=0; i<strArr.Length; i++)
            {
                if (!strArr[i].Equals(""))
                    if (i < strArr.Length - 1)
                        ret.Append(strArr[i] + "-");
                    else
                        ret.Append(strArr[i]);
            }
            if (!changedStatus.Equals(""))
                ret.Append("改 " + changedStatus);
            return ret.ToString();
        }

        /// <summary>
        /// Builds report 09 from the 材料价格计算表 of the project's price file, in ascending 序号. A
        /// material is listed when the project has a resource of the same 名称, in any unit, or when
        /// IsMachineResource accepts its 资源代号. Without a price file, the report runs with no rows.
        /// </summary>
        private bool BuildR09(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r09 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR09();
            var pg = this.GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
            if(pg != null) {
                var mat = new RoadBudget.BusinessObjects.MaterialPriceComputeTable();
                var dv = new System.Data.DataView(pg.Tables["材料价格计算表"]);
                dv.Sort = "序号";
                int r09RowNo = 1;
                foreach (System.Data.DataRowView r in dv) {
                    var rows = f.Tables["资源"].Select("名称='" + r["名称"].ToString() + "'");
                    if (rows.Length > 0 || IsMachineResource(r["资源代号"].ToString()))
                    {
                        // ItemArray copies by position into a MaterialPriceComputeTable, which
                        // must match the layout of the price file's table; the fields are then
                        // read back by name.
                        mat.Rows.Add(r.Row.ItemArray);
                    }
                }
                foreach(System.Data.DataRow row in mat.Rows) {
                    var r09row = r09.NewRow();
                    r09row["序号"] = r09RowNo++;
                    r09row["规格名称"] = row["名称"];
                    r09row["单位"] = row["单位"];
                    r09row["原价"] = row["原价"];
                    r09row["供应地点"] = row["供应地点"];
                    r09row["运输方式"] = row["运输方式"];
                    r09row["单位毛重"] = row["单位毛重"];
                    r09row["运杂费构成说明或计算式"] = row["运杂费构成说明或计算式"];
                    r09row["运杂费"] = row["运杂费"];
                    r09row["原价运杂费"] = row["原价运杂费"];
                    r09row["场外运输损耗率"] = row["场外运输损耗率"];
                    r09row["场外运输损耗费"] = row["场外运输损耗费"];
                    r09row["采购及保管率"] = row["采购及保管率"];
                    r09row["采购及保管费"] = row["采购及保管费"];
                    r09row["预算单价"] = row["预算单价"];
                    r09.Rows.Add(r09row);
                }
            }
            r09.AcceptChanges();
            // The preparing event is raised after the data is built, just before the layout runs.
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成09表...", 1, 0, "准备生成数据...");
            this.OnReportProcess(re);
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget09A4 rept = new Budget09A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "09");
            rept.ReportName = "09";
            rept.SetProjectInfo(prjProBag);
            rept.DataSource = r09;
            rept.Document.Name = "09";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, ++_cur, "09表生成完毕...", 1, 1, "报表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// True only when no equals one of the eight listed codes as a whole string, so "03" or "
        /// 3" do not match.
        /// </summary>
        private bool IsMachineResource(string no)
        {
            string[] targets = {"3", "263", "264", "265", "266", "267", "268", "269"};
            bool ret = false;
            foreach(string str in targets) {
                if(str == no) {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds report 10. Each price-file material that the project uses with the same 名称 and
        /// 单位, and that has rows in 材料原价计算表, collects the rations of 料场价格定额计算表 linked to those
        /// rows, with their resources weighted by 加权系数. Each resource becomes a pair of dynamic
        /// columns shared by all rows. Returns false with no document when the file is null or its
        /// 价格文件 names no PriceFile.
        /// </summary>
        private bool BuildR10(RoadBudget.BusinessObjects.ProjectFile f, int dynColCount)
        {
            if(f == null) {
                return false;
            }
            RoadBudget.BusinessObjects.PriceFile pg = this.GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString()) as RoadBudget.BusinessObjects.PriceFile;
            if(pg == null) {
                return false;
            }
            var r10 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR10();
            var dynList = new System.Collections.ArrayList();
            var dynFieldList = new System.Collections.ArrayList();
            RoadBudget.BusinessServices.PriceManager pgMgr = new RoadBudget.BusinessServices.PriceManager();
            var fileResTable = f.Tables["资源"];
            var matTable = pg.Tables["材料价格计算表"];
            var matRawTable = pg.Tables["材料原价计算表"];
            var deposit = pg.Tables["料场价格定额计算表"];
            foreach(System.Data.DataRow row in matTable.Rows) {
                var resRows = fileResTable.Select("名称='" + row["名称"].ToString() + "' AND 单位='" + row["单位"].ToString() + "'");
                if(resRows.Length == 0) {
                    continue;
                } else {
                    var r10row = r10.NewRow();
                    // 序号 −1 marks a material with no matching 材料原价计算表 row. It becomes 1 as soon as
                    // one matching raw row is seen, and rows still at −1 are not added.
                    r10row["序号"] = -1;
                    r10row["材料规格名称"] = row["名称"];
                    r10row["单位"] = row["单位"];
                    r10row["料场价格"] = row["原价"];
                    var rawRows = matRawTable.Select("名称='" + row["名称"].ToString() + "' AND 单位='" + row["单位"].ToString() + "'");
                    string rationList = "";
                    double fsdjf = 0;
                    double gyzjf = 0;
                    foreach (System.Data.DataRow rawRow in rawRows) {
                        var rationRows = deposit.Select("计算表序号=" + rawRow["序号"].ToString());
                        double weight = this.ConvertDoubleType(rawRow["加权系数"]);
                        r10row["序号"] = 1;
                        foreach (System.Data.DataRow rationRow in rationRows) {
                            int rationId = System.Convert.ToInt32(rationRow["序号"]);
                            string rationNo = rationRow["定额代号"].ToString();
                            double rationQty = this.ConvertDoubleType(rationRow["工程量"]);
                            // For each ration, fsdjf adds 人工费 × 辅助生产间接费费率(%) / 100 and gyzjf adds
                            // 定额直接费 × 高原增加费费率(%) / 100; 人工费 2000 at 5 adds 100. The two sums go
                            // into 现场经费 and 高原增加费.
                            fsdjf += this.ConvertDoubleType(rationRow["人工费"]) * this.ConvertDoubleType(rationRow["辅助生产间接费费率(%)"]) / 100.0;
                            gyzjf += this.ConvertDoubleType(rationRow["定额直接费"]) * this.ConvertDoubleType(rationRow["高原增加费费率(%)"]) / 100.0;
                            // The 定额代号 text lists each ration as code x 工程量 x 加权系数, joined by " +
                            // ": code 2-1-3 with 工程量 2 and weight 0.5 gives "2-1-3x2x0.5".
                            if (rationList.Equals(""))
                                rationList = rationNo + "x" + rationQty.ToString() + "x" + weight.ToString();
                            else
                                rationList += " + " + rationNo + "x" + rationQty.ToString() + "x" + weight.ToString();
                            var rationData = pgMgr.ReadRation(pg, rationId);
                            foreach(System.Data.DataRow resRow in rationData.Tables["资源"].Rows) {
                                if(resRow["名称"].ToString() == "定额基价") {
                                    continue;
                                }
                                bool found = false;
                                string resName = resRow["名称"].ToString();
                                string resUnit = resRow["单位"].ToString();
                                double resPrice = this.ConvertDoubleType(resRow["预算单价"]);
                                double resQty = rationData.GetResourceQuantity((int)resRow["序号"]);
                                // Searches every column of r10, the fixed ones included, for
                                // name_定额. The first sighting of a resource adds both its columns
                                // to the whole table, so other rows read DBNull there and print
                                // empty.
                                foreach(System.Data.DataColumn r10col in r10.Columns) {
                                    if(r10col.ColumnName == resName + "_定额") {
                                        found = true;
                                        break;
                                    }
                                }
                                if(found) {
                                    // The quantity accumulates resQty × 工程量 × 加权系数, and 金额 is
                                    // recomputed as the running quantity times this resource's
                                    // 预算单价: 0.3 × 10 × 0.5 gives 1.5, and at price 40 金额 becomes
                                    // 60.
                                    r10row[resName + "_定额"] = this.ConvertDoubleType(r10row[resName + "_定额"]) + resQty * rationQty * weight;
                                    r10row[resName + "_金额"] = this.ConvertDoubleType(r10row[resName + "_定额"]) * resPrice;
                                } else {
                                    r10.Columns.Add(resName + "_定额", typeof(double));
                                    r10.Columns.Add(resName + "_金额", typeof(double));
                                    r10row[resName + "_定额"] = resQty * rationQty * weight;
                                    r10row[resName + "_金额"] = this.ConvertDoubleType(r10row[resName + "_定额"]) * resPrice;
                                    dynFieldList.Add(resName + "_定额");
                                    dynFieldList.Add(resName + "_金额");
                                    // dynList gets two header texts per resource, its name and its
                                    // price with (元), in step with the two field names added to
                                    // dynFieldList. The header shows the price seen when the
                                    // columns were created.
                                    dynList.Add(resName);
                                    dynList.Add(resPrice.ToString() + "(元)");
                                }
                            }
                        }
                    }
                    r10row["现场经费"] = fsdjf;
                    r10row["高原增加费"] = gyzjf;
                    r10row["定额代号"] = rationList;
                    if ((int)r10row["序号"] != -1)
                        r10.Rows.Add(r10row);
                }
            }
            {
                int row_id = 1;
                // Renumbers the kept rows 1, 2, 3… in price-file order.
                foreach (System.Data.DataRow row in r10.Rows) {
                    row["序号"] = row_id++;
                }
            }
            r10.AcceptChanges();
            {
                RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成10表...", 1, 0, "准备生成数据...");
                this.OnReportProcess(re);
            }
            {
                var prjPropRow = f.Tables["工程属性"].Rows[0];
                ProjectPropertyBag prjProBag = new ProjectPropertyBag();
                prjProBag.Name = this._solution.Property.项目名称;
                prjProBag.Range = prjPropRow["编制范围"].ToString();
                prjProBag.Maker = prjPropRow["编制人"].ToString();
                prjProBag.Auditor = prjPropRow["复核人"].ToString();
                var doc = new DataDynamics.ActiveReports.Document.Document();
                var docsList = new System.Collections.ArrayList();
                int pageCount = 0;
                // Ten columns per group hold five resource pairs. dynList grows two at a time and
                // 10 is even, so a pair is never split across groups. When there are rows but no
                // resource columns, one group still runs; with neither, no group runs and the
                // document has no pages.
                int groupCount = (dynList.Count + dynColCount - 1) / dynColCount;
                if (r10.Rows.Count > 0 && groupCount == 0)
                    groupCount = 1;
                for(int i=0; i<groupCount; i++) {
                    var colNames = new string[dynColCount];
                    var dynColNames = new string[dynColCount];
                    for(int j=0; j<dynColCount; j++) {
                        int dcIndex = i * dynColCount + j;
                        if(dcIndex >= dynList.Count) {
                            break;
                        }
                        colNames[j] = dynList[dcIndex].ToString();
                        dynColNames[j] = dynFieldList[dcIndex].ToString();
                    }
                    // Each group receives the field names for binding and the header texts
                    // separately; unused slots stay null.
                    Budget10A4 rpt = new Budget10A4(dynColNames, colNames);
                    rpt.ShowPrintDate = this._printDate;
                    rpt.ReportTitle = GetReportTitle(f, "10");
                    rpt.ReportName = "10";
                    rpt.SetProjectInfo(prjProBag);
                    rpt.DataSource = r10;
                    rpt.Document.Name = "10";
                    rpt.GroupNo = i+1;
                    rpt.GroupCount = groupCount;
                    rpt.Zoom(this._paperKind);
                    rpt.ZoomFont(this._zoomFont);
                    rpt.SetMargins(this._paperMargins.Left / 100.0f,
                        this._paperMargins.Top / 100.0f,
                        this._paperMargins.Right / 100.0f,
                        this._paperMargins.Bottom / 100.0f);
                    rpt.Run();
                    pageCount = rpt.Document.Pages.Count;
                    docsList.Add(rpt.Document);
                }
                for(int i=0; i<pageCount; i++) {
                    foreach(DataDynamics.ActiveReports.Document.Document d in docsList) {
                        doc.Pages.Add(d.Pages[i]);
                    }
                }
                doc.Name = "10";
                f.ActiveReports.Add(doc);
                {
                    _cur++;
                    RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "10表生成完毕...", 1, 1, "报表生成完毕...");
                    this.OnReportProcess(re);
                    return true;
                }
            }
        }

        /// <summary>
        /// Builds report 11 from the 机械价格计算表 of the project's price file, in ascending 序号. A
        /// machine is listed when the project has a resource of the same 名称 and its 资源代号 is not
        /// "998". Its fixed values are copied and each consumption item is priced as unit price ×
        /// quantity. The first listed machine's unit prices and the price file's 不变费用系数 go to the
        /// layout as POWER_PRICE.
        /// </summary>
        private bool BuildR11(RoadBudget.BusinessObjects.ProjectFile f)
        {
            if(f == null) {
                return false;
            }
            var r11 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR11();
            Budget11A4.POWER_PRICE powerPrice = new Budget11A4.POWER_PRICE();
            var pg = this.GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
            if(pg != null) {
                var mac = new RoadBudget.BusinessObjects.MachinePriceComputeTable();
                var dv = new System.Data.DataView(pg.Tables["机械价格计算表"]);
                dv.Sort = "序号";
                int r11RowNo = 1;
                foreach (System.Data.DataRowView r in dv) {
                    var rows = f.Tables["资源"].Select("名称='" + r["名称"].ToString() + "'");
                    // The name match ignores the unit, and a machine listed twice in the price
                    // table with the same name is listed twice.
                    if (rows.Length > 0 && !r["资源代号"].ToString().Equals("998")) {
                        mac.Rows.Add(r.Row.ItemArray);
                    }
                }
                foreach(System.Data.DataRow row in mac.Rows) {
                    var r11row = r11.NewRow();
                    r11row["序号"] = r11RowNo++;
                    r11row["定额代号"] = row["资源代号"];
                    r11row["机械规格名称"] = row["名称"];
                    r11row["台班单价"] = row["预算单价"];
                    r11row["不变费用"] = row["不变费用"];
                    // Empty price and quantity columns of the machine price table count as 0
                    // through ConvertDoubleType.
                    r11row["不变费用调整值"] = this.ConvertDoubleType(row["不变费用系数"]) * this.ConvertDoubleType(row["不变费用"]);
                    r11row["人工定额"] = row["机械工"];
                    // Example: 柴油单价 7.5 with 柴油 40 gives 柴油费用 300; every other consumption item
                    // follows the same pattern.
                    r11row["人工费用"] = this.ConvertDoubleType(row["机械工单价"]) * this.ConvertDoubleType(row["机械工"]);
                    r11row["重油定额"] = row["重油"];
                    r11row["重油费用"] = this.ConvertDoubleType(row["重油单价"]) * this.ConvertDoubleType(row["重油"]);
                    r11row["汽油定额"] = row["汽油"];
                    r11row["汽油费用"] = this.ConvertDoubleType(row["汽油单价"]) * this.ConvertDoubleType(row["汽油"]);
                    r11row["柴油定额"] = row["柴油"];
                    r11row["柴油费用"] = this.ConvertDoubleType(row["柴油单价"]) * this.ConvertDoubleType(row["柴油"]);
                    r11row["煤定额"] = row["煤"];
                    r11row["煤费用"] = this.ConvertDoubleType(row["煤单价"]) * this.ConvertDoubleType(row["煤"]);
                    r11row["电定额"] = row["电"];
                    r11row["电费用"] = this.ConvertDoubleType(row["电单价"]) * this.ConvertDoubleType(row["电"]);
                    r11row["水定额"] = row["水"];
                    r11row["水费用"] = this.ConvertDoubleType(row["水单价"]) * this.ConvertDoubleType(row["水"]);
                    r11row["木柴定额"] = row["木柴"];
                    r11row["木柴费用"] = this.ConvertDoubleType(row["木柴单价"]) * this.ConvertDoubleType(row["木柴"]);
                    r11row["养路费和车船使用税"] = row["养路费和车船使用税"];
                    r11row["可变费用"] = row["可变费用"];
                    r11.Rows.Add(r11row);
                }
                {
                    var pgRow = pg.Tables["价格属性"].Rows[0];
                    powerPrice.TZXS = this.ConvertDoubleType(pgRow["不变费用系数"]);
                    // Unit prices are read from the first kept machine row only; when no row is
                    // kept, they keep the values of a new POWER_PRICE.
                    if(mac.Rows.Count > 0) {
                        powerPrice.RG = this.ConvertDoubleType(mac.Rows[0]["机械工单价"]);
                        powerPrice.QY = this.ConvertDoubleType(mac.Rows[0]["汽油单价"]);
                        powerPrice.CY = this.ConvertDoubleType(mac.Rows[0]["柴油单价"]);
                        powerPrice.ZY = this.ConvertDoubleType(mac.Rows[0]["重油单价"]);
                        powerPrice.MEI = this.ConvertDoubleType(mac.Rows[0]["煤单价"]);
                        powerPrice.DIAN = this.ConvertDoubleType(mac.Rows[0]["电单价"]);
                        powerPrice.SUI = this.ConvertDoubleType(mac.Rows[0]["水单价"]);
                        powerPrice.MC = this.ConvertDoubleType(mac.Rows[0]["木柴单价"]);
                    }
                }
            }
            r11.AcceptChanges();
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成11表...", 1, 0, "准备生成数据...");
            this.OnReportProcess(re);
            var prjPropRow = f.Tables["工程属性"].Rows[0];
            ProjectPropertyBag prjProBag = new ProjectPropertyBag();
            prjProBag.Name = this._solution.Property.项目名称;
            prjProBag.Range = prjPropRow["编制范围"].ToString();
            prjProBag.Maker = prjPropRow["编制人"].ToString();
            prjProBag.Auditor = prjPropRow["复核人"].ToString();
            Budget11A4 rept = new Budget11A4();
            rept.ShowPrintDate = this._printDate;
            rept.ReportTitle = GetReportTitle(f, "11");
            rept.ReportName = "11";
            rept.SetProjectInfo(prjProBag);
            rept.SetPowerPrice(powerPrice);
            rept.DataSource = r11;
            rept.Document.Name = "11";
            rept.Zoom(this._paperKind);
            rept.ZoomFont(this._zoomFont);
            rept.SetMargins(this._paperMargins.Left / 100.0f,
                this._paperMargins.Top / 100.0f,
                this._paperMargins.Right / 100.0f,
                this._paperMargins.Bottom / 100.0f);
            rept.Run();
            f.ActiveReports.Add(rept.Document);
            re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, ++_cur, "11表生成完毕...", 1, 1, "报表生成完毕...");
            this.OnReportProcess(re);
            return true;
        }

        /// <summary>
        /// Builds report 12 with the same per-material scan as report 10, but takes rations from
        /// two sources, through 材料原价计算表 and through 材料运费计算表, and keeps only weighted quantities.
        /// Each resource becomes a single column named by its 名称, with a (unit) header. Returns
        /// false with no document when the file is null or has no PriceFile; the preparing event
        /// has already been raised by then.
        /// </summary>
        private bool BuildR12(RoadBudget.BusinessObjects.ProjectFile f, int dynColCount)
        {
            RoadBudget.BusinessObjects.ReportEventArgs re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "正在生成12表...", 1, 0, "准备生成数据...");
            this.OnReportProcess(re);
            if(f == null) {
                return false;
            }
            RoadBudget.BusinessObjects.PriceFile pg = this.GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString()) as RoadBudget.BusinessObjects.PriceFile;
            if(pg == null) {
                return false;
            }
            var r12 = new CyvaNo.RoadBudgetApp.Reports.Data.TableBudgetR12();
            var dynList = new System.Collections.ArrayList();
            var dynFieldList = new System.Collections.ArrayList();
            RoadBudget.BusinessServices.PriceManager pgMgr = new RoadBudget.BusinessServices.PriceManager();
            var fileResTable = f.Tables["资源"];
            var matTable = pg.Tables["材料价格计算表"];
            var matRawTable = pg.Tables["材料原价计算表"];
            var deposit = pg.Tables["料场价格定额计算表"];
            var transport = pg.Tables["材料运费计算表"];
            var transport2 = pg.Tables["材料运价定额计算表"];
            foreach(System.Data.DataRow row in matTable.Rows) {
                var resRows = fileResTable.Select("名称='" + row["名称"].ToString() + "' AND 单位='" + row["单位"].ToString() + "'");
                if(resRows.Length == 0) {
                    continue;
                } else {
                    var r12row = r12.NewRow();
                    // 序号 −1 marks a material that no ration reached. It becomes 1 only inside a
                    // ration loop, so a material whose matched rows link to no rations is left
                    // out, unlike in report 10.
                    r12row["序号"] = -1;
                    r12row["规格名称"] = row["名称"];
                    r12row["单位"] = row["单位"];
                    {
                        var matRawRows = matRawTable.Select("名称='" + row["名称"].ToString() + "' AND 单位='" + row["单位"].ToString() + "'");
                        foreach(System.Data.DataRow matRawRow in matRawRows) {
                            var depRows = deposit.Select("计算表序号=" + matRawRow["序号"].ToString());
                            double weight = this.ConvertDoubleType(matRawRow["加权系数"]);
                            foreach(System.Data.DataRow depRow in depRows) {
                                int rationId = System.Convert.ToInt32(depRow["序号"]);
                                double rationQty = this.ConvertDoubleType(depRow["工程量"]);
                                r12row["序号"] = 1;
                                {
                                    var rationData = pgMgr.ReadRation(pg, rationId);
                                    foreach(System.Data.DataRow resRow in rationData.Tables["资源"].Rows) {
                                        if(resRow["名称"].ToString() == "定额基价") {
                                            continue;
                                        }
                                        bool found = false;
                                        string resName = resRow["名称"].ToString();
                                        string resUnit = resRow["单位"].ToString();
                                        double resQty = rationData.GetResourceQuantity((int)resRow["序号"]);
                                        // Searches every column of r12, fixed ones included, by
                                        // resource name only. One name used in two units shares
                                        // one column, and the header keeps the unit seen first.
                                        foreach(System.Data.DataColumn r12col in r12.Columns) {
                                            if(r12col.ColumnName == resName) {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if(found) {
                                            // Example: 0.2 per unit × 工程量 50 × 加权系数 0.6 adds 6.
                                            r12row[resName] = this.ConvertDoubleType(r12row[resName]) + resQty * rationQty * weight;
                                        } else {
                                            r12.Columns.Add(resName, typeof(double));
                                            r12row[resName] = resQty * rationQty * weight;
                                            dynList.Add("(" + resUnit + ")");
                                            dynFieldList.Add(resName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    {
                        // Transport rations add into the same columns as the quarry rations, so a
                        // resource used by both sums across them.
                        var matTransRows = transport.Select("名称='" + row["名称"].ToString() + "' AND 单位='" + row["单位"].ToString() + "'");
                        foreach(System.Data.DataRow matTransRow in matTransRows) {
                            var depRows = transport2.Select("计算表序号=" + matTransRow["序号"].ToString());
                            double weight = this.ConvertDoubleType(matTransRow["加权系数"]);
                            foreach(System.Data.DataRow depRow in depRows) {
                                int rationId = System.Convert.ToInt32(depRow["序号"]);
                                double rationQty = this.ConvertDoubleType(depRow["工程量"]);
                                r12row["序号"] = 1;
                                {
                                    var rationData = pgMgr.ReadRation(pg, rationId);
                                    foreach(System.Data.DataRow resRow in rationData.Tables["资源"].Rows) {
                                        if(resRow["名称"].ToString() == "定额基价") {
                                            continue;
                                        }
                                        bool found = false;
                                        string resName = resRow["名称"].ToString();
                                        string resUnit = resRow["单位"].ToString();
                                        double resQty = rationData.GetResourceQuantity((int)resRow["序号"]);
                                        foreach(System.Data.DataColumn r12col in r12.Columns) {
                                            if(r12col.ColumnName == resName) {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if(found) {
                                            r12row[resName] = this.ConvertDoubleType(r12row[resName]) + resQty * rationQty * weight;
                                        } else {
                                            r12.Columns.Add(resName, typeof(double));
                                            r12row[resName] = resQty * rationQty * weight;
                                            dynList.Add("(" + resUnit + ")");
                                            dynFieldList.Add(resName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if ((int)r12row["序号"] != -1)
                        r12.Rows.Add(r12row);
                }
            }
            {
                int rowNo = 1;
                foreach(System.Data.DataRow row in r12.Rows) {
                    row["序号"] = rowNo++;
                }
            }
            r12.AcceptChanges();
            {
                var prjPropRow = f.Tables["工程属性"].Rows[0];
                ProjectPropertyBag prjProBag = new ProjectPropertyBag();
                prjProBag.Name = this._solution.Property.项目名称;
                prjProBag.Range = prjPropRow["编制范围"].ToString();
                prjProBag.Maker = prjPropRow["编制人"].ToString();
                prjProBag.Auditor = prjPropRow["复核人"].ToString();
                var doc = new DataDynamics.ActiveReports.Document.Document();
                var docsList = new System.Collections.ArrayList();
                int pageCount = 0;
                // Seven columns per group: 9 resource columns give (9 + 6) / 7 = 2 groups. With no
                // resource columns, no group runs even when rows exist.
                int groupCount = (dynList.Count + dynColCount - 1) / dynColCount;
                for(int i=0; i<groupCount; i++) {
                    var colNames = new string[dynColCount];
                    var dynColNames = new string[dynColCount];
                    for(int j=0; j<dynColCount; j++) {
                        int dcIndex = i * dynColCount + j;
                        if(dcIndex >= dynList.Count) {
                            break;
                        }
                        colNames[j] = dynList[dcIndex].ToString();
                        dynColNames[j] = dynFieldList[dcIndex].ToString();
                    }
                    Budget12A4 rpt = new Budget12A4(dynColNames, colNames);
                    rpt.ShowPrintDate = this._printDate;
                    rpt.ReportTitle = GetReportTitle(f, "12");
                    rpt.ReportName = "12";
                    rpt.SetProjectInfo(prjProBag);
                    rpt.DataSource = r12;
                    rpt.Document.Name = "12";
                    rpt.GroupNo = i+1;
                    rpt.GroupCount = groupCount;
                    rpt.Zoom(this._paperKind);
                    rpt.ZoomFont(this._zoomFont);
                    rpt.SetMargins(this._paperMargins.Left / 100.0f,
                        this._paperMargins.Top / 100.0f,
                        this._paperMargins.Right / 100.0f,
                        this._paperMargins.Bottom / 100.0f);
                    rpt.Run();
                    pageCount = rpt.Document.Pages.Count;
                    docsList.Add(rpt.Document);
                }
                for(int i=0; i<pageCount; i++) {
                    foreach(DataDynamics.ActiveReports.Document.Document d in docsList) {
                        doc.Pages.Add(d.Pages[i]);
                    }
                }
                doc.Name = "12";
                f.ActiveReports.Add(doc);
                {
                    _cur++;
                    re = new RoadBudget.BusinessObjects.ReportEventArgs(_count, _cur, "12表生成完毕...", 1, 1, "报表生成完毕...");
                    this.OnReportProcess(re);
                    return true;
                }
            }
        }

        #region 公共

        /// <summary>
        /// Raised through OnReportProcess before, during and after each report build.
        /// </summary>
        public event RoadBudget.BusinessObjects.ReportEventHandler ReportProcess;

		/// <summary>
		/// zoom x ratio
		/// </summary>
		public float ZoomX
		{
			get{return _zoomX;}
			set{_zoomX=value;}
		}
        
		/// <summary>
		/// zoom y ratio
		/// </summary>
		public float ZoomY
		{
			get{return _zoomY;}
			set{_zoomY=value;}
		}
        
		/// <summary>
		/// zoom font ratio
		/// </summary>
		public float ZoomFont
		{
			get{return _zoomFont;}
			set{_zoomFont=value;}
		}
        
		/// <summary>
		/// paper kind
		/// </summary>
		public System.Drawing.Printing.PaperKind PaperKind
		{
			get{return _paperKind;}
			set{_paperKind=value;}
		}
        
		/// <summary>
		/// paper margins
		/// </summary>
		public System.Drawing.Printing.Margins PaperMargins
		{
			// The setter keeps the given Margins object itself, so later changes to its sides also
			// reach later builds.
			get{return _paperMargins;}
			set{_paperMargins=value;}
		}

        /// <summary>
        /// 报表所需数据文件
        /// 所属项目文件的标识符
        /// </summary>
        public string ReportFileId
        {
            get { return _reportFileId; }
            set { _reportFileId = value; }
        }

        /// <summary>
        /// 生成报表的代号
        /// 当为空时，表示生成全部报表
        /// </summary>
        public string ReportNo
        {
            get { return _reportNo; }
            set { _reportNo = value; }
        }

        /// <summary>
		/// Get or set print date mode.
		/// </summary>
		public bool PrintDate
		{
			set{_printDate=value;}
			get{return _printDate;}
		}

        /// <summary>
        /// Entry point. Finds the project file whose descriptor 标识 equals ReportFileId and builds
        /// into its ActiveReports list either every report, after clearing the list, or only the
        /// one named by ReportNo, after removing its old document. Returns false when no project
        /// matches; otherwise returns true, whatever the builders return.
        /// </summary>
        public bool BuildReports()
        {
            RoadBudget.BusinessObjects.ProjectFile aim_file = null;
            {
                // Checked first: when ReportFileId is the solution file's own 标识, the call returns
                // true with nothing built or removed.
                string solutionFileId = this._solution.SolutionFile.FileDescriptor.Rows[0]["标识"].ToString();
                if (this._reportFileId == solutionFileId) {
                    return true;
                }
            }
            foreach(RoadBudget.BusinessObjects.ProjectFile f in this._solution.ProjectFiles) {
                string fileId = f.FileDescriptor.Rows[0]["标识"].ToString();
                if(this._reportFileId == fileId) {
                    aim_file = f;
                    break;
                }
            }
            if(aim_file == null) {
                return false;
            }
            if(this._reportNo.Equals("")) {
                _count = 15;
                _cur = 0;
                // Clearing first drops every earlier document of this project, so a full run
                // leaves only what the builders add.
                aim_file.ActiveReports.Clear();

                // The order of these calls is the order of the documents in ActiveReports. _cur
                // reaches the _count of 15 only when every builder adds its document.
                this.BuildR01(aim_file);
                this.BuildR02(aim_file, 8);
                this.BuildR03(aim_file);
                this.BuildR04(aim_file);
                this.BuildR05(aim_file);
                this.BuildR06(aim_file);
                this.BuildR07(aim_file);
                this.BuildR08(aim_file, 12);
                this.BuildR09(aim_file);
                this.BuildR10(aim_file, 10);
                this.BuildR11(aim_file);
                this.BuildR12(aim_file, 7);

                // The three multi-project reports read every project of the solution but are
                // stored with this project.
                this.BuildR01_1(this._solution, aim_file, 4);
                this.BuildR02_1(this._solution, aim_file, 5);
                this.BuildR03_1(aim_file);
            } else {
                // Only the first document whose name equals ReportNo is removed before rebuilding.
                DataDynamics.ActiveReports.Document.Document tempDoc = null;
                foreach(DataDynamics.ActiveReports.Document.Document d in aim_file.ActiveReports) {
                    if(d.Name == this._reportNo) {
                        tempDoc = d;
                        break;
                    }
                }
                if(tempDoc != null) {
                    aim_file.ActiveReports.Remove(tempDoc);
                }
                // A single build reports progress out of 1. A ReportNo that matches no branch
                // below builds nothing, leaving the project without that document.
                _count = 1;
                _cur = 0;
                if(this._reportNo == "01") {
                    this.BuildR01(aim_file);
                } else if(this._reportNo == "02") {
                    this.BuildR02(aim_file, 8);
                } else if(this._reportNo == "03") {
                    this.BuildR03(aim_file);
                } else if(this._reportNo == "04") {
                    this.BuildR04(aim_file);
                } else if(this._reportNo == "05") {
                    this.BuildR05(aim_file);
                } else if(this._reportNo == "06") {
                    this.BuildR06(aim_file);
                } else if(this._reportNo == "07") {
                    this.BuildR07(aim_file);
                } else if(this._reportNo == "08") {
                    this.BuildR08(aim_file, 12);
                } else if(this._reportNo == "09") {
                    this.BuildR09(aim_file);
                } else if(this._reportNo == "10") {
                    this.BuildR10(aim_file, 10);
                } else if(this._reportNo == "11") {
                    this.BuildR11(aim_file);
                } else if(this._reportNo == "12") {
                    this.BuildR12(aim_file, 7);
                } else if(this._reportNo == "01-1") {
                    this.BuildR01_1(this._solution, aim_file, 4);
                } else if(this._reportNo == "02-1") {
                    this.BuildR02_1(this._solution, aim_file, 5);
                } else if(this._reportNo == "03-1") {
                    this.BuildR03_1(aim_file);
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Raises ReportProcess when it has subscribers; a derived class can override this to
        /// observe or relay the progress events of every builder.
        /// </summary>
        protected virtual void OnReportProcess(RoadBudget.BusinessObjects.ReportEventArgs e)
        {
            if(ReportProcess != null) {
                ReportProcess(this, e);
            }
        }
	}
}
