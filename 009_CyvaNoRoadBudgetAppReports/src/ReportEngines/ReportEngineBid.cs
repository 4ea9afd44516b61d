/*
 * Builds the bid and budget report documents for one project file of a loaded solution and stores
 * them in that file's ActiveReports collection. BuildReports finds the project file by its
 * descriptor id. It then either clears the collection and runs every builder in a fixed order, or
 * replaces only the document whose name equals ReportNo. Each builder reads the project's
 * DataTables (project tree, ration, quantity and formula calculation tables, resources,
 * amortization) and the solution's price and ratio files, fills a typed DataTable, binds it to a
 * report layout with the shared paper, font and margin settings, and runs it. Several builders
 * render one document per tree item or per column group and merge the pages into one named
 * Document. Progress is reported through ReportProcess using the shared _count and _cur counters.
 */
using System;
using DataDynamics.ActiveReports;
using System.Data;
using DataDynamics.ActiveReports.Document;
using System.Collections;
using CyvaNo.RoadBudgetApp.Reports.Data;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using System.Drawing;
using System.Drawing.Printing;
using CyvaNo.SystemTracer;


namespace CyvaNo.RoadBudgetApp.Reports.ReportEngines
{
	/// <summary>
	/// 报表引擎类
	/// </summary>
	public class ReportEngineBid : IReportEngine
	{
		#region 私有常量定义
		/// <summary>
		/// Compared with the 标识号 column of project tree rows. The node that carries it roots the
		/// subtree whose leaves feed the B4, 02, 03, 03-1 and 08 builders, and BuildRB1 skips it
		/// among the root-level rows.
		/// </summary>
		private readonly string GUID0 = "20F2151D-CBAD-4507-A383-0D306E990E3B";
		/// <summary>
		/// Identifier of the tree node whose direct children BuildRB3 lists, and among which
		/// BuildRB3_1 to BuildRB3_3 look for the 劳务, 材料 and 施工机械 items.
		/// </summary>
		private readonly string GUID11 = "B4A69780-118D-4AD0-8344-1F7A4FB64E18";
		/// <summary>
		/// 清单计算书的GUID
		/// </summary>
		private readonly string GUID13 = "19F000F4-CF4C-4CB3-BCCD-9D06B64CBF73";
		#endregion
		/// <summary>
		/// Solution whose project files, price files, ratio files and project-level properties all
		/// builders read; it is set once by the constructor.
		/// </summary>
		private Solution _solution;
		public ReportEngineBid(Solution sol)
		{
			_solution = sol;
		}
		#region 公有成员变量定义
		private float _zoomX = 1f;
		private float _zoomY = 1f;
		/// <summary>
		/// Font scale factor handed to each layout's ZoomFont before the layout runs.
		/// </summary>
		private float _zoomFont = 1f;
		/// <summary>
		/// Paper size handed to each layout's Zoom call; it stays A4 unless a caller sets
		/// PaperKind.
		/// </summary>
		private PaperKind _paperKind = PaperKind.A4;
		/// <summary>
		/// Margins are kept in System.Drawing.Printing units, which are hundredths of an inch.
		/// Every builder divides them by 100 for SetMargins, so the default 39 becomes 0.39 inch on
		/// each side.
		/// </summary>
		private Margins _paperMargins = new Margins(39, 39, 39, 39);

		/// <summary>
		/// 获取或设置报表缩放去，水平方向缩放比例
		/// </summary>
		public float ZoomX
		{
			get {return _zoomX;}
			set {_zoomX = value;}
		}

		/// <summary>
		/// 获取或设置报表缩放去，垂直方向缩放比例
		/// </summary>
		public float ZoomY
		{
			get {return _zoomY;}
			set {_zoomY = value;}
		}

		/// <summary>
		/// 获取或设置报表缩放去，字体缩放比例
		/// </summary>
		public float ZoomFont
		{
			get {return _zoomFont;}
			set {_zoomFont = value;}
		}

		/// <summary>
		/// 获取或设置纸张大小类型
		/// </summary>
		public PaperKind PaperKind
		{
			get {return _paperKind;}
			set {_paperKind = value;}
		}
		/// <summary>
		/// 获取或设置纸张边界尺寸
		/// </summary>
		public Margins PaperMargins
		{
			get {return _paperMargins;}
			set {_paperMargins = value;}
		}

	
		/// <summary>
		/// Compared with column 标识 in row 0 of each file descriptor. BuildReports returns true
		/// without building anything when it names the solution file itself, and false when no
		/// project file carries it.
		/// </summary>
		private string _reportFileId = "";
		/// <summary>
		/// 获取或设置报表所在的工程文件内码
		/// </summary>
		public string ReportFileId
		{
			get {return _reportFileId;}
			set {_reportFileId = value;}
		}
		
		/// <summary>
		/// Any other value must equal one of the literal names tested in BuildReports, such as
		/// "04-1" or "B3-2". An unknown value removes any document with that name and builds
		/// nothing.
		/// </summary>
		private string _reportNo = "";
		/// <summary>
		/// 获取或设置报表号，可以为01，02，03等；
		/// 当报表号为空字符串时，表示生成所有报表。
		/// </summary>
		public string ReportNo
		{
			get {return _reportNo;}
			set {_reportNo = value;}
		}

		private bool _printDate = true;
		/// <summary>
		/// 获取或设置打印日期；True为打印，False为不打印
		/// </summary>
		public bool PrintDate
		{
			get {return _printDate;}
			set {_printDate = value;}
		}
		#endregion

		#region 私有成员变量定义
		/// <summary>
		/// _count is the number of reports expected in the current run (25 for all, 1 for one) and
		/// _cur the number finished. Every builder passes both in its ReportEventArgs and raises
		/// _cur by one after adding its document.
		/// </summary>
		private int _count = 0;
		private int _cur = 0;
		#endregion

		#region 公有成员方法定义
		/// <summary>
		/// 生成报表
		/// </summary>
		/// <returns>如果成功生成报表，则返回True，失败为False</returns>
		public bool BuildReports()
		{
			// Row 0 of the descriptor table holds the file's 标识; the same lookup is used for the
			// solution file and for every project file.
			string solutionFileId = _solution.SolutionFile.FileDescriptor.Rows[0]["标识"].ToString();
			// A request aimed at the solution file itself is treated as success, with nothing
			// built.
			if (this._reportFileId == solutionFileId)
			{
				return true;
			}

			//取得要被处理的工程文件
			ProjectFile prjFile = null;
			// The first project file with a matching 标识 wins, and the search stops there.
			foreach (ProjectFile prj in _solution.ProjectFiles)
			{
				string prjID = prj.FileDescriptor.Rows[0]["标识"].ToString();
				if (this._reportFileId == prjID)
				{
					prjFile = prj;
					break;
				}
			}
			if (prjFile == null)
			{
				return false;
			}

			//当全部处理时，先清除所有报表，执行生成
			if (this._reportNo == "")
			{
				// 25 equals the number of builder calls below, so progress reaches _count when
				// every builder completes. A builder that returns early skips its increment, and
				// _cur then stays below 25.
				_count = 25;
				_cur = 0;
				//先从工程集合中删除原有报表
				prjFile.ActiveReports.Clear();
				// Builders run in this fixed order and each appends its document, so the
				// collection order follows these calls. Their boolean results are not checked, and
				// the method still returns true.
				this.BuildR01(prjFile);
				this.BuildR02(prjFile,8);
				this.BuildR03(prjFile);
				this.BuildR04(prjFile);
				this.BuildR04_1(prjFile);
				this.BuildR07(prjFile);
				this.BuildR08(prjFile, 12);
				this.BuildR09(prjFile);
				this.BuildR10(prjFile,10);
				this.BuildR11(prjFile);
				this.BuildR12(prjFile, 7);

				// The 01-1 and 02-1 builders take the whole solution because they add one column
				// per project file in it. The 4 and 5 are the number of project columns per column
				// group.
				this.BuildR01_1(_solution, prjFile, 4);
				this.BuildR02_1(_solution, prjFile, 5);
				this.BuildR03_1(prjFile);

				this.BuildRB1(prjFile);
				this.BuildRB1_1(prjFile);
				this.BuildRB2(prjFile);
				this.BuildRB3(prjFile);
				this.BuildRB3_1(prjFile);
				this.BuildRB3_2(prjFile);
				this.BuildRB3_3(prjFile);
				this.BuildRB4_1(prjFile);
				this.BuildRB4_2(prjFile);
				this.BuildRB4_3(prjFile);
				this.BuildRB4_4(prjFile);
			}
			else	//否则只生成选中的报表
			{
				Document doc = null;
				// Any earlier document with the requested name is removed first, so the rebuilt
				// one replaces it instead of sitting beside it. Only the first match is removed.
				foreach (Document d in prjFile.ActiveReports)
				{
					if (d.Name == this._reportNo)
					{
						doc = d;
						break;
					}
				}
				if (doc != null)
				{
					prjFile.ActiveReports.Remove(doc);
				}

				// A single rebuild counts as one step of progress.
				_count = 1;
				_cur = 0;
				// Names are matched exactly, including case. The numeric arguments are the same as
				// in the full run, so a single rebuild is laid out like one made by the full run.
				if (this._reportNo == "01")
				{
					this.BuildR01(prjFile);
				}
				else if (this._reportNo == "02")
				{
					this.BuildR02(prjFile,8);
				}
				else if (this._reportNo == "03")
				{
					this.BuildR03(prjFile);
				}
				else if (this._reportNo == "04")
				{
					this.BuildR04(prjFile);
				}
				else if (this._reportNo == "04-1")
				{
					this.BuildR04_1(prjFile);
				}
				else if (this._reportNo == "07")
				{
					this.BuildR07(prjFile);
				}
				else if (this._reportNo == "08")
				{
					this.BuildR08(prjFile, 12);
				}
				else if (this._reportNo == "09")
				{
					this.BuildR09(prjFile);
				}
				else if (this._reportNo == "10")
				{
					this.BuildR10(prjFile,10);
				}
				else if (this._reportNo == "11")
				{
					this.BuildR11(prjFile);
				}
				else if (this._reportNo == "12")
				{
					this.BuildR12(prjFile, 7);
				}
				else if (this._reportNo == "01-1")
				{
					this.BuildR01_1(_solution, prjFile,4);
				}
				else if (this._reportNo == "02-1")
				{
					this.BuildR02_1(_solution, prjFile,5);
				}
				else if (this._reportNo == "03-1")
				{
					this.BuildR03_1(prjFile);
				}
				else if (this._reportNo == "B1")
				{
					this.BuildRB1(prjFile);
				}
				else if (this._reportNo == "B1-1")
				{
					this.BuildRB1_1(prjFile);
				}
				else if (this._reportNo == "B2")
				{
					this.BuildRB2(prjFile);
				}
				else if (this._reportNo == "B3")
				{
					this.BuildRB3(prjFile);
				}
				else if (this._reportNo == "B3-1")
				{
					this.BuildRB3_1(prjFile);
				}
				else if (this._reportNo == "B3-2")
				{
					this.BuildRB3_2(prjFile);
				}
				else if (this._reportNo == "B3-3")
				{
					this.BuildRB3_3(prjFile);
				}
				else if (this._reportNo == "B4-1")
				{
					this.BuildRB4_1(prjFile);
				}
				else if (this._reportNo == "B4-2")
				{
					this.BuildRB4_2(prjFile);
				}
				else if (this._reportNo == "B4-3")
				{
					this.BuildRB4_3(prjFile);
				}
				else if (this._reportNo == "B4-4")
				{
					this.BuildRB4_4(prjFile);
				}
			}
			// Reached for any ReportNo once the project file exists, even when no builder name
			// matched.
			return true;
		}
		#endregion

		#region 报表生成算法实现

		#region 投标报表

		#region 帮助方法

		private double ConvertDoubleType(object o)
		{
			if (o == System.Convert.DBNull)
			{
				return 0d;
			}
			else
			{
				return Convert.ToDouble(o);
			}
		}

		/// <summary>
		/// 转义筛选表达式中的字符串值
		/// </summary>
		private string EscapeFilterValue(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			// Doubling single quotes keeps a value inside a quoted DataTable.Select literal, so a
			// name such as a'b is matched as 'a''b' instead of ending the literal early.
			return value.Replace("'", "''");
		}
		
		private XmlFile GetPriceFile(string name)
		{
			if (_solution == null)
			{
				return null;
			}

			XmlFile f = null;
			// Returns the first price file whose 价格属性 row 0 has the given 名称, or null when none
			// matches. Callers use null to skip price-based data or to return false.
			foreach (XmlFile e in this._solution.PriceFiles)
			{
				if (e.Tables["价格属性"].Rows[0]["名称"].ToString()==name)
				{
					f = e;
					break;
				}
			}

			return f;
		}

		private XmlFile GetRatioFile(string name)
		{
			if (_solution == null)
			{
				return null;
			}

			XmlFile f = null;
			// Same lookup over the ratio files, keyed by 名称 in row 0 of 费率属性.
			foreach (XmlFile e in this._solution.RatioFiles)
			{
				if (e.Tables["费率属性"].Rows[0]["名称"].ToString()==name)
				{
					f = e;
					break;
				}
			}

			return f;
		}

		private ProjectTreeTable SortProjectTree(ProjectTreeTable treeTable)
		{
			// Null input returns null. Rows that cannot be reached from a root with 父序号 0 are left
			// out of the copy.
			if (treeTable == null)
			{
				return null;
			}

			// The result is a detached copy of the tree in depth-first pre-order: each root in 排序号
			// order, followed by its whole subtree before the next root.
			ProjectTreeTable sortedTable = new ProjectTreeTable();
			DataRow[] rows = treeTable.Select("父序号=" + 0.ToString(), "排序号");

			//注意：不递归，只处理根节点下的所有子节点，从而可以取得父结点的金额值，以用于计算
			foreach(DataRow r in rows)
			{
				// Rows are added as new rows from ItemArray, so later edits to the copy never
				// touch the project's own tree table.
				sortedTable.Rows.Add(r.ItemArray);
				RecurseProjectTreeChildren(sortedTable,treeTable,(int)(r["序号"]));
			}
			
			return sortedTable;
		}

		private void RecurseProjectTreeChildren(ProjectTreeTable sortedTable,ProjectTreeTable treeTable,int parentId)
		{
			if (sortedTable == null || treeTable == null)
			{
				return;
			}

			// Children are taken in 排序号 order, and each child's subtree comes before its next
			// sibling. For example, roots A and B, where A has children A1 and A2, give A, A1, A2,
			// B.
			DataRow[] rows = treeTable.Select("父序号=" + parentId.ToString(), "排序号");
			foreach(DataRow r in rows)
			{
				sortedTable.Rows.Add(r.ItemArray);
				RecurseProjectTreeChildren(sortedTable,treeTable,(int)(r["序号"]));
			}
		}

		private string GetReportTitle(ProjectFile f, string name)
		{
			string title = string.Empty;
			try 
			{
				// The report tree file path is read from the project properties and resolved under
				// the application root. The file is opened again on every call.
				string s = f.Tables["工程属性"].Rows[0]["报表树文件"].ToString();
				string filePath = TracerConfiguration.AppRoot + "\\" + s;
				XmlFile reportTree = new RoadBudget.BusinessServices.XmlFileManager().Open(new ReportTreeFile(),filePath);
			
				DataRowCollection rows = reportTree.Tables["报表树"].Rows;
				foreach (DataRow r in rows)
				{
					// 代号 is matched exactly against the report name, such as "B1" or "04-1", and
					// the first match supplies the title.
					if (r["代号"].ToString()  == name) 
					{
						title = r["标题"].ToString();
						break;
					}
				}
			}
			catch
			{}
			// Any failure while reading the file or its tables ends here with the empty title, so
			// the report still renders without one.
			return title;
		}
		#endregion

		private bool BuildRB1(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B1表...",1,0,"准备生成数据...");
			// Every builder brackets its work with two events: one with _cur unchanged before
			// building, and one with _cur incremented after the document is added.
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			TableBidRB1 rb1 = new TableBidRB1();		//投标使用的B1表

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			//先添加一级节点：标识号='19F000F4-CF4C-4CB3-BCCD-9D06B64CBF73'
			DataRow[] rows = projectTree.Select("父序号=" + 433.ToString(),"排序号");
			// Each child of the node whose 序号 is 433 becomes one line, in 排序号 order.
			foreach(DataRow r in rows)
			{
				string itemNo = "";		//清单编号
				string itemName = r["名称"].ToString();		//清单名称
				// The text before the first space becomes the chapter number and the trimmed rest
				// becomes the subject name, e.g. "100 总则" gives 章次 "100" and 科目名称 "总则". A name
				// without a space keeps 章次 empty.
				int index = itemName.IndexOf(" ");
				if (index != -1)
				{
					itemNo = itemName.Substring(0,itemName.IndexOf(" "));
					itemName = itemName.Substring(itemName.IndexOf(" ")).Trim();
				}
				DataRow row = rb1.NewRow();
				row["章次"] = itemNo;
				row["科目名称"] = itemName;
				// A DBNull amount prints as 0.
				row["金额(元)"] = ConvertDoubleType(r["金额"]);
				rb1.Rows.Add(row);
			}
			//添加二级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			rows = projectTree.Select("父序号=" + 0.ToString(),"排序号");
			// Second block: every root-level node except the GUID0 node, with an empty chapter
			// number and its full name.
			foreach(DataRow r in rows)
			{
				if (r["标识号"].ToString() != GUID0)
				{
					DataRow row = rb1.NewRow();
					row["章次"] = "";
					row["科目名称"] = r["名称"].ToString();
					row["金额(元)"] = this.ConvertDoubleType(r["金额"]);
					rb1.Rows.Add(row);
				}
			}

			//插入序号
			int index1 = 1;
			// Numbers run 1..n over both blocks, in the order the rows were added.
			foreach(DataRow r in rb1.Rows)
			{
				r["序号"] = index1.ToString();
				index1++;
			}
			rb1.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			// The header combines the solution's project name with the range, preparer and
			// reviewer stored in this project's 工程属性 row.
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB1A4 b1 = new BidB1A4();

			b1.ShowPrintDate = _printDate;
			// The title comes from the report tree file and is empty when that file cannot be
			// read.
			b1.ReportTitle = GetReportTitle(f,"B1");
			b1.ReportName = "B1";
			b1.SetProjectInfo(pbag);
			b1.DataSource = rb1;
			// Document.Name is how BuildReports later finds this report to replace it.
			b1.Document.Name = "B1";

			// Paper, font scale and margins are applied before Run, the call that renders the
			// pages.
			b1.Zoom(_paperKind);
			b1.ZoomFont(_zoomFont);
			// This is the same /100 conversion every builder uses; the four sides are passed in
			// left, top, right, bottom order.
			b1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b1.Run();

			// The project file keeps the rendered Document, not the layout object.
			f.ActiveReports.Add(b1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildRB1_1(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B1_1表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			TableBidRB1_1 rb = new TableBidRB1_1();		//投标使用的B1表

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			
			double total = 0;

			// Walks the sorted tree and keeps each leaf (no row names it as parent) for which the
			// tree table's GetSpecificTempFee returns true.
			foreach(DataRow row in projectTree.Rows)
			{
				int id = Convert.ToInt32(row["序号"]);
				DataRow[] rows = projectTree.Select("父序号=" + id); 
				if (rows.Length == 0 && projectTree.GetSpecificTempFee(row))
				{
					string itemNo = "";		//清单编号
					string itemName = row["名称"].ToString();		//清单名称
					int index = itemName.IndexOf(" ");
					if (index != -1)
					{
						itemNo = itemName.Substring(0,itemName.IndexOf(" "));
						itemName = itemName.Substring(itemName.IndexOf(" ")).Trim();
					}
					DataRow nRow = rb.NewRow();
					nRow["清单编号"] = itemNo;
					nRow["项目名称"] = itemName;
					nRow["估计金额(元)"] = ConvertDoubleType(row["金额"]);
					rb.Rows.Add(nRow);

					// total sums the same DBNull-safe amounts that are shown in the rows.
					total+=ConvertDoubleType(row["金额"]);
				}
			}
			// A blank spacer row separates the items from the 小计 line; neither of these rows
			// carries a 清单编号.
			rb.Rows.Add(rb.NewRow());
			DataRow drow = rb.NewRow();
			drow["清单编号"] = "";
			drow["项目名称"] = "小计";
			drow["估计金额(元)"] = total;
			rb.Rows.Add(drow);
			rb.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB1_1A4 b1_1 = new BidB1_1A4();

			b1_1.ShowPrintDate = _printDate;
			b1_1.ReportTitle = GetReportTitle(f,"B1-1");
			b1_1.ReportName = "B1-1";
			b1_1.SetProjectInfo(pbag);
			b1_1.DataSource = rb;
			b1_1.Document.Name = "B1-1";

			b1_1.Zoom(_paperKind);
			b1_1.ZoomFont(_zoomFont);
			b1_1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b1_1.Run();

			f.ActiveReports.Add(b1_1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B1_1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildRB2(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B2表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			// One B2 section per child of the node whose 序号 is 433, in 排序号 order.
			DataRow[] rows = projectTree.Select("父序号=" + 433.ToString(),"排序号");
			
			ArrayList docs = new ArrayList();
			foreach(DataRow row in rows)
			{
				TableBidRB2 rb = new TableBidRB2();
				// GetSortedProjectTree copies the chapter's descendants but not the chapter row
				// itself, so the section lists only the items below it.
				ProjectTreeTable tree = new ProjectTreeTable();
				this.GetSortedProjectTree(tree,projectTree,(int)row["序号"]);
				this.BuildRB2Table(rb,tree);

				//末尾添加空白行
				rb.Rows.Add(rb.NewRow());
				
				//添加汇总交易
				DataRow totalRow = rb.NewRow();
				// The closing line takes the chapter's own 金额 instead of adding up the rows above
				// it, e.g. "100 总则 合计".
				totalRow["细目名称"] = row["名称"].ToString() + " 合计";
				totalRow["合价"] = this.ConvertDoubleType(row["金额"]);
				rb.Rows.Add(totalRow);

				//构建投标A4报表
				Document b2 = this.BuildRB2Document(f,rb,row["名称"].ToString());
				docs.Add(b2);
			}

			//协调投标用B2表
			Document doc = new Document();		//创建文档对象
			// The merged document carries the sections' pages one after another in chapter order.
			// Only this merged document is stored in ActiveReports.
			doc.Name = "B2";
			foreach(Document d in docs)
			{
				doc.Pages.AddRange(d.Pages);
			}
			f.ActiveReports.Add(doc);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B2表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}
		
		private void GetSortedProjectTree(DataTable des, DataTable src, int parentId)
		{
			if (src == null || des == null)
			{
				return;
			}
			// Children are taken without a sort argument, and each child's subtree follows it, so
			// the copy is depth-first. parentId itself is never added, and a node without children
			// leaves des unchanged.
			DataRow[] rows = src.Select("父序号=" + parentId.ToString());
			if (rows.Length == 0)
			{
				return;
			}
			
			foreach(DataRow r in rows)
			{
				des.Rows.Add(r.ItemArray);
				GetSortedProjectTree(des,src,(int)r["序号"]);
			}
		}

		private void BuildRB2Table(DataTable b2,ProjectTreeTable src)
		{
			foreach(DataRow r in src.Rows)
			{
				DataRow row = b2.NewRow();
				string itemNo = "";
				string itemName = r["名称"].ToString();
				// Same split as elsewhere: the text before the first space goes to 细目号 and the
				// trimmed rest to 细目名称.
				int index = itemName.IndexOf(" ");
				if (index != -1)
				{
					itemNo = itemName.Substring(0,index);
					itemName = itemName.Substring(index).Trim();
				}
				
				row["细目号"] = itemNo;
				row["细目名称"] = itemName;
				row["单位"] = r["单位"];
				row["数量"] = r["数量"];
				// The unit price column is filled from the node's 技术经济指标 and 合价 from its 金额. Both
				// are copied as stored, DBNull included.
				row["单价"] = r["技术经济指标"];
				row["合价"] = r["金额"];

				b2.Rows.Add(row);
			}
		}

		private Document BuildRB2Document(ProjectFile f, DataTable b2, string subtitle)
		{
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			// The project name is left empty in the B2 header; the chapter name reaches the page
			// through ReportSubtitle instead.
			pbag.Name = "";
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
			
			BidB2A4 b2A4 = new BidB2A4();

			b2A4.ShowPrintDate = _printDate;
			b2A4.ReportTitle = GetReportTitle(f,"B2");
			b2A4.ReportSubtitle = subtitle;
			b2A4.ReportName = "B2";
			b2A4.SetProjectInfo(pbag);
			b2A4.DataSource = b2;
			b2A4.Document.Name = "B2";

			b2A4.Zoom(_paperKind);
			b2A4.ZoomFont(_zoomFont);
			b2A4.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b2A4.Run();
			return b2A4.Document;
		}

		
		private bool BuildRB3(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B3表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			//创建用于生成报表的投标资源表，仅包含计日工
			TableBidRB3 rb3 = new TableBidRB3();

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			// Only the first node carrying GUID11 is used, and its direct children become the B3
			// lines.
			DataRow[] rows = projectTree.Select("标识号='" + GUID11 + "'");
			double total = 0;
			// Without that node the table holds only the blank row and a 计日工合计 of 0.
			if (rows.Length > 0)
			{
				int parentId = Convert.ToInt32(rows[0]["序号"]);
				rows = projectTree.Select("父序号=" + parentId.ToString());
				
				foreach(DataRow r in rows)
				{
					//添加计日工条目
					DataRow row = rb3.NewRow();
					row["名称"] = r["名称"].ToString();
					row["金额(元)"] = this.ConvertDoubleType(r["金额"]);
					rb3.Rows.Add(row);
					total+=this.ConvertDoubleType(r["金额"]);
				}
			}

			//末尾添加空白行以显示合计
			rb3.Rows.Add(rb3.NewRow());

			//建立合计行
			DataRow rr = rb3.NewRow();
			rr["名称"] = "计日工合计";
			rr["金额(元)"] = total;
			rb3.Rows.Add(rr);
			rb3.AcceptChanges();
			
			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB3A4 b3 = new BidB3A4();

			b3.ShowPrintDate = _printDate;
			b3.ReportTitle = GetReportTitle(f,"B3");
			b3.ReportName = "B3";
			b3.SetProjectInfo(pbag);
			b3.DataSource = rb3;
			b3.Document.Name = "B3";

			b3.Zoom(_paperKind);
			b3.ZoomFont(_zoomFont);
			b3.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b3.Run();

			f.ActiveReports.Add(b3.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B3表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}


		private bool BuildRB3_1(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B3_1表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			//创建用于生成报表的投标资源表
			TableBidRB3_1 rb = new TableBidRB3_1();

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			DataRow[] rows = projectTree.Select("标识号='" + GUID11 + "'");
			double total = 0;
			if (rows.Length > 0)
			{
				int parentId = Convert.ToInt32(rows[0]["序号"]);
				rows = projectTree.Select("父序号=" + parentId.ToString());

				foreach(DataRow row in rows)
				{
					// Only the first child named exactly 劳务 is read, through the 数量计算表 rows linked
					// to it by 树节点序号. The loop stops after it.
					if (row["名称"].ToString() == "劳务")
					{
						DataTable quantityTable = f.Tables["数量计算表"];
						DataRow[] quantityRows = quantityTable.Select("树节点序号=" + row["序号"].ToString());
						foreach(DataRow quantityRow in quantityRows)
						{
							DataRow nRow = rb.NewRow();
							nRow["名称"] = quantityRow["名称"];
							nRow["单位"] = quantityRow["单位"];
							nRow["数量"] = this.ConvertDoubleType(quantityRow["数量"]);
							nRow["单价"] = this.ConvertDoubleType(quantityRow["单价"]);
							nRow["金额(元)"] = ConvertDoubleType(quantityRow["金额"]);
							rb.Rows.Add(nRow);

							total+=this.ConvertDoubleType(quantityRow["金额"]);
						}

						break;
					}
				}
			}
			//插入序号
			int index1 = 1;
			// Numbering runs before the spacer and 小计 rows are added, so those two lines have no
			// 序号.
			foreach(DataRow r in rb.Rows)
			{
				r["序号"] = index1++;
			}

			//添加合计行
			rb.Rows.Add(rb.NewRow());
			DataRow cRow = rb.NewRow();
			cRow["名称"] = "小计";
			cRow["金额(元)"] = total;
			rb.Rows.Add(cRow);

			rb.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB3_1A4 b3_1 = new BidB3_1A4();

			b3_1.ShowPrintDate = _printDate;
			b3_1.ReportTitle = GetReportTitle(f,"B3-1");
			b3_1.ReportName = "B3-1";
			b3_1.SetProjectInfo(pbag);
			b3_1.DataSource = rb;
			b3_1.Document.Name = "B3-1";

			b3_1.Zoom(_paperKind);
			b3_1.ZoomFont(_zoomFont);
			b3_1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b3_1.Run();

			f.ActiveReports.Add(b3_1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B3_1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}


		private bool BuildRB3_2(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B3_2表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			//创建用于生成报表的投标表
			TableBidRB3_2 rb = new TableBidRB3_2();

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			DataRow[] rows = projectTree.Select("标识号='" + GUID11 + "'");
			double total = 0;
			if (rows.Length > 0)
			{
				int parentId = Convert.ToInt32(rows[0]["序号"]);
				rows = projectTree.Select("父序号=" + parentId.ToString());

				foreach(DataRow row in rows)
				{
					// Same extraction as B3-1, but for the child named 材料.
					if (row["名称"].ToString() == "材料")
					{
						DataTable quantityTable = f.Tables["数量计算表"];
						DataRow[] quantityRows = quantityTable.Select("树节点序号=" + row["序号"].ToString());
						foreach(DataRow quantityRow in quantityRows)
						{
							DataRow nRow = rb.NewRow();
							nRow["名称"] = quantityRow["名称"];
							nRow["单位"] = quantityRow["单位"];
							nRow["数量"] = this.ConvertDoubleType(quantityRow["数量"]);
							nRow["单价"] = this.ConvertDoubleType(quantityRow["单价"]);
							nRow["金额(元)"] = ConvertDoubleType(quantityRow["金额"]);
							rb.Rows.Add(nRow);

							total+=this.ConvertDoubleType(quantityRow["金额"]);
						}

						break;
					}
				}
			}
			//插入序号
			int index1 = 1;
			foreach(DataRow r in rb.Rows)
			{
				r["序号"] = index1++;
			}

			//添加合计行
			rb.Rows.Add(rb.NewRow());
			DataRow cRow = rb.NewRow();
			cRow["名称"] = "小计";
			cRow["金额(元)"] = total;
			rb.Rows.Add(cRow);

			rb.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB3_1A4 b = new BidB3_1A4();

			b.ShowPrintDate = _printDate;
			// The B3-1 layout class is reused here; only the title, report name and document name
			// tell the two reports apart.
			b.ReportTitle = GetReportTitle(f,"B3-2");
			b.ReportName = "B3-2";
			b.SetProjectInfo(pbag);
			b.DataSource = rb;
			b.Document.Name = "B3-2";

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b.Run();
			f.ActiveReports.Add(b.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B3_2表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}


		private bool BuildRB3_3(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B3_3表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			//创建用于生成报表的投标资源表
			TableBidRB3_3 rb = new TableBidRB3_3();

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			DataRow[] rows = projectTree.Select("标识号='" + GUID11 + "'");
			double total = 0;
			if (rows.Length > 0)
			{
				int parentId = Convert.ToInt32(rows[0]["序号"]);
				rows = projectTree.Select("父序号=" + parentId.ToString());
				
				foreach(DataRow row in rows)
				{
					// Same extraction as B3-1, for the child named 施工机械; it is also rendered with
					// the B3-1 layout.
					if (row["名称"].ToString() == "施工机械")
					{
						DataTable quantityTable = f.Tables["数量计算表"];
						DataRow[] quantityRows = quantityTable.Select("树节点序号=" + row["序号"].ToString());
						foreach(DataRow quantityRow in quantityRows)
						{
							DataRow nRow = rb.NewRow();
							nRow["名称"] = quantityRow["名称"];
							nRow["单位"] = quantityRow["单位"];
							nRow["数量"] = this.ConvertDoubleType(quantityRow["数量"]);
							nRow["单价"] = this.ConvertDoubleType(quantityRow["单价"]);
							nRow["金额(元)"] = ConvertDoubleType(quantityRow["金额"]);
							rb.Rows.Add(nRow);

							total+=this.ConvertDoubleType(quantityRow["金额"]);
						}

						break;
					}
				}
			}
			//插入序号
			int index1 = 1;
			foreach(DataRow r in rb.Rows)
			{
				r["序号"] = index1++;
			}

			//添加合计行
			rb.Rows.Add(rb.NewRow());
			DataRow cRow = rb.NewRow();
			cRow["名称"] = "小计";
			cRow["金额(元)"] = total;
			rb.Rows.Add(cRow);

			rb.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB3_1A4 b3_1 = new BidB3_1A4();

			b3_1.ShowPrintDate = _printDate;
			b3_1.ReportTitle = GetReportTitle(f,"B3-3");
			b3_1.ReportName = "B3-3";
			b3_1.SetProjectInfo(pbag);
			b3_1.DataSource = rb;
			b3_1.Document.Name = "B3-3";

			b3_1.Zoom(_paperKind);
			b3_1.ZoomFont(_zoomFont);
			b3_1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b3_1.Run();

			f.ActiveReports.Add(b3_1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B3_3表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildRB4_1(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B4-1表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			TableBidRB4_1 rb = new TableBidRB4_1();		//投标使用的B4_1表

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();

			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			// Leaves under the first GUID0 node, gathered depth-first, give one B4-1 line each.
			// Without that node the report is empty.
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			foreach(DataRow row in tree.Rows)
			{
				DataRow nRow = rb.NewRow();

				string itemNo = "";		//定额编号
				string itemName = row["名称"].ToString();		//定额名称
				int index = itemName.IndexOf(" ");
				if (index != -1)
				{
					itemNo = itemName.Substring(0,itemName.IndexOf(" "));
					itemName = itemName.Substring(itemName.IndexOf(" ")).Trim();
				}

				nRow["编号"] = itemNo;
				nRow["项目名称"] = itemName;
				nRow["单位"] = row["单位"];
				nRow["工程量"] = row["数量"];

				// 建安合计 is the leaf's own 金额.
				nRow["建安合计"] = row["金额"];

				DataTable amortizeTable = f.Tables["摊销表"];
				// The amortization charged to this leaf is the sum of 摊销值 over the 摊销表 rows whose
				// 目标序号 is the leaf's 序号, e.g. 1200 and 300 give 1500.
				DataRow[] amortizeRows = amortizeTable.Select("目标序号=" + row["序号"].ToString());
				double total = 0;
				foreach(DataRow r in amortizeRows)
				{
					// The direct cast needs 摊销值 to hold a double in every matching row.
					total+=(double)r["摊销值"];
				}
				nRow["摊销费"] = total;

				// A new engine is built for each leaf, without a price or ratio file. It supplies
				// the labour, material and machine fees for the node id.
				StandardComputeEngine engine = new StandardComputeEngine(f,null,null);
				int projectNodeId = (int)(row["序号"]);
				ProjectTreeTable table = new ProjectTreeTable();
				// table receives the node's descendants through GetSortedProjectTree and is passed
				// to the engine together with the node id.
				this.GetSortedProjectTree(table,projectTree, (int)(row["序号"]));

				nRow["人工费"] = engine.ComputeFieldFee(table,projectNodeId, "人工费");
				nRow["材料费"] = engine.ComputeFieldFee(table,projectNodeId, "材料费");
				nRow["机械使用费"] = engine.ComputeFieldFee(table,projectNodeId, "机械使用费");

				rb.Rows.Add(nRow);
			}
			rb.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB4_1A4 b4_1 = new BidB4_1A4();

			b4_1.ShowPrintDate = _printDate;
			b4_1.ReportTitle = GetReportTitle(f,"B4-1");
			b4_1.ReportName = "B4-1";
			b4_1.SetProjectInfo(pbag);
			b4_1.DataSource = rb;
			b4_1.Document.Name = "B4-1";

			b4_1.Zoom(_paperKind);
			b4_1.ZoomFont(_zoomFont);
			b4_1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b4_1.Run();

			f.ActiveReports.Add(b4_1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B4-1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildRB4_2(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B4-2表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();

			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			//向用于打印的Document集合里面添加生成后的报表
			ArrayList docs = new ArrayList();
			
			//从包含有叶子节点的树表创建投标报表
			foreach(DataRow row in tree.Rows)
			{
				// Read-only leaves get no B4-2 section.
				if (!(bool)row["只读"])		//当前分项工程不是只读时
				{
					//创建投标用B4-2报表表
					TableBidRB4_2 b4_2 = new TableBidRB4_2();

					ProjectTreeTable tempTree = new ProjectTreeTable();

					// tempTree starts with the leaf row itself, followed by its descendants, so
					// the resource and fee lookups below have the node's own row available.
					tempTree.Rows.Add(row.ItemArray);

					this.GetSortedProjectTree(tempTree,projectTree, (int)row["序号"]);
					// FillBR4_2Table appends the labour, material, machine and fee blocks for this
					// node into b4_2.
					this.FillBR4_2Table(f,b4_2,tempTree,(int)row["序号"]);

					Document doc = this.BuildRB4_2Document(f,b4_2,row["名称"].ToString());
					docs.Add(doc);
				}
			}

			//协调投标用B4-2表
			Document doc1 = new Document();		//创建文档对象
			doc1.Name = "B4-2";

			foreach(Document d in docs)
			{
				doc1.Pages.AddRange(d.Pages);
			}

			// This layout is never run. It is configured only so that its Font and page number
			// rectangles match the rendered sections when numbers are drawn on the merged pages.
			BidB4_2A4 b = new BidB4_2A4();

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			//加页字号
			this.DrawPageNumber(doc1,b.Font,b.PageNoRect,b.PageTotalRect);

			// Page numbers are drawn before the document is stored, so they count across all leaf
			// sections; e.g. the third of 7 merged pages shows 3 and 7.
			f.ActiveReports.Add(doc1);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B4-2表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private Document BuildRB4_2Document(ProjectFile f, DataTable b4_2, string bidName)
		{
			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			// The leaf's full name goes into the header's project name field, so each section
			// identifies its item.
			pbag.Name = bidName;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB4_2A4 b4_2A4 = new BidB4_2A4();

			b4_2A4.ShowPrintDate = _printDate;
			b4_2A4.ReportTitle = GetReportTitle(f,"B4-2");
			b4_2A4.ReportName = "B4-2";
			b4_2A4.SetProjectInfo(pbag);
			b4_2A4.DataSource = b4_2;
			b4_2A4.Document.Name = "B4-2";

			b4_2A4.Zoom(_paperKind);
			b4_2A4.ZoomFont(_zoomFont);
			b4_2A4.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b4_2A4.Run();

			return b4_2A4.Document;
		}

		private DataTable GetResources(DataTable rb, ProjectFile f, ProjectTreeTable src, int treeId, int resCategory)
		{
			//循环递归
			DataRow[] rows = src.Select("父序号=" + treeId.ToString());
			// A node with no children in src is treated as an item: every 定额计算表 row linked to it
			// adds its resources, scaled by that row's 工程量, into rb. Any other node recurses into
			// each child with the same rb.
			if (rows.Length == 0)
			{
				//查找定额列表，并将定额使用的资源转存入临时表中
				DataTable rationTable = f.Tables["定额计算表"];
				DataRow[] rationRows = rationTable.Select("树节点序号=" + treeId.ToString());
				foreach(DataRow r in rationRows)
				{
					FillResourcesToBR4_2(rb, resCategory, f,(int)r["定额序号"],this.ConvertDoubleType(r["工程量"]));
				}
			}
			else
			{
				foreach(DataRow r in rows)
				{
					// Nested calls fill the shared rb. The tables they return are discarded, and
					// only the outermost call's result reaches FillBR4_2Table.
					GetResources(rb, f, src, (int)r["序号"], resCategory);
				}
			}

			//计算合价
			foreach(DataRow r in rb.Rows)
			{
				// 合价 is recomputed from the accumulated quantity, e.g. 单价 12.5 and 数量 4 give 50.
				// DBNull in either value counts as 0.
				r["合价"] = this.ConvertDoubleType(r["单价"]) * this.ConvertDoubleType(r["数量"]);
			}


			//创建新的按序号排序后的表
			DataTable newTable = new TableBidRB4_2();

			// Sorting by 序号 orders the lines by the resource code that FillResourcesToBR4_2 stored
			// there; the numbers are replaced with 1..n below.
			DataView view = rb.DefaultView;
			view.Sort = "序号";

			foreach(DataRowView v in view)
			{
				newTable.Rows.Add(v.Row.ItemArray);
			}

			//插入序号
			int index = 1;
			foreach(DataRow r in newTable.Rows)
			{
				r["序号"] = index.ToString();
				index++;
			}

			return newTable;
		}

		private void FillResourcesToBR4_2(DataTable rb,int resCategory, ProjectFile f,int rationId,double qty)
		{
			// Checks every resource entry of ration rationId. A resource counts when its 资源类别序号
			// equals resCategory; FillBR4_2Table requests 1, 2 and 3 for its 人工, 材料 and 机械使用费
			// blocks.
			DataRow[] rows = f.Tables["定额资源"].Select("定额序号=" + rationId.ToString());

			foreach(DataRow r in rows)
			{
				DataRow[] resRows = f.Tables["资源"].Select("序号=" + r["资源序号"].ToString());
				if (resRows.Length > 0)
				{
					if ((int)resRows[0]["资源类别序号"] == resCategory)
					{
						// Lines are merged by resource name alone, so the same name from several
						// rations, or from several items in the subtree, accumulates on one line.
						DataRow[] reportRows = rb.Select("工料机或费用名称='" + EscapeFilterValue(resRows[0]["名称"].ToString()) + "'");

						// Resources whose 资源代号 is "999" are left out of the report.
						if (resRows[0]["资源代号"].ToString() != "999")
						{
							// The quantity added is the per-unit amount times the ration quantity,
							// e.g. 0.8 × 25 = 20.
							double value = ConvertDoubleType(r["资源数量"])*qty;

							if (reportRows.Length == 0)
							{
								DataRow rowTemp = rb.NewRow();
								// 序号 holds the resource code so GetResources can sort by it. The
								// unit price is the resource's 预算单价 when the line is first
								// created, and later merges do not update it.
								rowTemp["序号"] = resRows[0]["资源代号"];
								rowTemp["工料机或费用名称"] = resRows[0]["名称"];
								rowTemp["单位"] = resRows[0]["单位"];
								rowTemp["单价"] = resRows[0]["预算单价"];
								rowTemp["数量"] = value;
								rb.Rows.Add(rowTemp);
							}
							else
							{
								reportRows[0]["数量"] = this.ConvertDoubleType(reportRows[0]["数量"])+value;
							}
						}
					}
				}
			}
		}

		private void FillBR4_2Table(ProjectFile f, DataTable rb, ProjectTreeTable src, int treeId)
		{
			DataTable rb4_2 = new TableBidRB4_2();

			//添加人工一级节点
			DataRow rowOne = rb.NewRow();
			// Section header rows are added before their totals are known. Setting 合价 afterwards
			// still updates them, because they are already in rb.
			rowOne["序号"] = "一";
			rowOne["工料机或费用名称"] = "人工";
			rb.Rows.Add(rowOne);

			//添加人工
			rb4_2 = GetResources(new TableBidRB4_2(),f,src,treeId,1);
			// Each category gets a new accumulator table, so labour, material and machine
			// quantities never mix. The header's 合价 is the sum of the lines copied below it.
			double total = 0;
			foreach(DataRow r in rb4_2.Rows)
			{
				// Lines are copied by position through ItemArray, which relies on the section
				// table and rb both having the TableBidRB4_2 column layout.
				rb.Rows.Add(r.ItemArray);
				total+=this.ConvertDoubleType(r["合价"]);
			}
			rowOne["合价"] = total;

			//添加空白行
			rb.Rows.Add(rb.NewRow());
			rowOne = rb.NewRow();
			rowOne["序号"] = "二";
			rowOne["工料机或费用名称"] = "材料";
			rb.Rows.Add(rowOne);
			rb4_2 = GetResources(new TableBidRB4_2(), f, src, treeId, 2);
			total = 0;
			foreach(DataRow r in rb4_2.Rows)
			{
				rb.Rows.Add(r.ItemArray);
				total+=this.ConvertDoubleType(r["合价"]);
			}
			rowOne["合价"] = total;

			//添加空白行
			rb.Rows.Add(rb.NewRow());
			rowOne = rb.NewRow();
			rowOne["序号"] = "三";
			rowOne["工料机或费用名称"] = "机械使用费";
			rb.Rows.Add(rowOne);
			rb4_2 = GetResources(new TableBidRB4_2(), f, src, treeId, 3);
			total = 0;
			foreach(DataRow r in rb4_2.Rows)
			{
				rb.Rows.Add(r.ItemArray);
				total+=this.ConvertDoubleType(r["合价"]);
			}
			rowOne["合价"] = total;

			//添加空白行
			rb.Rows.Add(rb.NewRow());
			StandardComputeEngine engine = new StandardComputeEngine(f,null,null);
			rowOne = rb.NewRow();
			rowOne["序号"] = "四";
			rowOne["工料机或费用名称"] = "费用";
			rb.Rows.Add(rowOne);

			//定额直接费(基价)
			DataRow row = rb.NewRow();
			row["序号"] = "1";
			row["工料机或费用名称"] = "定额直接费(基价)";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "定额基价");
			rb.Rows.Add(row);

			//直接费
			row = rb.NewRow();
			row["序号"] = "2";
			row["工料机或费用名称"] = "直接费(工料机合计)";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "直接费");
			rb.Rows.Add(row);

			//其他直接费
			row = rb.NewRow();
			row["序号"] = "3";
			row["工料机或费用名称"] = "其他直接费";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "其他直接费");
			rb.Rows.Add(row);

			//现场经费
			row = rb.NewRow();
			row["序号"] = "4";
			row["工料机或费用名称"] = "现场经费";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "现场经费");
			rb.Rows.Add(row);

			//定额直接工程费
			row = rb.NewRow();
			row["序号"] = "5";
			row["工料机或费用名称"] = "定额直接工程费";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "定额直接工程费");
			rb.Rows.Add(row);

			//直接工程费
			row = rb.NewRow();
			row["序号"] = "6";
			row["工料机或费用名称"] = "直接工程费";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "直接工程费");
			rb.Rows.Add(row);

			//间接费
			row = rb.NewRow();
			row["序号"] = "7";
			row["工料机或费用名称"] = "间接费";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "间接费");
			rb.Rows.Add(row);

			//施工技术装备费
			row = rb.NewRow();
			row["序号"] = "8";
			row["工料机或费用名称"] = "施工技术装备费";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "施工技术装备费");
			rb.Rows.Add(row);

			//计划利润
			row = rb.NewRow();
			row["序号"] = "9";
			row["工料机或费用名称"] = "计划利润";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "计划利润");
			rb.Rows.Add(row);

			//税金
			row = rb.NewRow();
			row["序号"] = "10";
			row["工料机或费用名称"] = "税金";
			row["单位"] = "元";
			row["合价"] = engine.ComputeFieldFee(src,treeId, "税金");
			rb.Rows.Add(row);

			//建安合计
			rb.Rows.Add(rb.NewRow());
			row = rb.NewRow();
			row["序号"] = "五";
			row["工料机或费用名称"] = "建筑安装工程费";
			row["单位"] = "元";
			// The closing 建筑安装工程费 line uses the 建安工程费 field and is set apart from the fee list by
			// a blank row.
			row["合价"] = engine.ComputeFieldFee(src,treeId, "建安工程费");
			rb.Rows.Add(row);
		}

		private bool BuildRB4_3(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B4-3表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			TableBidRB4_3 rb4_3 = new TableBidRB4_3();		//投标使用的B4_3表

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();

			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			//提取定额计算表
			DataTable rationTable = f.Tables["定额计算表"];
			foreach(DataRow row in tree.Rows)
			{
				string itemNo = "";		//定额编号
				string itemName = row["名称"].ToString();		//定额名称
				int index = itemName.IndexOf(" ");
				if (index != -1)
				{
					itemNo = itemName.Substring(0,itemName.IndexOf(" "));
					itemName = itemName.Substring(itemName.IndexOf(" ")).Trim();
				}

				//查找定额，判断当前定额工序数量，以确定创建的行数
				int selfId = (int)row["序号"];
				// All ration rows linked to the leaf are laid out as processes, four per report
				// line.
				DataRow[] temps = rationTable.Select("树节点序号=" + selfId.ToString());

				//每行四列
				int colCount=4;
				int quotient = temps.Length;
				// Ceiling division gives the lines needed for n processes at 4 per line, e.g. 6
				// gives (6+3)/4 = 2. A leaf with no ration rows gives 0 and so gets no line at
				// all.
				int rowCount = (quotient+colCount-1)/colCount;
				
				for(int i = 0 ; i < rowCount; i++)
				{
					DataRow nRow = rb4_3.NewRow();
					//创建默认行
					if (i == 0)
					{
						// Item number, name, unit price and unit appear only on an item's first
						// line; continuation lines carry processes only.
						nRow["编号"] = itemNo;
						nRow["项目名称"] = itemName;
						nRow["单价"] = ConvertDoubleType(row["技术经济指标"]);
						nRow["单位"] = row["单位"];
					}

					//水平循环
					for(int j = 0; j < colCount; j++)
					{
						// Process k of the item goes to line k/4, slot k%4+1. For example, the
						// sixth process (index 5) lands in 工序2 and 分项单价2 of the second line.
						int nRowNo = i*colCount+j;
						//如果序号小于定额数量，则写入
						if (nRowNo < temps.Length)
						{
							int nColNo = j+1;
							nRow["工序" + nColNo.ToString()] = temps[nRowNo]["工程名称"];
							nRow["分项单价" + nColNo.ToString()] = temps[nRowNo]["工程单价"];
						}
					}

					rb4_3.Rows.Add(nRow);
				}
			}
			rb4_3.AcceptChanges();
			
			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			BidB4_3A4 b4_3 = new BidB4_3A4();

			b4_3.ShowPrintDate = _printDate;
			b4_3.ReportTitle = GetReportTitle(f,"B4-3");
			b4_3.ReportName = "B4-3";
			b4_3.SetProjectInfo(pbag);
			b4_3.DataSource = rb4_3;
			b4_3.Document.Name = "B4-3";

			b4_3.Zoom(_paperKind);
			b4_3.ZoomFont(_zoomFont);
			b4_3.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b4_3.Run();
			f.ActiveReports.Add(b4_3.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B4-3表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildRB4_4(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成B4-4表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();
			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			DataTable rationTable = f.Tables["定额计算表"];
			DataTable quantityTable = f.Tables["数量计算表"];
			DataTable formulaTable = f.Tables["公式计算表"];

			ArrayList docs = new ArrayList();
			// Every leaf under the GUID0 node gets its own section. Unlike B4-2, no 只读 check is
			// made here.
			foreach(DataRow row in tree.Rows)
			{
				TableBidRB4_4 rb4_4 = new TableBidRB4_4();		//投标使用的B4_4表

				int selfId = (int)row["序号"];
				// Ration, quantity and formula calculation rows are linked to the leaf by 树节点序号.
				DataRow[] rationRows = rationTable.Select("树节点序号=" + selfId.ToString());
				DataRow[] quantityRows = quantityTable.Select("树节点序号=" + selfId.ToString());
				DataRow[] formulaRows = formulaTable.Select("树节点序号=" + selfId.ToString());

				//填充定额计算书
				foreach(DataRow ration in rationRows)
				{
					DataRow nRow = rb4_4.NewRow();
					nRow["编号"] = ration["定额代号"];
					nRow["项目名称"] = ration["工程名称"];
					nRow["单位"] = ration["单位"];
					nRow["工程量"] = ration["工程量"];
					nRow["人工费"] = ration["人工费"];
					nRow["材料费"] = ration["材料费"];
					nRow["机械使用费"] = ration["机械使用费"];
					// 工料机合计 takes the ration's 直接费, and 合计 takes its 建安工程费.
					nRow["工料机合计"] = ration["直接费"];
					nRow["合计"] = ration["建安工程费"];
					rb4_4.Rows.Add(nRow);
				}

				//填充数量计算书
				foreach(DataRow quantity in quantityRows)
				{
					DataRow nRow = rb4_4.NewRow();
					nRow["编号"] = string.Empty;
					nRow["项目名称"] = quantity["名称"];
					nRow["单位"] = quantity["单位"];
					nRow["工程量"] = quantity["数量"];
					// Quantity and formula lines have no labour, material or machine split, so
					// those columns are written as 0.
					nRow["人工费"] = 0.0d;
					nRow["材料费"] = 0.0d;
					nRow["机械使用费"] = 0.0d;
					nRow["工料机合计"] = quantity["直接费"];
					nRow["合计"] = quantity["金额"];
					rb4_4.Rows.Add(nRow);
				}

				//填充公式计算书
				foreach(DataRow formula in formulaRows)
				{
					DataRow nRow = rb4_4.NewRow();
					nRow["编号"] = string.Empty;
					nRow["项目名称"] = formula["名称"];
					nRow["单位"] = string.Empty;
					// Formula lines have no quantity of their own, so the leaf's 数量1 is shown
					// instead.
					nRow["工程量"] = row["数量1"];
					nRow["人工费"] = 0.0d;
					nRow["材料费"] = 0.0d;
					nRow["机械使用费"] = 0.0d;
					nRow["工料机合计"] = formula["金额"];
					nRow["合计"] = formula["金额"];
					rb4_4.Rows.Add(nRow);
				}
				
				//插入空白行
				rb4_4.Rows.Add(rb4_4.NewRow());

				// Amortization lines sit between two spacer rows, after the calculation lines and
				// before the summary.
				BuildRB4_4AmortizeData(rb4_4,projectTree,f.Tables["摊销表"] as AmortizeTable, row);

				//插入空白行
				rb4_4.Rows.Add(rb4_4.NewRow());

				//添加本分项统计行
				DataRow drow = rb4_4.NewRow();
				drow["编号"] = string.Empty;
				drow["项目名称"] = "本分项统计";
				drow["单位"] = row["单位"];
				drow["工程量"] = row["数量1"];
				drow["人工费"] = 0.0d;
				drow["材料费"] = 0.0d;
				drow["机械使用费"] = 0.0d;
				// The summary repeats the leaf's own 金额 in both total columns instead of adding up
				// the lines above.
				drow["工料机合计"] = row["金额"];
				drow["合计"] = row["金额"];
				rb4_4.Rows.Add(drow);

				//创建单个文档并添加到文档集合中
				Document doc = this.BuildBidRB4_4Document(f,rb4_4,row["名称"].ToString());
				docs.Add(doc);
			}

			//协调投标用B4-4表
			Document doc1 = new Document();		//创建文档对象
			// Section pages are appended in leaf order. Unlike B4-2 and 08, no page numbers are
			// drawn over the merged pages.
			doc1.Name = "B4-4";

			foreach(Document d in docs)
			{
				doc1.Pages.AddRange(d.Pages);
			}

			//递交报表文档到报表文档集合中
			f.ActiveReports.Add(doc1);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"B4-4表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private Document BuildBidRB4_4Document(ProjectFile f,DataTable rb4_4,string itemName)
		{
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			// The leaf name fills the header's project name; Range is not set for this report.
			pbag.Name = itemName;
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
			
			BidB4_4A4 b4_4 = new BidB4_4A4();

			b4_4.ShowPrintDate = _printDate;
			b4_4.ReportTitle = GetReportTitle(f,"B4-4");
			b4_4.ReportName = "B4-4";
			b4_4.SetProjectInfo(pbag);
			b4_4.DataSource = rb4_4;
			b4_4.Document.Name = "B4-4";

			b4_4.Zoom(_paperKind);
			b4_4.ZoomFont(_zoomFont);
			b4_4.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b4_4.Run();
			return b4_4.Document;
		}

		private void BuildRB4_4AmortizeData(TableBidRB4_4 rb4_4, ProjectTreeTable treeTable, AmortizeTable amortizeTable, DataRow treeRow)
		{
			// GetSrcIDsByDesID returns the amortization rows charged to this leaf; each row names
			// its source node in 源序号.
			ArrayList amortizeList = amortizeTable.GetSrcIDsByDesID((int)treeRow["序号"]);
			foreach(DataRow r in amortizeList)
			{
				// Rows.Find looks up the source by the tree table's primary key. A source that is
				// absent from the sorted tree is skipped.
				DataRow row = treeTable.Rows.Find(r["源序号"]);
				if (row != null)
				{
					DataRow nRow = rb4_4.NewRow();
					nRow["编号"] = string.Empty;
					// The line is labelled with the source node's name in brackets; a source named
					// X gives "[X]摊销费".
					nRow["项目名称"] = "[" + row["名称"] + "]摊销费";
					nRow["单位"] = "元";
					nRow["工程量"] = treeRow["数量1"];
					nRow["人工费"] = 0.0d;
					nRow["材料费"] = 0.0d;
					nRow["机械使用费"] = 0.0d;
					nRow["工料机合计"] = 0.0d;
					// Only 合计 carries the amortized value; 工程量 repeats the leaf's 数量1.
					nRow["合计"] = r["摊销值"];
					rb4_4.Rows.Add(nRow);
				}
			}
		}

		#endregion

		#region 报价报表
		private bool BuildR01_1(Solution sol,ProjectFile prj, int dynColCount)
		{
			if (sol == null)
			{
				return false;
			}

			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成01-1表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR01_1 table = new TableBudgetR01_1();		//报价使用的01表
			// sumTable collects the merged tree rows. It gets the same project columns plus four
			// tree columns, which are removed again before its rows go into table.
			TableBudgetR01_1 sumTable = new TableBudgetR01_1();		//工料机统计数据表

			//投标项目名称集合
			ArrayList projectNames = new ArrayList();

			//为projecttotal添加动态工程文件列
			foreach(ProjectFile f in sol.ProjectFiles)
			{
				// One double column per project file, named by its 工程名称. Two files with the same
				// 工程名称 make Columns.Add throw.
				DataRow pRow = f.Tables["工程属性"].Rows[0];
				string projectName = pRow["工程名称"].ToString();
				projectNames.Add(projectName);

				table.Columns.Add(projectName,typeof(double));
				sumTable.Columns.Add(projectName,typeof(double));
			}
			// These tree columns come after the project columns, so removing them later leaves
			// sumTable's remaining columns in the same order as table's.
			sumTable.Columns.Add("标识号",typeof(string));
			sumTable.Columns.Add("序号",typeof(int));
			sumTable.Columns.Add("父序号",typeof(int));
			sumTable.Columns.Add("排序号",typeof(int));

			//遍历所有工程，将每个工程的金额标到对应的工程列上
			foreach(ProjectFile f in sol.ProjectFiles)
			{
				DataRow pRow = f.Tables["工程属性"].Rows[0];
				string projectName = pRow["工程名称"].ToString();
				
				DataTable tree = f.Tables["工程树"];
				foreach(DataRow row in tree.Rows)
				{
					// Every tree row of every file is merged into sumTable by AddR01_1Row.
					this.AddR01_1Row(sumTable,row,projectName);	
				}
			}
			
			//计算总量和比例
			double total = 0;
			//求取总价
			//找到所有第二级（031类）节点，将这些节点的统计值求和
			DataRow[] zeroRows = sumTable.Select("标识号='" + GUID13 + "'");

			// The grand total is the sum of 合计 over the merged rows tagged with GUID13; those rows
			// have already been summed across all files.
			foreach(DataRow r in zeroRows)
			{
				total+=this.ConvertDoubleType(r["合计"]);
			}

			//将统计表追加到目标表中，然后再出里
			DataTable tTable = this.SortR01_1Tree(sumTable);
			tTable.Columns.Remove("标识号");
			tTable.Columns.Remove("序号");
			tTable.Columns.Remove("父序号");
			tTable.Columns.Remove("排序号");
			foreach(DataRow r in tTable.Rows)
			{
				table.Rows.Add(r.ItemArray);
			}
			//求技术经济指标
			foreach(DataRow r in table.Rows)
			{
				// 技术经济指标 is 合计 per unit of 总数量, e.g. 350 over 14 gives 25. Rows with 总数量 0 leave
				// it unset.
				double d = this.ConvertDoubleType(r["总数量"]);
				if (d != 0)
				{
					r["技术经济指标"] = this.ConvertDoubleType(r["合计"]) / d;
				}
			}


			//添加统计行
			table.Rows.Add(table.NewRow());
			// The closing row uses the GUID13 total and starts at 100%. The loop below rewrites it
			// as total*100/total, which is 100 again.
			DataRow sRow = table.NewRow();
			sRow["工程或费用名称"] = "建设项目总造价";
			sRow["合计"] = total;
			sRow["各项费用比例(%)"] = 100.0000;
			table.Rows.Add(sRow);

			// Each row's share is 合计*100/total, e.g. 350 of 1400 gives 25. Nothing is written when
			// either value is 0.
			foreach(DataRow r in table.Rows)
			{
				double d1 = ConvertDoubleType(r["合计"]);
				if (d1 != 0 && total != 0)
				{
					r["各项费用比例(%)"] = d1*100.0000/total;
				}
			}

			table.AcceptChanges();

			//填充报表表头信息
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			// Unlike the per-project reports, this header comes entirely from the solution
			// properties.
			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = this._solution.Property.编制范围;
			pbag.Maker = this._solution.Property.编制人;
			pbag.Auditor = this._solution.Property.复核人;

			//生成最终文档
			Document doc = new Document();		//创建文档对象

			ArrayList docs = new ArrayList();

			//计算一页放置多少个项目（最后一组需要留出合计列）
			int count = (projectNames.Count+dynColCount)/dynColCount;
			int pageCount = 0;
			for(int k = 0; k < count; k++)
			{
				string[] names = new string[dynColCount];
				for(int j = 0; j < dynColCount; j++)
				{
					int curId = k*dynColCount+j;
					if (curId < projectNames.Count)
					{
						names[j] = projectNames[curId].ToString();
					}
				}
				//最后一页需要添加总计列
				if (k == count-1)
				{
					// Overwriting the last slot never drops a project, because by the count above
					// that slot lies past the last project index.
					names[dynColCount-1] = "合计";
				}

				//开始绘制工程级报表
				Budget01_1A4 b = new Budget01_1A4(names);

				b.ShowPrintDate = _printDate;
				b.ReportTitle = GetReportTitle(prj,"01-1");
				b.ReportName = "01-1";
				b.SetProjectInfo(pbag);
				// Every group renders the whole table. names lists the project columns for this
				// group, and GroupNo and GroupCount give the layout its position.
				b.DataSource = table;
				b.Document.Name = "01-1";

				b.GroupNo = k + 1;
				b.GroupCount = count;

				b.Zoom(this._paperKind);
				b.ZoomFont(this._zoomFont);
				b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
				b.Run();
				// Only the last group's page count is kept, so the interleaving below assumes all
				// groups have the same number of pages.
				pageCount = b.Document.Pages.Count;
				
				docs.Add(b.Document);
			}

			// Pages are interleaved: page 1 of every group, then page 2 of every group, so the
			// column groups for the same rows sit together.
			for(int k1 = 0; k1 < pageCount; k1++)
			{
				foreach(Document d in docs)
				{
					doc.Pages.Add(d.Pages[k1]);
				}
			}

			doc.Name = "01-1";

			// Although it covers all project files, the document is stored in the selected
			// project's collection, and its title comes from that project's report tree.
			prj.ActiveReports.Add(doc);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"01-1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}
		#region 01-1表帮助方法
		private void AddR01_1Row(DataTable table, DataRow r, string colName)
		{
			int parentId = (int)r["父序号"];
			string name = r["名称"].ToString();
			// Rows merge when both 父序号 and name match, so the same item from several files lands
			// on one line keyed by the first file's tree ids.
			DataRow[] rows = table.Select("父序号=" + parentId.ToString() + " AND 工程或费用名称='" + EscapeFilterValue(name) + "'");
			if (rows.Length > 0)
			{
				// The file's amount goes to its own column while 总数量 and 合计 accumulate, e.g. 100
				// from one file and 250 from another give 合计 350.
				rows[0][colName] = r["金额"];
				rows[0]["总数量"] = this.ConvertDoubleType(rows[0]["总数量"])+ConvertDoubleType(r["数量"]);
				rows[0]["合计"] = this.ConvertDoubleType(rows[0]["合计"])+this.ConvertDoubleType(r["金额"]);
				// Remarks are joined with a space, so each contributing file appends its 备注 text.
				rows[0]["备注"] = rows[0]["备注"].ToString()+" "+r["备注"].ToString();
			}
			else
			{
				DataRow newRow = table.NewRow();
				// The first file to contribute a line supplies its 标识号, 序号, 父序号 and 排序号, which are
				// used for sorting and for the GUID13 total.
				newRow["标识号"] = r["标识号"];
				newRow["序号"] = r["序号"];
				newRow["父序号"] = r["父序号"];
				newRow["排序号"] = r["排序号"];

				newRow["项次"] = r["编号"];
				newRow["工程或费用名称"] = r["名称"];
				newRow["单位"] = r["单位"];
				newRow[colName] = r["金额"];
				newRow["总数量"] = r["数量"];
				newRow["合计"] = r["金额"];
				newRow["备注"] = r["备注"];
				table.Rows.Add(newRow);
			}
		}

		private DataTable SortR01_1Tree(DataTable treeTable)
		{
			// Clone copies the schema only. Rows are then added in depth-first pre-order, as in
			// SortProjectTree.
			DataTable table = treeTable.Clone();

			DataRow[] rows = treeTable.Select("父序号=" + 0.ToString(),"排序号");

			//注意：不递归，只处理根节点下的所有子节点，从而可以取得父结点的金额值，以用于计算
			int index=1;
			foreach(DataRow r in rows)
			{
				// 排序号 is rewritten to 1..n among siblings on the source row before the row is
				// copied, so the copy carries consecutive positions; this also changes sumTable.
				r["排序号"] = index++;
				table.Rows.Add(r.ItemArray);
				RecurseR01_1TreeChildren(table,treeTable,(int)(r["序号"]));
			}
			
			return table;
		}

		private void RecurseR01_1TreeChildren(DataTable sortedTable,DataTable treeTable,int parentId)
		{
			if (sortedTable == null || treeTable == null)
			{
				return;
			}

			// Takes the children of parentId in 排序号 order, renumbers each from 1, and follows each
			// with its own subtree.
			DataRow[] rows = treeTable.Select("父序号=" + parentId.ToString(), "排序号");
			int index = 1;
			foreach(DataRow r in rows)
			{
				r["排序号"] = index++;
				sortedTable.Rows.Add(r.ItemArray);
				RecurseR01_1TreeChildren(sortedTable,treeTable,(int)(r["序号"]));
			}
		}

		#endregion

		private bool BuildR02_1(Solution sol,ProjectFile prj, int dynColCount)
		{
			if (sol == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成02-1表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR02_1 table = new TableBudgetR02_1();		//报价使用的02_1表

			//投标项目名称集合
			ArrayList projectNames = new ArrayList();

			//遍历所有工程，将每个工程的金额标到对应的工程列上
			foreach(ProjectFile f in sol.ProjectFiles)
			{
				DataRow pRow = f.Tables["工程属性"].Rows[0];
				string projectName = pRow["工程名称"].ToString();
				projectNames.Add(projectName);

				// The project column is added before this file's resources are merged, so
				// AddR02_1Row can write to it. Lines from earlier files keep DBNull in this column
				// unless this file matches them.
				table.Columns.Add(projectName,typeof(double));
				
				DataTable resTable = f.Tables["资源"];
				foreach(DataRow row in resTable.Rows)
				{
					//放过定额基价
					if (row["名称"].ToString() == "定额基价" && row["单位"].ToString() == "元")
					{
						continue;
					}

					// Every other resource gets the file's total consumption, even when that total
					// is 0.
					double qty = GetResourceQuantity(f,(int)row["序号"]);
					this.AddR02_1Row(table,row, projectName,qty);	
				}
			}
			table.AcceptChanges();
			//建立表头信息
			DataView view = new DataView(table);
			// Sorting by 序号 uses the resource 序号 of the first file that contributed each line; the
			// report copy then renumbers from 1.
			view.Sort = "序号";

			//开始生成报表
			DataTable report = table.Clone();
			int index=1;
			foreach(DataRowView v in view)
			{
				DataRow r = report.Rows.Add(v.Row.ItemArray);
				r["序号"] = index++;
			}

			//填充表头信息
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = this._solution.Property.编制范围;
			pbag.Maker = this._solution.Property.编制人;
			pbag.Auditor = this._solution.Property.复核人;

			//生成最终文档
			Document doc = new Document();		//创建文档对象
			ArrayList docs = new ArrayList();

			//计算一页放置多少个项目（由于竖放，除项次、工程费用名称、单位、总数量、合价、指标...)
			int count = (projectNames.Count+dynColCount-1)/dynColCount;
			int pageCount = 0;
			for(int i = 0; i < count; i++)
			{
				string[] names = new string[dynColCount];
				for(int j = 0; j < dynColCount; j++)
				{
					int curId = i*dynColCount+j;
					if (curId < projectNames.Count)
					{
						names[j] = projectNames[curId].ToString();
					}
				}
				Budget02_1A4 b = new Budget02_1A4(names);

				b.ShowPrintDate = _printDate;
				b.ReportTitle = GetReportTitle(prj,"02-1");
				b.ReportName = "02-1";
				b.SetProjectInfo(pbag);
				b.DataSource = report;
				b.Document.Name = "02-1";

				b.GroupNo = i + 1;
				b.GroupCount = count;

				b.Zoom(_paperKind);
				b.ZoomFont(_zoomFont);
				b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
				b.Run();
				pageCount = b.Document.Pages.Count;
				
				docs.Add(b.Document);
			}
			
			// Same page interleaving as 01-1, driven by the last group's page count.
			for(int k = 0; k < pageCount; k++)
			{
				foreach(Document d in docs)
				{
					doc.Pages.Add(d.Pages[k]);
				}
			}

			doc.Name = "02-1";

			prj.ActiveReports.Add(doc);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"02-1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}
		#region 02-1表帮助方法
		private void AddR02_1Row(DataTable table, DataRow r, string colName,double qty)
		{
			string name = r["名称"].ToString();
			string unit = r["单位"].ToString();
			// Lines merge by name and unit. The file's quantity goes to its own column and is
			// added into 总数量, e.g. 110 and 40 give 150.
			DataRow[] rows = table.Select("规格名称='" + EscapeFilterValue(name) + "' AND 单位='" + EscapeFilterValue(unit) + "'");
			if (rows.Length > 0)
			{
				rows[0][colName] = qty;
				rows[0]["总数量"] = this.ConvertDoubleType(rows[0]["总数量"])+qty;
			}
			else
			{
				DataRow newRow = table.NewRow();
				// The first contributing file's resource 序号 becomes the line's sort key.
				newRow["序号"] = r["序号"];
				newRow["规格名称"] = r["名称"];
				newRow["单位"] = r["单位"];
				newRow[colName] = qty;
				newRow["总数量"] = qty;
				table.Rows.Add(newRow);
			}
		}

		private double GetResourceQuantity(ProjectFile file, int resId)
		{
			double total = 0f;
			DataTable table = file.Tables["定额计算表"];
			DataTable table1 = file.Tables["定额资源"];
			// Sums 资源数量 × 工程量 over every ration that uses resId, taking 工程量 from the first 定额计算表
			// row with that 定额序号, e.g. 0.5 × 100 + 2 × 30 = 110. Rations without a calculation row
			// are skipped.
			DataRow[] rows = table1.Select("资源序号=" + resId.ToString());
			foreach(DataRow r in rows)
			{
				int id = (int)r["定额序号"];
				DataRow[] rows1 = table.Select("定额序号=" + id.ToString());
				if (rows1.Length > 0)
				{
					total+=this.ConvertDoubleType(r["资源数量"])*this.ConvertDoubleType(rows1[0]["工程量"]);
				}
			}
			return total;
		}
		#endregion

		private bool BuildR03_1(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}

			TableBudgetR03_1 table = new TableBudgetR03_1();		//报价使用的03_1表

			// Uses the same leaves as 03 (under the GUID0 node). Each leaf gives a summary line
			// followed by its individual calculation lines.
			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();

			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			DataTable rationTable = f.Tables["定额计算表"];
			DataTable quantityTable = f.Tables["数量计算表"];
			DataTable formulaTable = f.Tables["公式计算表"];

			int i = 1;
			string sql = "";
			string sql1 = "";
			string sql2 = "";
			string sql3 = "";
			string sql4 = "";
			string sql5 = "";

			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(this._count,this._cur,"正在生成03_1表...",tree.Rows.Count,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			int j = 0;
			foreach(DataRow row in tree.Rows)
			{
				// All three filters select the same leaf; separate names are kept for the ration,
				// quantity and formula tables.
				sql1 = "树节点序号=" + row["序号"].ToString();
				sql3 = "树节点序号=" + row["序号"].ToString();
				sql5 = "树节点序号=" + row["序号"].ToString();

				DataRow nRow = table.NewRow();
				nRow["序号"] = i++;
				nRow["工程名称"] = row["名称"];
				nRow["单位"] = row["单位"];
				nRow["工程量"] = this.ConvertDoubleType(row["数量"]);

				//循环表数据，读取指标数据并添加到新行中
				sql = "Sum(定额基价)";
				// A leaf's 定额基价 adds the rations' 定额基价, the quantity lines' 直接费 and the formula
				// lines' 金额, e.g. 500 + 120 + 30 = 650. A sum over no rows is DBNull, which counts
				// as 0.
				nRow["定额基价"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(直接费)";
				nRow["定额基价"] = (double)nRow["定额基价"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				sql4 = "Sum(金额)";
				nRow["定额基价"] = (double)nRow["定额基价"] + this.ConvertDoubleType(formulaTable.Compute(sql4,sql5));

				///////////////////////////////////////////////////////////////////
				//处理人工费
				sql = "Sum(人工费)";
				// 人工费, 材料费 and 机械使用费 come from ration rows only. They keep the raw Compute result,
				// which is DBNull when the leaf has no ration rows.
				nRow["人工费"] = rationTable.Compute(sql,sql1);
				///////////////////////////////////////////////////////////////////
				//处理材料费
				sql = "Sum(材料费)";
				nRow["材料费"] = rationTable.Compute(sql,sql1);
				///////////////////////////////////////////////////////////////////
				//处理机械使用费
				sql = "Sum(机械使用费)";
				nRow["机械使用费"] = rationTable.Compute(sql,sql1);
				///////////////////////////////////////////////////////////////////
				//处理直接费
				sql = "Sum(直接费)";
				// 直接费 is built the same way as 定额基价, from ration 直接费, quantity 直接费 and formula 金额.
				nRow["直接费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(直接费)";
				nRow["直接费"] = (double)nRow["直接费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				sql4 = "Sum(金额)";
				nRow["直接费"] = (double)nRow["直接费"] + this.ConvertDoubleType(formulaTable.Compute(sql4,sql5));
				///////////////////////////////////////////////////////////////////
				//处理其他直接费
				sql = "Sum(其他直接费)";
				// The remaining fees add ration and quantity sums only; formula lines contribute
				// nothing to them.
				nRow["其他直接费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(其他直接费)";
				nRow["其他直接费"] = (double)nRow["其他直接费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));
				///////////////////////////////////////////////////////////////////
				//处理现场经费
				sql = "Sum(现场经费)";
				nRow["现场经费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(现场经费)";
				nRow["现场经费"] = (double)nRow["现场经费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));
				///////////////////////////////////////////////////////////////////
				//处理间接费
				sql = "Sum(间接费)";
				nRow["间接费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(间接费)";
				nRow["间接费"] = (double)nRow["间接费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));
				///////////////////////////////////////////////////////////////////
				//处理施工技术装备费
				sql = "Sum(施工技术装备费)";
				nRow["施工技术装备费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(施工技术装备费)";
				nRow["施工技术装备费"] = (double)nRow["施工技术装备费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));
				///////////////////////////////////////////////////////////////////
				//处理计划利润
				sql = "Sum(计划利润)";
				nRow["计划利润"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(计划利润)";
				nRow["计划利润"] = (double)nRow["计划利润"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));
				///////////////////////////////////////////////////////////////////
				//处理税金
				sql = "Sum(税金)";
				nRow["税金"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(税金)";
				nRow["税金"] = (double)nRow["税金"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				// Read-only leaves lose their summary line, but their calculation lines below are
				// still added.
				if (!(bool)row["只读"])		//当前分项工程不是只读时
				{
					table.Rows.Add(nRow);
				}

				//添加定额
				DataRow[] rationRows = rationTable.Select(sql1);
				DataRow[] quantityRows = quantityTable.Select(sql3);
				DataRow[] formulaRows = formulaTable.Select(sql5);
				// Detail lines follow the summary line in this order: rations, quantities,
				// formulas.
				this.AddComputeItemsToR03_1(table,rationRows,quantityRows,formulaRows);

				//处理进度显示，增进度
				e1 = new ReportEventArgs(this._count,this._cur,"正在生成03_1表...",tree.Rows.Count,j,"正在生成数据...");
				this.OnReportProcess(e1);
				//处理进度显示，结束

				j++;
			}
			table.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			Budget03_1A4 b1 = new Budget03_1A4();
			Budget03_1A4.RATIO ratio = new Budget03_1A4.RATIO();		//费率结构

			ratio.EQUIP = this.ConvertDoubleType(prow["施工技术装备费率"]);
			ratio.PROFIT = this.ConvertDoubleType(prow["计划利润率"]);
			ratio.TAX = this.ConvertDoubleType(prow["综合税率"]);

			//开始绘制报表
			b1.ShowPrintDate = _printDate;
			b1.ReportTitle = GetReportTitle(f,"03-1");
			b1.ReportName = "03-1";
			b1.SetProjectInfo(pbag);
			b1.SetRatio(ratio);
			b1.DataSource = table;
			b1.Document.Name = "03-1";

			b1.Zoom(_paperKind);
			b1.ZoomFont(_zoomFont);
			b1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b1.Run();
			f.ActiveReports.Add(b1.Document);

			//处理进度显示，增进度
			this._cur+=1;
			e1 = new ReportEventArgs(this._count,this._cur,"03_1表生成完毕...",tree.Rows.Count,j,"03_1表生成完毕...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			return true;
		}

		#region 03-1帮助方法

		private void AddComputeItemsToR03_1(DataTable r03_1, DataRow[] rationRows, DataRow[] quantityRows, DataRow[] formulaRows)
		{
			foreach(DataRow r in rationRows)
			{
				DataRow nRow = r03_1.NewRow();
				// Detail lines carry 0 in 序号, while summary lines are numbered from 1.
				nRow["序号"] = 0.0d;
				// The name is prefixed with the formatted ration code, which is marked 改 when 调整状态
				// is not empty.
				nRow["工程名称"] = this.FormatRationNo(r["定额代号"].ToString(), r["调整状态"].ToString() != "") + r["工程名称"];
				nRow["单位"] = r["单位"];
				nRow["工程量"] = this.ConvertDoubleType(r["工程量"]);
				nRow["定额基价"] = r["定额基价"];
				nRow["人工费"] = r["人工费"];
				nRow["材料费"] = r["材料费"];
				nRow["机械使用费"] = r["机械使用费"];
				nRow["直接费"] = r["直接费"];
				nRow["其他直接费"] = r["其他直接费"];
				nRow["现场经费"] = r["现场经费"];
				nRow["间接费"] = r["间接费"];
				nRow["施工技术装备费"] = r["施工技术装备费"];
				nRow["计划利润"] = r["计划利润"];
				nRow["税金"] = r["税金"];

				r03_1.Rows.Add(nRow);
			}

			foreach(DataRow r in quantityRows)
			{
				DataRow nRow = r03_1.NewRow();
				nRow["序号"] = 0.0d;
				nRow["工程名称"] = r["名称"];
				nRow["单位"] = r["单位"];
				nRow["工程量"] = r["数量"];
				// Quantity lines also show their 直接费 in the 定额基价 column, matching how the summary
				// line adds them.
				nRow["定额基价"] = r["直接费"];
				nRow["人工费"] = 0.0d;
				nRow["材料费"] = 0.0d;
				nRow["机械使用费"] = 0.0d;
				nRow["直接费"] = r["直接费"];
				nRow["其他直接费"] = r["其他直接费"];
				nRow["现场经费"] = r["现场经费"];
				nRow["间接费"] = r["间接费"];
				nRow["施工技术装备费"] = r["施工技术装备费"];
				nRow["计划利润"] = r["计划利润"];
				nRow["税金"] = r["税金"];

				r03_1.Rows.Add(nRow);
			}

			foreach(DataRow r in formulaRows)
			{
				DataRow nRow = r03_1.NewRow();
				nRow["序号"] = 0.0d;
				nRow["工程名称"] = r["名称"];
				nRow["单位"] = "";
				// Formula lines show 金额 as both 定额基价 and 直接费, and 0 in every other figure.
				nRow["工程量"] = 0.0d;
				nRow["定额基价"] = r["金额"];
				nRow["人工费"] = 0.0d;
				nRow["材料费"] = 0.0d;
				nRow["机械使用费"] = 0.0d;
				nRow["直接费"] = r["金额"];
				nRow["其他直接费"] = 0.0d;
				nRow["现场经费"] = 0.0d;
				nRow["间接费"] = 0.0d;
				nRow["施工技术装备费"] = 0.0d;
				nRow["计划利润"] = 0.0d;
				nRow["税金"] = 0.0d;

				r03_1.Rows.Add(nRow);
			}
		}
		
		/// <summary>
		/// 此函数将数据库中以‘0’间隔的定额编号转换为以“-”间隔的编码
		/// </summary>
		/// <param name="rationNo">当前处理的定额编号</param>
		/// <param name="changed">判断当前定额是否是换算定额（以‘改’字标记）</param>
		/// <returns>处理完毕后的定额编号</returns>
		private string FormatRationNo(string rationNo,bool changed)
		{
			string no = rationNo;
			char[] ch = new char[1];
			ch[0] = '0';

			// Splitting on '0' and joining the non-empty pieces with '-' turns "1010012" into
			// "1-1-12": the pieces are 1, 1, an empty piece and 12, and the empty one is dropped.
			string[] split = no.Split(ch);
			System.Text.StringBuilder build = new System.Text.StringBuilder();
			for(int i = 0; i < split.Length; i++)
			{
				if (split[i] != "")
				{
					if (i < split.Length-1)
					{
						build.Append(split[i] + "-");
					}
					else
					{
						build.Append(split[i]);
					}
				}
			}
			
			// A trailing "改 " or a single space separates the code from the name the caller
			// appends, e.g. "1-1-12改 ".
			if (changed)
			{
				build.Append("改 ");
			}
			else
			{
				build.Append(" ");
			}

			return build.ToString();
		}

		#endregion

		private bool BuildR04_1(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成04-1表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
			
			TableBidR04_1 b4_1 = new TableBidR04_1();		//04-1表

			// This report reads the project's own tree table, not the sorted copy, and starts from
			// the children of the node whose 序号 is 433.
			DataTable projectTree = f.Tables["工程树"];
			ProjectTreeTable tree = new ProjectTreeTable();

			//从第二级开始
			DataRow[] rows = projectTree.Select("父序号=" + 433.ToString(),"排序号");
			foreach(DataRow r in rows)
			{
				// The leaves of each child are gathered into tree in turn, with the children taken
				// in 排序号 order.
				RecursiveGetLeaves(projectTree,tree,r);
			}

			
			foreach(DataRow row in tree.Rows)
			{
				if (!(bool)row["只读"])		//当前分项工程不是只读时
				{
					DataRow nRow = b4_1.NewRow();

					int id = (int)row["序号"];

					string itemNo = "";
					string itemName = row["名称"].ToString();
					int index = itemName.IndexOf(" ");
					if (index != -1)
					{
						itemNo = itemName.Substring(0,index);
						itemName = itemName.Substring(index).Trim();
					}

					//计算独立各项取费金额
					RatioFile ratioFile = this.GetRatioFile(f.Tables["工程属性"].Rows[0]["费率文件"].ToString()) as RatioFile;
					StandardComputeEngine engine = new StandardComputeEngine(f,null,ratioFile);

					nRow["序号"] = itemNo;
					nRow["工程项目"] = itemName;
					// Each column asks the engine for one fee by its key. Some keys differ from
					// the column captions; e.g. 沿海地区 feeds 沿海施工增加费, and 食品运费 feeds 主副食运费补贴.
					nRow["冬季施工增加费"] = engine.ComputeTotalFee(id,"冬季施工");
					nRow["雨季施工增加费"] = engine.ComputeTotalFee(id,"雨季施工");
					nRow["夜间施工增加费"] = engine.ComputeTotalFee(id,"夜间施工");
					nRow["高原施工增加费"] = engine.ComputeTotalFee(id,"高原施工");
					nRow["沿海施工增加费"] = engine.ComputeTotalFee(id,"沿海地区");
					nRow["行车干扰增加费"] = engine.ComputeTotalFee(id,"行车干扰");
					nRow["施工辅助增加费"] = engine.ComputeTotalFee(id,"施工辅助");
					nRow["临时设施费"] = engine.ComputeTotalFee(id,"临时设施");
					nRow["现场管理费"] = engine.ComputeTotalFee(id,"现场管理");
					nRow["主副食运费补贴"] = engine.ComputeTotalFee(id,"食品运费");
					nRow["职工探亲路费"] = engine.ComputeTotalFee(id,"职工探亲");
					nRow["职工取暖补贴"] = engine.ComputeTotalFee(id,"取暖补贴");
					nRow["工地转移费"] = engine.ComputeTotalFee(id,"工地转移");
					nRow["企业管理费"] = engine.ComputeTotalFee(id,"企业管理");
					nRow["财务费用"] = engine.ComputeTotalFee(id,"财务费用");

					b4_1.Rows.Add(nRow);
				}
			}

			b4_1.AcceptChanges();

			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			Bid04_1A4 b = new Bid04_1A4();

			b.ShowPrintDate = _printDate;
			b.ReportTitle = GetReportTitle(f,"04-1");
			b.ReportName = "04-1";
			b.SetProjectInfo(pbag);
			b.DataSource = b4_1;
			b.Document.Name = "04-1";

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b.Run();
			f.ActiveReports.Add(b.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"04-1表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildR01(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成01表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR01 table = new TableBudgetR01();		//报价使用的01表

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			// Every node of the sorted tree becomes one line, in pre-order.
			foreach(DataRow r in projectTree.Rows)
			{
				//按节点所在层次填写项、目、节
				int tier = this.GetProjectTreeTier(projectTree,(int)r["序号"]);
				DataRow row = table.NewRow();
				// Root-level nodes are tier 1 and get no number. Tier 2 shows 编号 as 项, tiers 3 and
				// 4 show their 排序号 as 目 and 节, and deeper tiers show none.
				if (tier == 2)
				{
					row["项"] = r["编号"].ToString();
				}
				else if (tier == 3)
				{
					row["目"] = r["排序号"].ToString();
				}
				else if (tier == 4)
				{
					row["节"] = r["排序号"].ToString();
				}
				row["工程或费用名称"] = r["名称"];
				row["单位"] = r["单位"];
				// 总数量 shows 数量1 alone, or "数量1 / 数量2" when a second quantity exists, e.g. "120 /
				// 3.5".
				if (this.ConvertDoubleType(r["数量2"]) == 0)
				{
					row["总数量"] = r["数量1"].ToString();
				}
				else
				{
					row["总数量"] = r["数量1"].ToString() + " / " + r["数量2"].ToString();
				}
				row["预算金额"] = r["金额"];
				row["技术经济指标"] = r["技术经济指标显示"];
				// The stored ratio is a fraction and is shown as a percentage, e.g. 0.25 becomes
				// 25.
				row["各项费用比例"] = this.ConvertDoubleType(r["各项费用比例"]) * 100;
				row["备注"] = r["备注"];
				table.Rows.Add(row);
			}
			table.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//开始绘制工程级报表
			Budget01A4 b = new Budget01A4();

			b.ShowPrintDate = _printDate;
			b.ReportTitle = GetReportTitle(f,"01");
			b.ReportName = "01";
			b.SetProjectInfo(pbag);
			b.DataSource = table;
			b.Document.Name = "01";

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b.Run();
			f.ActiveReports.Add(b.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"01表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		#region 01表帮助方法
		private int GetProjectTreeTier(DataTable projectTree, int curId)
		{
			int tier = 1;
			int parentId = 0;
			// Counts the levels from the node up to a row whose 父序号 is 0, recursing once per
			// ancestor. A node whose parent sits at root level returns 2; an id that is not found
			// counts as tier 1.
			DataRow[] rows = projectTree.Select("序号=" + curId.ToString());
			if (rows.Length > 0)
			{
				parentId = (int)rows[0]["父序号"];
			}
			if (parentId != 0)
			{
				tier += GetProjectTreeTier(projectTree, parentId);
			}
			return tier;
		}
		#endregion

		private bool BuildR02(ProjectFile f, int dynColCount)
		{
			// dynColCount is a divisor in the grouping below, so 0 is rejected up front.
			if (f == null || dynColCount == 0)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成02表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR02 table = new TableBudgetR02();		//报价使用的02表

			// Lines start from the project's resources in 序号 order, skipping 资源代号 "999". 序号 still
			// holds the resource 序号 at this point, so quantities can be matched before
			// renumbering.
			DataView view = new DataView(f.Tables["资源"]);
			view.Sort = "序号";
			foreach(DataRowView v in view)
			{
				DataRow row = table.NewRow();
				row["序号"] = v.Row["序号"];
				row["规格名称"] = v.Row["名称"];
				row["单位"] = v.Row["单位"];
				if (v["资源代号"].ToString() != "999")
				{
					table.Rows.Add(row);
				}
			}

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			DataRow[] rootRows = projectTree.Select("标识号='" + GUID0 + "'");
			// Without the GUID0 node the report is not built, and no completion event is sent.
			if (rootRows == null || rootRows.Length == 0)
			{
				return false;
			}

			// Each direct child of the GUID0 node that is not read-only becomes one quantity
			// column named after it.
			DataRow[] rows = projectTree.Select("父序号=" + rootRows[0]["序号"].ToString());
			ArrayList projectNames = new ArrayList();
			foreach(DataRow r in rows)
			{
				if (!(bool)r["只读"])		//当前分项工程不是只读时
				{
					ProjectTreeTable leaves = new ProjectTreeTable();
					RecursiveGetLeaves(projectTree,leaves,r);

					string name = r["名称"].ToString();
					// Columns.Add throws if two such children share a name.
					DataColumn column = table.Columns.Add(name,typeof(double));
					projectNames.Add(name);

					foreach(DataRow leaf in leaves.Rows)
					{
						DataRow[] rationRows = f.Tables["定额计算表"].Select("树节点序号=" + leaf["序号"].ToString());
						foreach(DataRow ration in rationRows)
						{
							// Each ration linked to each leaf of the child adds its resource
							// consumption into that child's column.
							this.AddResourceQuantityToR02(f,(int)ration["定额序号"],table,column.ColumnName);
						}
					}
				}
			}

			//汇总总数量
			foreach(DataRow r in table.Rows)
			{
				double total = 0;
				// The added child columns begin at index 6, so the first six columns of the table
				// type must be the fixed ones. 总数量 is the sum across all children.
				for(int i = 6; i < table.Columns.Count; i++)
				{
					total+=this.ConvertDoubleType(r[i]);
				}
				r["总数量"] = total;
			}

			//计算场外运输损耗
			XmlFile priceFile = GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString());
			// When the price file has a material row with the same name and a nonzero 场外运输损耗率, the
			// loss is rate × 总数量 / 100 and is added into 总数量; e.g. 1.5% of 200 gives 3 and a total
			// of 203.
			if (priceFile != null)
			{
				DataTable materialTable = priceFile.Tables["材料价格计算表"];
				foreach(DataRow r in table.Rows)
				{
					DataRow[] priceRows = materialTable.Select("名称='" + EscapeFilterValue(r["规格名称"].ToString()) + "'");
					if (priceRows.Length > 0)
					{
						double lossRatio = this.ConvertDoubleType(priceRows[0]["场外运输损耗率"]);
						if (lossRatio != 0)
						{
							r["场外运输损耗率(%)"] = lossRatio;
							r["场外运输损耗量"] = this.ConvertDoubleType(r["场外运输损耗率(%)"]) * this.ConvertDoubleType(r["总数量"]) * 0.01;
							r["总数量"] = this.ConvertDoubleType(r["总数量"]) + this.ConvertDoubleType(r["场外运输损耗量"]);
						}
					}
				}
			}

			//插入序号
			int index = 1;
			foreach(DataRow r in table.Rows)
			{
				// Renumbering comes last because AddResourceQuantityToR02 matched lines by the
				// resource 序号 held in this column.
				r["序号"] = index.ToString();
				index++;
			}
			table.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//生成最终文档
			Document doc = new Document();		//创建文档对象
			ArrayList docs = new ArrayList();

			// Ceiling division, e.g. 10 children at 8 per group give 2 groups, the second showing
			// two columns and six empty slots.
			int count = (projectNames.Count+dynColCount-1)/dynColCount;
			int pageCount = 0;
			for(int i = 0; i < count; i++)
			{
				string[] names = new string[dynColCount];
				for(int j = 0; j < dynColCount; j++)
				{
					int curId = i*dynColCount+j;
					if (curId < projectNames.Count)
					{
						names[j] = projectNames[curId].ToString();
					}
				}

				//开始绘制工程级报表
				Budget02A4 b = new Budget02A4(names);

				b.ShowPrintDate = _printDate;
				b.ReportTitle = GetReportTitle(f,"02");
				b.ReportName = "02";
				b.SetProjectInfo(pbag);
				b.DataSource = table;
				b.Document.Name = "02";

				b.GroupNo = i + 1;
				b.GroupCount = count;

				b.Zoom(_paperKind);
				b.ZoomFont(_zoomFont);
				b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
				b.Run();
				pageCount = b.Document.Pages.Count;

				docs.Add(b.Document);
			}

			// The groups' pages are interleaved as in 01-1, using the last group's page count.
			for(int k = 0; k < pageCount; k++)
			{
				foreach(Document d in docs)
				{
					doc.Pages.Add(d.Pages[k]);
				}
			}

			doc.Name = "02";

			f.ActiveReports.Add(doc);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"02表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		#region 02表帮助方法
		private void AddResourceQuantityToR02(ProjectFile f, int rationId, DataTable r02, string colName)
		{
			DataRow[] rationRows = f.Tables["定额计算表"].Select("定额序号=" + rationId.ToString());
			// A ration is skipped unless it has both a calculation row and an entry in 定额.
			if (rationRows.Length == 0)
			{
				return;
			}
			DataRow[] rows = f.Tables["定额"].Select("序号=" + rationId.ToString());
			if (rows.Length == 0)
			{
				return;
			}

			// The first calculation row's 工程量 scales every resource of the ration.
			double qty = this.ConvertDoubleType(rationRows[0]["工程量"]);
			DataRow[] resRows = f.Tables["定额资源"].Select("定额序号=" + rationId.ToString());
			foreach(DataRow r in resRows)
			{
				int resId = (int)r["资源序号"];
				// Each resource adds 资源数量 × 工程量 to the named column of the line whose 序号 equals
				// the resource id, e.g. 0.3 × 50 adds 15. A resource with no such line, such as
				// one with code 999, is dropped.
				double value = this.ConvertDoubleType(r["资源数量"]) * qty;
				DataRow[] reportRows = r02.Select("序号='" + resId.ToString() + "'");
				foreach(DataRow reportRow in reportRows)
				{
					reportRow[colName] = this.ConvertDoubleType(reportRow[colName]) + value;
				}
			}
		}
		#endregion

		private bool BuildR03(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成03表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR03 table = new TableBudgetR03();		//报价使用的03表

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();

			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			// One line per leaf under the GUID0 node, built from that leaf's ration, quantity and
			// formula calculation rows.
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			DataTable rationTable = f.Tables["定额计算表"];
			DataTable quantityTable = f.Tables["数量计算表"];
			DataTable formulaTable = f.Tables["公式计算表"];

			int i = 1;
			string sql = "";
			string sql1 = "";
			string sql2 = "";
			string sql3 = "";
			string sql4 = "";
			string sql5 = "";

			foreach(DataRow row in tree.Rows)
			{
				sql1 = "树节点序号=" + row["序号"].ToString();
				sql3 = "树节点序号=" + row["序号"].ToString();
				sql5 = "树节点序号=" + row["序号"].ToString();

				DataRow nRow = table.NewRow();
				nRow["序号"] = i++;
				nRow["工程名称"] = row["名称"];
				nRow["单位"] = row["单位"];
				// 工程量 is copied raw here, whereas 03-1 converts it to a number with DBNull counted
				// as 0.
				nRow["工程量"] = row["数量"];

				//处理定额基价
				sql = "Sum(定额基价)";
				// 定额基价 and 直接费 each add ration, quantity and formula sums, and the later fees add
				// ration and quantity sums. DBNull sums count as 0.
				nRow["定额基价"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(直接费)";
				nRow["定额基价"] = (double)nRow["定额基价"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				sql4 = "Sum(金额)";
				nRow["定额基价"] = (double)nRow["定额基价"] + this.ConvertDoubleType(formulaTable.Compute(sql4,sql5));

				//处理人工费
				sql = "Sum(人工费)";
				// The labour, material and machine columns take the raw ration sum and stay DBNull
				// for a leaf without rations.
				nRow["人工费"] = rationTable.Compute(sql,sql1);
				//处理材料费
				sql = "Sum(材料费)";
				nRow["材料费"] = rationTable.Compute(sql,sql1);
				//处理机械使用费
				sql = "Sum(机械使用费)";
				nRow["机械使用费"] = rationTable.Compute(sql,sql1);

				//处理直接费
				sql = "Sum(直接费)";
				nRow["直接费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(直接费)";
				nRow["直接费"] = (double)nRow["直接费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				sql4 = "Sum(金额)";
				nRow["直接费"] = (double)nRow["直接费"] + this.ConvertDoubleType(formulaTable.Compute(sql4,sql5));

				//处理其他直接费
				sql = "Sum(其他直接费)";
				nRow["其他直接费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(其他直接费)";
				nRow["其他直接费"] = (double)nRow["其他直接费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				//处理现场经费
				sql = "Sum(现场经费)";
				nRow["现场经费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(现场经费)";
				nRow["现场经费"] = (double)nRow["现场经费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				//处理间接费
				sql = "Sum(间接费)";
				nRow["间接费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(间接费)";
				nRow["间接费"] = (double)nRow["间接费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				//处理施工技术装备费
				sql = "Sum(施工技术装备费)";
				nRow["施工技术装备费"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(施工技术装备费)";
				nRow["施工技术装备费"] = (double)nRow["施工技术装备费"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				//处理计划利润
				sql = "Sum(计划利润)";
				nRow["计划利润"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(计划利润)";
				nRow["计划利润"] = (double)nRow["计划利润"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				//处理税金
				sql = "Sum(税金)";
				nRow["税金"] = this.ConvertDoubleType(rationTable.Compute(sql,sql1));

				sql2 = "Sum(税金)";
				nRow["税金"] = (double)nRow["税金"] + this.ConvertDoubleType(quantityTable.Compute(sql2,sql3));

				// Read-only leaves are left out after their number has already been used, so the
				// 序号 values shown can skip.
				if (!(bool)row["只读"])		//当前分项工程不是只读时
				{
					table.Rows.Add(nRow);
				}
			}
			table.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			// The equipment, profit and tax rates from the project properties go to the layout
			// along with the table; DBNull rates become 0.
			Budget03A4.RATIO ratio = new Budget03A4.RATIO();		//费率结构

			ratio.EQUIP = this.ConvertDoubleType(prow["施工技术装备费率"]);
			ratio.PROFIT = this.ConvertDoubleType(prow["计划利润率"]);
			ratio.TAX = this.ConvertDoubleType(prow["综合税率"]);

			//开始绘制工程级报表
			Budget03A4 b = new Budget03A4();

			b.ShowPrintDate = _printDate;
			b.ReportTitle = GetReportTitle(f,"03");
			b.ReportName = "03";
			b.SetProjectInfo(pbag);
			b.SetRatio(ratio);
			b.DataSource = table;
			b.Document.Name = "03";

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b.Run();
			f.ActiveReports.Add(b.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"03表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		/// <summary>
		/// 递归取得指定节点下的所有叶子节点
		/// </summary>
		private void RecursiveGetLeaves(DataTable src, DataTable des, DataRow row)
		{
			// A row with no children is added itself, so calling this on a childless node yields
			// that node. Otherwise the children are visited in Select order, without a sort
			// argument.
			DataRow[] rows = src.Select("父序号=" + row["序号"].ToString());
			if (rows.Length == 0)
			{
				des.Rows.Add(row.ItemArray);
				return;
			}

			foreach(DataRow r in rows)
			{
				RecursiveGetLeaves(src,des,r);
			}
		}

		private bool BuildR04(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成04表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR04 table = new TableBudgetR04();		//报价使用的04表

			// The 04 table is a straight copy of the ratio file's 费率计算表 rows, by position through
			// ItemArray. With no matching ratio file it renders empty.
			XmlFile ratioFile = GetRatioFile(f.Tables["工程属性"].Rows[0]["费率文件"].ToString());
			if (ratioFile != null)
			{
				foreach(DataRow r in ratioFile.Tables["费率计算表"].Rows)
				{
					table.Rows.Add(r.ItemArray);
				}
			}
			table.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//开始绘制工程级报表
			Budget04A4 b = new Budget04A4();

			b.ShowPrintDate = _printDate;
			b.ReportTitle = GetReportTitle(f,"04");
			b.ReportName = "04";
			b.SetProjectInfo(pbag);
			b.DataSource = table;
			b.Document.Name = "04";

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			b.Run();
			f.ActiveReports.Add(b.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"04表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}
	
		private bool BuildR07(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}

			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成07表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束


			TableBudgetR07 table = new TableBudgetR07();		//报价使用的07表
			DataView view = new DataView(f.Tables["资源"]);
			view.Sort = "序号";
			int index = 1;

			// Resources in 序号 order are numbered from 1, skipping any named 定额基价 whatever its
			// unit.
			foreach(DataRowView v in view)
			{
				//定额基价不予输出
				if (v["名称"].ToString() == "定额基价")
				{
					continue;
				}
				DataRow row = table.NewRow();
				row["序号"] = index++;
				row["名称"] = v.Row["名称"];
				row["单位"] = v.Row["单位"];
				row["代号"] = v.Row["资源代号"];
				row["预算金额"] = v.Row["预算单价"];
				table.Rows.Add(row);
			}

			// Auxiliary resources from the price file are appended after the project's own
			// resources.
			AddAssistantResourcesToR07(table,f);

			// Pads the table to an even row count: for 7 rows, 7/2.0 is 3.5 and 7/2 is 3, so a
			// blank row is added; 8 rows stay as they are.
			if ((table.Rows.Count)/2.0f != (table.Rows.Count)/2)
			{
				table.Rows.Add(table.NewRow());
			}

			table.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();
		
			//开始绘制工程级报表
			Budget07A4 b = new Budget07A4();

			b.ShowPrintDate = _printDate;
			b.ReportTitle = GetReportTitle(f,"07");
			b.ReportName = "07";
			b.SetProjectInfo(pbag);
			b.DataSource = table;
			b.Document.Name = "07";

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b.Run();
			f.ActiveReports.Add(b.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"07表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		#region 07表帮助方法
		private void AddAssistantResourcesToR07(DataTable r07,ProjectFile prj)
		{
			string no = prj.Tables["工程属性"].Rows[0]["价格文件"].ToString();
			// Without the project's price file nothing is added.
			PriceFile priceFile = GetPriceFile(no) as PriceFile;

			if (priceFile == null)
			{
				return;
			}

			foreach(DataRow r in priceFile.Tables["资源"].Rows)
			{
				string name = r["名称"].ToString();
				string unit = r["单位"].ToString();
				double price = ConvertDoubleType(r["预算单价"]);

				if (r["名称"].ToString() == "定额基价")
				{
					continue;
				}
				// A price-file resource is added only if no line with the same name and unit is
				// present and its 预算单价 is not 0.
				if (this.CheckResource(r07,name,unit))
				{
					continue;
				}
				if (price == 0)
				{
					continue;
				}

				DataRow row = r07.NewRow();
				// Numbering continues from the current row count, e.g. after 40 lines the first
				// auxiliary one is 41. Later ones follow on, because each is added before the next
				// is numbered.
				row["序号"] = r07.Rows.Count+1;
				row["代号"] = r["资源代号"];
				row["名称"] = name;
				row["单位"] = unit;
				row["预算金额"] = price;
				row["备注"] = "辅助资源";
				r07.Rows.Add(row);
			}

		}

		private bool CheckResource(DataTable src, string name, string unit)
		{
			bool result = false;
			// Linear scan for an exact match on both name and unit.
			foreach(DataRow r in src.Rows)
			{
				if (r["名称"].ToString() == name && r["单位"].ToString() == unit)
				{
					result = true;
					break;
				}
			}
			return result;
		}
		
		#endregion

		private bool BuildR08(ProjectFile f, int dynColCount)
		{
			if (f == null)
			{
				return false;
			}

			ProjectTreeTable projectTree = this.SortProjectTree(f.Tables["工程树"] as ProjectTreeTable);
			ProjectTreeTable tree = new ProjectTreeTable();

			//先添加一级节点：标识号='20F2151D-CBAD-4507-A383-0D306E990E3B'
			DataRow[] rows = projectTree.Select("标识号='" + GUID0 + "'");
			if (rows.Length > 0)
			{
				RecursiveGetLeaves(projectTree,tree,rows[0]);
			}

			ArrayList docs = new ArrayList();
			DataTable rationTable = f.Tables["定额计算表"];
			int k = 0;
			// Progress inside 08 counts leaves: total is every gathered leaf, including read-only
			// ones and ones without rations, while k advances only for each rendered section.
			int total = tree.Rows.Count;

			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成08表...",total,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			foreach(DataRow row in tree.Rows)
			{
				if (!(bool)row["只读"])		//当前分项工程不是只读时
				{
					TableBudgetR08 table = new TableBudgetR08(); //报价使用的08表
					TableBudgetR08_A tableA = new TableBudgetR08_A();     //报价08表头

					int selfId = (int)row["序号"];
					// Leaves without ration rows produce no section.
					DataRow[] temps = rationTable.Select("树节点序号=" + selfId.ToString());
					ArrayList dynamicFieldList = new ArrayList();
					// BuildR08Tables fills these in the order labour, material, machine, 直接工程费,
					// 定额直接工程费.
					double[] sumFields = new double[5];			//定额单价、数量、合价的总和

					if (temps.Length > 0)
					{
						BuildR08Tables(f, temps, dynamicFieldList, ref sumFields, table, tableA);

						//按序号排序
						DataView view = new DataView(table);
						// Lines are ordered by the resource 序号 from the ration data. The row named
						// 定额基价 is pulled out and appended last with 序号 DBNull, and the other rows
						// are numbered from 1.
						view.Sort = "序号";

						DataTable report = table.Clone();
						
						DataRow total1 = report.NewRow();
						int index = 1;
						foreach(DataRowView v in view)
						{
							if (v["工料机名称"].ToString() != "定额基价")
							{
								// Rows.Add returns the new row, so its 序号 can be set in the same
								// statement.
								report.Rows.Add(v.Row.ItemArray)["序号"] = index++;
							}
							else
							{
								total1.ItemArray = v.Row.ItemArray;
								total1["序号"] = System.Convert.DBNull;
							}
						}
						// total1 is appended even when no 定额基价 row was found; in that case it is
						// an empty row.
						report.Rows.Add(total1);

						report.AcceptChanges();

						//处理进度显示，增进度
						e1 = new ReportEventArgs(_count,_cur,"正在生成08表...",total,k++,"正在生成[" + row["名称"].ToString() + "]...");
						this.OnReportProcess(e1);
						//处理进度显示，结束

						Document doc = BuildR08Document(f, row["名称"].ToString(),dynamicFieldList,sumFields,report,tableA,dynColCount);
						// Each leaf's section is rendered with the leaf name in the header and may
						// span several column groups.
						docs.Add(doc);
					}
				}
			}

			//处理进度显示，增进度
			e1 = new ReportEventArgs(_count,_cur,"正在生成08表...",total,k,"正在合并报表...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			//合并定额表
			Document doc1 = new Document();		//创建文档对象
			doc1.Name = "08";

			foreach(Document d in docs)
			{
				doc1.Pages.AddRange(d.Pages);
			}

			// As in B4-2, this layout is never run; it only supplies the font and page number
			// rectangles for numbering the merged pages.
			Budget08A4 b = new Budget08A4();

			b.Zoom(_paperKind);
			b.ZoomFont(_zoomFont);
			b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

			//加页字号
			this.DrawPageNumber(doc1,b.Font,b.PageNoRect,b.PageTotalRect);

			f.ActiveReports.Add(doc1);

			//处理进度显示，增进度
			e1 = new ReportEventArgs(_count,++_cur,"08表生成完毕...",total,k,"报表生成完毕...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			return true;
		}
		#region 08表帮助方法
		///
		/// 以下函数为基于报表文档的方法
		///

		private void DrawPageNumber(Document doc, Font font, RectangleF pageNoRect, RectangleF pageTotalRect)
		{
			// Every page gets its position and the total page count drawn right-aligned and
			// vertically centred in the given rectangles; e.g. page 3 of 7 shows 3 and 7.
			int i = doc.Pages.Count;
			int j = 1;
			foreach(Page s in doc.Pages)
			{
				s.ForeColor = Color.Black;
				s.TextAlignment = TextAlignment.Right;
				s.VerticalTextAlignment = VerticalTextAlignment.Middle;
				s.Font = font;

				s.DrawText(j.ToString(),pageNoRect);
				s.DrawText(i.ToString(),pageTotalRect);

				j++;
			}
		}

		private Document BuildR08Document(ProjectFile f, string projectName,ArrayList dynamicFields, double[] sumFields, DataTable r08, DataTable r08_A, int dynColCount)
		{
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = projectName;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//生成最终文档
			Document doc = new Document();		//创建文档对象
			ArrayList docs = new ArrayList();

			//计算一页放置多少个项目（最后一组需要留出合计列）
			int count = (dynamicFields.Count+dynColCount)/dynColCount;
			int pageCount = 0;
			for (int i = 0; i < count; i++)
			{
				TableBudgetR08_A newR08_A = new TableBudgetR08_A();

				string[] names = new string[dynColCount];
				for (int j = 0; j < dynColCount; j++)
				{
					int curId = i*dynColCount + j;
					if (curId < dynamicFields.Count)
					{
						names[j] = dynamicFields[curId].ToString();
					}
				}

				// Header rows for the group: row j holds ration i*dynColCount/3 + j from r08_A, or
				// stays blank past the last ration. The final 合计 row of r08_A is never copied
				// here.
				for (int j = 0; j < dynColCount/3; j++)
				{
					int curId = i*dynColCount/3 + j;
					newR08_A.Rows.Add(newR08_A.NewRow());
					if (curId < dynamicFields.Count/3)
					{
						newR08_A.Rows[j].ItemArray = r08_A.Rows[curId].ItemArray;
					}
				}

				// The last group points its final three slots at the running-total columns that
				// BuildR08Tables fills under a fixed prefix. It also puts r08_A's 合计 row into
				// header row 3, the fourth, which exists because dynColCount/3 rows were added
				// above (4 for 12).
				if (i == count - 1)
				{
					//修改合计列为标识列
					names[dynColCount-3] = "58AEDA91-23B2-4560-A5E4-51BE6D483F82_定额";
					names[dynColCount-2] = "58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量";
					names[dynColCount-1] = "58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额";
					newR08_A.Rows[3].ItemArray = r08_A.Rows[r08_A.Rows.Count-1].ItemArray;
				}

				//开始绘制工程级报表
				Budget08A4 b = new Budget08A4(names,sumFields,newR08_A);
				b.ShowPrintDate = _printDate;
				b.ReportTitle = GetReportTitle(f,"08");
				b.ReportName = "08";
				b.SetProjectInfo(pbag);
				b.DataSource = r08;
				b.Document.Name = "08";

				b.Zoom(_paperKind);
				b.ZoomFont(_zoomFont);
				b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

				b.Run();
				// Only the last group's page count drives the interleaving below, as in 01-1.
				pageCount = b.Document.Pages.Count;
				
				docs.Add(b.Document);
			}

			for(int k = 0; k < pageCount; k++)
			{
				foreach(Document d in docs)
				{
					doc.Pages.Add(d.Pages[k]);
				}
			}

			doc.Name = "08";

			return doc;

		}

		private void BuildR08Tables(ProjectFile f, DataRow[] rationRows, ArrayList dynamicFields, ref double[] sumFields, DataTable r08, DataTable r08_A)
		{
			// ProjectManager reads the full ration for each calculation row, so its resource list
			// and per-unit quantities are available.
			ProjectManager pm = new ProjectManager();

			double totalCost = 0;		//直接费
			double totalSecondCost = 0;		//其他直接费
			double totalSpotCost = 0;		//现场经费
			double totalExpense = 0;		//间接费
			double totalDirFeeExp = 0;		//直接工程费与间接费合计

			//生成投标报价通用表
			foreach(DataRow r in rationRows)
			{
				//根据定额序号从数据文件中读取一条定额
				int id = Convert.ToInt32(r["定额序号"]);
				//读取定额数量
				double q = this.ConvertDoubleType(r["工程量"]);

				// One header line per ration, with its costs and the rates used to compute them.
				DataRow row = r08_A.NewRow();

				row["工程项目"] = r["项目"].ToString();
				row["工程细目"] = r["工程名称"].ToString();
				row["定额单位"] = r["单位"].ToString();
				// The string overload of FormatRationNo appends "改 " plus the adjustment status
				// when there is one.
				row["定额表号"] = this.FormatRationNo(r["定额代号"].ToString(), r["调整状态"].ToString());
				row["工程数量"] = q.ToString();

				row["直接费"] = this.ConvertDoubleType(r["直接费"]);
				row["其他直接费"] = this.ConvertDoubleType(r["其他直接费"]);
				row["其他直接费费率"] = this.ConvertDoubleType(r["其他直接费综合费率"]);
				row["现场经费"] = this.ConvertDoubleType(r["现场经费"]);
				row["现场经费费率"] = this.ConvertDoubleType(r["现场经费综合费率"]);
				row["间接费"] = this.ConvertDoubleType(r["间接费"]);
				row["间接费费率"] = this.ConvertDoubleType(r["间接费综合费率"]);
				// The combined figure is 直接工程费 + 间接费, e.g. 1800 + 200 gives 2000.
				row["直接工程费与间接费合计"] = this.ConvertDoubleType(r["直接工程费"]) + this.ConvertDoubleType(r["间接费"]);
				r08_A.Rows.Add(row);

				//sumFields用于求和值
				sumFields[0]+=this.ConvertDoubleType(r["人工费"]);
				// Indexes 1 to 4 hold 材料费, 机械使用费, 直接工程费 and 定额直接工程费; index 0, added just above,
				// holds 人工费. The sums run across all rations of the leaf.
				sumFields[1]+=this.ConvertDoubleType(r["材料费"]);
				sumFields[2]+=this.ConvertDoubleType(r["机械使用费"]);
				sumFields[3]+=this.ConvertDoubleType(r["直接工程费"]);
				sumFields[4]+=this.ConvertDoubleType(r["定额直接工程费"]);

				totalCost+=this.ConvertDoubleType(row["直接费"]);
				totalSecondCost+=this.ConvertDoubleType(row["其他直接费"]);
				totalSpotCost+=this.ConvertDoubleType(row["现场经费"]);
				totalExpense+=this.ConvertDoubleType(row["间接费"]);
				totalDirFeeExp+=this.ConvertDoubleType(row["直接工程费与间接费合计"]);

				//处理资源
				string dynFieldPrefix = System.Guid.NewGuid().ToString();

				// A new GUID prefix per ration gives it three columns that no other ration can
				// share, even when the same ration code occurs twice. dynamicFields keeps their
				// names in creation order.
				r08.Columns.Add(dynFieldPrefix + "_定额",typeof(double));
				r08.Columns.Add(dynFieldPrefix + "_数量",typeof(double));
				r08.Columns.Add(dynFieldPrefix + "_金额",typeof(double));

				dynamicFields.Add(dynFieldPrefix + "_定额");
				dynamicFields.Add(dynFieldPrefix + "_数量");
				dynamicFields.Add(dynFieldPrefix + "_金额");

				Ration ration = pm.ReadRation(f, id);

				foreach(DataRow r1 in ration.Tables["资源"].Rows)
				{
					string name = r1["名称"].ToString();
					string unit = r1["单位"].ToString();
					double price = this.ConvertDoubleType(r1["预算单价"]);
					// qty is the ration's per-unit amount of this resource, and q is the ration's
					// 工程量.
					double qty = ration.GetResourceQuantity((int)r1["序号"]);
					// Resource lines are shared across rations by name and unit; each ration fills
					// only its own three columns on a line.
					DataRow[] rows = r08.Select("工料机名称='" + EscapeFilterValue(name) + "' AND 单位='" + EscapeFilterValue(unit) + "'");
					if (rows.Length > 0)
					{
						// For example, 0.5 per unit, q 40 and price 80 give 定额 0.5, 数量 20 and 金额
						// 1600.
						rows[0][dynFieldPrefix + "_定额"] = qty;
						rows[0][dynFieldPrefix + "_数量"] = qty * q;
						rows[0][dynFieldPrefix + "_金额"] = qty * q * price;

						// The fixed-prefix columns hold running totals across all rations. They
						// are not added in this method, so r08's table type must already define
						// them.
						rows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"] = this.ConvertDoubleType(rows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"]) + qty * q;
						rows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"] = this.ConvertDoubleType(rows[0]["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"]) + qty * q * price;
					}
					else
					{
						DataRow row1 = r08.NewRow();
					
						// A new line takes its resource 序号 from the ration data, used later for
						// sorting, and takes this ration's unit price.
						row1["序号"] = (int)r1["序号"];
						row1["工料机名称"] = name;
						row1["单位"] = unit;
						row1["单价"] = price;
						row1[dynFieldPrefix + "_定额"] = qty;
						row1[dynFieldPrefix + "_数量"] = qty * q;
						row1[dynFieldPrefix + "_金额"] = qty * q * price;
						// On a new row the total columns are still DBNull, which ConvertDoubleType
						// reads as 0, so they start at this ration's figures.
						row1["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"] = this.ConvertDoubleType(row1["58AEDA91-23B2-4560-A5E4-51BE6D483F82_数量"]) + qty * q;
						row1["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"] = this.ConvertDoubleType(row1["58AEDA91-23B2-4560-A5E4-51BE6D483F82_金额"]) + qty * q * price;
						r08.Rows.Add(row1);
					}
				}
			}

			//建立合计行
			DataRow rr = r08_A.NewRow();
			// The last r08_A row is the 合计 line, marked in 定额单位 and holding the cost sums.
			// BuildR08Document relies on it being last.
			rr["定额单位"] = "合计";
			rr["直接费"] = totalCost;
			rr["其他直接费"] = totalSecondCost;
			rr["现场经费"] = totalSpotCost;
			rr["间接费"] = totalExpense;
			rr["直接工程费与间接费合计"] = totalDirFeeExp;
			r08_A.Rows.Add(rr);

			r08.AcceptChanges();
			r08_A.AcceptChanges();
		}
		
		private string FormatRationNo(string rationNo, string changedStatus)
		{
			string no = rationNo;
			char[] ch = new char[1];
			ch[0] = '0';

			// Same '0' splitting as the bool overload, but nothing is appended when there is no
			// status, so no trailing space follows the code.
			string[] split = no.Split(ch);
			System.Text.StringBuilder build = new System.Text.StringBuilder();
			for(int i = 0; i < split.Length; i++)
			{
				if (split[i] != "")
				{
					if (i < split.Length-1)
					{
						build.Append(split[i] + "-");
					}
					else
					{
						build.Append(split[i]);
					}
				}
			}

			// A non-empty status is appended after 改; e.g. code 1-1-12 with status S gives
			// "1-1-12改 S".
			if (changedStatus != "")
			{
				build.Append("改 " + changedStatus);
			}

			return build.ToString();
		}
		#endregion

		private bool BuildR09(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成09表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR09 f9 = new TableBudgetR09();		//报价使用的09表
			// Without the project's price file, the 09 table renders empty.
			PriceFile pf = GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString()) as PriceFile;
			if (pf != null)
			{
				MaterialPriceComputeTable tempPrice = new MaterialPriceComputeTable();

				DataView v = new DataView(pf.Tables["材料价格计算表"]);
				v.Sort = "序号";
				int index = 1;
				foreach(DataRowView rowView in v)
				{
					DataRow[] rows = f.Tables["资源"].Select("名称='" + EscapeFilterValue(rowView["名称"].ToString()) + "'");
					
					// A material price row is kept when a project resource has the same name, or
					// when its 资源代号 is in the IsMachineResource list.
					if (rows.Length > 0 || this.IsMachineResource(rowView["资源代号"].ToString()))
					{
						tempPrice.Rows.Add(rowView.Row.ItemArray);
					}
				}

				// Kept rows are copied column by column and numbered from 1 in the price file's 序号
				// order.
				foreach(DataRow r in tempPrice.Rows)
				{
					DataRow row = f9.NewRow();
					row["序号"] = index++;
					row["规格名称"] = r["名称"];
					row["单位"] = r["单位"];
					row["原价"] = r["原价"];
					row["供应地点"] = r["供应地点"];
					row["运输方式"] = r["运输方式"];
					row["单位毛重"] = r["单位毛重"];
					row["运杂费构成说明或计算式"] = r["运杂费构成说明或计算式"];
					row["运杂费"] = r["运杂费"];
					row["原价运杂费"] = r["原价运杂费"];
					row["场外运输损耗率"] = r["场外运输损耗率"];
					row["场外运输损耗费"] = r["场外运输损耗费"];
					row["采购及保管率"] = r["采购及保管率"];
					row["采购及保管费"] = r["采购及保管费"];
					row["预算单价"] = r["预算单价"];
					f9.Rows.Add(row);
				}	
			}

			f9.AcceptChanges();

			//填充报表表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//开始绘制工程级报表
			Budget09A4 b1 = new Budget09A4();

			b1.ShowPrintDate = _printDate;
			b1.ReportTitle = GetReportTitle(f,"09");
			b1.ReportName = "09";
			b1.SetProjectInfo(pbag);
			b1.DataSource = f9;
			b1.Document.Name = "09";

			b1.Zoom(_paperKind);
			b1.ZoomFont(_zoomFont);
			b1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);			

			b1.Run();
			f.ActiveReports.Add(b1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"09表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}
		#region 09表帮助方法
		private bool IsMachineResource(string no)
		{
			// Exact string match against a fixed list of resource codes.
			string[] nos = new string[]{"3","263","264","265","266","267","268","269"};
			bool result = false;
			foreach(string s in nos)
			{
				if (s == no)
				{
					result = true;
					break;
				}
			}

			return result;
		}
		#endregion

		private bool BuildR10(ProjectFile f, int dynColCount)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成10表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
		
			PriceFile pf =  GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString()) as PriceFile;
			// Unlike 09, a missing price file stops this report with false and no completion
			// event.
			if (pf == null)
			{
				return false;
			}
		
			TableBudgetR10 f10 = new TableBudgetR10();		//报价使用的10表

			ArrayList nameList = new ArrayList();
			ArrayList columnList = new ArrayList();

			//生成投标报价通用表
			PriceManager pm = new PriceManager();
			DataTable rationTable = f.Tables["资源"];
			DataTable tempTable = pf.Tables["材料价格计算表"];
			DataTable totalTable = pf.Tables["材料原价计算表"];
			DataTable computeTable = pf.Tables["料场价格定额计算表"];

			// Only the price file's materials that the project uses, matched by name and unit, are
			// considered.
			foreach(DataRow t1 in tempTable.Rows)
			{
				DataRow[] rows = rationTable.Select("名称='" + EscapeFilterValue(t1["名称"].ToString()) + "' AND 单位='" + EscapeFilterValue(t1["单位"].ToString()) + "'");
				if (rows.Length == 0)
				{
					continue;
				}
				
				DataRow row = f10.NewRow();

				// -1 marks the line as not yet backed by a price calculation. It becomes 1 once a
				// 材料原价计算表 row is found, and lines still at -1 are dropped below.
				row["序号"] = -1;
				row["材料规格名称"] = t1["名称"];
				row["单位"] = t1["单位"];
				row["料场价格"] = t1["原价"];

				DataRow[] rows1 = totalTable.Select("名称='" + EscapeFilterValue(t1["名称"].ToString()) + "' AND 单位='" + EscapeFilterValue(t1["单位"].ToString()) + "'");

				string formula = "";
				double preCost = 0;
				double plateauFee = 0;

				foreach(DataRow r in rows1)
				{
					// Each origin-price row, weighted by its 加权系数, links through 计算表序号 to ration
					// calculation rows.
					DataRow[] rows2 = computeTable.Select("计算表序号=" + r["序号"].ToString());
					
					//计算加权总片数量and现场经费and高原增加费
					double q = ConvertDoubleType(r["加权系数"]);
				
					//初步设置为1
					row["序号"] = 1;

					foreach(DataRow r1 in rows2)
					{
						int id = System.Convert.ToInt32(r1["序号"]);
						string no = r1["定额代号"].ToString();
						double qt = this.ConvertDoubleType(r1["工程量"]);
						// 现场经费 collects 人工费 × the auxiliary indirect rate / 100, and 高原增加费
						// collects 定额直接费 × the plateau rate / 100; e.g. 200 at 5% adds 10.
						preCost+=this.ConvertDoubleType(r1["人工费"])*this.ConvertDoubleType(r1["辅助生产间接费费率(%)"])/100.0000;
						plateauFee+=this.ConvertDoubleType(r1["定额直接费"])*this.ConvertDoubleType(r1["高原增加费费率(%)"])/100.0000;
						
						// The calculation text lists code x quantity x weight for each ration,
						// joined by " + ", e.g. "1-2x0.6x0.7 + 3-1x1x0.3".
						if (formula == "")
						{
							formula = no+"x"+qt.ToString()+"x"+q.ToString();
						}
						else
						{
							formula = formula + " + " +no+"x"+qt.ToString()+"x"+q.ToString();
						}

						// The ration is read from the price file by its id, to list its resources.
						Ration rat = pm.ReadRation(pf,id);

						foreach(DataRow r2 in rat.Tables["资源"].Rows)
						{
							//放过定额基价
							if (r2["名称"].ToString() == "定额基价")
							{
								continue;
							}

							bool changed = false;
							string name = r2["名称"].ToString();
							double price = this.ConvertDoubleType(r2["预算单价"]);
							double value = rat.GetResourceQuantity((int)r2["序号"]);

							// A resource that already has a name_定额 column only accumulates. A new
							// resource adds a _定额 and _金额 column pair, plus a header pair in
							// nameList and columnList.
							foreach(DataColumn c0 in f10.Columns)
							{
								if (c0.ColumnName == name + "_定额")
								{
									changed = true;
									break;
								}
							}

							if (changed)
							{
								// The quantity adds value × 工程量 × weight, e.g. 2 × 0.5 × 0.8 =
								// 0.8. 金额 is recomputed as the accumulated quantity times this
								// ration's price.
								row[name + "_定额"] = this.ConvertDoubleType(row[name + "_定额"]) + value*qt*q;
								row[name + "_金额"] = this.ConvertDoubleType(row[name + "_定额"])*price;
							}
							else
							{
								f10.Columns.Add(name + "_定额",typeof(double));
								f10.Columns.Add(name + "_金额",typeof(double));
								
								row[name + "_定额"] = value*qt*q;
								row[name + "_金额"] = this.ConvertDoubleType(row[name + "_定额"])*price;

								columnList.Add(name + "_定额");
								columnList.Add(name + "_金额");

								// nameList and columnList stay aligned by index: name_定额 pairs
								// with the resource name, and name_金额 with its first-seen price
								// followed by (元).
								nameList.Add(name);
								nameList.Add(price.ToString() + "(元)");
							}

						}
					}					
				}

				//填充现场经费、高原增加费“指标”列值
				row["现场经费"] = preCost;
				row["高原增加费"] = plateauFee;
				row["定额代号"] = formula;

				// Only lines that met a price calculation are added.
				if ((int)row["序号"] != -1)
				{
					f10.Rows.Add(row);
				}
			}
			
			//重排序号
			int index = 1;
			// The sentinel is then replaced by 1..n in row order.
			foreach(DataRow r in f10.Rows)
			{
				r["序号"] = index++;
			}

			f10.AcceptChanges();

			//填充表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//生成最终文档
			Document doc = new Document();		//创建文档对象
			ArrayList docs = new ArrayList();

			//计算一页放置多少个项目（由于竖放，除项次、工程费用名称、单位、总数量、合价、指标...)
			int count = (nameList.Count+dynColCount-1)/dynColCount;
			// When there are lines but no resource columns, one group is still rendered so the
			// lines appear.
			if (f10.Rows.Count > 0 && count == 0)
			{
				count = 1;
			}
			int pageCount = 0;
			for(int i = 0; i < count; i++)
			{
				string[] names = new string[dynColCount];
				string[] columns = new string[dynColCount];
				for(int j = 0; j < dynColCount; j++)
				{
					int curId = i*dynColCount+j;
					if (curId < nameList.Count)
					{
						names[j] = nameList[curId].ToString();
						// Each slot gets both the data column name and its header text, taken from
						// the same index.
						columns[j] = columnList[curId].ToString();
					}
				}

				//开始绘制工程级报表
				Budget10A4 b = new Budget10A4(columns,names);
				b.ShowPrintDate = _printDate;
				b.ReportTitle = GetReportTitle(f,"10");
				b.ReportName = "10";
				b.SetProjectInfo(pbag);
				b.DataSource = f10;
				b.Document.Name = "10";


				b.GroupNo = i + 1;
				b.GroupCount = count;

				b.Zoom(_paperKind);
				b.ZoomFont(_zoomFont);
				b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

				b.Run();
				pageCount = b.Document.Pages.Count;
				
				docs.Add(b.Document);
			}
			
			for(int k = 0; k < pageCount; k++)
			{
				foreach(Document d in docs)
				{
					doc.Pages.Add(d.Pages[k]);
				}
			}

			doc.Name = "10";

			//添加表
			f.ActiveReports.Add(doc);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"10表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildR11(ProjectFile f)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成11表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束

			TableBudgetR11 f11 = new TableBudgetR11();		//报价使用的11表

			// This is a struct local: assigning every field below makes it definitely assigned,
			// and leaves all prices at 0 when no price file is found.
			Budget11A4.POWER_PRICE powerPrice;		//动力电源单价设置

			powerPrice.RG = 0.0f;
			powerPrice.QY = 0.0f;
			powerPrice.CY = 0.0f;
			powerPrice.ZY = 0.0f;
			powerPrice.MEI = 0.0f;
			powerPrice.DIAN = 0.0f;
			powerPrice.SUI = 0.0f;
			powerPrice.MC = 0.0f;
			powerPrice.TZXS = 0.0f;
 
			PriceFile pf = GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString()) as PriceFile;
			if (pf != null)
			{
				MachinePriceComputeTable tempPrice = new MachinePriceComputeTable();

				DataView v = new DataView(pf.Tables["机械价格计算表"]);
				v.Sort = "序号";
				int index = 1;
				foreach(DataRowView rowView in v)
				{
					DataRow[] rows = f.Tables["资源"].Select("名称='" + EscapeFilterValue(rowView["名称"].ToString()) + "'");
					
					// Machines the project uses, matched by name, are kept, except the one with
					// 资源代号 "998".
					if (rows.Length > 0 && rowView["资源代号"].ToString() != "998")
					{
						tempPrice.Rows.Add(rowView.Row.ItemArray);
					}
				}

				foreach(DataRow r in tempPrice.Rows)
				{
					DataRow row = f11.NewRow();
					row["序号"] = index++;
					row["定额代号"] = r["资源代号"];
					row["机械规格名称"] = r["名称"];
					row["台班单价"] = r["预算单价"];
					row["不变费用"] = r["不变费用"];
					// Each cost is the unit price times the machine's consumption, e.g. 柴油单价 7 ×
					// 柴油 30 gives 210. The fixed-cost adjustment is 不变费用系数 × 不变费用.
					row["不变费用调整值"] = (double)(r["不变费用系数"])*(double)(r["不变费用"]);
					row["人工定额"] = r["机械工"];
					row["人工费用"] = (double)(r["机械工单价"])*(double)(r["机械工"]);
					row["重油定额"] = r["重油"];
					row["重油费用"] = (double)(r["重油单价"])*(double)(r["重油"]);
					row["汽油定额"] = r["汽油"];
					row["汽油费用"] = (double)(r["汽油单价"])*(double)(r["汽油"]);
					row["柴油定额"] = r["柴油"];
					row["柴油费用"] = (double)(r["柴油单价"])*(double)(r["柴油"]);
					row["煤定额"] = r["煤"];
					row["煤费用"] = (double)(r["煤单价"])*(double)(r["煤"]);
					row["电定额"] = r["电"];
					row["电费用"] = (double)(r["电单价"])*(double)(r["电"]);
					row["水定额"] = r["水"];
					row["水费用"] = (double)(r["水单价"])*(double)(r["水"]);
					row["木柴定额"] = r["木柴"];
					row["木柴费用"] = (double)(r["木柴单价"])*(double)(r["木柴"]);
					row["养路费和车船使用税"] = r["养路费和车船使用税"];
					row["可变费用"] = r["可变费用"];
					
					f11.Rows.Add(row);
				}

				DataRow prow1 = pf.Tables["价格属性"].Rows[0];
				// The fixed-cost coefficient comes from the price file's own properties.
				powerPrice.TZXS = this.ConvertDoubleType(prow1["不变费用系数"]);
				
				// Fuel and labour unit prices for the header come only from the first kept machine
				// row.
				if (tempPrice.Rows.Count > 0)
				{
					powerPrice.RG = (double)(tempPrice.Rows[0]["机械工单价"]);
					powerPrice.QY = (double)(tempPrice.Rows[0]["汽油单价"]);
					powerPrice.CY = (double)(tempPrice.Rows[0]["柴油单价"]);
					powerPrice.ZY = (double)(tempPrice.Rows[0]["重油单价"]);
					powerPrice.MEI = (double)(tempPrice.Rows[0]["煤单价"]);
					powerPrice.DIAN = (double)(tempPrice.Rows[0]["电单价"]);
					powerPrice.SUI = (double)(tempPrice.Rows[0]["水单价"]);
					powerPrice.MC = (double)(tempPrice.Rows[0]["木柴单价"]);
				}
			}

			f11.AcceptChanges();

			//填充表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//开始绘制工程级报表
			Budget11A4 b1 = new Budget11A4();

			b1.ShowPrintDate = _printDate;
			b1.ReportTitle = GetReportTitle(f,"11");
			b1.ReportName = "11";
			b1.SetProjectInfo(pbag);
			b1.SetPowerPrice(powerPrice);
			b1.DataSource = f11;
			b1.Document.Name = "11";

			b1.Zoom(_paperKind);
			b1.ZoomFont(_zoomFont);
			b1.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);
			
			b1.Run();

			f.ActiveReports.Add(b1.Document);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"11表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}

		private bool BuildR12(ProjectFile f, int dynColCount)
		{
			if (f == null)
			{
				return false;
			}
			//处理进度显示，增进度
			ReportEventArgs e1 = new ReportEventArgs(_count,_cur,"正在生成12表...",1,0,"准备生成数据...");
			this.OnReportProcess(e1);
			//处理进度显示，结束
		
			PriceFile pf =  GetPriceFile(f.Tables["工程属性"].Rows[0]["价格文件"].ToString()) as PriceFile;
			// A missing price file stops this report with false and no completion event.
			if (pf == null)
			{
				return false;
			}
		
			TableBudgetR12 f12 = new TableBudgetR12();		//报价使用的12表

			ArrayList nameList = new ArrayList();
			ArrayList columnList = new ArrayList();

			//生成投标报价通用表
			PriceManager pm = new PriceManager();
			DataTable rationTable = f.Tables["资源"];
			DataTable tempTable = pf.Tables["材料价格计算表"];
			DataTable totalTable = pf.Tables["材料原价计算表"];
			DataTable computeTable = pf.Tables["料场价格定额计算表"];
			DataTable totalTransTable = pf.Tables["材料运费计算表"];
			DataTable computeTransTable = pf.Tables["材料运价定额计算表"];

			foreach(DataRow t1 in tempTable.Rows)
			{
				// Each material the project uses, matched by name and unit, gets one line if an
				// origin-price or transport ration backs it.
				DataRow[] rows = rationTable.Select("名称='" + EscapeFilterValue(t1["名称"].ToString()) + "' AND 单位='" + EscapeFilterValue(t1["单位"].ToString()) + "'");
				if (rows.Length == 0)
				{
					continue;
				}
				
				DataRow row = f12.NewRow();

				row["序号"] = -1;
				row["规格名称"] = t1["名称"];
				row["单位"] = t1["单位"];

				DataRow[] rows1 = totalTable.Select("名称='" + EscapeFilterValue(t1["名称"].ToString()) + "' AND 单位='" + EscapeFilterValue(t1["单位"].ToString()) + "'");

				foreach(DataRow r in rows1)
				{
					DataRow[] rows2 = computeTable.Select("计算表序号=" + r["序号"].ToString());
					
					//计算加权总片数量and现场经费and高原增加费
					double q = ConvertDoubleType(r["加权系数"]);
				
					foreach(DataRow r1 in rows2)
					{
						// Here the -1 sentinel becomes 1 only when a ration calculation row
						// exists, not merely a 材料原价计算表 row as in 10.
						int id = System.Convert.ToInt32(r1["序号"]);
						double qt = this.ConvertDoubleType(r1["工程量"]);
						
						//初步设置为1
						row["序号"] = 1;


						Ration rat = pm.ReadRation(pf,id);

						foreach(DataRow r2 in rat.Tables["资源"].Rows)
						{
							//放过定额基价
							if (r2["名称"].ToString() == "定额基价")
							{
								continue;
							}

							bool changed = false;
							string name = r2["名称"].ToString();
							string unit = r2["单位"].ToString();
							double value = rat.GetResourceQuantity((int)r2["序号"]);

							// Columns are keyed by resource name alone, with no _定额 suffix, and
							// hold quantities only.
							foreach(DataColumn c0 in f12.Columns)
							{
								if (c0.ColumnName == name)
								{
									changed = true;
									break;
								}
							}

							if (changed)
							{
								// Each ration adds value × 工程量 × weight, e.g. 1.2 × 0.5 × 1 = 0.6.
								row[name] = this.ConvertDoubleType(row[name]) + value*qt*q;
							}
							else
							{
								f12.Columns.Add(name,typeof(double));
								
								row[name] = value*qt*q;

								// The header text is the unit in brackets, aligned by index with
								// the column name.
								nameList.Add("(" + unit + ")");
								columnList.Add(name);
							}

						}
					}					
				}

				//运费
				DataRow[] rows3 = totalTransTable.Select("名称='" + EscapeFilterValue(t1["名称"].ToString()) + "' AND 单位='" + EscapeFilterValue(t1["单位"].ToString()) + "'");

				// Transport calculations repeat the same accumulation into the same resource
				// columns, so origin and transport consumption of one resource add up on one line.
				foreach(DataRow r in rows3)
				{
					DataRow[] rows2 = computeTransTable.Select("计算表序号=" + r["序号"].ToString());
					
					//计算加权总片数量and现场经费and高原增加费
					double q = ConvertDoubleType(r["加权系数"]);
				
					foreach(DataRow r1 in rows2)
					{
						int id = System.Convert.ToInt32(r1["序号"]);
						double qt = this.ConvertDoubleType(r1["工程量"]);
						
						//初步设置为1
						row["序号"] = 1;


						Ration rat = pm.ReadRation(pf,id);

						foreach(DataRow r2 in rat.Tables["资源"].Rows)
						{
							//放过定额基价
							if (r2["名称"].ToString() == "定额基价")
							{
								continue;
							}

							bool changed = false;
							string name = r2["名称"].ToString();
							string unit = r2["单位"].ToString();
							double value = rat.GetResourceQuantity((int)r2["序号"]);

							foreach(DataColumn c0 in f12.Columns)
							{
								if (c0.ColumnName == name)
								{
									changed = true;
									break;
								}
							}

							if (changed)
							{
								row[name] = this.ConvertDoubleType(row[name]) + value*qt*q;
							}
							else
							{
								f12.Columns.Add(name,typeof(double));
								
								row[name] = value*qt*q;

								nameList.Add("(" + unit + ")");
								columnList.Add(name);
							}

						}
					}					
				}

				if ((int)row["序号"] != -1)
				{
					f12.Rows.Add(row);
				}
			}
			
			//重排序号
			int index = 1;
			foreach(DataRow r in f12.Rows)
			{
				r["序号"] = index++;
			}

			f12.AcceptChanges();

			//填充表头信息
			DataRow prow = f.Tables["工程属性"].Rows[0];
			ProjectPropertyBag pbag = new ProjectPropertyBag();

			pbag.Name = this._solution.Property.项目名称;
			pbag.Range = prow["编制范围"].ToString();
			pbag.Maker = prow["编制人"].ToString();
			pbag.Auditor = prow["复核人"].ToString();

			//生成最终文档
			Document doc = new Document();		//创建文档对象
			ArrayList docs = new ArrayList();

			//计算一页放置多少个项目（由于竖放，除项次、工程费用名称、单位、总数量、合价、指标...)
			int count = (nameList.Count+dynColCount-1)/dynColCount;
			int pageCount = 0;
			for(int i = 0; i < count; i++)
			{
				string[] names = new string[dynColCount];
				string[] columns = new string[dynColCount];
				for(int j = 0; j < dynColCount; j++)
				{
					int curId = i*dynColCount+j;
					if (curId < nameList.Count)
					{
						names[j] = nameList[curId].ToString();
						columns[j] = columnList[curId].ToString();
					}
				}

				//开始绘制工程级报表
				Budget12A4 b = new Budget12A4(columns,names);
				b.ShowPrintDate = _printDate;
				b.ReportTitle = GetReportTitle(f,"12");
				b.ReportName = "12";
				b.SetProjectInfo(pbag);
				b.DataSource = f12;
				b.Document.Name = "12";


				b.GroupNo = i + 1;
				b.GroupCount = count;

				b.Zoom(_paperKind);
				b.ZoomFont(_zoomFont);
				b.SetMargins(_paperMargins.Left/100f,_paperMargins.Top/100f,_paperMargins.Right/100f,_paperMargins.Bottom/100f);

				b.Run();
				pageCount = b.Document.Pages.Count;
				
				docs.Add(b.Document);
			}

			for(int k = 0; k < pageCount; k++)
			{
				foreach(Document d in docs)
				{
					doc.Pages.Add(d.Pages[k]);
				}
			}

			doc.Name = "12";

			//添加表
			f.ActiveReports.Add(doc);

			//处理进度显示，增进度
			ReportEventArgs e11 = new ReportEventArgs(_count,++_cur,"12表生成完毕...",1,1,"报表生成完毕...");
			this.OnReportProcess(e11);
			//处理进度显示，结束

			return true;
		}
		#endregion

		#endregion

		#region 报表机制
		/// <summary>
		/// 处理进度事件定义
		/// </summary>
		public event ReportEventHandler ReportProcess;
		#endregion

		/// <summary>
		/// Raises ReportProcess only when a handler is attached. Every builder calls it with its
		/// own progress arguments, and a derived engine can override it to intercept them.
		/// </summary>
		protected virtual void OnReportProcess(ReportEventArgs e)
		{
			if (ReportProcess != null)
			{
				ReportProcess(this,e);
			}
		}

	}
}
