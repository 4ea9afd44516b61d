/*
 * Edits a project file's DataSet tables in response to user actions. It fills a 定额计算表 row from a
 * base ration database and copies, cuts, pastes and deletes those rows through the Windows
 * clipboard. It also adds, removes and reorders 工程树 nodes, and moves bid sheets and item templates
 * through text files. Each ration database is reached by getting a connection string from
 * DBConnectionManager and giving it to a new RationManager. Most editing methods turn the file's
 * events off with SwitchEvents(false), change rows, call AcceptChanges, turn events back on and
 * set IsChanged. Sibling order is kept in 排序号 as positions counted from 1 under one 父序号.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

using CyvaNo.SystemTracer;
using RoadBudget.BusinessObjects;

namespace RoadBudget.BusinessServices
{
	/// <summary>
	/// Summary description for ProjectManager.
	/// </summary>
	public class ProjectManager
	{
		public ProjectManager()
		{
		}

		/// <summary>
		/// Shared by every instance, since it is static. When true, the base file is picked by
		/// SenseRationNo from the code's length; when false, the project's 定额文件 value in the first
		/// 工程属性 row is used.
		/// </summary>
		private static bool _intelliSenseRationNo = true;
		public static bool IntelliSenseRationNo
		{
			get { return _intelliSenseRationNo; }
			set { _intelliSenseRationNo = value; }
		}

		/// <summary>
		/// Rebuilds the data behind one 定额计算表 row after its 定额代号 is set. It removes the records
		/// linked to the row's 定额序号, reads the ration with that code, copies its name and unit into
		/// the row, and writes the ration's linked tables back under the row's own 定额序号. It returns
		/// without change when any argument is null, the code is empty or no connection string
		/// comes back.
		/// </summary>
		public void HandleRationComputeTableChangedData(SolutionFile solFile, ProjectFile file, DataRow computeRow)
		{
			if (solFile==null || file==null || computeRow==null)
			{
				return;
			}
				
			string connString=""; 
			int rationId=(int)computeRow["定额序号"];
			string rationNo=computeRow["定额代号"].ToString();
			if (rationNo=="" || rationNo==System.DBNull.Value.ToString())
			{
				return;
			}
			
			// 指定基础定额文件名
			DBConnectionManager connMgr=new DBConnectionManager();
			if (_intelliSenseRationNo==true)
			{
				connString=connMgr.GetConnectionString(SenseRationNo(rationNo));
			}
			else
			{
				connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			}
			if (connString=="")
			{
				return;
			}

			// 删除定额计算表中关联的记录
			RationManager rationMgr=new RationManager(connString);
			rationMgr.DeleteRelativeTables(file, rationId);

			// 从基础定额文件中取得数据
			Ration ration=rationMgr.GetRation(rationNo);
			string projectName=rationMgr.GetRationProjectNameByNo(rationNo); 

			// Every pass writes the same four fields of the one compute row, so when the ration's
			// 定额 table has several rows the values of the last one remain. 调整状态 is cleared each
			// time.
			foreach (DataRow oneRow in ration.Tables["定额"].Rows)
			{
				string oneRowname=oneRow["名称"].ToString();
				string oneRowUnit=oneRow["单位"].ToString();

				computeRow.BeginEdit();
				computeRow["项目"]=projectName;
				computeRow["工程名称"]=oneRowname;
				computeRow["单位"]=oneRowUnit;
				computeRow["调整状态"]="";
				computeRow.EndEdit();
			}

			// 改变定额的序号到定额计算表中对应的序号
			rationMgr.ChangeRationId(ration, rationId);

			// 将新定额的数据写入表中
			rationMgr.FillRelativeTables(solFile, file, ration);

			// By here the ration has been renumbered to this row's 定额序号 and its tables filled,
			// which is why ChangeRationId must run before FillRelativeTables. Both the project and
			// its solution are then flagged as changed.
			file.IsChanged=true;
			solFile.IsChanged=true;
		}

		/// <summary>
		/// Maps a ration code to a base file name by its length alone: 7 characters gives 部颁预算定额, 6
		/// gives 部颁概算定额, 5 gives 部颁分项指标 and 4 gives 部颁综合指标. Any other length gives an empty string,
		/// and a null code throws when Length is read.
		/// </summary>
		public string SenseRationNo(string rationNo)
		{
			string fileName="";
			if (rationNo.Length==7)
			{
				fileName="部颁预算定额";
			}
			else if (rationNo.Length==6)
			{
				fileName="部颁概算定额";
			}
			else if (rationNo.Length==5)
			{
				fileName="部颁分项指标";
			}
			else if (rationNo.Length==4)
			{
				fileName="部颁综合指标";
			}
				
			return fileName;
		}

		/// <summary>
		/// Splits the unit on single spaces and returns the first part that parses as a double, or
		/// 1 when none does. For example, "100 m3" gives 100 and "m3" gives 1. Runs of spaces
		/// produce empty parts, which fail to parse and are skipped. A null unit throws, because
		/// Split is called before the try.
		/// </summary>
		public double GetUnitFactor(string unit)
		{
			double factor=1;
			
			string[] valuesArray=unit.Split(' ');
			try
			{
				foreach (string s in valuesArray)
				{
					if (IsRealNumber(s))
					{
						factor=double.Parse(s);
						break;
					}
				}
			}
			catch
			{
			}

			return factor;
		}

		/// <summary>
		/// Tries double.Parse and reports false on any exception it throws, so the format rules are
		/// those of the current culture.
		/// </summary>
		private bool IsRealNumber(string num)
		{
			bool isRealNumber=false;
			try
			{
				double.Parse(num);
				isRealNumber=true;
			}
			catch
			{
				isRealNumber=false;
			}
			return isRealNumber;
		}
		
		/// <summary>
		/// 读取定额，用于公式计算
		/// </summary>
		/// <param name="file"></param>
		/// <param name="rationId"></param>
		/// <returns></returns>
		public Ration ReadRationForCalculation(ProjectFile file, int rationId)
		{
			// The base file here always comes from the project's 定额文件 setting, whatever
			// IntelliSenseRationNo holds. The same holds for ReadRation and WriteRation, which
			// also expect 工程属性 to have at least one row.
			DBConnectionManager connMgr=new DBConnectionManager();
			string connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			RationManager rationMgr=new RationManager(connString);

			return rationMgr.ReadRationForCalculation(file, rationId);
		}

		/// <summary>
		/// 读取定额
		/// </summary>
		/// <param name="file"></param>
		/// <param name="rationId"></param>
		/// <returns></returns>
		public Ration ReadRation(ProjectFile file, int rationId)
		{
			DBConnectionManager connMgr=new DBConnectionManager();
			string connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			RationManager rationMgr=new RationManager(connString);

			return rationMgr.ReadRation(file, rationId);
		}

		/// <summary>
		/// 写入定额
		/// </summary>
		/// <param name="solFile"></param>
		/// <param name="file"></param>
		/// <param name="ration"></param>
		public void WriteRation(SolutionFile solFile, ProjectFile file, Ration ration)
		{
			DBConnectionManager connMgr=new DBConnectionManager();
			string connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			RationManager rationMgr=new RationManager(connString);

			rationMgr.WriteRation(solFile, file, ration);
		}

		/// <summary>
		/// Renumbers 序号 as 1, 2, 3 and so on for the 定额计算表 rows of one tree node, in the order
		/// Select returns them. For example, rows numbered 2, 5 and 9 become 1, 2 and 3. Pending
		/// changes are accepted first and the new numbers are accepted afterwards, so the
		/// renumbering leaves no modified rows; events stay off while the table is edited.
		/// </summary>
		public void RefreshRationComputeTableIds(ProjectFile file, int treeId)
		{
			if (file==null)
			{
				return;
			}
			
			file.SwitchEvents(false);

			file.Tables["定额计算表"].AcceptChanges();
			// Fresh the rec ids
			int currentRecId=1;
			DataRow[] rows=file.Tables["定额计算表"].Select("树节点序号=" + treeId.ToString());
			foreach (DataRow row in rows)
			{
				row["序号"]=currentRecId++;
			}
			file.Tables["定额计算表"].AcceptChanges();
			file.SwitchEvents(true);
		}

		/// <summary>
		/// Same renumbering as RefreshRationComputeTableIds, applied to the 数量计算表 rows of one tree
		/// node.
		/// </summary>
		public void RefreshQuantityComputeTableIds(ProjectFile file, int treeId)
		{
			if (file==null)
			{
				return;
			}
			
			file.SwitchEvents(false);

			file.Tables["数量计算表"].AcceptChanges();
			// Fresh the rec ids
			int currentRecId=1;
			DataRow[] rows=file.Tables["数量计算表"].Select("树节点序号=" + treeId.ToString());
			foreach (DataRow row in rows)
			{
				row["序号"]=currentRecId++;
			}
			file.Tables["数量计算表"].AcceptChanges();
			file.SwitchEvents(true);
		}

		/// <summary>
		/// Same renumbering again, for the 公式计算表 rows of one tree node.
		/// </summary>
		public void RefreshFormulaComputeTableIds(ProjectFile file, int treeId)
		{
			if (file==null)
			{
				return;
			}
			
			file.SwitchEvents(false);

			file.Tables["公式计算表"].AcceptChanges();
			// Fresh the rec ids
			int currentRecId=1;
			DataRow[] rows=file.Tables["公式计算表"].Select("树节点序号=" + treeId.ToString());
			foreach (DataRow row in rows)
			{
				row["序号"]=currentRecId++;
			}
			file.Tables["公式计算表"].AcceptChanges();
			file.SwitchEvents(true);
		}

		/// <summary>
		/// The copy must come first: CopyRationComputeItems reads each ration's linked data from
		/// the file, and DeleteRationComputeItems removes that data.
		/// </summary>
		public void CutRationComputeItems(ProjectFile file, RationComputeTable items)
		{
			if (file==null || items==null)
			{
				return;
			}
			CopyRationComputeItems(file, items);
			DeleteRationComputeItems(file, items);
			file.IsChanged=true;
		}

		/// <summary>
		/// Reads the full Ration for each selected row by its 定额序号. It then places the rows and the
		/// rations on the clipboard together under the format named by RationClipboardObject.NAME.
		/// DataFormats.GetFormat registers that name if it is not yet known.
		/// </summary>
		public void CopyRationComputeItems(ProjectFile file, RationComputeTable items)
		{
			if (file==null || items==null)
			{
				return;
			}
			
			// Fill the selected rows in copied table
			DBConnectionManager connMgr=new DBConnectionManager();
			string connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			RationManager rationMgr=new RationManager(connString);
			RationCollection rations=new RationCollection();

			foreach (DataRow computeRow in items.Rows)
			{
				int rationId=(int)computeRow["定额序号"];
				rations.Add(rationMgr.ReadRation(file, rationId));
			}
			
			RationClipboardObject copyObj=new RationClipboardObject(items, rations);
			DataFormats.Format format=DataFormats.GetFormat(RationClipboardObject.NAME);
			
			DataObject obj=new DataObject(format.Name, copyObj);
			Clipboard.SetDataObject(obj);
		}

		/// <summary>
		/// Inserts each clipboard row into 定额计算表 under treeId as a new row. Every clipboard ration
		/// whose id matches that row's old 定额序号 is renumbered to the new row's 定额序号 and written to
		/// the file. It returns early when the clipboard holds no data in this format.
		/// </summary>
		public void PasteRationComputeItems(SolutionFile solFile, ProjectFile file, int treeId)
		{
			if (file==null)
			{
				return;
			}
			
			DBConnectionManager connMgr=new DBConnectionManager();
			string connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			RationManager rationMgr=new RationManager(connString);

			// Get the formated object from clipboard
			DataFormats.Format format=DataFormats.GetFormat(RationClipboardObject.NAME);
			// Read in clip data

			IDataObject iData=Clipboard.GetDataObject();
			RationClipboardObject data=(RationClipboardObject)iData.GetData(format.Name);
			if (data==null)
			{
				return;
			}

			// 挂起事件，避免触发工具栏可用条件
			file.SwitchEvents(false);

			// Paste table data
			foreach (DataRow rationRow in data.ComputeTable.Rows)
			{
				DataRow newRow=file.Tables["定额计算表"].NewRow();

				int rationId=(int)rationRow["定额序号"];
				// The new row's 定额序号 is read before copying, because the copy loop overwrites
				// every column and the id has to be put back afterwards.
				int newId=(int)newRow["定额序号"];
				
				// Values are copied by column position, so the clipboard table must share the
				// column order of 定额计算表 for at least as many columns as it has.
				for (int i=0; i<rationRow.ItemArray.Length; i++)
				{
					newRow[i]=rationRow[i];
				}
				newRow["定额序号"]=newId;
				newRow["树节点序号"]=treeId;
				file.Tables["定额计算表"].Rows.Add(newRow);

				foreach (Ration ration in data.Rations)
				{
					if (rationMgr.GetRationId(ration) == rationId)
					{
						rationMgr.ChangeRationId(ration, newId);
						rationMgr.WriteRation(solFile, file, ration);
					}
				}
			}
			
			file.AcceptChanges(); //接受修改
			
			// Change the rec ids
			RefreshRationComputeTableIds(file, treeId);
			
			file.SwitchEvents(true); //恢复事件可触发
			
			file.IsChanged=true;
		}

		/// <summary>
		/// Deletes every 定额计算表 row whose 定额序号 matches a selected item, together with that id's
		/// linked tables. The tree node to renumber is taken from the first selected item only.
		/// With no items it stays -1 and no renumbering is done.
		/// </summary>
		public void DeleteRationComputeItems(ProjectFile file, RationComputeTable items)
		{
			if (file==null || items==null)
			{
				return;
			}
			
			DBConnectionManager connMgr=new DBConnectionManager();
			string connString=connMgr.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());
			RationManager rationMgr=new RationManager(connString);

			file.SwitchEvents(false);
			int currentTreeId=-1;
			if (items.Rows.Count>0)
			{
				currentTreeId=(int)items.Rows[0]["树节点序号"];
			}
			foreach (DataRow computeRow in items.Rows)
			{
				int rationId=(int)computeRow["定额序号"];
				string selectRationRow="定额序号=" + computeRow["定额序号"].ToString();
				DataRow[] rationRows=file.Tables["定额计算表"].Select(selectRationRow);
				foreach (DataRow rationRow in rationRows)
				{
					rationRow.Delete();
				}
				
				rationMgr.DeleteRelativeTables(file, rationId);
			}
			file.AcceptChanges(); //接受修改
			
			// Change the rec ids
			if (currentTreeId!=-1)
			{
				RefreshRationComputeTableIds(file, currentTreeId);
			}
			file.SwitchEvents(true); //恢复事件可触发
			file.IsChanged=true;
		}

		/// <summary>
		/// Copies the template node whose 序号 equals id into 工程树, unless a node with that id already
		/// exists. In that case, or when the template lacks the id, it returns null. 定额计算表 rows
		/// attached to the new node's parent are then moved onto the new node.
		/// </summary>
		public DataRow AddProjectStandardItemNode(ProjectFile file, ProjectTreeFile tmplFile, int id)
		{
			if (file==null || tmplFile==null)
			{
				return null;
			}
		
			file.SwitchEvents(false);
				
			// Judge the id is exsisted
			DataTable projectTreeTable=file.Tables["工程树"];
			bool isIdExsisted=false;
			foreach (DataRow row in projectTreeTable.Rows)
			{
				if (row["序号"].ToString()==id.ToString())
				{
					isIdExsisted=true;
					break;
				}
			}

			DataRow returnRow=null;
			
			if (isIdExsisted==false)
			{
				int parentId=0;
				foreach (DataRow row in tmplFile.Tables["工程树"].Rows)
				{
					if (id.ToString()==row["序号"].ToString())
					{
						parentId=(int) row["父序号"];
						// Adding the template row's ItemArray keeps its 序号 and 父序号. The sibling
						// count taken right after includes the new row, so it becomes the last
						// position: a parent with 2 children gets 排序号 3 for the new one.
						returnRow=projectTreeTable.Rows.Add(row.ItemArray);
						DataRow[] children=projectTreeTable.Select("父序号=" + parentId.ToString());
						returnRow["排序号"]=children.Length;
						break;
					}
				}
				
				// Expense ids
				DataRow[] rationComputeRows=file.Tables["定额计算表"].Select("树节点序号=" + parentId.ToString());
				foreach (DataRow row in rationComputeRows)
				{
					row["树节点序号"]=id;
				}
			}

			
			// Write data to tables
			file.AcceptChanges(); //接受修改
			
			file.IsChanged=true;
			file.SwitchEvents(true);
			
			return returnRow;
		}


		/// <summary>
		/// Appends a new child as the last sibling under currentId, with an uppercase GUID as 标识号
		/// and icon 20. Any 定额计算表 rows attached to currentId are moved to the new child. The new 序号
		/// is whatever NewRow gave the row, which is read back when those rows are moved.
		/// </summary>
		public DataRow AddProjectItemNodeChild(ProjectFile file, int currentId, string name, string unit)
		{
			if (file==null)
			{
				return null;
			}
			
			DataTable projectTreeTable=file.Tables["工程树"];
			DataRow row=projectTreeTable.NewRow();

			// Rows.Find needs 工程树 to have a primary key. The row from NewRow is not yet added, so
			// returning here leaves the table unchanged.
			if (projectTreeTable.Rows.Find(currentId)==null)
			{
				return null;
			}		
			file.SwitchEvents(false);
			
			int childCount=0;
			foreach (DataRow r in projectTreeTable.Rows)
			{
				if(r["父序号"].ToString()==currentId.ToString())
				{
					childCount++;
				}
			}
			
			row["标识号"]=System.Guid.NewGuid().ToString().ToUpper();
			row["父序号"]=currentId;
			// Counting the existing children places the new node last. For example, 3 children
			// already present gives 排序号 4.
			row["排序号"]=(object)(childCount+1);
			row["图标号"]=20;
			row["名称"]=name;
			row["单位"]=unit;
			row["只读"]=(object)false;
			row["备注"]="";
	
			projectTreeTable.Rows.Add(row);

			// Expense ids
			DataTable rationComputeTable=file.Tables["定额计算表"];
			DataRow[] rationComputeRows=rationComputeTable.Select("树节点序号=" + currentId.ToString());
			foreach (DataRow r in rationComputeRows)
			{
				r["树节点序号"]=row["序号"];
			}
			
			// Write data to tables
			file.AcceptChanges(); //接受修改
			
			file.IsChanged=true;
			file.SwitchEvents(true);

			return row;
		}

		/// <summary>
		/// Inserts a new sibling just before currentId. Siblings at currentId's position or later
		/// move down by one, and the new node takes the freed position. For example, with siblings
		/// 1, 2, 3 and the current node at 2, the old 2 and 3 become 3 and 4, and the new node is
		/// 2.
		/// </summary>
		public DataRow AddProjectItemNodeUp(ProjectFile file, int currentId, string name, string unit)
		{
			if (file==null)
			{
				return null;
			}
			
			DataTable projectTreeTable=file.Tables["工程树"];
			DataRow row=projectTreeTable.NewRow();
	
			DataRow currentRow=projectTreeTable.Rows.Find(currentId);
			if (currentRow==null)
			{
				return null;
			}		
			file.SwitchEvents(false);
			
			int currentOrder=(int)currentRow["排序号"];
			foreach (DataRow r in projectTreeTable.Rows)
			{
				if(r["父序号"].ToString()==currentRow["父序号"].ToString())
				{
					int tempOrder=(int)r["排序号"];
					if (tempOrder>=currentOrder)
					{
						r["排序号"]=tempOrder+1;
					}
				}
			}
			
			row["标识号"]=System.Guid.NewGuid().ToString().ToUpper();
			row["父序号"]=(int)currentRow["父序号"];
			row["排序号"]=currentOrder;
			row["图标号"]=20;
			row["名称"]=name;
			row["单位"]=unit;
			row["只读"]=(object)false;
			row["备注"]="";

			projectTreeTable.Rows.Add(row);
			
			// Write data to tables
			file.AcceptChanges(); //接受修改
			
			file.IsChanged=true;
			file.SwitchEvents(true);

			return row;
		}

		/// <summary>
		/// Inserts a new sibling just after currentId. Only siblings strictly after it move down by
		/// one. For example, with the current node at 2 among 1, 2, 3, the old 3 becomes 4 and the
		/// new node takes 3.
		/// </summary>
		public DataRow AddProjectItemNodeDown(ProjectFile file, int currentId, string name, string unit)
		{
			if (file==null)
			{
				return null;
			}
			
			DataTable projectTreeTable=file.Tables["工程树"];
			DataRow row=projectTreeTable.NewRow();
	
			DataRow currentRow=projectTreeTable.Rows.Find(currentId);
			if (currentRow==null)
			{
				return null;
			}		
			file.SwitchEvents(false);
			
			int currentOrder=(int)currentRow["排序号"];
			foreach (DataRow r in projectTreeTable.Rows)
			{
				if(r["父序号"].ToString()==currentRow["父序号"].ToString())
				{
					int tempOrder=(int)r["排序号"];
					if (tempOrder>currentOrder)
					{
						r["排序号"]=tempOrder+1;
					}
				}
			}
			
			row["标识号"]=System.Guid.NewGuid().ToString().ToUpper();
			row["父序号"]=(int)currentRow["父序号"];
			row["排序号"]=currentOrder+1;
			row["图标号"]=20;
			row["名称"]=name;
			row["单位"]=unit;
			row["只读"]=(object)false;
			row["备注"]="";

			projectTreeTable.Rows.Add(row);
			
			// Write data to tables
			file.AcceptChanges(); //接受修改
			
			file.IsChanged=true;
			file.SwitchEvents(true);

			return row;
		}

		/// <summary>
		/// Deletes the node's rows from 定额计算表, 数量计算表 and 公式计算表 first, then the 工程树 row itself.
		/// Later siblings are pulled up to close the gap: removing position 2 of 1 to 4 turns 3 and
		/// 4 into 2 and 3.
		/// </summary>
		public void DeleteProjectItemNode(ProjectFile file, int id)
		{
			if (file==null)
			{
				return;
			}

			// Delete compute table
			DataRow[] rationRows=file.Tables["定额计算表"].Select("树节点序号=" + id.ToString());
			foreach (DataRow row in rationRows)
			{
				row.Delete();
			}
			DataRow[] quantityRows=file.Tables["数量计算表"].Select("树节点序号=" + id.ToString());
			foreach (DataRow row in quantityRows)
			{
				row.Delete();
			}
			DataRow[] formulaRows=file.Tables["公式计算表"].Select("树节点序号=" + id.ToString());
			foreach (DataRow row in formulaRows)
			{
				row.Delete();
			}
			
			// Delete the node
			DataRow[] rows=file.Tables["工程树"].Select("序号=" + id.ToString());
			for (int i=0; i<rows.Length; i++)
			{
				file.SwitchEvents(false);

				// Change the orders of children
				int parentId=(int)rows[0]["父序号"];
				int order=(int)rows[0]["排序号"];
				
				DataRow[] orderRows=file.Tables["工程树"].Select("父序号=" + parentId.ToString());
				foreach (DataRow orderRow in orderRows)
				{
					int currentOrder=(int)orderRow["排序号"];
					
					if (currentOrder>order)
					{
						orderRow["排序号"]=currentOrder-1;
					}
				}
				
				rows[i].Delete();
				
				file.AcceptChanges(); //接受修改
				
				file.IsChanged=true;
				file.SwitchEvents(true);
			}
		}

		/// <summary>
		/// Swaps the node with the sibling one position above it. It returns false when the node is
		/// missing or already at position 1. Only 工程树's changes are accepted here.
		/// </summary>
		public bool MoveSelectionItemNodeUp(ProjectFile file, int id)
		{
			if (file==null)
			{
				return false;
			}

			DataTable projectTable=file.Tables["工程树"];
			DataRow row=projectTable.Rows.Find(id);
			if (row==null)
			{
				return false;
			}
			
			file.SwitchEvents(false);

			bool succeed=false;
			int order=(int)row["排序号"];
			int parentId=(int)row["父序号"];
			DataRow[] dRows=projectTable.Select("父序号=" + parentId.ToString());
			if (order>1)
			{
				foreach (DataRow dRow in dRows)
				{
					if ((int)dRow["排序号"]==order-1)
					{
						dRow["排序号"]=order;
						break;
					}
				}
				
				row["排序号"]=order-1;
				
				projectTable.AcceptChanges();
				
				file.IsChanged=true;
				
				succeed=true;
			}
			
			file.SwitchEvents(true);
			
			return succeed;
		}

		/// <summary>
		/// Swaps the node with the sibling one position below it. Comparing against the sibling
		/// count treats 排序号 as running 1 to n without gaps: with 3 siblings, a node at 3 cannot
		/// move and false is returned.
		/// </summary>
		public bool MoveSelectionItemNodeDown(ProjectFile file, int id)
		{
			if (file==null)
			{
				return false;
			}

			DataTable projectTable=file.Tables["工程树"];
			DataRow row=projectTable.Rows.Find(id);
			if (row==null)
			{
				return false;
			}

			file.SwitchEvents(false);

			bool succeed=false;
			int order=(int)row["排序号"];
			int parentId=(int)row["父序号"];
			DataRow[] dRows=projectTable.Select("父序号=" + parentId.ToString());
			if (order<dRows.Length)
			{
				foreach (DataRow dRow in dRows)
				{
					if ((int)dRow["排序号"]==order+1)
					{
						dRow["排序号"]=order;
						break;
					}
				}
				
				row["排序号"]=order+1;
				
				projectTable.AcceptChanges();
				
				file.IsChanged=true;
				
				succeed=true;
			}
			
			file.SwitchEvents(true);
			
			return succeed;
		}

		/// <summary>
		/// Writes the bid part of the tree as "number,title,unit" lines in the system's default
		/// ANSI code page. Nodes come out depth-first in sibling order, and an existing file is
		/// overwritten. Fields are joined with commas without quoting.
		/// </summary>
		public bool ExportBidSheetToCsv(string fileName, ProjectTreeTable treeTable)
		{
			// File Def Factor
			if (treeTable==null)
			{
				return false;
			}
			char split=',';

			// Retrive the project file
			ProjectTreeTable sortedTable=SortProjectTree(treeTable);
			ProjectTreeTable clipTable=new ProjectTreeTable();
			// Only the descendants of the BID_ROOT_ID node are collected, not that node itself.
			GetSubProjectTree(sortedTable, clipTable, ProjectTreeTable.BID_ROOT_ID);

			// Write to file
			FileStream fStream=new FileStream(fileName, FileMode.Create, FileAccess.Write);
			StreamWriter sWriter=new StreamWriter(fStream, Encoding.Default);

			foreach (DataRow clipRow in clipTable.Rows)
			{
				string itemName=clipRow["名称"].ToString().Trim();
				string itemNo="";
				string itemTitle=itemName;
				// A name is split at its first space into number and title, and the title is
				// trimmed of the further spaces that import puts between the two; a name with no
				// space gives an empty number.
				if (itemName.IndexOf(" ")!=-1)
				{
					itemNo=itemName.Substring(0, itemName.IndexOf(" "));
					itemTitle=itemName.Substring(itemName.IndexOf(" ") + 1).Trim();
				}
				string itemUnit=clipRow["单位"].ToString().Trim();

				sWriter.WriteLine(itemNo + split + itemTitle + split + itemUnit);
			}

			sWriter.Flush();
			sWriter.Close();
			fStream.Close();
			
			return true;
		}

		/// <summary>
		/// Copies every descendant of parentId into outTable depth-first: each child is added, then
		/// its own children, in the order Select returns them. Rows are added by value, so outTable
		/// needs the same columns.
		/// </summary>
		public bool GetSubProjectTree(ProjectTreeTable inTable, ProjectTreeTable outTable, int parentId)
		{
			if (inTable==null || outTable==null)
			{
				return false;
			}
			
			DataRow[] children=inTable.Select("父序号=" + parentId.ToString());
			foreach (DataRow row in children)
			{
				outTable.Rows.Add(row.ItemArray);
				GetSubProjectTree(inTable, outTable, (int)row["序号"]);
			}

			return true;
		}
		
		/// <summary>
		/// Builds a new table holding the tree depth-first, with roots (父序号 0) and each set of
		/// siblings ordered by 排序号. Before copying, it rewrites 排序号 in the input rows as 1 to n.
		/// For example, siblings at 2, 5 and 9 become 1, 2 and 3 in both the input and the result.
		/// </summary>
		public ProjectTreeTable SortProjectTree(ProjectTreeTable treeTable)
		{
			if (treeTable==null)
			{
				return null;
			}
			
			// Create an empty reorderd tree
			ProjectTreeTable orderedTable=new ProjectTreeTable();
			
			// Sort the root
			int rootOrder=1;
			DataRow[] roots=treeTable.Select("父序号=" + 0, "排序号");
			foreach (DataRow oneRoot in roots)
			{
				oneRoot["排序号"]=rootOrder;
				orderedTable.Rows.Add(oneRoot.ItemArray);
				RecurseProjectTreeChildren(orderedTable, treeTable, (int)oneRoot["序号"]);
				rootOrder++;
			}

			return orderedTable;
		}

		/// <summary>
		/// Handles one level for SortProjectTree. It renumbers the children of parentId in the
		/// input table, copies each one, and recurses into that child before going on to its next
		/// sibling.
		/// </summary>
		private void RecurseProjectTreeChildren(ProjectTreeTable sortedTable, ProjectTreeTable treeTable, int parentId)
		{
			if (sortedTable==null || treeTable==null)
			{
				return;
			}

			// Sort the children
			int order=1;
			DataRow[] children=treeTable.Select("父序号=" + parentId.ToString(), "排序号");
			
			foreach (DataRow oneChild in children)
			{
				// Sort the firend
				oneChild["排序号"]=order;
				sortedTable.Rows.Add(oneChild.ItemArray);
				
				// Sort the descendants recursive
				RecurseProjectTreeChildren(sortedTable, treeTable, (int)oneChild["序号"]);

				order++;
			}
		}

		/// <summary>
		/// Rebuilds the tree from a CSV file of "number,title,unit" lines. Lines without exactly
		/// three parts or with an empty first part are skipped. A first part starting with 第 makes
		/// a top node under BID_ROOT_ID, one starting with "-" makes a leaf under the last middle
		/// node, and any other makes a middle node under the last top node.
		/// </summary>
		public bool ImportBidSheetFromCsv(string fileName, ProjectTreeTable treeTable, ProjectTreeTable templTable)
		{
			// File Def Factor
			if (templTable==null || treeTable==null)
			{
				return false;
			}
			char split=',';
			int colCountPerLine=3;
			int parentId=ProjectTreeTable.BID_ROOT_ID;
			string ROOT_NODE_ICON="第";
			string SUB_NODE_ICON="-";

			ProjectTreeTable importedTable=new ProjectTreeTable();

			// Import array data from file
			if (!System.IO.File.Exists(fileName))
			{
				return false;
			}

			FileStream fStream=new FileStream(fileName, FileMode.Open, FileAccess.Read);
			StreamReader sReader=new StreamReader(fStream, Encoding.Default);

			// 设置文件数据格式为序号/标题/单位的字符串形式，这里只按此格式读取
			string lineText="";

			// Append tree data
			int id=500;
			int rootId=-1;
			int middleId=-1;
			int rootRecId=1;
			int middleRecId=1;
			int leafRecId=1;
			while((lineText=sReader.ReadLine())!=null)
			{
				string[] lineParts=lineText.Split(split);
				if (lineParts.Length!=colCountPerLine || lineParts[0]=="")
				{
					continue;
				}
				DataRow newRow=importedTable.NewRow();
				newRow["标识号"]=System.Guid.NewGuid().ToString();
				newRow["序号"]=id;
				// Number and title are joined with two spaces, which ExportBidSheetToCsv splits
				// apart again at the first space.
				newRow["名称"]=lineParts[0] + "  " + lineParts[1];
				newRow["单位"]=lineParts[2];
				
				if (lineParts[0].Trim().IndexOf(ROOT_NODE_ICON)==0)
				{
					newRow["图标号"]=2;
					newRow["排序号"]=rootRecId++;
					newRow["父序号"]=parentId;

					// A new top node resets both lower counters, so its middle nodes start again
					// at 排序号 1; a new middle node resets the leaf counter at the last branch
					// below.
					rootId=id;
					middleRecId=1;
					leafRecId=1;
				}
				else if (lineParts[0].Trim().IndexOf(SUB_NODE_ICON)==0)
				{
					newRow["图标号"]=3;
					newRow["排序号"]=leafRecId++;
					newRow["父序号"]=middleId;
				}
				else
				{
					newRow["图标号"]=3;
					newRow["排序号"]=middleRecId++;
					newRow["父序号"]=rootId;
					middleId=id;
					leafRecId=1;
				}
				importedTable.Rows.Add(newRow);

				id++;
			}
			
			fStream.Close();
			
			// Add depend node to the root id
			DataRow[] dependRows=treeTable.Select("父序号=" + 0);
			foreach (DataRow dependRow in dependRows)
			{
				importedTable.Rows.Add(dependRow.ItemArray);
			}

			// Add the checked node
			DataRow[] checkedRows=importedTable.Select("序号=" + parentId);
			if (checkedRows.Length==0)
			{
				checkedRows=templTable.Select("序号=" + parentId);
				
				// Empty row, return
				if (checkedRows.Length==0)
				{
					return false;
				}

				// Add the checked row
				importedTable.Rows.Add(checkedRows[0].ItemArray);
			}
			
			// Sorted the tree then append it
			ProjectTreeTable sortedTable=SortProjectTree(importedTable);
			// The whole tree is replaced by the sorted import, and the rows are then accepted so
			// they carry no pending changes.
			treeTable.Rows.Clear();
			foreach (DataRow sortedRow in sortedTable.Rows)
			{
				treeTable.Rows.Add(sortedRow.ItemArray);
			}
			treeTable.AcceptChanges();
			
			return true;
		}

		/// <summary>
		/// Appends one 定额计算表 row per non-blank line of the file, each holding that line as its
		/// 定额代号. 序号 continues after the node's existing rows: a node with 4 rows gets 5, 6 and so
		/// on. The line is stored as read, since only the blank check trims it.
		/// </summary>
		public bool ImportItemTemplate(SolutionFile solFile, ProjectFile file, int treeId, string fileName)
		{
			if (!System.IO.File.Exists(fileName))
			{
				return false;
			}

			FileStream fStream=new FileStream(fileName, FileMode.Open, FileAccess.Read);
			StreamReader sReader=new StreamReader(fStream, Encoding.Default);

			// 每行为一个定额代号
			string lineText="";
			DataTable computeTable=file.Tables["定额计算表"];
			DataRow[] rows=computeTable.Select("树节点序号=" + treeId.ToString());

			int recId=rows.Length;
			while((lineText=sReader.ReadLine())!=null)
			{
				if (lineText.Trim()=="")
				{
					continue;
				}
				DataRow newRow=computeTable.NewRow();

				newRow["序号"]=++recId;
				newRow["树节点序号"]=treeId;
				newRow["定额代号"]=lineText;

				computeTable.Rows.Add(newRow);
				// The row is added before it is filled, so HandleRationComputeTableChangedData
				// works on a row already in the table, using the 定额序号 from NewRow. The row is then
				// accepted.
				HandleRationComputeTableChangedData(solFile, file, newRow);
				newRow.AcceptChanges();
			}
			
			sReader.Close();
			
			return true;
		}

		/// <summary>
		/// Writes the 定额代号 of each of the node's 定额计算表 rows on its own line, in Select order,
		/// overwriting any existing file. This is the format ImportItemTemplate reads back.
		/// </summary>
		public bool ExportItemTemplate(ProjectFile file, int treeId, string fileName)
		{
			FileStream fStream=new FileStream(fileName, FileMode.Create, FileAccess.Write);
			StreamWriter sWriter=new StreamWriter(fStream, Encoding.Default);

			DataTable computeTable=file.Tables["定额计算表"];
			DataRow[] rows=computeTable.Select("树节点序号=" + treeId.ToString());
			foreach (DataRow row in rows)
			{
				string rationNo=row["定额代号"].ToString();
				sWriter.WriteLine(rationNo);
			}
			
			sWriter.Flush();
			sWriter.Close();

			return true;
		}
	}
}
