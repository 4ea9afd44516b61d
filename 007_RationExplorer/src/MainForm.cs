/*
 * Hosts the editing window for a ration file, with a tree of nodes on the left and, on the right,
 * one of three stacked editors chosen by the selected node's type. The loaded RationFile, its file
 * name and the has-file flag are kept here and exposed, so the toolbar command objects can create,
 * open and save through this form. SetData pushes the file's tables into the tree and editors, and
 * SaveAllToFile pulls them back. Tree add and delete events keep the file's class and content
 * tables in step with the nodes, and closing asks whether to save when a file is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;

using CyvaNo.RoadBudgetApp.Data.Ration;
using CyvaNo.RoadBudgetApp.Controls;

using RationExplorer.Objects.Commands;
using RationExplorer.Controls;

namespace RationExplorer
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		
		private System.Windows.Forms.StatusBar _status;
		private System.Windows.Forms.ToolBar _toolBar;
		private System.Windows.Forms.ToolBarButton _btnOpen;
		private System.Windows.Forms.ToolBarButton _btnSave;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ImageList _imgList;
		private System.Windows.Forms.Panel _leftPanel;
		private System.Windows.Forms.Panel _rightPanel;
		private System.Windows.Forms.ToolBarButton _btnNew;
		private CyvaNo.CustomUI.StatusBarPanelEx _sbpCurrentTip;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton _manageResources;
		
		/// <summary>
		/// Empty means no name has been chosen yet; the closing handler relies on this to tell
		/// whether a save completed.
		/// </summary>
		String _fileName = String.Empty;


		#region 提示信息 - 弹出框
		CyvaNo.CustomUI.TaskbarNotifier _notifier = null;
		CyvaNo.CustomUI.Messenger _messenger   = null;
		#endregion

		#region 主界面组件
		RationExplorer.Controls.RationTreeControl _tree = new RationExplorer.Controls.RationTreeControl();
		RationExplorer.Controls.RationEditor	_editor = null;
		RationExplorer.Controls.RationClassEditor	_classEditor = null;
		RationExplorer.Controls.RationHead	_headEditor = null;
		#endregion

		#region 数据相关
		CyvaNo.RoadBudgetApp.Data.Ration.RationFile 	_file = null;
		/// <summary>
		/// When false, closing the window skips the save prompt entirely.
		/// </summary>
		bool _hasFile = false;
		#endregion

		#region 构造
		public MainForm()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it adds controls to the panels that
			// method creates and replaces the string Tags it puts on the buttons.
			InnerConstruct();
		}

		public bool HasFile
		{
			get 
			{
				return _hasFile;
			} 
			set 
			{
				_hasFile = value;
			}
		}

		void InnerConstruct()
		{
			_editor = new RationEditor(this);
			_headEditor = new RationHead();
			_classEditor = new RationClassEditor();
            
			_leftPanel.Controls.Add(_tree);
			_tree.Dock = DockStyle.Fill;


			// All three editors fill the same right panel, so visibility alone decides which one
			// shows; each starts hidden until a node is selected.
			_rightPanel.Controls.Add(_editor);
			_editor.Dock = DockStyle.Fill;
            _editor.Visible= false;
            
			_rightPanel.Controls.Add( _classEditor);
			_classEditor.Dock = DockStyle.Fill;
            _classEditor.Visible = false;
            
			_rightPanel.Controls.Add( _headEditor);
			_headEditor.Dock = DockStyle.Fill;
            _headEditor.Visible= false;

			#region Tree事件

			_tree.GetTreeObject().AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeNode_AfterSelect);
			_tree.GetTreeObject().AfterLabelEdit +=new NodeLabelEditEventHandler(TreeNode_AfterLabelEdit);
			// Add and delete events from the tree keep the file's class and content tables matched
			// to the nodes.
			_tree.AfterAddNode += new RationExplorer.Controls.RationTreeControl.NodeActionHandler(_tree_AfterAddNode);
			_tree.AfterDeleteNode += new RationExplorer.Controls.RationTreeControl.NodeActionHandler(_tree_AfterDeleteNode);
			_tree.BeforeDeleteNode += new RationExplorer.Controls.RationTreeControl.NodeActionHandler(_tree_BeforeDeleteNode);
			#endregion

			#region 内容区事件
			_editor.SymbolChanged += new EventHandler(_editor_SymbolChanged);
			_headEditor.NameChanged += new EventHandler(_headEditor_NameChanged);
			_classEditor.NameChanged += new EventHandler(_classEditor_NameChanged);

			#endregion

			#region 提示信息

			CreateMessenger();

			#endregion

			LoadCommands();
		}
		
		void LoadCommands()
		{
			string strExtensionFile = System.Windows.Forms.Application.StartupPath + @"\Lib\System.Data.xml";
			// Each button's Tag now holds the command that _toolBar_ButtonClick runs, overwriting
			// the designer's text Tag.
			this._btnNew.Tag = new CommandNewFile(this, strExtensionFile);
			this._btnOpen.Tag = new CommandOpenFile(this);
			this._btnSave.Tag = new CommandSaveFile(this);
            this._manageResources.Tag = new CommandManageResources(this);
		}

		#endregion
		public CyvaNo.CustomUI.Messenger GetMessenger()
		{
			return this._messenger;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this._status = new System.Windows.Forms.StatusBar();
			this._sbpCurrentTip = new CyvaNo.CustomUI.StatusBarPanelEx();
			this._toolBar = new System.Windows.Forms.ToolBar();
			this._btnNew = new System.Windows.Forms.ToolBarButton();
			this._btnOpen = new System.Windows.Forms.ToolBarButton();
			this._btnSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this._manageResources = new System.Windows.Forms.ToolBarButton();
			this._imgList = new System.Windows.Forms.ImageList(this.components);
			this._leftPanel = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._rightPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._sbpCurrentTip)).BeginInit();
			this.SuspendLayout();
			// 
			// _status
			// 
			this._status.Location = new System.Drawing.Point(0, 455);
			this._status.Name = "_status";
			this._status.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					   this._sbpCurrentTip});
			this._status.ShowPanels = true;
			this._status.Size = new System.Drawing.Size(800, 22);
			this._status.TabIndex = 1;
			// 
			// _sbpCurrentTip
			// 
			this._sbpCurrentTip.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this._sbpCurrentTip.BackColor = System.Drawing.SystemColors.Control;
			this._sbpCurrentTip.ForeColor = System.Drawing.Color.Black;
			this._sbpCurrentTip.Width = 784;
			// 
			// _toolBar
			// 
			this._toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this._btnNew,
																						this._btnOpen,
																						this._btnSave,
																						this.toolBarButton1,
																						this._manageResources});
			this._toolBar.DropDownArrows = true;
			this._toolBar.ImageList = this._imgList;
			this._toolBar.Location = new System.Drawing.Point(0, 0);
			this._toolBar.Name = "_toolBar";
			this._toolBar.ShowToolTips = true;
			this._toolBar.Size = new System.Drawing.Size(800, 28);
			this._toolBar.TabIndex = 2;
			this._toolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this._toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolBar_ButtonClick);
			// 
			// _btnNew
			// 
			this._btnNew.ImageIndex = 1;
			this._btnNew.Tag = "New";
			this._btnNew.Text = "新建";
			// 
			// _btnOpen
			// 
			this._btnOpen.ImageIndex = 2;
			this._btnOpen.Tag = "Open";
			this._btnOpen.Text = "打开";
			// 
			// _btnSave
			// 
			this._btnSave.ImageIndex = 0;
			this._btnSave.Tag = "Save";
			this._btnSave.Text = "保存";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// _manageResources
			// 
			this._manageResources.ImageIndex = 6;
			this._manageResources.Tag = "Resource";
			this._manageResources.Text = "工料机管理";
			// 
			// _imgList
			// 
			this._imgList.ImageSize = new System.Drawing.Size(16, 16);
			this._imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgList.ImageStream")));
			this._imgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _leftPanel
			// 
			this._leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._leftPanel.Location = new System.Drawing.Point(0, 28);
			this._leftPanel.Name = "_leftPanel";
			this._leftPanel.Size = new System.Drawing.Size(256, 427);
			this._leftPanel.TabIndex = 3;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(256, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 427);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// _rightPanel
			// 
			this._rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._rightPanel.Location = new System.Drawing.Point(260, 28);
			this._rightPanel.Name = "_rightPanel";
			this._rightPanel.Size = new System.Drawing.Size(540, 427);
			this._rightPanel.TabIndex = 5;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(800, 477);
			this.Controls.Add(this._rightPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this._leftPanel);
			this.Controls.Add(this._status);
			this.Controls.Add(this._toolBar);
			this.Name = "MainForm";
			this.Text = "定额管理器";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this._sbpCurrentTip)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//调用该按钮的Command
			ICommandExecutor command = e.Button.Tag as ICommandExecutor;
			// Buttons whose Tag is not a command, such as the separator, do nothing when clicked.
			if(command != null)
			{
				command.Execute();
			}
		}

		#region 公共方面
		public RationFile File
		{
			get 
			{
				return _file;
			}
			set 
			{
				_file = value;
			}
		}

		public void SetTopNode()
		{
			// Expects the tree to hold at least one root; setting SelectedNode fires AfterSelect,
			// which shows the matching editor.
			this._tree.GetTreeObject().SelectedNode= this._tree.GetTreeObject().Nodes[0];
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set 
			{
				_fileName = value;
			}
		}
		public void SetData()
		{
			//设置TreeView
			this._tree.GetTreeObject().Load(_file.GetTreeTable());
			
			//header的设置
            _headEditor.SetData(_file.GetHeadTable());

			//分类标题的设置
			_classEditor.SetData(_file.GetClassTable());

			//Context部分的设置
			_editor.SetData(_file.GetContextTable() , _file.GetResourceTable(), _file.GetRelationTable());

		}

		public void RefreshCurrentRationItem()
		{
			TreeNodeEx selectedNode = this._tree.GetTreeObject().SelectedNode as TreeNodeEx;
			// Type 2 marks a content item, the only node kind whose editor refreshes resources.
			if(selectedNode != null && selectedNode.Type == 2)
			{
				_editor.RefreshResources();
			}
		}
		protected void CreateNewClass(string title, string id)
		{
			RationClassTable table = _file.GetClassTable();
			DataRow row = table.NewRow();
			// The row takes the tree node's ID, the same ID TreeNode_AfterSelect later passes to
			// the class editor.
			row["ID"] = id;
			row["Title"] = title;
			table.Rows.Add(row);
		}

		protected void CreateNewItem(string symbol, string id)
		{
			RationContextTable table = _file.GetContextTable();
			DataRow row = table.NewRow();
			// Mirrors CreateNewClass for content items, but the key column is UUID rather than ID.
			row["UUID"] = id;
			row["Symbol"] = symbol;
			table.Rows.Add(row);
		}

		public void SaveAllToFile()
		{
            //目录
			TreeTable tbl = this._tree.GetTreeObject().ToTreeTable();
			_file.UpdateTreeTable(tbl);

			//分类标题
			_classEditor.SaveObjects();

            //Head
			_headEditor.SaveObjects();

			//内容
			_editor.SaveObjects();


		}
		#endregion

		private void TreeNode_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNodeEx tn = e.Node as TreeNodeEx;
			// Type 0 shows the head editor, 1 the class editor and 2 the content editor; any other
			// type leaves the current editor as it is.
			if(tn.Type ==0)
			{
				_editor.Visible = false;
				_classEditor.Visible = false;
				_headEditor.Visible = true;
				_headEditor.InitializeObject(tn.ID, true);
			}
			else if (tn.Type == 1)
			{
				_editor.Visible = false;
				_headEditor.Visible = false;
				_classEditor.Visible = true;
				_classEditor.InitializeObject(tn.ID, true);
			}
			else if (tn.Type == 2)
			{
				_headEditor.Visible = false;
				_classEditor.Visible = false;
				_editor.Visible = true;
				_editor.InitializeObject(tn.ID, true);
			}
		}

		private void TreeNode_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
          
        }
		#region 本窗口的事件
		private void _editor_SymbolChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn =_tree.GetTreeObject().SelectedNode;
			if(tn != null)
			{
				// Each of the three name handlers expects a TextBox sender and copies its text
				// onto the selected node, which is the node whose editor is showing, so the tree
				// label follows the edited symbol or name.
				tn.Text = (sender as TextBox).Text;
			}
		}

		private void _headEditor_NameChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn =_tree.GetTreeObject().SelectedNode;
			if(tn != null)
			{
				tn.Text = (sender as TextBox).Text;
			}

		}

		private void _classEditor_NameChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode tn =_tree.GetTreeObject().SelectedNode;
			if(tn != null)
			{
				tn.Text = (sender as TextBox).Text;
			}
		}

		#endregion

		private void _tree_AfterAddNode(TreeNodeEx node)
		{
			// Only type 1 and type 2 nodes get a matching new row; other node types add nothing to
			// the file.
			if(node.Type == 1)
			{
				CreateNewClass(node.Text , node.ID);
			}
			else if(node.Type == 2)
			{
				CreateNewItem(node.Text , node.ID);
			}

		}

		private void _tree_AfterDeleteNode(TreeNodeEx node)
		{
			//如果要删除的结点是目录，则要同时删除下面的目录及其下Item
			ICommandExecutor cmd = new CommandDeleteNode(this, node);
			cmd.Execute();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//还没有打开文件关闭时，不需要Prompt提示保存
			if(!_hasFile)
				return;

			DialogResult result;
			result = MessageBox.Show("是否要保存当前打开的文件？" , "定额管理器" , MessageBoxButtons.YesNoCancel , MessageBoxIcon.Question);

			// Yes saves and then closes, No closes without saving, and Cancel keeps the window
			// open.
			if(result == DialogResult.Cancel)
			{
				e.Cancel = true;
				return;
			}

			if(result == DialogResult.Yes)
			{
				//保存
				CommandSaveFile save = new CommandSaveFile(this);
				save.Execute();
				// A save whose name dialog was cancelled left the file unsaved: the window stays.
				e.Cancel = _fileName == string.Empty;
			}
		}

		//在删除触发
		private void _tree_BeforeDeleteNode(TreeNodeEx node)
		{
			//对当前编辑器中所编辑的对象进行比较
			if(_editor.ObjectID == node.ID)
				//要删除的是内容编辑器
			{
				// An editor still bound to the node being removed is cleared before the node goes.
				_editor.Reset();
			}
			else if(_classEditor.ObjectID == node.ID)
				//要删除的是分类编辑器
			{
				_classEditor.Reset();
			}

			//然后将选择状态设置为要删除的节点的上一个结点
			if(node.PrevNode != null)
			{
				_tree.GetTreeObject().SelectedNode = node.PrevNode;
			}
			else if(node.Parent != null)
			{
				_tree.GetTreeObject().SelectedNode = node.Parent;
			}
			else
			{
				SetTopNode();
			}
		}
	}
}
