/*
 * Builds the investment-estimate report set, named "01" to "06", for one project file of the open
 * Solution. It turns that project's tree, ration, resource and price tables into DataTables, runs
 * an ActiveReports layout over each one, and stores the resulting Documents in the project's
 * ActiveReports collection. BuildReports reads ReportFileId and ReportNo and then calls the
 * BuildRxx methods in a fixed order. Each builder raises ReportProcess before and after its work,
 * using the shared _count and _cur counters. Wide reports (01, 03, 05) split their dynamic columns
 * into groups of dynColCount, run one layout per group and interleave the pages.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Text;

using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;

using CyvaNo.SystemTracer;
using CyvaNo.RoadBudgetApp.Reports.Data;

namespace CyvaNo.RoadBudgetApp.Reports.ReportEngines
{
	/// <summary>
	/// 投资估算表报表引擎
	/// </summary>
	public class  ReportEngineProposeAssess : IReportEngine
	{
		/// <summary>
		/// Compared with the depth returned by GetProjectTreeTier in BuildR02: depth 2 fills 项,
		/// depth 3 fills 目 and depth 4 fills 节. Root rows have depth 1 and get no code.
		/// </summary>
		private const int T2 = 2;
		private const int T3 = 3;
		private const int T4 = 4;
		private Solution _solution = null;
		/// <summary>
		/// Backing delegate for ReportProcess; OnReportProcess invokes it.
		/// </summary>
		private ReportEventHandler g;

		//const
		private readonly string GUID1 = "BE89F426-FDA9-42FA-8983-071EEDC0949A";
		/// <summary>
		/// These are matched against the 标识号 column. GUID4 marks the row pushed to the end of each
		/// 01 section, and GUID10 rows supply the 合计 values summed into the 01 project total. GUID5
		/// and GUID6 pick the subtrees listed in 04, while GUID1 picks the node whose children
		/// become 03 columns and whose leaves drive 05.
		/// </summary>
		private readonly string GUID4 = "D38DC473-31B1-4E0B-87F5-42E2AA67F0C3";
		private readonly string GUID5 = "31D0C13D-0CFC-4C96-985D-C3EABB36B2C6";
		private readonly string GUID6 = "78337CE1-8D47-4B77-A71D-99B477912B61";
		private readonly string GUID10 = "3DC06756-06FE-4DFA-892E-9CA5AD986B3F";

		#region 构造函数

		/// <summary>
		/// 初始化类的实例
		/// </summary>
		/// <param name="sol">当前打开的方案</param>
		public ReportEngineProposeAssess(Solution sol)
		{
			// BuildReports reads _solution.SolutionFile first, so it needs a non-null solution;
			// every builder also reads _solution.Property for the report header.
			_solution = sol;
		}

		#endregion

		/* ------------------------------------------------------------------------------------------	*/ //私有方法

		private double ConvertDoubleType(object o)
		{
			// DBNull counts as 0, so sums over empty cells and empty Compute results add nothing
			// instead of throwing.
			if (o == System.DBNull.Value)
				return 0;
			else
				return Convert.ToDouble(o);
		}

		/// <summary>
		/// Linear search over the solution's price files by the 名称 in the first row of 价格属性.
		/// Returns the first match, or null when there is no solution or no match.
		/// </summary>
		private XmlFile GetPriceFile(string name)
		{
			if (_solution == null) return null;

			XmlFile result = null;
			foreach (XmlFile f in _solution.PriceFiles)
			{
				if (f.Tables["价格属性"].Rows[0]["名称"].ToString() == name)
				{
					result = f;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Same lookup as GetPriceFile, but over RatioFiles, keyed on the first row of 费率属性.
		/// </summary>
		private XmlFile GetRatioFile(string name)
		{
			if (_solution == null) return null;

			XmlFile result = null;
			foreach (XmlFile f in _solution.RatioFiles)
			{
				if (f.Tables["费率属性"].Rows[0]["名称"].ToString() == name)
				{
					result = f;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns a new table holding the same rows in depth-first pre-order, with each sibling
		/// group ordered by 排序号. Example: roots A(序号 1, 排序号 2) and B(序号 2, 排序号 1), with C a child
		/// of A, come out as B, A, C. Rows whose 父序号 chain never reaches 0 are not copied.
		/// </summary>
		private ProjectTreeTable SortProjectTree(ProjectTreeTable treeTable)
		{
			if (treeTable == null) return null;

			//排序主树,外层按照“排序号”排序
			ProjectTreeTable sortedTable = new ProjectTreeTable();
			DataRow[] rows = treeTable.Select("父序号=" + 0, "排序号");
			foreach (DataRow r in rows)
			{
				// Rows are copied through ItemArray because a DataRow can belong to only one
				// table.
				sortedTable.Rows.Add(r.ItemArray);
				RecurseProjectTreeChildren(sortedTable, treeTable, (int)r["序号"]);
			}
			return sortedTable;
		}

		/// <summary>
		/// Appends the children of parentId, each followed by its own subtree. The 父序号 links are
		/// expected to form a tree.
		/// </summary>
		private void RecurseProjectTreeChildren(ProjectTreeTable sortedTable, ProjectTreeTable treeTable, int parentId)
		{
			if (sortedTable == null || treeTable == null) return;

			DataRow[] rows = treeTable.Select("父序号=" + parentId.ToString(), "排序号");
			foreach (DataRow r in rows)
			{
				sortedTable.Rows.Add(r.ItemArray);
				RecurseProjectTreeChildren(sortedTable, treeTable, (int)r["序号"]);
			}
		}

		/// <summary>
		/// Builds the report-tree file path from 工程属性.报表树文件 relative to the application root, opens
		/// the file, and returns the 标题 of the row whose 代号 equals name. A missing file, table or
		/// column is swallowed by the catch and yields an empty title. The file is reopened on
		/// every call.
		/// </summary>
		private string GetReportTitle(ProjectFile f, string name)
		{
			string result = string.Empty;
			try
			{
				string reportTreeFile = f.Tables["工程属性"].Rows[0]["报表树文件"].ToString();
				reportTreeFile = TracerConfiguration.AppRoot + "\\" + reportTreeFile;
				
				XmlFile treeFile = new XmlFileManager().Open(new ReportTreeFile(), reportTreeFile);
				DataRowCollection rows = treeFile.Tables["报表树"].Rows;
				foreach(DataRow row in rows)
				{
					if(row["代号"].ToString() == name)
					{
						result = row["标题"].ToString();
						break;
					}
				}
			}
			catch{}
			return result;
		}

		/* ------------------------------------------------------------------------------------------	*/ //公共方法

		/// <summary>
		/// 报表编排进展事件
		/// </summary>
		public event ReportEventHandler ReportProcess
		{
			// Synchronized on an instance accessor locks the instance, so concurrent subscribe and
			// unsubscribe calls do not lose handlers. Removal works because delegate equality
			// compares target and method.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				g += new ReportEventHandler(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				g -= new ReportEventHandler(value);
			}
		}

		private float _zoomX = 1.0f;
		/// <summary>
		/// 替换字体时的横向缩放比率
		/// </summary>
		public float ZoomX
		{
			get{return _zoomX;}
			set{_zoomX = value;}
		}

		private float _zoomY = 1.0f;
		/// <summary>
		/// 替换字体时的纵向缩放比率
		/// </summary>
		public float ZoomY
		{
			get{return _zoomY;}
			set{_zoomY = value;}
		}

		private float _zoomFont = 1.0f;
		/// <summary>
		/// 替换字体时的字体缩放比率
		/// </summary>
		public float ZoomFont
		{
			get{return _zoomFont;}
			set{_zoomFont = value;}
		}

		PaperKind _paperKind = PaperKind.A4;
		/// <summary>
		/// 报表纸张类型
		/// </summary>
		public PaperKind PaperKind
		{
			get{return _paperKind;}
			set{_paperKind = value;}
		}

		/// <summary>
		/// Margins are in hundredths of an inch; every builder divides them by 100 before
		/// SetMargins, so 39 becomes 0.39.
		/// </summary>
		Margins _paperMargins = new Margins(39, 39, 39, 39);
		/// <summary>
		/// 报表边距
		/// </summary>
		public Margins PaperMargins
		{
			get{return _paperMargins;}
			set{_paperMargins = value;}
		}

		/// <summary>
		/// Compared with the 标识 of the solution file and of each project file in BuildReports.
		/// </summary>
		string _reportFileId = "";
		/// <summary>
		/// 要产生的报表所属的文件标识
		/// </summary>
		public string ReportFileId
		{
			get{return _reportFileId;}
			set{_reportFileId = value;}
		}

		/// <summary>
		/// An empty value builds all six reports; otherwise only the report whose name equals this
		/// value ("01" to "06") is rebuilt.
		/// </summary>
		string _reportNo = "";
		/// <summary>
		/// 要产生的报表序列号
		/// </summary>
		public string ReportNo
		{
			get{return _reportNo;}
			set{_reportNo = value;}
		}

		bool _printDate = true;
		/// <summary>
		/// 是否打印日期
		/// </summary>
		public bool PrintDate
		{
			get{return _printDate;}
			set{_printDate = value;}
		}

		/// <summary>
		/// _count is the number of reports in the current run and _cur the number finished. Both
		/// are passed in every ReportEventArgs so listeners can show overall progress.
		/// </summary>
		int _count = 0;
		int _cur = 0;

		/// <summary>
		/// 产生报表
		/// </summary>
		public bool BuildReports()
		{
			// When ReportFileId is the solution's own id, the whole branch is skipped and true is
			// returned without building anything.
			string sid = _solution.SolutionFile.FileDescriptor.Rows[0]["标识"].ToString();
			if(_reportFileId != sid)
			{
				ProjectFile prj = null;
				foreach(ProjectFile f in _solution.ProjectFiles)
				{
					string pid = f.FileDescriptor.Rows[0]["标识"].ToString();
					if(_reportFileId == pid)
					{
						prj = f;
						break;
					}
				}
				// An id matching neither the solution nor any project returns false.
				if(prj == null) return false;

				if(_reportNo == "")
				{
					_count = 6;
					_cur = 0;

					// Cleared first so a full rebuild does not leave older copies of the six
					// documents alongside the new ones.
					prj.ActiveReports.Clear();
					//按顺序产生报表
					BuildR01(_solution, prj, 4);	//产生01表
					BuildR02(prj);	//产生02表
					BuildR03(prj, 8);	//产生03表
					BuildR04(prj); //产生04表
					BuildR05(prj, 12); //产生05表
					BuildR06(prj); //产生06表
				}
				else
				{
					//定位要生成的报表
					Document d = null;
					foreach(Document doc in prj.ActiveReports)
					{
						if(doc.Name == _reportNo)
						{
							d = doc;
							break;
						}
					}
					// The old document with this name is removed before rebuilding. The new one is
					// appended at the end of the collection, not put back in the old position.
					if(d != null) prj.ActiveReports.Remove(d);
				
					_count = 1;
					_cur = 0;
					// An unrecognised ReportNo removes any document of that name, builds nothing
					// and still returns true. The builders' return values are not checked.
					if(_reportNo == "01")
					{
						BuildR01(_solution, prj, 4);	//产生01表
					}
					else if(_reportNo == "02")
					{
						BuildR02(prj);	//产生02表
					}
					else if(_reportNo == "03")
					{
						BuildR03(prj, 8);	//产生03表
					}
					else if(_reportNo == "04")
					{
						BuildR04(prj);	//产生04表
					}
					else if(_reportNo == "05")
					{
						BuildR05(prj, 12);	//产生05表
					}
					else if(_reportNo == "06")
					{
						BuildR06(prj);	//产生06表
					}
				}
			}
			return true;
		}

		/* ------------------------------------------------------------------------------------------	*/ //构造报表

		private bool BuildR01(Solution sol, ProjectFile prj, int dynColCount)
		{
			if(sol == null) return false;

			ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成01表...", 1, 0, "准备生成数据...");
			OnReportProcess(e);

			TableProposeAssessR01 table = new TableProposeAssessR01();
			TableProposeAssessR01 tableRoadSource = new TableProposeAssessR01();
			TableProposeAssessR01 tablePropertySource = new TableProposeAssessR01();
			
			// Project names in solution order. They decide both the column order and how columns
			// are split into page groups. Two projects with the same 工程名称 make Columns.Add throw
			// DuplicateNameException.
			ArrayList colNames = new ArrayList();
			foreach(ProjectFile f in sol.ProjectFiles)
			{
				DataRow rp = f.Tables["工程属性"].Rows[0];
								
				string name = rp["工程名称"].ToString();
				colNames.Add(name);
				
				table.Columns.Add(name, typeof(System.Double));
				
				tableRoadSource.Columns.Add(name, typeof(System.Double));
				
				tablePropertySource.Columns.Add(name, typeof(System.Double));
			}
			
			// Helper columns used only for merging and tree sorting. They are appended after the
			// project columns and removed again before the rows are copied into table.
			tablePropertySource.Columns.Add("标识号", typeof(System.String));
			tablePropertySource.Columns.Add("序号", typeof(System.Int32));
			tablePropertySource.Columns.Add("父序号", typeof(System.Int32));
			tablePropertySource.Columns.Add("排序号", typeof(System.Int32));
			
			tableRoadSource.Columns.Add("标识号", typeof(System.String));
			tableRoadSource.Columns.Add("序号", typeof(System.Int32));
			tableRoadSource.Columns.Add("父序号", typeof(System.Int32));
			tableRoadSource.Columns.Add("排序号", typeof(System.Int32));
			
			//根据工程类别采集数据
			foreach(ProjectFile f in sol.ProjectFiles)
			{
				DataRow rp = f.Tables["工程属性"].Rows[0];

				//创建新行
				string name = rp["工程名称"].ToString();
				
				//工程类别：路基
				if(rp["工程类别"].ToString() == ProjectType.路基.ToString())
				{
					//组表
					DataTable t = f.Tables["工程树"];
					// A project whose type is neither 路基 nor 路面 contributes only an empty column.
					foreach(DataRow r in t.Rows)
					{
						AddR01Row(tablePropertySource, r, name);
					}
				}
				
				//工程类别：路面
				if(rp["工程类别"].ToString() == ProjectType.路面.ToString())
				{
					//组表
					DataTable t = f.Tables["工程树"];
					foreach(DataRow r in t.Rows)
					{
						AddR01Row(tableRoadSource, r, name);
					}
				}				
			}

			//配置01表
			DataRow[] rows = tablePropertySource.Select("标识号='" + GUID4 + "'");
			// Setting 排序号 to 1000 sorts this row after its siblings; SortR01Tree then renumbers it
			// to its real position.
			if(rows.Length > 0) rows[0]["排序号"] = 1000;	//其他工程费放置最后一行

			rows = tableRoadSource.Select("标识号='" + GUID4 + "'");
			if(rows.Length > 0) rows[0]["排序号"] = 1000;	//其他工程费放置最后一行

			//计算建设项目总造价
			double total = 0;
			//计算路基
			rows = tablePropertySource.Select("标识号='" + GUID10 + "'");
			// The project total is the sum of 合计 over the GUID10 rows of both sections. It is
			// already in units of 10000 because AddR01Row divided it.
			foreach(DataRow r in rows)
			{
				total += ConvertDoubleType(r["合计"]);
			}
			//计算路面
			rows = tableRoadSource.Select("标识号='" + GUID10 + "'");
			foreach(DataRow r in rows)
			{
				total += ConvertDoubleType(r["合计"]);
			}

			//排序
			DataTable tableRoad = SortR01Tree(tablePropertySource);
			DataTable tablePath = SortR01Tree(tableRoadSource);

			//移除辅助列
			tableRoad.Columns.Remove("标识号");
			tableRoad.Columns.Remove("序号");
			tableRoad.Columns.Remove("父序号");
			tableRoad.Columns.Remove("排序号");

			tablePath.Columns.Remove("标识号");
			tablePath.Columns.Remove("序号");
			tablePath.Columns.Remove("父序号");
			tablePath.Columns.Remove("排序号");

			foreach(DataRow r in tableRoad.Rows)
			{
				table.Rows.Add(r.ItemArray);
			}

			//路基总与路面总之间空一行
			table.Rows.Add(table.NewRow());
				
			foreach(DataRow r in tablePath.Rows)
			{
				table.Rows.Add(r.ItemArray);
			}

			//计算技术经济指标
			foreach(DataRow r in table.Rows)
			{
				// 技术经济指标 is 合计 divided by 总数量; for example 合计 12 and 总数量 4 give 3. Blank rows and
				// rows with no quantity keep DBNull.
				double num = ConvertDoubleType(r["总数量"]);
				if(num != 0) r["技术经济指标"] = ConvertDoubleType(r["合计"]) / num;
			}

			//空一行后添加合计行
			table.Rows.Add(table.NewRow());

			// The grand-total row. The share loop below recomputes its 各项费用比例(%) as
			// total*100/total, which is 100 again.
			DataRow r1 = table.NewRow();
			r1["工程或费用名称"] = "建设项目总造价";
			r1["合计"] = total;
			r1["各项费用比例(%)"] = 100;
			table.Rows.Add(r1);

			foreach(DataRow r in table.Rows)
			{
				double num = ConvertDoubleType(r["合计"]);
				// Share of the total, for example 合计 30 of a total of 120 gives 25. When total is
				// 0 every row keeps its previous value, and only the total row shows 100.
				if(num != 0 && total != 0) r["各项费用比例(%)"] = num * 100 / total;
			}

			table.AcceptChanges();

			ProjectPropertyBag bag = new ProjectPropertyBag();
			bag.Name = _solution.Property.项目名称;
			bag.Range = _solution.Property.编制范围;
			bag.Maker = _solution.Property.编制人;
			bag.Auditor = _solution.Property.复核人;

			Document d = new Document();
			ArrayList docs = new ArrayList();
			int maxPageCount = 0;

			// Group count is (n + k) / k, which always leaves the last group at least one free
			// slot for 合计. With k = 4: n = 3 gives 1 group, with 合计 in slot 3; n = 4 gives 2
			// groups, the second holding only 合计; n = 7 gives 2 groups, projects 4 to 6 plus 合计.
			int t2 = (colNames.Count + dynColCount) / dynColCount;
			for (int i2 = 0; i2 < t2; i2++)
			{
				string[] cols = new string[dynColCount];
				for (int m = 0; m < dynColCount; m++)
				{
					int k2 = i2 * dynColCount + m; 
					if (k2 < colNames.Count)
					{
						cols[m] = colNames[k2].ToString();
					}
				}
				if(i2 == t2 - 1)
				{
					cols[dynColCount - 1] = "合计";
				}

				// Every group binds the same full table; cols only chooses which amount columns
				// this layout shows.
				ProposeAssess01A4 doc = new ProposeAssess01A4(cols);
				doc.ShowPrintDate = _printDate;
				doc.ReportTitle = GetReportTitle(prj, "01");
				doc.ReportName = "01";
				doc.SetProjectInfo(bag);
				doc.DataSource = table;
				doc.Document.Name = "01";
				doc.GroupNo = i2 + 1;
				doc.GroupCount = t2;
				doc.Zoom(_paperKind);
				doc.ZoomFont(_zoomFont);
				doc.SetMargins(_paperMargins.Left / 100.0f,
					_paperMargins.Top / 100.0f,
					_paperMargins.Right / 100.0f,
					_paperMargins.Bottom / 100.0f);
				doc.Run();
				// Overwritten on each pass, so the interleave below uses the last group's page
				// count and indexes that many pages of every group.
				maxPageCount = doc.Document.Pages.Count;
				docs.Add(doc.Document);
			}
			// Pages are interleaved by index. With two groups of three pages the order is G1P1,
			// G2P1, G1P2, G2P2, G1P3, G2P3, so the column groups for the same rows follow each
			// other.
			for (int i3 = 0; i3 < maxPageCount; i3++)
			{
				foreach(Document doc in docs)
				{
					d.Pages.Add(doc.Pages[i3]);
				}
			}
			d.Name = "01";

			prj.ActiveReports.Add(d);

			// _cur is incremented before the event so listeners see this report as finished.
			e = new ReportEventArgs(_count, ++_cur, "01表生成完毕...", 1, 1, "报表生成完毕...");
			OnReportProcess(e);
			return true;
		}

		/// <summary>
		/// Merges a tree row into the section table, keyed on 父序号 plus 名称. A node with the same
		/// name under the same parent number in several projects of one type therefore shares a
		/// row. Each project's amount goes into its own column, while 总数量 and 合计 accumulate and 备注
		/// is joined with a space. Example: two 路基 projects each with 金额 50000 give 5 in each
		/// column and 合计 10. Single quotes are doubled for the filter expression.
		/// </summary>
		private void AddR01Row(DataTable table, DataRow r, string colName)
		{
			int pid = (int)r["父序号"];	//父序号一致
			string name = r["名称"].ToString();	//工程或费用名称一致
			DataRow[] rows = table.Select("父序号=" + pid.ToString() + " AND 工程或费用名称='" + name.Replace("'", "''") + "'");
			if(rows.Length > 0)
			{
				rows[0][colName] = ConvertDoubleType(r["金额"])/10000;
				
				rows[0]["总数量"] = ConvertDoubleType(rows[0]["总数量"]) + ConvertDoubleType(r["数量"]);
				rows[0]["合计"] = ConvertDoubleType(rows[0]["合计"]) + ConvertDoubleType(r["金额"]) / 10000;
				rows[0]["备注"] = rows[0]["备注"] + " " + r["备注"].ToString();
			}
			else
			{
				// A new row keeps the 标识号, 序号 and 父序号 of the first project that had this node.
				// Later projects only add into it.
				DataRow rr = table.NewRow();
				
				rr["标识号"] = r["标识号"];
				rr["序号"] = r["序号"];
				rr["父序号"] = r["父序号"];
				rr["排序号"] = r["排序号"];
				
				rr["项次"] = r["编号"];
				rr["工程或费用名称"] = r["名称"];
				rr["单位"] = r["单位"];
				rr[colName] = ConvertDoubleType(r["金额"]) / 10000;
				rr["总数量"] = r["数量"];
				rr["合计"] = ConvertDoubleType(r["金额"]) / 10000;
				rr["备注"] = r["备注"];
				
				table.Rows.Add(rr);
			}
		}

		/// <summary>
		/// Same pre-order walk as SortProjectTree, but it also rewrites 排序号 as 1, 2, 3 within each
		/// sibling group. The write goes to the source row before its ItemArray is copied. Example:
		/// siblings with 排序号 2, 5 and 1000 become 1, 2 and 3. Renumbering does not change the order
		/// because Select has already returned the sorted array.
		/// </summary>
		private DataTable SortR01Tree(DataTable treeTable)
		{
			DataTable sortedTable = treeTable.Clone();
			
			DataRow[] rows = treeTable.Select("父序号=" + 0, "排序号");
			int index = 1;
			foreach(DataRow r in rows)
			{
				r["排序号"] = index++;
				sortedTable.Rows.Add(r.ItemArray);
				RecurseR01TreeChildren(sortedTable, treeTable, (int)r["序号"]);
			}
			
			return sortedTable;
		}

		private void RecurseR01TreeChildren(DataTable sortedTable, DataTable treeTable, int parentId)
		{
			if (sortedTable == null || treeTable == null) return;

			DataRow[] rows = treeTable.Select("父序号=" + parentId.ToString(), "排序号");
			int index = 1;
			foreach(DataRow r in rows)
			{
				r["排序号"] = index++;
				sortedTable.Rows.Add(r.ItemArray);
				RecurseR01TreeChildren(sortedTable, treeTable, (int)r["序号"]);
			}
		}

		/// <summary>
		/// One report row per tree node in pre-order. Depth picks the code column; 总数量 is shown as
		/// "数量1" or "数量1 / 数量2"; 金额 is divided by 10000; and the share is multiplied by 100, so
		/// 0.125 becomes 12.5. Header fields come from the project's own properties rather than the
		/// solution's.
		/// </summary>
		private bool BuildR02(ProjectFile f)
		{
			if(f == null) return false;

			ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成02表...", 1, 0, "准备生成数据...");
			OnReportProcess(e);

			TableProposeAssessR02 r02 = new TableProposeAssessR02();

			//排序化树
			ProjectTreeTable sortedTable = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);

			//整理工程树
			foreach(DataRow r in sortedTable.Rows)
			{
				// Each call scans the table and recurses up to the root, so the cost grows with
				// rows times depth.
				int tier = GetProjectTreeTier(sortedTable, (int)r["序号"]);

				DataRow n = r02.NewRow();
				if(tier == T2)
				{
					n["项"] = r["编号"].ToString();
				}
				else if(tier == T3)
				{
					n["目"] = r["排序号"].ToString();
				}
				else if(tier == T4)
				{
					n["节"] = r["排序号"].ToString();
				}
				n["工程或费用名称"] = r["名称"];
				n["单位"] = r["单位"];
				
				// A 数量2 that is DBNull or zero leaves only 数量1.
				if(ConvertDoubleType(r["数量2"]) == 0)
				{
					n["总数量"] = r["数量1"].ToString();
				}
				else
				{
					n["总数量"] = r["数量1"].ToString() + " / " + r["数量2"].ToString();
				}

				n["预算金额"] = ConvertDoubleType(r["金额"])/10000;
				n["技术经济指标"] = r["技术经济指标显示"];
				n["各项费用比例"] = ConvertDoubleType(r["各项费用比例"])*100;
				n["备注"] = r["备注"];
				
				r02.Rows.Add(n);
			}

			r02.AcceptChanges();

			//构造报表
			DataRow p = f.Tables["工程属性"].Rows[0];

			ProjectPropertyBag bag = new ProjectPropertyBag();
			bag.Name =  _solution.Property.项目名称;
			bag.Range = p["编制范围"].ToString();
			bag.Maker = p["编制人"].ToString();
			bag.Auditor = p["复核人"].ToString();

			ProposeAssess02A4 doc = new ProposeAssess02A4();
			doc.ShowPrintDate = _printDate;
			doc.ReportTitle = GetReportTitle(f, "02");
			doc.ReportName = "02";
			doc.SetProjectInfo(bag);
			doc.DataSource = r02;
			doc.Document.Name = "02";
			doc.Zoom(_paperKind);
			doc.ZoomFont(_zoomFont);
			doc.SetMargins(_paperMargins.Left / 100.0f,
				_paperMargins.Top / 100.0f,
				_paperMargins.Right / 100.0f,
				_paperMargins.Bottom / 100.0f);
			doc.Run();
			f.ActiveReports.Add(doc.Document);

			e = new ReportEventArgs(_count, ++_cur, "02表生成完毕...", 1, 1, "报表生成完毕...");
			OnReportProcess(e);
			return true;
		}

		/// <summary>
		/// Counts levels up to a root. A row with 父序号 0 is depth 1; node 7 with parent 3, where 3
		/// has parent 0, gives 1 + depth(3) = 2. An id that is not found leaves pid at 0 and
		/// returns 1.
		/// </summary>
		private int GetProjectTreeTier(ProjectTreeTable projectTree , int curId)
		{
			int result = 1;
			int pid = 0;

			foreach(DataRow r in projectTree.Rows)
			{
				if(r["序号"].ToString() == curId.ToString())
				{
					pid = (int)r["父序号"];
					break;
				}
			}

			if(pid != 0)
			{
				result += GetProjectTreeTier(projectTree, pid);
			}
			return result;
		}

		/// <summary>
		/// Maps 1 to 20 to Chinese numerals; 0, negatives and values above 20 return an empty
		/// string.
		/// </summary>
		private string GetChineseNumber(int num)
		{
			string[] word = {
								"零", 
								"一", "二", "三", "四", "五", 
								"六", "七", "八", "九", "十",
								"十一", "十二", "十三", "十四", "十五", 
								"十六", "十七", "十八", "十九", "二十"
							};
			if(num > 0 && num < word.Length)
			{
				return word[num];
			}
			return string.Empty;
		}

		/// <summary>
		/// Rows are the project's resources, except 资源代号 "999". Columns are the non-read-only
		/// children of the GUID1 node, and each column sums resource quantities from every ration
		/// under that child's leaves. If the GUID1 node is missing, it returns false before adding
		/// a document or raising the closing event.
		/// </summary>
		private bool BuildR03(ProjectFile f, int dynColCount)
		{
			if(f == null || dynColCount == 0) return false;

			ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成03表...", 1, 0, "准备生成数据...");
			OnReportProcess(e);

			TableProposeAssessR03 r03 = new TableProposeAssessR03();
			
			// r03 序号 starts as the resource 序号. AddResourceQuantityToR03 and the later renumbering
			// depend on it, so the renumbering must stay after the quantity pass.
			DataView rows = new DataView(f.Tables["资源"]);
			rows.Sort = "序号";
			foreach (DataRowView row in rows)
			{
				DataRow nr = r03.NewRow();
				nr["序号"] = row.Row["序号"];
				nr["规格名称"] = row.Row["名称"];
				nr["单位"] = row.Row["单位"];

				if(row["资源代号"].ToString() != "999")//筛掉定额基价行
				{
					r03.Rows.Add(nr);
				}
			}

			//sorted tree
			ProjectTreeTable sortedTable = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);

			//一共3层：该方案（120）/路基或路面/路基类别
			//筛选列(只能钻取3层，其中工程树非叶结点应该只读)

			//取路基～～～～～～～～～～～～～～～～～～

			string curId = GUID1;
			DataRow[] refRows = sortedTable.Select("标识号='" + curId + "'");
			if(refRows == null || refRows.Length == 0) return false;

			// Direct children only. Deeper nodes are reached through RecursiveGetLeaves.
			DataRow[] leaves = sortedTable.Select("父序号=" + refRows[0]["序号"].ToString());

			ArrayList colNames = new ArrayList();
			foreach(DataRow r in leaves)
			{
				// Read-only children get no column and their rations are not counted.
				if((bool)r["只读"] == true) continue;

				ProjectTreeTable curTable = new ProjectTreeTable();
				// Collects the leaf descendants of this child, or the child itself when it has no
				// children.
				RecursiveGetLeaves(sortedTable, curTable, r);

				//增加列项
				string name = r["名称"].ToString();
				DataColumn col = r03.Columns.Add(name, typeof(System.Double));
				colNames.Add(name);

				//drill down to the leaves
				foreach(DataRow rx in curTable.Rows)
				{
					//找到此树结点下的所有定额
					DataRow[] cr = f.Tables["定额计算表"].Select("树节点序号=" + rx["序号"].ToString());
					//pick-up每一个定额
					foreach(DataRow re in cr)
					{
						//加资源数据到该列中
						AddResourceQuantityToR03(f, (int)re["定额序号"], r03, col.ColumnName);
					}
				}
			}

			//计算总计
			foreach(DataRow r in r03.Rows)
			{
				double total = 0;
				// Sums column index 6 and every later column, which include the per-item columns
				// appended above. A change to the fixed columns of TableProposeAssessR03 moves
				// this range.
				for(int i = 6; i < r03.Columns.Count; i++)
				{
					total += ConvertDoubleType(r[i]);
				}
				r["总数量"] = total;
			}

			//价格表给出的辅料～～～～～～～～～～～～～～～～～～

			//价格文件
			XmlFile priceFile = GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
			// When the price file is found, each row whose name matches 材料价格计算表 and whose loss
			// rate is non-zero gets that loss added. Example: 总数量 200 at rate 2 gives a loss of 4
			// and a 总数量 of 204.
			if(priceFile != null)
			{
				DataTable materialTable = priceFile.Tables["材料价格计算表"];
				//引用：场外运输损耗率(%)
				foreach(DataRow r in r03.Rows)
				{
					// Matches on name only and uses the first match.
					DataRow[] rx = materialTable.Select("名称='" + r["规格名称"].ToString().Replace("'", "''") + "'");
					if(rx.Length > 0)
					{
						double normTrans = ConvertDoubleType(rx[0]["场外运输损耗率"]);
						if(normTrans != 0)
						{
							r["场外运输损耗率(%)"] = normTrans;
							r["场外运输损耗量"] = ConvertDoubleType(r["场外运输损耗率(%)"]) * ConvertDoubleType(r["总数量"]) * 0.01;
							r["总数量"] = ConvertDoubleType(r["总数量"]) + ConvertDoubleType(r["场外运输损耗量"]);							
						}
					}
				}
			}

			//设置序号
			int sub = 1;
			// Renumbers rows 1, 2, 3 after filtering, replacing the resource ids used for matching
			// above.
			foreach(DataRow r in r03.Rows)
			{
				r["序号"] = sub.ToString();
				sub++;
			}

			r03.AcceptChanges();

			//构造报表
			DataRow p = f.Tables["工程属性"].Rows[0];

			ProjectPropertyBag bag = new ProjectPropertyBag();
			bag.Name =  _solution.Property.项目名称;
			bag.Range = p["编制范围"].ToString();
			bag.Maker = p["编制人"].ToString();
			bag.Auditor = p["复核人"].ToString();

			Document d = new Document();
			ArrayList docs = new ArrayList();
			int maxPageCount = 0;

			// This is the ceiling of n / k, with no extra total slot: with k = 8, 5 or 8 columns
			// give 1 group and 9 give 2. With no columns there are 0 groups, and an empty "03"
			// document is added.
			int t2 = (colNames.Count + dynColCount - 1) / dynColCount;
			for (int i2 = 0; i2 < t2; i2++)
			{
				string[] cols = new string[dynColCount];
				for (int m = 0; m < dynColCount; m++)
				{
					int k2 = i2 * dynColCount + m; 
					if (k2 < colNames.Count)
					{
						cols[m] = colNames[k2].ToString();
					}
				}
				ProposeAssess03A4 doc = new ProposeAssess03A4(cols);
				doc.ShowPrintDate = _printDate;
				doc.ReportTitle = GetReportTitle(f, "03");
				doc.ReportName = "03";
				doc.SetProjectInfo(bag);
				doc.DataSource = r03;
				doc.Document.Name = "03";
				doc.GroupNo = i2 + 1;
				doc.GroupCount = t2;
				doc.Zoom(_paperKind);
				doc.ZoomFont(_zoomFont);
				doc.SetMargins(_paperMargins.Left / 100.0f,
					_paperMargins.Top / 100.0f,
					_paperMargins.Right / 100.0f,
					_paperMargins.Bottom / 100.0f);
				doc.Run();
				maxPageCount = doc.Document.Pages.Count;
				docs.Add(doc.Document);
			}
			for (int i3 = 0; i3 < maxPageCount; i3++)
			{
				foreach(Document doc in docs)
				{
					d.Pages.Add(doc.Pages[i3]);
				}
			}
			d.Name = "03";

			f.ActiveReports.Add(d);

			e = new ReportEventArgs(_count, ++_cur, "03表生成完毕...", 1, 1, "报表生成完毕...");
			OnReportProcess(e);

			return true;
		}

		/// <summary>
		/// Adds 资源数量 × 工程量 of this ration to colName for each r03 row whose 序号 equals the resource
		/// id. Example: 资源数量 0.5 and 工程量 120 add 60. It returns silently when the ration is missing
		/// from 定额计算表 or 定额.
		/// </summary>
		private void AddResourceQuantityToR03(ProjectFile f, int rationId, DataTable r03, string colName)
		{
			DataRow[] rationRows = f.Tables["定额计算表"].Select("定额序号=" + rationId.ToString());
			if(rationRows.Length == 0) return;

			DataRow[] rations = f.Tables["定额"].Select("序号=" + rationId.ToString());
			if(rations.Length == 0) return;

			// Uses the 工程量 from the first 定额计算表 row of this ration.
			double unit = ConvertDoubleType(rationRows[0]["工程量"]);

			//查定额表
			DataRow[] ra = f.Tables["定额资源"].Select("定额序号=" + rationId.ToString());

			//中间表中查
			foreach(DataRow r in ra)
			{
				int resId = (int)r["资源序号"];
				double norm = ConvertDoubleType(r["资源数量"]) * unit;

				//r03
				DataRow[] or03 = r03.Select("序号='" + resId.ToString() + "'");
				foreach(DataRow ro in or03)
				{
					ro[colName] = ConvertDoubleType(ro[colName]) + norm;
				}
			}
		}

		/// <summary>
		/// Lists the leaves under the GUID5 and GUID6 nodes. Each leaf's amount is the sum of 建安工程费
		/// in 定额计算表 plus 金额 in 数量计算表 and 公式计算表 for that tree node. Non-read-only leaves are
		/// followed by detail rows from those three tables.
		/// </summary>
		private bool BuildR04(ProjectFile f)
		{
			if(f == null) return false;

			ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成04表...", 1, 0, "准备生成数据...");
			OnReportProcess(e);

			TableProposeAssessR04 r04 = new TableProposeAssessR04();
			
			//排序工程树
			ProjectTreeTable all = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable sortedTable = new ProjectTreeTable();

			DataRow[] rowsRoad = all.Select("标识号='" + GUID5 + "' OR 标识号='" + GUID6 + "'");
			for(int i = 0; i < rowsRoad.Length; i++)
			{
				RecursiveGetLeaves(all, sortedTable, rowsRoad[i]);
			}

			//计算数据(费用系统计算表)
			DataTable fee = f.Tables["定额计算表"];
			DataTable quo = f.Tables["数量计算表"];
			DataTable fom = f.Tables["公式计算表"];

			//初始化中间数据
			int count = 1;
			
			string fieldn = "";	
			string condin = "";
			string fieldq = "";
			string condiq = "";
			string fieldf = "";
			string condif = "";

			foreach(DataRow r in sortedTable.Rows)
			{
				//添加费用行
				DataRow n = r04.NewRow();
				n["序号"] = GetChineseNumber(count);
				n["费用名称"] = r["名称"];
				n["说明及计算式"] = "";

				fieldn = "Sum(建安工程费)";
				condin = "树节点序号=" + r["序号"].ToString();
				// Compute returns DBNull when no rows match, which ConvertDoubleType turns into 0.
				n["金额(元)"] = ConvertDoubleType(fee.Compute(fieldn, condin));

				fieldq = "Sum(金额)";
				condiq = "树节点序号=" + r["序号"].ToString();
				n["金额(元)"] = (double)n["金额(元)"] + ConvertDoubleType(quo.Compute(fieldq, condiq));

				fieldf = "Sum(金额)";
				condif = "树节点序号=" + r["序号"].ToString();
				n["金额(元)"] = (double)n["金额(元)"] + ConvertDoubleType(fom.Compute(fieldf, condif));

				n["备注"] = r["备注"];
				
				if((bool)r["只读"] == false)
				{
					r04.Rows.Add(n);
				
					int subId = 1;
					//获取定额添加到其下
					AddRationComputeItemsToR06(r04, fee, (int)r["序号"], ref subId);
					AddQuantityComputeItemsToR06(r04, quo, (int)r["序号"], ref subId);
					AddFormulaComputeItemsToR06(r04, fom, (int)r["序号"], ref subId);
				}
				// count also advances for read-only leaves, which are not added. If the second
				// leaf is read-only, the numerals shown are 一 and 三.
				count++;
			}

			r04.AcceptChanges();

			//构造报表
			DataRow p = f.Tables["工程属性"].Rows[0];

			ProjectPropertyBag bag = new ProjectPropertyBag();
			bag.Name =  _solution.Property.项目名称;
			bag.Range = p["编制范围"].ToString();
			bag.Maker = p["编制人"].ToString();
			bag.Auditor = p["复核人"].ToString();

			ProposeAssess04A4 doc = new ProposeAssess04A4();
			doc.ShowPrintDate = _printDate;
			doc.ReportTitle = GetReportTitle(f, "04");
			doc.ReportName = "04";
			doc.SetProjectInfo(bag);
			doc.DataSource = r04;
			doc.Document.Name = "04";
			doc.Zoom(_paperKind);
			doc.ZoomFont(_zoomFont);
			doc.SetMargins(_paperMargins.Left / 100.0f,
				_paperMargins.Top / 100.0f,
				_paperMargins.Right / 100.0f,
				_paperMargins.Bottom / 100.0f);
			doc.Run();
			f.ActiveReports.Add(doc.Document);

			e = new ReportEventArgs(_count, ++_cur, "04表生成完毕...", 1, 1, "报表生成完毕...");
			OnReportProcess(e);

			return true;
		}

		/// <summary>
		/// Appends one row per 定额计算表 row of the tree node, with its 工程名称 and 建安工程费, numbered from
		/// subId.
		/// </summary>
		private void AddRationComputeItemsToR06(DataTable des, DataTable src, int treeId, ref int subId)
		{
			DataRow[] rows = src.Select("树节点序号=" + treeId.ToString());
			foreach(DataRow r in rows)
			{
				DataRow n = des.NewRow();
				n["序号"] = subId.ToString();
				n["费用名称"] = r["工程名称"];
				n["说明及计算式"] = "";
				n["金额(元)"] = r["建安工程费"];
				des.Rows.Add(n);
				subId++;
			}
		}

		/// <summary>
		/// Appends 数量计算表 rows, writing the working as "数量x单价", for example "12x35.5".
		/// </summary>
		private void AddQuantityComputeItemsToR06(DataTable des, DataTable src, int treeId, ref int subId)
		{
			DataRow[] rows = src.Select("树节点序号=" + treeId.ToString());
			foreach(DataRow r in rows)
			{
				DataRow n = des.NewRow();
				n["序号"] = subId.ToString();
				n["费用名称"] = r["名称"];
				n["说明及计算式"] = r["数量"].ToString() + "x" + r["单价"].ToString();
				n["金额(元)"] = r["金额"];
				des.Rows.Add(n);
				subId++;
			}
		}

		/// <summary>
		/// Appends 公式计算表 rows with their formula text and 备注.
		/// </summary>
		private void AddFormulaComputeItemsToR06(DataTable des, DataTable src, int treeId, ref int subId)
		{
			DataRow[] rows = src.Select("树节点序号=" + treeId.ToString());
			foreach(DataRow r in rows)
			{
				DataRow n = des.NewRow();
				n["序号"] = subId.ToString();
				n["费用名称"] = r["名称"];
				n["说明及计算式"] = r["计算公式"];
				n["金额(元)"] = r["金额"];
				n["备注"] = r["备注"];
				des.Rows.Add(n);
				subId++;
			}
		}

		/// <summary>
		/// Appends leaf rows to des in depth-first order. Rows are copied by ItemArray, so des must
		/// have the same column layout as src.
		/// </summary>
		private void RecursiveGetLeaves(DataTable src, DataTable des, DataRow row)
		{
			DataRow[] rows = src.Select("父序号=" + row["序号"].ToString());
			if(rows.Length == 0)
			{
				des.Rows.Add(row.ItemArray);
			}
			else
			{
				foreach(DataRow r in rows)
				{
					RecursiveGetLeaves(src, des, r);
				}
			}
		}

		/// <summary>
		/// Builds one sub-report for each non-read-only leaf under the GUID1 node that has at least
		/// one ration. The sub-reports are concatenated and the combined document is then
		/// page-numbered. If the GUID1 node is missing, an empty "05" document is still added.
		/// </summary>
		private bool BuildR05(ProjectFile f, int dynColCount)
		{
			if(f == null) return false;

			ProjectTreeTable sortedTable = SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable madeTable = new ProjectTreeTable();
			
			DataRow[] p = sortedTable.Select("标识号='" + GUID1 + "'");
			if(p.Length > 0)
			{
				RecursiveGetLeaves(sortedTable, madeTable, p[0]);
			}

			ArrayList dynamicFields = new ArrayList();
			DataTable rTable = f.Tables["定额计算表"];
			int sub = 0;
			// Progress total counts every leaf, but sub advances only for leaves that have
			// rations.
			int total = madeTable.Rows.Count;

			ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成05表...", total, 0, "准备生成数据...");
			OnReportProcess(e);

			foreach(DataRow r in madeTable.Rows)
			{
				if((bool)r["只读"] == true) continue;

				TableProposeAssessR05 r05 = new TableProposeAssessR05();
				TableProposeAssessR05_A r05_A = new TableProposeAssessR05_A();
				DataRow[] rationRows = rTable.Select("树节点序号=" + r["序号"].ToString());
				ArrayList dynamicFields2 = new ArrayList();
				// Filled by BuildR05Tables with the leaf's sums of 人工费, 材料费, 机械使用费, 直接工程费 and
				// 定额直接工程费.
				double[] sumFields = new double[5];
				if (rationRows.Length > 0)
				{
					BuildR05Tables(f, rationRows, dynamicFields2, ref sumFields, r05, r05_A);

					//按序号升序排列
					DataView dv = new DataView(r05);
					dv.Sort = "序号";
					DataTable newResourceTable = r05.Clone();

					DataRow sumRow = newResourceTable.NewRow();
					int i = 1;
					foreach (DataRowView drv in dv)
					{
						if (drv["工料机名称"].ToString() != "定额基价")
						{
							DataRow dr = newResourceTable.Rows.Add(drv.Row.ItemArray);
							dr["序号"] = i++;
						}
						else
						{
							sumRow.ItemArray = drv.Row.ItemArray;
							sumRow["序号"] = System.DBNull.Value;
						}
					}
					newResourceTable.Rows.Add(sumRow);
					newResourceTable.AcceptChanges();

					e = new ReportEventArgs(_count, _cur, "正在生成05表...", total, sub++, "正在生成[" + r["名称"].ToString() + "]...");
					OnReportProcess(e);

					Document doc = BuildR05Document(f, r["名称"].ToString(), dynamicFields2, sumFields, newResourceTable, r05_A, dynColCount);	//为每个工程项目产生报表
					dynamicFields.Add(doc);
				}
			}

			e = new ReportEventArgs(_count, _cur, "正在生成05表...", total, sub, "正在合并报表...");
			OnReportProcess(e);
			//轮循每项工程的报表，按顺序合并到单一报表里
			Document destination = new Document();
			destination.Name = "05";
			foreach (Document doc in dynamicFields)
			{
				// Each leaf's pages are appended whole, one leaf after another. Interleaving
				// happens only inside BuildR05Document.
				destination.Pages.AddRange(doc.Pages);
			}

			// This layout is never run. It is set up with the same paper, font and margins only so
			// its font and page-number rectangles match the merged pages.
			ProposeAssess05A4 dummy = new ProposeAssess05A4();
			dummy.Zoom(_paperKind);
			dummy.ZoomFont(_zoomFont);
			dummy.SetMargins(_paperMargins.Left / 100.0f,
				_paperMargins.Top / 100.0f,
				_paperMargins.Right / 100.0f,
				_paperMargins.Bottom / 100.0f);
			// Numbering runs after the merge so it spans all leaves; documents of 2, 1 and 2 pages
			// are numbered 1 to 5 of 5.
			DrawPageNumber(destination, dummy.Font, dummy.PageNoRect, dummy.PageTotalRect);	//画页码
			
			//加入新报表
			f.ActiveReports.Add(destination);

			e = new ReportEventArgs(_count, ++_cur, "05表生成完毕...", total, sub, "报表生成完毕...");
			OnReportProcess(e);
			return true;
		}

		/// <summary>
		/// Stamps every page with its 1-based number and the document's page count, in black
		/// centred text inside the given rectangles.
		/// </summary>
		private void DrawPageNumber(Document doc, Font font, RectangleF pageNoRect, RectangleF pageTotalRect)
		{
			int pageTotal = doc.Pages.Count;
			int pageNo = 1;

			foreach (Page page in doc.Pages)
			{
				page.ForeColor = System.Drawing.Color.Black;
				page.TextAlignment = DataDynamics.ActiveReports.TextAlignment.Center;
				page.VerticalTextAlignment = DataDynamics.ActiveReports.VerticalTextAlignment.Middle;
				
				page.Font = font;
				page.DrawText(pageNo.ToString(), pageNoRect);
				page.DrawText(pageTotal.ToString(), pageTotalRect);

				pageNo++;
			}
		}

		/// <summary>
		/// dynamicFields holds three names per ration, so with a dynColCount of 12 each group shows
		/// four rations. nr05_A gets dynColCount/3 header rows copied from the matching ration rows
		/// of r05_A. The last group also receives the total columns and the total header row.
		/// </summary>
		private Document BuildR05Document(ProjectFile f, string projectName, ArrayList dynamicFields, double[] sumFields, DataTable r05, DataTable r05_A, int dynColCount)
		{
			DataRow p = f.Tables["工程属性"].Rows[0];

			ProjectPropertyBag bag = new ProjectPropertyBag();
			bag.Name = projectName;
			bag.Range = p["编制范围"].ToString();
			bag.Maker = p["编制人"].ToString();
			bag.Auditor = p["复核人"].ToString();

			Document d = new Document();
			ArrayList docs = new ArrayList();
			int maxPageCount = 0;

			// Same (n + k) / k rule as 01. With k = 12, three rations give 9 fields and 1 group,
			// and four rations give 12 fields and 2 groups. Because n is a multiple of 3, the last
			// triple of the last group is always free.
			int t2 = (dynamicFields.Count + dynColCount) / dynColCount;
			for (int i2 = 0; i2 < t2; i2++)
			{
				TableProposeAssessR05_A nr05_A = new TableProposeAssessR05_A();
				string[] fields = new string[dynColCount];
				for (int m = 0; m < dynColCount; m++)
				{
					int k2 = i2 * dynColCount + m; 
					if (k2 < dynamicFields.Count)
					{
						fields[m] = dynamicFields[k2].ToString();
					}
				}

				int total2 = dynColCount/3;
				int curCount;
				//构造表头
				for(int l = 0; l<total2; l++)
				{
					// Index of the ration in r05_A; for example group 1, header row 2 gives 4 + 2
					// = 6.
					curCount = i2*dynColCount/3 + l;
					nr05_A.Rows.Add(nr05_A.NewRow());
					if (curCount < dynamicFields.Count/3)
					{
						// A row is added blank first and then filled, so header rows past the last
						// ration stay empty.
						nr05_A.Rows[l].ItemArray = r05_A.Rows[curCount].ItemArray;
					}
				}

				//构造合计行
				if(i2 == t2 - 1)
				{
					// Slots 9 to 11 and header row 3 are the last column triple and the last
					// header row when dynColCount is 12, the value BuildReports passes.
					fields[9] = "F255153A-3EDC-41A8-AE68-3A4C9246D433_指标";
					fields[10] = "F255153A-3EDC-41A8-AE68-3A4C9246D433_数量";
					fields[11] = "F255153A-3EDC-41A8-AE68-3A4C9246D433_金额";

					// The last row of r05_A is the 合计 row added by BuildR05Tables.
					nr05_A.Rows[3].ItemArray = r05_A.Rows[r05_A.Rows.Count - 1].ItemArray;
				}

				ProposeAssess05A4 doc = new ProposeAssess05A4(fields, sumFields, nr05_A);
				doc.ShowPrintDate = _printDate;
				doc.ReportTitle = GetReportTitle(f, "05");
				doc.ReportName = "05";
				doc.SetProjectInfo(bag);
				doc.DataSource = r05;
				doc.Document.Name = "05";
				doc.Zoom(_paperKind);
				doc.ZoomFont(_zoomFont);
				doc.SetMargins(_paperMargins.Left / 100.0f,
					_paperMargins.Top / 100.0f,
					_paperMargins.Right / 100.0f,
					_paperMargins.Bottom / 100.0f);
				doc.Run();
				// As in BuildR01, the interleave uses the last group's page count.
				maxPageCount = doc.Document.Pages.Count;
				docs.Add(doc.Document);
			}
			for (int i3 = 0; i3 < maxPageCount; i3++)
			{
				foreach(Document doc in docs)
				{
					d.Pages.Add(doc.Pages[i3]);
				}
			}
			d.Name = "05";

			return d;
		}

		/// <summary>
		/// For each ration row, this adds a header row to r05_A and accumulates the five sums and
		/// four totals. It also adds three uniquely named columns to r05 and spreads that ration's
		/// resources into them. Resource rows are shared across rations by name and unit. Their
		/// per-ration values sit in the new columns and their running totals in the fixed
		/// F255153A-… columns, which are not added here and so come from the table's own schema.
		/// </summary>
		private void BuildR05Tables(ProjectFile f, DataRow[] rationRows, ArrayList dynamicFields, ref double[] sumFields, DataTable r05, DataTable r05_A)
		{
			ProjectManager pm = new ProjectManager();

			//合计字段
			double totalDirectConstructionFee = 0;
			double totalOtherEngineeringFee = 0;
			double totalGeneralExpense = 0;
			double totalOtherEngineeringFeeAndGeneralExpense = 0;

			//处理定额数据
			foreach (DataRow rationRow in rationRows)
			{
				int rationId = System.Convert.ToInt32(rationRow["定额序号"]);
				double num = ConvertDoubleType(rationRow["工程量"]);

				DataRow nRow = r05_A.NewRow();
				nRow["工程项目"] = rationRow["项目"].ToString();
				nRow["工程细目"] = rationRow["工程名称"].ToString();
				nRow["指标单位"] = rationRow["单位"].ToString();
				nRow["指标表号"] = FormatRationNo(rationRow["定额代号"].ToString(), rationRow["调整状态"].ToString());
				nRow["工程数量"] = num.ToString();
				nRow["直接费"] = ConvertDoubleType(rationRow["直接费"]);
				nRow["其他工程费"] = ConvertDoubleType(rationRow["其他工程费"]);
				nRow["其他工程费费率"] = ConvertDoubleType(rationRow["其他工程指标"]);
				nRow["综合费用"] = ConvertDoubleType(rationRow["综合费用"]);
				nRow["综合费率"] = ConvertDoubleType(rationRow["综合费率"]);
				nRow["直接工程费与间接费合计"] = 
					ConvertDoubleType(rationRow["直接工程费"]) + ConvertDoubleType(rationRow["间接费"]);

				r05_A.Rows.Add(nRow);

				sumFields[0] += ConvertDoubleType(rationRow["人工费"]);
				sumFields[1] += ConvertDoubleType(rationRow["材料费"]);
				sumFields[2] += ConvertDoubleType(rationRow["机械使用费"]);
				sumFields[3] += ConvertDoubleType(rationRow["直接工程费"]);
				sumFields[4] += ConvertDoubleType(rationRow["定额直接工程费"]);

				totalDirectConstructionFee += ConvertDoubleType(nRow["直接费"]);
				totalOtherEngineeringFee += ConvertDoubleType(nRow["其他工程费"]);
				totalGeneralExpense += ConvertDoubleType(nRow["综合费用"]);
				totalOtherEngineeringFeeAndGeneralExpense += ConvertDoubleType(nRow["直接工程费与间接费合计"]);

				// A fresh GUID prefix per ration keeps the column names distinct even when two
				// rations share a code.
				string norm = System.Guid.NewGuid().ToString();

				// 构造动态字段
				r05.Columns.Add(norm + "_指标", typeof(System.Double)); // 定额的资源指标
				r05.Columns.Add(norm + "_数量", typeof(System.Double)); // 定额的资源指标*工程量数值
				r05.Columns.Add(norm + "_金额", typeof(System.Double)); // 定额的资源指标*工程量数值*单价

				dynamicFields.Add(norm + "_指标");
				dynamicFields.Add(norm + "_数量");
				dynamicFields.Add(norm + "_金额");

				Ration r = pm.ReadRation(f, rationId);
				foreach (DataRow res in r.Tables["资源"].Rows)
				{
					string resName = res["名称"].ToString();
					string resUnit = res["单位"].ToString();
					double resPrice = ConvertDoubleType(res["预算单价"]);
					double resNorm = r.GetResourceQuantity((int)res["序号"]);

					// Matches on both name and unit, with quotes escaped. A resource introduced by
					// an earlier ration keeps that ration's 序号.
					DataRow[] resRows = r05.Select("工料机名称='" + resName.Replace("'", "''") + "' AND 单位='" + resUnit.Replace("'", "''") + "'");
					if (resRows.Length > 0)
					{
						resRows[0][norm + "_指标"] = resNorm;
						// Example: 指标 0.8, 工程量 50 and 单价 10 store 0.8, 40 and 400.
						resRows[0][norm + "_数量"] = resNorm * num;
						resRows[0][norm + "_金额"] = resNorm * num * resPrice;

						resRows[0]["F255153A-3EDC-41A8-AE68-3A4C9246D433_数量"] = ConvertDoubleType(resRows[0]["F255153A-3EDC-41A8-AE68-3A4C9246D433_数量"]) + resNorm * num;
						resRows[0]["F255153A-3EDC-41A8-AE68-3A4C9246D433_金额"] = ConvertDoubleType(resRows[0]["F255153A-3EDC-41A8-AE68-3A4C9246D433_金额"]) + resNorm * num * resPrice;
					}
					else
					{
						DataRow newResRow = r05.NewRow();
						newResRow["序号"] = (int)res["序号"];
						newResRow["工料机名称"] = resName;
						newResRow["单位"] = resUnit;
						newResRow["单价"] = resPrice;
						newResRow[norm + "_指标"] = resNorm;
						newResRow[norm + "_数量"] = resNorm * num;
						newResRow[norm + "_金额"] = resNorm * num * resPrice;

						// The new row's total columns are DBNull, so this just stores the first
						// quantity and amount.
						newResRow["F255153A-3EDC-41A8-AE68-3A4C9246D433_数量"] = ConvertDoubleType(newResRow["F255153A-3EDC-41A8-AE68-3A4C9246D433_数量"]) + resNorm * num;
						newResRow["F255153A-3EDC-41A8-AE68-3A4C9246D433_金额"] = ConvertDoubleType(newResRow["F255153A-3EDC-41A8-AE68-3A4C9246D433_金额"]) + resNorm * num * resPrice;

						r05.Rows.Add(newResRow);
					}
				}
			}

			//构造总计行
			DataRow sumRow = r05_A.NewRow();
			// The label goes in 指标单位 and the row is added last, which BuildR05Document relies on.
			sumRow["指标单位"] = "合计";
			sumRow["直接费"] = totalDirectConstructionFee;
			sumRow["其他工程费"] = totalOtherEngineeringFee;
			sumRow["综合费用"] = totalGeneralExpense;
			sumRow["直接工程费与间接费合计"] = totalOtherEngineeringFeeAndGeneralExpense;

			r05_A.Rows.Add(sumRow);

			r05.AcceptChanges();
			r05_A.AcceptChanges();
		}

		/// <summary>
		/// Splits the code on '0' and joins the non-empty pieces with '-', so "1020305" becomes
		/// "1-2-3-5". A non-empty status is appended as "改 " followed by the status, with no
		/// separator before it.
		/// </summary>
		private string FormatRationNo(string rationNo, string changedStatus)
		{
			string ration = rationNo;
			string[] cuts = ration.Split('0');

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < cuts.Length; i++)
			{
				if (cuts[i] != "")
					if (i < cuts.Length - 1)
						sb.Append(cuts[i] + "-");
					else
						sb.Append(cuts[i]);
			}

			if (changedStatus != "")
				sb.Append("改 " + changedStatus);

			return sb.ToString();
		}

		/// <summary>
		/// Lists the project's resources sorted by 序号, skips 定额基价 and numbers them 1, 2, 3. It then
		/// adds priced resources from the price file that are not yet listed, and pads the table to
		/// an even row count.
		/// </summary>
		private bool BuildR06(ProjectFile f)
		{
			if(f == null) return false;

			ReportEventArgs e = new ReportEventArgs(_count, _cur, "正在生成06表...", 1, 0, "准备生成数据...");
			OnReportProcess(e);

			TableProposeAssessR06 r06 = new TableProposeAssessR06();
			DataView resView = new DataView(f.Tables["资源"]);
			resView.Sort = "序号";

			int rindex = 1;
			foreach(DataRowView row in resView)
			{
				if(row["名称"].ToString() == "定额基价") continue;

				DataRow n = r06.NewRow();
					
				n["序号"] = rindex++;
				n["名称"] = row.Row["名称"];
				n["单位"] = row.Row["单位"];
				n["代号"] = row.Row["资源代号"];
				n["预算金额"] = row.Row["预算单价"];
					
				r06.Rows.Add(n);
			}

			AddAssistantResourcesToR06(r06, f);	//补充关键辅助材料到r06中

			//一般情况是奇数行
			if((r06.Rows.Count)/2f != (int)(r06.Rows.Count/2f))
			{
				r06.Rows.Add(r06.NewRow());
			}

			r06.AcceptChanges();

			//构造报表
			DataRow p = f.Tables["工程属性"].Rows[0];

			ProjectPropertyBag bag = new ProjectPropertyBag();
			bag.Name =  _solution.Property.项目名称;
			bag.Range = p["编制范围"].ToString();
			bag.Maker = p["编制人"].ToString();
			bag.Auditor = p["复核人"].ToString();

			ProposeAssess06A4 doc = new ProposeAssess06A4();
			doc.ShowPrintDate = _printDate;
			doc.ReportTitle = GetReportTitle(f, "06");
			doc.ReportName = "06";
			doc.SetProjectInfo(bag);
			doc.DataSource = r06;
			doc.Document.Name = "06";
			doc.Zoom(_paperKind);
			doc.ZoomFont(_zoomFont);
			doc.SetMargins(_paperMargins.Left / 100.0f,
				_paperMargins.Top / 100.0f,
				_paperMargins.Right / 100.0f,
				_paperMargins.Bottom / 100.0f);
			doc.Run();
			f.ActiveReports.Add(doc.Document);

			e = new ReportEventArgs(_count, ++_cur, "06表生成完毕...", 1, 1, "报表生成完毕...");
			OnReportProcess(e);

			return true;
		}

		/// <summary>
		/// Adds every price-file resource with a non-zero 预算单价 whose name and unit are not yet in
		/// r06. New rows continue the numbering and are marked 辅助资源. It does nothing when the file
		/// is missing or is not a PriceFile.
		/// </summary>
		private void AddAssistantResourcesToR06(DataTable r06, ProjectFile prj)
		{
			//选出该工程的价格文件
			string fileName = prj.Tables["工程属性"].Rows[0]["价格文件"].ToString();
			PriceFile price = GetPriceFile(fileName) as PriceFile;
			if(price == null) return;

			DataTable priceResource = price.Tables["资源"];

			string priceName;
			string priceUnit;
			double priceNum;
			foreach(DataRow r in priceResource.Rows)
			{
				priceName = r["名称"].ToString();
				priceUnit = r["单位"].ToString();
				priceNum = ConvertDoubleType(r["预算单价"]);

				if(r["名称"].ToString() == "定额基价") continue;

				// The check runs against r06 including rows just added, so a name and unit
				// repeated in the price file is added once.
				if(CheckResource(r06, priceName, priceUnit) == false && priceNum != 0)
				{
					DataRow n = r06.NewRow();
					n["序号"] = r06.Rows.Count + 1;
					n["代号"] = r["资源代号"];
					n["名称"] = priceName;
					n["单位"] = priceUnit;
					n["预算金额"] = priceNum;
					n["备注"] = "辅助资源";
					r06.Rows.Add(n);
				}
			}
		}

		/// <summary>
		/// Exact string match on both 名称 and 单位 with a linear scan.
		/// </summary>
		private bool CheckResource(DataTable src, string name, string unit)
		{
			bool is_Exist = false;
			foreach(DataRow r in src.Rows)
			{
				if(r["名称"].ToString() == name && r["单位"].ToString() == unit)
				{
					is_Exist = true;
					break;
				}
			}
			return is_Exist;
		}

		/// <summary>
		/// Does nothing when there are no subscribers. Subclasses can override it to see every
		/// progress step.
		/// </summary>
		protected virtual void OnReportProcess(ReportEventArgs e)
		{
			if(g != null)
				g(this, e);
		}
	}
}
