/*
 * A dialog for browsing a ration database as an index tree and picking rations from a grid.
 * Choosing an entry in the combo box turns its text into a connection string, loads the index and
 * all rations through RationManager, and rebuilds the tree from the index's 父序号 parent links.
 * Selecting a tree node filters the ration table into a DataView shown in the grid.
 * GetSelectedRations copies each highlighted grid row into _selectedRations and skips codes that
 * are already there.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RoadBudget.DataAccess;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;

namespace RationExplorer
{
	/// <summary>
	/// Summary description for RationSelectorForm.
	/// </summary>
	public partial class RationSelectorForm : System.Windows.Forms.Form
	{
		private MainForm _parent = null;

		private string _connectionString = string.Empty;


		private RationIndexTable _indexTable = null;
		private RationTable _rationTable = null;
		/// <summary>
		/// Holds the picked rations across calls to GetSelectedRations; it is emptied when another
		/// database is chosen and recreated in LoadData.
		/// </summary>
		private RationTable _selectedRations = null;

		private string _rationName = "定额树";
		
		public RationSelectorForm(MainForm parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this._parent = parent;

			this._index_dataGrid.TableStyles.Add(this.BuildTableStyle());

			// 初始化
			this.InitializeRation();

		}

		// 初始化地方路面定额
		private void InitializeRation()
		{
			// Setting the index raises SelectedIndexChanged, which loads the first database and
			// builds the tree before the form is shown.
			this._cmbRationItem.SelectedIndex = 0;
		}

		// 初始化数据
		private bool LoadData(string connectionString,string dbName)
		{
			this._connectionString = connectionString;
			this._rationName = dbName;

			// Created even when loading fails, so _selectedRations is never null after a load.
			this._selectedRations = new RationTable();

			// With no connection string it returns false and leaves the earlier tables in place;
			// OnSelectRation does not check the result.
			if(this._connectionString == string.Empty || this._connectionString == null)
				return false;

			RationManager mgr = new RationManager(this._connectionString);

			this._indexTable = mgr.GetRationIndex();

			this._rationTable = mgr.GetAllRations();

			return (this._indexTable != null && this._rationTable != null);
		}

		// 初始化树
		private void InitializeTree()
		{
			_indexTree.Nodes.Clear();

			// 添加根节点
			TreeNode root = new TreeNode();
			root.Text = this._rationName;
			// Top-level index rows have 父序号 0, so this tag lets BuildChildNodes find them;
			// GetChildRations also uses it to recognise top-level nodes.
			root.Tag = 0;
			this._indexTree.Nodes.Add(root);

			// 递归添加子节点
			this.BuildChildNodes(root);
		}

		// 递归添加子节点
		private void BuildChildNodes(TreeNode root)
		{
			if(this._indexTable == null)return;
			
			// 获取父节点的所有子节点
			string filterExpression = "父序号=" + Convert.ToInt32(root.Tag);
			string sortExpression  = "排序号";
			
			// Children are fetched by parent key and ordered by 排序号; the recursion below gives
			// each one its own children, so the tree is as deep as the index.
			DataRow[] rows = this._indexTable.Select(filterExpression,sortExpression);
			if(rows.Length == 0)
				return ;

			// Display numbers restart at 1 under each parent, so a third child shows as "3.name",
			// while Tag keeps the row's 序号 key.
			int cNumber = 1; // 子节点序号
			int i; // 序列号

			foreach(DataRow row in rows)
			{
				i = (int)row["序号"];

				TreeNode node = new TreeNode();
				node.Text = cNumber.ToString() + "." + row["名称"].ToString();
				node.Tag = i;

				root.Nodes.Add(node);

				this.BuildChildNodes(node);
				cNumber ++;
			}
		}

		
		// 选择定额库
		private void OnSelectRation(string dbName)
		{
			// 清空数据表
			if(this._rationTable != null)
				this._rationTable.Clear();
			
			if(this._selectedRations != null)
				this._selectedRations.Clear();

			// 初始化数据库连接
			string connString = new RoadBudget.BusinessServices.DBConnectionManager().GetConnectionString(dbName);
			this.LoadData(connString,dbName);
			
			// 初始化定额树
			this.InitializeTree();

		}

		public string GetCurrentConnectionString()
		{
			return this._connectionString;
		}

		
		public RoadBudget.BusinessObjects.RationTable GetSelectedRations()
		{
			// 获取选择的定额项目
			this.OnSelectRations();
			return _selectedRations;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// 树节点事件响应
		private void _indexTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(this._indexTable == null)return;
			// Only nodes that have an index row refresh the grid; the root's tag 0 matches none
			// unless the index has a row with key 0.
			DataRow row = this._indexTable.Rows.Find(Convert.ToInt32(e.Node.Tag));
			if(row != null)
			{
				this._index_dataGrid.CaptionText = e.Node.Text;
				this._index_dataGrid.DataSource = this.GetChildRations(e.Node);
			}
		}

		private void _index_dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Drawing.Point pt = new System.Drawing.Point(e.X,e.Y);
			// On any mouse button over a cell, that cell becomes current and its row is selected,
			// which OnSelectRations later reads through IsSelected.
			DataGrid.HitTestInfo info = this._index_dataGrid.HitTest(pt);
			if(info.Type == DataGrid.HitTestType.Cell)
			{
				this._index_dataGrid.CurrentCell = new DataGridCell(info.Row,info.Column);
				this._index_dataGrid.Select(info.Row);
			}
		}

		// 获取子节点的定额表
		private DataView GetChildRations(TreeNode parent)
		{
			// 查询树表
			DataRow row = this._indexTable.Rows.Find(Convert.ToInt32(parent.Tag));
			if(row != null)
			{
				
				string pRationNo = parent.Tag.ToString();
				string beginRationNo = row["定额代号"].ToString();
				string endRationNo = string.Empty;
				
				// There are three filters. A child of the root takes codes starting with its own
				// 序号. A node with a next sibling takes codes from its 定额代号 up to, but not
				// including, the sibling's, compared as strings; for example "1-2" and "1-5" give
				// 1-2 <= code < 1-5. The last sibling takes codes from its own code onward that
				// start with its 父序号. If the sibling has no index row, the filter stays empty and
				// the view shows every ration.
				string filterExpression = string.Empty;
			
				// 顶级节点
				if(parent.Parent != null && (int)parent.Parent.Tag == 0)
				{					
					filterExpression =  "定额代号 Like '" + pRationNo + "*'";
				}
				else
				{
					// 判断是否为兄弟节点
					if(parent.NextNode != null)
					{
						DataRow nextRow = this._indexTable.Rows.Find(Convert.ToInt32(parent.NextNode.Tag));
						if(nextRow != null)
						{
							endRationNo = nextRow["定额代号"].ToString();
							filterExpression = "定额代号>='" + beginRationNo + "' And 定额代号<'" + endRationNo + "'";
						}
					}
					else
					{
						string pValue = row["父序号"].ToString();
						filterExpression = "定额代号>='" + beginRationNo + "' And 定额代号 Like '" + pValue + "*'";
					}
				}

				// 排序方式
				string sortExpression = "定额代号";
				return new DataView(this._rationTable,filterExpression,sortExpression,DataViewRowState.CurrentRows);
			}

			return null;
		}


		// 创建表格样式
		private DataGridTableStyle BuildTableStyle()
		{
			DataGridTableStyle style = new DataGridTableStyle();
			// The style applies only when the grid's table is named 定额; otherwise the grid shows
			// its default columns.
			style.MappingName = "定额";
			style.AllowSorting = true;
			

			// 定额代号
			DataGridTextBoxColumn tbColumn1 = new DataGridTextBoxColumn();
			tbColumn1.Alignment = HorizontalAlignment.Left;
			tbColumn1.HeaderText = "定额代号";
			tbColumn1.NullText = string.Empty;
			tbColumn1.MappingName = "定额代号";
			tbColumn1.Width = 70;
			style.GridColumnStyles.Add(tbColumn1);

			// 名称
			DataGridTextBoxColumn tbColumn2 = new DataGridTextBoxColumn();
			tbColumn2.Alignment = HorizontalAlignment.Left;
			tbColumn2.HeaderText = "名称";
			tbColumn2.NullText = string.Empty;
			tbColumn2.MappingName = "名称";
			tbColumn2.Width = 200;
			style.GridColumnStyles.Add(tbColumn2);

			// 单位
			DataGridTextBoxColumn tbColumn3 = new DataGridTextBoxColumn();
			tbColumn3.Alignment = HorizontalAlignment.Left;
			tbColumn3.HeaderText = "单位";
			tbColumn3.NullText = string.Empty;
			tbColumn3.MappingName = "单位";
			tbColumn3.Width = 50;
			style.GridColumnStyles.Add(tbColumn3);

			return style;
		}
		
		// 选择定额
		private void OnSelectRations()
		{
			DataView view = this._index_dataGrid.DataSource as DataView;

			if(view == null)
				return;

			int rowsCount = view.Count;
			for(int i=0; i< rowsCount;i++)
			{
				// 选择的行
				if(this._index_dataGrid.IsSelected(i))
				{
					// Column 0 is 定额代号 by the order in BuildTableStyle; the row is unselected
					// after being copied, so a later call does not add it again.
					string rationNo = this._index_dataGrid[i,0].ToString(); // 获取定额代号
				
					this.AddRation(rationNo); // 添加定额
					this._index_dataGrid.UnSelect(i);
				}
			}

		}

		/// <summary>
		/// Returns if the code is already among the selection; otherwise it copies the values of
		/// the first ration with that code.
		/// </summary>
		private void AddRation(string rationNo)
		{
			if(this._selectedRations == null || this._rationTable == null)
				return;


			// 检查重复
			DataRow[] rows = this._selectedRations.Select("定额代号='" + rationNo + "'");
			
			// 检查重复
			if(rows.Length > 0)// 存在
				return;

			// 从已选择的定额表中查询
			rows = this._rationTable.Select("定额代号='" + rationNo + "'");
			
			// 添加进入已选定额表
			this._selectedRations.Rows.Add(rows[0].ItemArray);

			return;
		}

		private void _cmbRationItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo text serves both as the database name for DBConnectionManager and as the
			// label of the tree's root.
			string dbName = (sender as ComboBox).Text;

			// 更新定额树
			this.OnSelectRation(dbName);
		}
	}
}
