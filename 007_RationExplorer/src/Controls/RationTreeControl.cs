/*
 * Pairs a vertical toolbar with a RationTree that fills the rest of the control, and turns toolbar
 * clicks into edits of the tree's selected node. InitializeComponent builds the child controls and
 * InnerConstruct then places the tree, so the constructor must call them in that order. Every
 * button click goes through _tools_ButtonClick, which dispatches on the button's Tag string to add
 * a class or item node, delete, or move the selected node. Adding and deleting raise the
 * AfterAddNode, BeforeDeleteNode and AfterDeleteNode events so a host can keep its own data in
 * step with the tree.
 */
namespace RationExplorer.Controls
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using RationExplorer.Objects;
	using CyvaNo.RoadBudgetApp.Controls;
	
    public class RationTreeControl : UserControl
    {
        private ToolBar _tools;
        private Panel _panelTree;
        /// <summary>
        /// Created when the field is initialised, but only docked into _panelTree and given the
        /// image list in InnerConstruct.
        /// </summary>
        private RationTree _tree = new RationTree();
        private ToolBarButton _btnAddFolder;
        private ToolBarButton _btnAddPage;
        private ToolBarButton _btnDelete;
        private ToolBarButton toolBarButton1;
        private ToolBarButton _btnMoveUp;
        private ToolBarButton _btnMoveDown;
        private ToolBarButton _btnMoveLeft;
        private ToolBarButton _btnMoveRight;
        /// <summary>
        /// Owns the image list, so disposing it in Dispose also releases the images.
        /// </summary>
        private IContainer components;
        private ImageList _images;
        private Panel panel1;
        private ToolBarButton toolBarButton2;
        public event NodeActionHandler AfterAddNode;
        public event NodeActionHandler BeforeDeleteNode;
        public event NodeActionHandler AfterDeleteNode;

        public RationTreeControl()
        {
           InitializeComponent();
           // Must run after InitializeComponent, since _images and _panelTree stay null until that
           // method creates them.
           InnerConstruct();
        }

        private void InnerConstruct()
        {
            // The tree shares the toolbar's image list, so the ImageIndex values set on new nodes
            // in AddNewClass and AddNewItem index into the same images.
            _tree.ImageList = _images;
            _panelTree.Controls.Add(_tree);
            _tree.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Each raiser checks for null because an event with no subscribers has no delegate to
        /// invoke.
        /// </summary>
        protected void OnAfterAddNode(TreeNodeEx node)
        {
            if(AfterAddNode != null)
            {
                AfterAddNode(node);
            }
        }

        protected void OnBeforeDeleteNode(TreeNodeEx node)
        {
            if(BeforeDeleteNode != null)
            {
                BeforeDeleteNode(node);
            }
        }

        protected void OnAfterDeleteNode(TreeNodeEx node)
        {
            if(AfterDeleteNode != null)
            {
                AfterDeleteNode(node);
            }
        }

		public RationTree GetTreeObject()
		{
            return _tree;
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button Tag strings set here are the keys _tools_ButtonClick compares against, so a
        /// changed Tag needs a matching change there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RationTreeControl));
            this._tools = new System.Windows.Forms.ToolBar();
            this._btnAddFolder = new System.Windows.Forms.ToolBarButton();
            this._btnAddPage = new System.Windows.Forms.ToolBarButton();
            this._btnDelete = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this._btnMoveUp = new System.Windows.Forms.ToolBarButton();
            this._btnMoveDown = new System.Windows.Forms.ToolBarButton();
            this._btnMoveLeft = new System.Windows.Forms.ToolBarButton();
            this._btnMoveRight = new System.Windows.Forms.ToolBarButton();
            this._images = new System.Windows.Forms.ImageList(this.components);
            this._panelTree = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tools
            // 
            this._tools.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnAddFolder,
            this._btnAddPage,
            this._btnDelete,
            this.toolBarButton2,
            this.toolBarButton1,
            this._btnMoveUp,
            this._btnMoveDown,
            this._btnMoveLeft,
            this._btnMoveRight});
            this._tools.DropDownArrows = true;
            this._tools.ImageList = this._images;
            this._tools.Location = new System.Drawing.Point(0, 0);
            this._tools.Name = "_tools";
            this._tools.ShowToolTips = true;
            this._tools.Size = new System.Drawing.Size(26, 226);
            this._tools.TabIndex = 0;
            this._tools.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._tools_ButtonClick);
            // 
            // _btnAddFolder
            // 
            this._btnAddFolder.ImageIndex = 4;
            this._btnAddFolder.Tag = "Folder";
            this._btnAddFolder.ToolTipText = "添加定额类别";
            // 
            // _btnAddPage
            // 
            this._btnAddPage.ImageIndex = 6;
            this._btnAddPage.Tag = "Page";
            this._btnAddPage.ToolTipText = "添加定额条目";
            // 
            // _btnDelete
            // 
            this._btnDelete.ImageIndex = 5;
            this._btnDelete.Tag = "Delete";
            this._btnDelete.ToolTipText = "删除";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _btnMoveUp
            // 
            this._btnMoveUp.ImageIndex = 0;
            this._btnMoveUp.Tag = "Up";
            this._btnMoveUp.ToolTipText = "节点上移";
            // 
            // _btnMoveDown
            // 
            this._btnMoveDown.ImageIndex = 1;
            this._btnMoveDown.Tag = "Down";
            this._btnMoveDown.ToolTipText = "节点下移";
            // 
            // _btnMoveLeft
            // 
            this._btnMoveLeft.ImageIndex = 2;
            this._btnMoveLeft.Tag = "Left";
            this._btnMoveLeft.ToolTipText = "节点左移";
            // 
            // _btnMoveRight
            // 
            this._btnMoveRight.ImageIndex = 3;
            this._btnMoveRight.Tag = "Right";
            this._btnMoveRight.ToolTipText = "节点右移";
            // 
            // _images
            // 
            this._images.ImageSize = new System.Drawing.Size(16, 16);
            this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
            this._images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _panelTree
            // 
            this._panelTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelTree.Location = new System.Drawing.Point(26, 0);
            this._panelTree.Name = "_panelTree";
            this._panelTree.Size = new System.Drawing.Size(246, 440);
            this._panelTree.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._tools);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(26, 440);
            this.panel1.TabIndex = 2;
            // 
            // RationTreeControl
            // 
            this.Controls.Add(this._panelTree);
            this.Controls.Add(this.panel1);
            this.Name = "RationTreeControl";
            this.Size = new System.Drawing.Size(272, 440);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Does nothing without a selected TreeNodeEx, or when the dialog is not closed with OK.
        /// </summary>
        private void AddNewClass()
        {
            TreeNodeEx node = (_tree.SelectedNode as TreeNodeEx);
            if(node == null) 
            {
                return;
            }

            AddFolderForm frm = new AddFolderForm();
            if(frm.ShowDialog() == DialogResult.OK)
            {
                TreeNodeEx nodenew = new TreeNodeEx();
                nodenew.Text = frm.GetValue();
                nodenew.Type = NodeType.ClassNode;
                nodenew.ImageIndex = 4;
                nodenew.SelectedImageIndex = 9;

                // GetPosition picks the placement: 0 adds the new class as the last child of the
                // selected node, a negative value inserts it at the selected node's index in the
                // collection GetLocalNodes returns, and a positive value inserts it there and then
                // calls MoveDown on it.
                int iPos = frm.GetPosition();
                if(iPos == 0) //add new class to last
                {
                    node.Nodes.Add(nodenew);
                }
                else if(iPos < 0) //add folder in current folder before current item 
                {
                    node.GetLocalNodes(node).Insert(node.Index, nodenew);
                }
                else //add folder in current folder behind current item
                {
                    // Inserting at node.Index puts the new node in front of the selected one, e.g.
                    // a selection at index 2 leaves the new node at 2 and the selection at 3, and
                    // MoveDown is then relied on to carry it past.
                    node.GetLocalNodes(node).Insert(node.Index, nodenew);
                    nodenew.MoveDown();
                }

                OnAfterAddNode(nodenew);

                // TreeView is read from the new node, which has one only after it has been added
                // above.
                nodenew.TreeView.SelectedNode = nodenew;
            }           
        }

        /// <summary>
        /// Follows the same flow and the same three GetPosition cases as AddNewClass, but builds a
        /// page node whose Tag holds a copy of its text.
        /// </summary>
        private void AddNewItem()
        {
            TreeNodeEx node = (_tree.SelectedNode as TreeNodeEx);
            if(node == null) 
            {
                return;
            }

            AddItemForm frm = new AddItemForm();
            if(frm.ShowDialog() == DialogResult.OK)
            {
                TreeNodeEx nodenew = new TreeNodeEx();
                nodenew.Text = frm.GetValue();
                nodenew.Tag = nodenew.Text;
                nodenew.Type = NodeType.PageNode;
                nodenew.ImageIndex = 10;
                nodenew.SelectedImageIndex = 6;
				
                int iPos = frm.GetPosition();
                if(iPos == 0) //add item in the last
                {
                    node.Nodes.Add(nodenew);
                }
                else if(iPos < 0) //add item in current folder before current item
                {
                    node.GetLocalNodes(node).Insert(node.Index, nodenew);
                }
                else //add item in current folder behind current item
                {
                    node.GetLocalNodes(node).Insert(node.Index, nodenew);
                    nodenew.MoveDown();
                }

                OnAfterAddNode(nodenew);
			    nodenew.TreeView.SelectedNode = nodenew;
            }
        }

        /// <summary>
        /// Returns early when nothing is selected, so the branches below can use node without a
        /// null check; a Tag with no matching branch does nothing.
        /// </summary>
        private void _tools_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            TreeNodeEx node = (_tree.SelectedNode as TreeNodeEx);
            if(node == null) 
            {
                return;
            }
				
            if(e.Button.Tag.ToString() == "Folder")
            {
                AddNewClass();
            }
            else if(e.Button.Tag.ToString() == "Page")
            {
                AddNewItem();
            }
            else if(e.Button.Text.ToString() == "Ration") 
            {
                return;
            }
            else if(e.Button.Tag.ToString() == "Edit") 
            {
                return;
            }
            else if(e.Button.Tag.ToString() == "Delete") 
            {
                DeleteSelectedNode();
            }
            else if(e.Button.Tag.ToString() == "Up") 
            {
                // The moved node is selected again after each move, so it remains the target of
                // the next button press.
                node.MoveUp();
                node.TreeView.SelectedNode = node;
            }
            else if(e.Button.Tag.ToString() == "Down") 
            {
                node.MoveDown();
                node.TreeView.SelectedNode = node;
            }
            else if(e.Button.Tag.ToString() == "Left") 
            {
                node.MoveLeft();
                node.TreeView.SelectedNode = node;
            }
            else if(e.Button.Tag.ToString() == "Right") 
            {
                node.MoveRight();
                node.TreeView.SelectedNode = node;
            }
        }

        public void DeleteSelectedNode()
        {
            TreeNodeEx node = (_tree.SelectedNode as TreeNodeEx);
			// Base nodes are never deleted, and nothing happens unless the user answers Yes.
			if(node == null || node.Type == NodeType.BaseNode)
			{
			    return;
			}

            if(MessageBox.Show("是否确定要删除选定项目？","定额管理器",MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.Yes)
            {
                // Before handlers run while the node is still in the tree; after handlers get the
                // same node object once it has been removed.
                OnBeforeDeleteNode(node);
                node.GetLocalNodes(node).Remove(node);
                OnAfterDeleteNode(node);
            }
        }

        /// <summary>
        /// Shared by all three node events; the argument is the node that was added or deleted.
        /// </summary>
        public delegate void NodeActionHandler(TreeNodeEx node);
    }
}
