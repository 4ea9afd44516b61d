/*
 * Lets the user open a ration file, browse its hierarchy in a tree, and move entries between an
 * upper candidate grid and a lower chosen grid. Loading a file clears both tables, builds a
 * RationFile and fills the tree from its tree table through recursive parent-ID queries. Selecting
 * a tree node refills the candidate table from the file's context table, putting the factor in
 * front of the unit when the factor is neither 0 nor 1. Toolbar buttons and grid double-clicks run
 * command objects stored in button Tags. These commands copy selected candidate rows into the
 * chosen table or delete selected chosen rows. Callers read the chosen rows back as context
 * objects or as ration objects looked up by symbol, and TreeNodeEx gives each node an ID, a type
 * and methods to shift it among siblings and levels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CyvaNo.ApplicationFramework;
using CyvaNo.ApplicationFramework.Budget;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.RoadBudgetApp.Data.Ration;
using CyvaNo.RoadBudgetApp.Object.Ration;

namespace CyvaNo.RoadBudgetApp.Controls
{
	/// <summary>
	/// RationViewer 的摘要说明。
	/// </summary>
	public class RationViewer : System.Windows.Forms.UserControl
	{
        #region Control's member variable

        private System.Windows.Forms.Panel _leftPanel;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel _panelRight;
		private System.Windows.Forms.TreeView _tree;
		private System.Windows.Forms.Panel _panelUp;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ToolBar _tools;
		private DataGrid _forSelectedGrid;
		private DataGrid _selectedGrid;
		private ImageList _images;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolBarButton _openFile;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton _up;
        private System.Windows.Forms.ToolBarButton _down;
        
        #endregion

        /// <summary>
        /// Stays null until LoadFile runs; the tree and both tables are empty before then, so
        /// handlers that dereference it have nothing to act on until a file is loaded.
        /// </summary>
        private RationFile _rationFile = null;
        /// <summary>
        /// Candidate rows for the tree node last selected; refilled on every selection and cleared
        /// by LoadFile.
        /// </summary>
        private RationContextTable _forSelected = new RationContextTable();
        /// <summary>
        /// Rows the user has picked; kept across tree selections but cleared by LoadFile, and read
        /// by both GetSelected methods.
        /// </summary>
        private RationContextTable _selected = new RationContextTable();

		public RationViewer()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

            #region Init _selectedGrid

            // The style only takes effect on a grid whose bound table name matches the style's
            // mapping name "RationContext".
            _selectedGrid.TableStyles.Add(BuildContextTableStyle());
            _forSelectedGrid.TableStyles.Add(BuildContextTableStyle());

            // Binding to DefaultView lets the commands recover a DataView from DataSource and
            // reach its underlying table.
            _selectedGrid.DataSource=_selected.DefaultView;
            _forSelectedGrid.DataSource=_forSelected.DefaultView;

            // With both grids read-only, rows change only through the commands and the tree
            // selection handler.
            _selectedGrid.ReadOnly = true;
            _forSelectedGrid.ReadOnly = true;                       

            #endregion  
          
            // Must follow InitializeComponent, because the commands capture the buttons and grids
            // it creates.
            LoadCommands();
		}

        #region Create table style
      
        /// <summary>
        /// Builds a three-column layout (symbol, title, unit) with every column read-only. Sorting
        /// by header click changes the view's order, and the commands follow that visible order
        /// because they index the view.
        /// </summary>
        public DataGridTableStyle BuildContextTableStyle()
        {
            DataGridTableStyle style = new DataGridTableStyle();
            style.MappingName = "RationContext";
            style.AllowSorting = true;

            DataGridTextBoxColumn col_1 = new DataGridTextBoxColumn();
            col_1.Alignment = HorizontalAlignment.Left;
            col_1.HeaderText = "定额编号";
            col_1.NullText = "";
            col_1.MappingName = "Symbol";
            col_1.Width = 60;
            col_1.ReadOnly = true;
            style.GridColumnStyles.Add(col_1);

            DataGridTextBoxColumn col_2 = new DataGridTextBoxColumn();
            col_2.Alignment = HorizontalAlignment.Left;
            col_2.HeaderText = "项目名称";
            col_2.NullText = "";
            col_2.MappingName = "Title";            
            col_2.Width = 200;
            col_2.ReadOnly = true;
            style.GridColumnStyles.Add(col_2);
            
            DataGridTextBoxColumn col_3 = new DataGridTextBoxColumn();
            col_3.Alignment = HorizontalAlignment.Right;
            col_3.HeaderText = "单位";
            col_3.NullText = "";
            col_3.MappingName = "Unit";            
            col_3.Width = 70;
            col_3.ReadOnly = true;
            style.GridColumnStyles.Add(col_3);
           
            return style;
        }


        #endregion

        #region Control's commands

        /// <summary>
        /// Shows a file dialog and passes the chosen path to LoadFile; cancelling leaves the
        /// current data in place.
        /// </summary>
        public class CommandOpenFile : ICommandExecutor
        {
            private RationViewer _parent = null;
            public CommandOpenFile(RationViewer parent)
            {
                _parent = parent;
            }
            #region ICommandExecutor 成员

            public void Execute()
            {
                OpenFileDialog dialog = new OpenFileDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = dialog.FileName;
                    _parent.LoadFile(filename);
                }
            }

            #endregion
        }

        /// <summary>
        /// The double-click handlers depend on this wiring: _up carries the remove command for the
        /// lower grid, and _down carries the copy from the upper grid to the lower one.
        /// </summary>
        private void LoadCommands()
        {
            _openFile.Tag = new CommandOpenFile(this);            
            _up.Tag = new CommandRemoveItem(_selectedGrid);
            _down.Tag = new CommandSelectItem(_forSelectedGrid, _selectedGrid);
        }

        private void _tools_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The separator button has no Tag, so the cast yields null and its click is ignored.
            ICommandExecutor executor = e.Button.Tag as ICommandExecutor;
            if (executor != null)
                executor.Execute();
        }

        /// <summary>
        /// Copies the rows selected in the source grid into the destination grid's table.
        /// </summary>
        public class CommandSelectItem : ICommandExecutor
        {
            private DataGrid _src = null;
            private DataGrid _des = null;

            #region ICommandExecutor 成员
            public CommandSelectItem( DataGrid src, DataGrid des )
            {
                _src = src;
                _des = des;
            }

            public void Execute()
            {
                DataView dv1 = _src.DataSource as DataView;
                DataView dv2 = _des.DataSource as DataView;

                // View indices match the grid's row indices, including any sort applied through
                // column headers.
                for(int i=0;i<dv1.Count;i++)
                {
                    if (_src.IsSelected(i))
                    {
                        try
                        {
                            // ItemArray copies values by position, so both tables must share a
                            // column layout. A row whose add throws is skipped and the remaining
                            // rows still copy.
                            dv2.Table.Rows.Add(dv1[i].Row.ItemArray);  
                        }
                        catch { }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Deletes the rows selected in one grid from the table behind it.
        /// </summary>
        public class CommandRemoveItem : ICommandExecutor
        {
            private DataGrid _grid = null;

            #region ICommandExecutor 成员
            public CommandRemoveItem(DataGrid grid)
            {
                _grid = grid;
            }

            public void Execute()
            {
                // Rows are collected first because deleting inside the index loop would shift the
                // view. For example, with rows 1 and 2 selected, deleting row 1 moves row 2 to
                // index 1 while the loop moves on to index 2.
                ArrayList al = new ArrayList();
                DataView dv1 = _grid.DataSource as DataView;
               
                for(int i=0;i<dv1.Count;i++)
                {
                    if (_grid.IsSelected(i))
                    {
                        al.Add(dv1[i].Row);
                    }
                }

                foreach( DataRow row in al )
                {
                    row.Delete();
                }

                // Accepting changes removes the deleted rows outright rather than leaving them in
                // the Deleted state, where reading their fields in GetSelectedContext or
                // GetSelectedRations would throw.
                dv1.Table.AcceptChanges();
            }

            #endregion
        }

        #endregion

        #region Load Data

        /// <summary>
        /// Both tables are cleared first so that no rows from a previous file survive. The tree is
        /// rebuilt only after the new data has loaded.
        /// </summary>
        public void LoadFile(string fileName)
        {
            _forSelected.Clear();
            _selected.Clear();

            _rationFile = new RationFile();
           
            _rationFile.LoadData( fileName );
            InitializeTreeView();
        }

        /// <summary>
        /// Converts each chosen row to a context object, keeping table order.
        /// </summary>
        public RationContextCollection GetSelectedContext()
        {
            RationContextCollection rc = new RationContextCollection();
            JT_RationContextObject rco;
            foreach( DataRow row in _selected.Rows )
            {
                rco = _selected.RowToObject(row);

                rc.Add( rco );                
            }
            
            return rc;
        }

        /// <summary>
        /// Looks up each chosen row's symbol in the loaded file. Symbols with no match are dropped,
        /// so the result can be shorter than the chosen list.
        /// </summary>
        public RationObjectCollection GetSelectedRations()
        {
            RationObjectCollection rc = new RationObjectCollection();
            string symbol;
            RationObject ro;
            foreach( DataRow row in _selected.Rows )
            {
                symbol = row["Symbol"].ToString();               
                ro = _rationFile.GetObjectBySymbol(symbol);
                if ( ro != null )
                {
                    rc.Add(ro);
                }                
            }

            return rc;
        }

        /// <summary>
        /// Root rows are those whose ParentID is '-1', and both levels are ordered by the Index
        /// column.
        /// </summary>
        private void InitializeTreeView()
        {
            if ( _rationFile == null )
                return;

            TreeTable tree_table = _rationFile.GetTreeTable();

            // my code to initialize tree-view
            _tree.Nodes.Clear();

            string filter = "ParentID = '-1'";
            DataRow[] result = tree_table.Select( filter, "Index" );
            if ( result == null || result.GetLength(0) == 0 )
            {
                return;
            }
           
            foreach( DataRow row in result )
            {
                string id = row["ID"].ToString();

                TreeNodeEx node=  new TreeNodeEx(id);
                node.Text = row["Text"].ToString();
                node.Tag = row["Tag"].ToString();
                node.Type = Convert.ToInt32(row["Type"].ToString());
               
                // Rows with a type above 1 get no tree node, and their descendants are not visited
                // here.
                if ( node.Type > 1 )
                    continue;

                // Image indices point into _images; type-1 nodes switch from image 4 to image 5
                // while selected.
                if (node.Type == 0) // architecture
                {
                    node.ImageIndex = 3;
                    node.SelectedImageIndex = 3;

                }
                else if ( node.Type == 1) // Entry
                {
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 5;
                }

                // The node's whole subtree is built before the node is attached to the tree.
                AddChildNodes(node, tree_table);
                _tree.Nodes.Add(node);                
            }
        }

        /// <summary>
        /// Applies the same per-row handling as the root loop but attaches each node to the given
        /// parent. The recursion stops at rows that have no children.
        /// </summary>
        private void AddChildNodes(TreeNodeEx parent, TreeTable data)
        {
            string filter = "ParentID = '" + parent.ID + "'";
            DataRow[] result = data.Select( filter, "Index" );
            if ( result == null || result.GetLength(0) == 0 )
            {
                return;
            }      

            foreach( DataRow row in result )
            {
                string id = row["ID"].ToString();

                TreeNodeEx node=  new TreeNodeEx(id);
                node.Text = row["Text"].ToString();
                node.Tag = row["Tag"].ToString();
                node.Type = Convert.ToInt32(row["Type"].ToString());

                if ( node.Type > 1 )
                    continue;
               

                if (node.Type == 0) // architecture
                {
                    node.ImageIndex = 3;
                    node.SelectedImageIndex = 3;

                }
                else if ( node.Type == 1) // Entry
                {
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 5;
                }

                AddChildNodes( node, data );

                parent.Nodes.Add(node);
            }
        }

        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null ) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RationViewer));
            this._leftPanel = new System.Windows.Forms.Panel();
            this._tree = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._panelRight = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._selectedGrid = new System.Windows.Forms.DataGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this._tools = new System.Windows.Forms.ToolBar();
            this._openFile = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this._up = new System.Windows.Forms.ToolBarButton();
            this._down = new System.Windows.Forms.ToolBarButton();
            this._images = new System.Windows.Forms.ImageList(this.components);
            this.splitter2 = new System.Windows.Forms.Splitter();
            this._panelUp = new System.Windows.Forms.Panel();
            this._forSelectedGrid = new System.Windows.Forms.DataGrid();
            this._leftPanel.SuspendLayout();
            this._panelRight.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._selectedGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this._panelUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._forSelectedGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _leftPanel
            // 
            this._leftPanel.Controls.Add(this._tree);
            this._leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this._leftPanel.Location = new System.Drawing.Point(0, 0);
            this._leftPanel.Name = "_leftPanel";
            this._leftPanel.Size = new System.Drawing.Size(160, 456);
            this._leftPanel.TabIndex = 0;
            // 
            // _tree
            // 
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.ImageList = this._images;
            this._tree.Location = new System.Drawing.Point(0, 0);
            this._tree.Name = "_tree";
            this._tree.Size = new System.Drawing.Size(160, 456);
            this._tree.TabIndex = 0;
            this._tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tree_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(160, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 456);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // _panelRight
            // 
            this._panelRight.Controls.Add(this.panel2);
            this._panelRight.Controls.Add(this.panel1);
            this._panelRight.Controls.Add(this.splitter2);
            this._panelRight.Controls.Add(this._panelUp);
            this._panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelRight.Location = new System.Drawing.Point(163, 0);
            this._panelRight.Name = "_panelRight";
            this._panelRight.Size = new System.Drawing.Size(365, 456);
            this._panelRight.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._selectedGrid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 248);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(365, 208);
            this.panel2.TabIndex = 2;
            // 
            // _selectedGrid
            // 
            this._selectedGrid.DataMember = "";
            this._selectedGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._selectedGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this._selectedGrid.Location = new System.Drawing.Point(0, 0);
            this._selectedGrid.Name = "_selectedGrid";
            this._selectedGrid.Size = new System.Drawing.Size(365, 208);
            this._selectedGrid.TabIndex = 0;
            this._selectedGrid.DoubleClick += new System.EventHandler(this._selectedGrid_DoubleClick);
            this._selectedGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this._selectedGrid_MouseUp);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._tools);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 220);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(365, 28);
            this.panel1.TabIndex = 1;
            // 
            // _tools
            // 
            this._tools.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._openFile,
            this.toolBarButton1,
            this._up,
            this._down});
            this._tools.DropDownArrows = true;
            this._tools.ImageList = this._images;
            this._tools.Location = new System.Drawing.Point(0, 0);
            this._tools.Name = "_tools";
            this._tools.ShowToolTips = true;
            this._tools.Size = new System.Drawing.Size(365, 28);
            this._tools.TabIndex = 0;
            this._tools.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this._tools.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._tools_ButtonClick);
            // 
            // _openFile
            // 
            this._openFile.ImageIndex = 0;
            this._openFile.Text = "打开定额";
            this._openFile.ToolTipText = "打开定额文件";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _up
            // 
            this._up.ImageIndex = 1;
            this._up.Text = "移除条目";
            this._up.ToolTipText = "将已经选中的定额条目移除";
            // 
            // _down
            // 
            this._down.ImageIndex = 2;
            this._down.Text = "加入条目";
            this._down.ToolTipText = "加入选定的条目";
            // 
            // _images
            // 
            this._images.ImageSize = new System.Drawing.Size(16, 16);
            this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
            this._images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 216);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(365, 4);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // _panelUp
            // 
            this._panelUp.Controls.Add(this._forSelectedGrid);
            this._panelUp.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelUp.Location = new System.Drawing.Point(0, 0);
            this._panelUp.Name = "_panelUp";
            this._panelUp.Size = new System.Drawing.Size(365, 216);
            this._panelUp.TabIndex = 0;
            // 
            // _forSelectedGrid
            // 
            this._forSelectedGrid.DataMember = "";
            this._forSelectedGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._forSelectedGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this._forSelectedGrid.Location = new System.Drawing.Point(0, 0);
            this._forSelectedGrid.Name = "_forSelectedGrid";
            this._forSelectedGrid.Size = new System.Drawing.Size(365, 216);
            this._forSelectedGrid.TabIndex = 0;
            this._forSelectedGrid.DoubleClick += new System.EventHandler(this._forSelectedGrid_DoubleClick);
            this._forSelectedGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this._forSelectedGrid_MouseUp);
            // 
            // RationViewer
            // 
            this.Controls.Add(this._panelRight);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this._leftPanel);
            this.Name = "RationViewer";
            this.Size = new System.Drawing.Size(528, 456);
            this._leftPanel.ResumeLayout(false);
            this._panelRight.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._selectedGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this._panelUp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._forSelectedGrid)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Event Handlers

        /// <summary>
        /// Turns a click on a cell into a whole-row selection, which is what the commands test with
        /// IsSelected; clicks outside cells change nothing.
        /// </summary>
        private void _selectedGrid_MouseUp(object sender, MouseEventArgs e)
        {
            Point pos = new Point( e.X, e.Y );
            DataGrid.HitTestInfo info = _selectedGrid.HitTest(pos);
            if ( info.Type == DataGrid.HitTestType.Cell )
            {
                _selectedGrid.CurrentCell = new DataGridCell(info.Row, info.Column );
                _selectedGrid.Select( info.Row );
            }
        }

        private void _forSelectedGrid_MouseUp(object sender, MouseEventArgs e)
        {
            Point pos = new Point( e.X, e.Y );
            DataGrid.HitTestInfo info = _forSelectedGrid.HitTest(pos);
            if ( info.Type == DataGrid.HitTestType.Cell )
            {
                _forSelectedGrid.CurrentCell = new DataGridCell(info.Row, info.Column );
                _forSelectedGrid.Select( info.Row );
            }
        }

        /// <summary>
        /// Every node is built in this control as a TreeNodeEx. The candidate table is replaced
        /// with the context rows matching the IDs of the rows returned for the selected node.
        /// </summary>
        private void _tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNodeEx node = e.Node as TreeNodeEx;
            string id = node.ID;
            RationContextTable context = _rationFile.GetContextTable();

            TreeTable tree = _rationFile.GetTreeTable();
            DataRow[] sub_nodes = tree.GetRowsByParentID(id, 2 );

            _forSelected.Clear();

            foreach( DataRow row in sub_nodes )
            {
                // Find searches by primary key; IDs with no matching context row are skipped.
                DataRow entry = context.Rows.Find( row["ID"].ToString() );
                if ( entry != null )
                {
                    DataRow newRow = _forSelected.Rows.Add( entry.ItemArray );
                    double factor = AppHelper.ConvertToDouble( newRow["Factor"].ToString() );
                    // For example, factor 10 and unit "m" give "10 m". The changed unit travels
                    // with the row when it is copied into the chosen table.
                    if ( factor != 0d && factor != 1d )
                    {
                        newRow["Unit"] =factor.ToString()+" "+ newRow["Unit"].ToString();
                    }
                }
            }            
        }

        /// <summary>
        /// Same action as the _down button, so a double-click adds the selected candidates.
        /// </summary>
        private void _forSelectedGrid_DoubleClick(object sender, EventArgs e)
        {
            ICommandExecutor executor = _down.Tag as ICommandExecutor;
            if (executor != null)
                executor.Execute();
        }

        /// <summary>
        /// Same action as the _up button, so a double-click removes the selected chosen rows.
        /// </summary>
        private void _selectedGrid_DoubleClick(object sender, EventArgs e)
        {
            ICommandExecutor executor = _up.Tag as ICommandExecutor;
            if (executor != null)
                executor.Execute();
        }

        #endregion
    }

    /// <summary>
    /// Tree node that carries a string ID and an integer type alongside the standard TreeNode data.
    /// </summary>
    public class TreeNodeEx : TreeNode
    {
        private string _id=string.Empty;
        private int _type = 0;


        /// <summary>
        /// Without a supplied ID, a new GUID string serves as the node's ID.
        /// </summary>
        public TreeNodeEx()
        {
            _id = Guid.NewGuid().ToString();            
        }

        public TreeNodeEx(string id)
        {
            _id = id;
        }

        public string ID
        {
            get
            {
                return _id;
            }
        }

        public int Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Swaps the node with its previous sibling. A first child moves to the end of the children
        /// of its parent's previous sibling, and the first root node stays put.
        /// </summary>
        public void MoveUp()
        {
            if ( this.TreeView== null )
                return;
           
            if ( this.PrevNode == null )
            {
                TreeNode parent = this.Parent;
                if ( parent == null )
                    return;

                if ( parent.PrevNode != null )
                {
                    parent.Nodes.Remove(this);
                    parent.PrevNode.Nodes.Add(this);
                    return;
                }                

                return;
            }

            TreeView view = this.TreeView;
            TreeNode prev = this.PrevNode;
            TreeNodeCollection nodes = this.GetLocalNodes(this);

            nodes.Remove(this);
            // Removing this node leaves prev's index unchanged. For siblings A(0), B(1), moving B
            // up inserts it at index 0, giving B, A.
            nodes.Insert(prev.Index, this);
        }

        /// <summary>
        /// Moves the node past its next sibling, or appends it when that sibling is last. For A, B,
        /// C, moving A removes it (B=0, C=1) and inserts it at C's index 1, giving B, A, C.
        /// </summary>
        public void MoveDown()
        {
            if ( this.TreeView == null )
                return;

            TreeView view = this.TreeView;
            TreeNode next = this.NextNode;
            TreeNodeCollection nodes = null;

            if ( next != null)
            {
                if(next.Parent == null)
                {
                    nodes = view.Nodes;
                }
                else
                {
                    nodes = next.Parent.Nodes;
                }

                nodes.Remove(this);
                if ( next.NextNode == null )
                {
                    nodes.Add(this);
                    return;
                }

                nodes.Insert( next.NextNode.Index, this );
                return;
            }
            else // The last node in current node's collection,then find the next node which in its parent's level
            {
                // A last child becomes the first child of its parent's next sibling; the last root
                // node, or a last child whose parent has no next sibling, stays put.
                if ( this.Parent != null )
                {
                    TreeNode parentNext = this.Parent.NextNode;
                    if ( parentNext != null )
                    {
                        this.Parent.Nodes.Remove(this);
                        parentNext.Nodes.Insert(0,this);
                    }                   
                }
                   
            }
           
        }

        /// <summary>
        /// Moves the node up one level so that it sits right after its former parent; root nodes
        /// stay put.
        /// </summary>
        public void MoveLeft()
        {
            if ( this.TreeView == null )
                return;

            TreeNode parent = this.Parent;
            if ( parent != null )
            {
                // Removing the node first does not shift the parent's index, because the node
                // lived in the parent's own child list.
                GetLocalNodes(this).Remove(this);
                TreeNodeCollection nodes = GetLocalNodes(parent);
                if ( parent.NextNode != null )
                {
                    nodes.Insert(parent.NextNode.Index, this);
                    return;
                }

                nodes.Add(this);
            }
        }

        /// <summary>
        /// Returns the collection that holds the node: its parent's children, or the tree's roots.
        /// Returns null when the node is not in a tree.
        /// </summary>
        public TreeNodeCollection GetLocalNodes(TreeNode node)
        {
            if ( node == null || node.TreeView == null )
                return null;

            if ( node.Parent != null )
            {
                return node.Parent.Nodes;
            }
            else
            {
                return node.TreeView.Nodes;
            }
        }

        /// <summary>
        /// Makes the node the last child of its previous sibling; a first sibling stays put.
        /// </summary>
        public void MoveRight()
        {
            if ( this.TreeView == null )
                return;

            TreeNode prev = this.PrevNode;
            if ( prev != null )
            {
                TreeNodeCollection nodes = GetLocalNodes(this);
                nodes.Remove(this);
                prev.Nodes.Add(this);                
            }
        }
      
    }
}
