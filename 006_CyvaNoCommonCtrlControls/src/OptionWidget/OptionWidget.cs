/*
 * A user control with a tree docked on the left and a panel filling the rest of its area.
 * Selecting a tree node looks that node up in _optionSheets, a table keyed by TreeNode. If an
 * OptionSheet is found, it is placed at the origin, sized to match the panel and brought to the
 * front.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CyvaNo.CommonCtrl.Controls.OptionWidget
{
	public class OptionWidget : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Maps TreeNode keys to OptionSheet values. It starts empty and is read by the AfterSelect
        /// handler.
        /// </summary>
        protected Hashtable _optionSheets;
        protected TreeView _treeView;		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		protected Panel _panelHolder;

		public OptionWidget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            _optionSheets = new Hashtable();
		}

        public ImageList ImageList
        {
            get { return _treeView.ImageList; }
            set
            {
                if (_treeView.ImageList != value)
                {
                    _treeView.ImageList = value;
                }
            }
        }

        public TreeView PropertyTree
        {
            get { return _treeView; }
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._treeView = new System.Windows.Forms.TreeView();
            this._panelHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _treeView
            // 
            this._treeView.Dock = System.Windows.Forms.DockStyle.Left;
            this._treeView.ImageIndex = -1;
            this._treeView.Location = new System.Drawing.Point(1, 1);
            this._treeView.Name = "_treeView";
            this._treeView.SelectedImageIndex = -1;
            this._treeView.Size = new System.Drawing.Size(136, 262);
            this._treeView.TabIndex = 0;
            this._treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._treeView_AfterSelect);
            // 
            // _panelHolder
            // 
            this._panelHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelHolder.Location = new System.Drawing.Point(137, 1);
            this._panelHolder.Name = "_panelHolder";
            this._panelHolder.Size = new System.Drawing.Size(374, 262);
            this._panelHolder.TabIndex = 1;
            // 
            // OptionWidget
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this._panelHolder,
            this._treeView});
            this.DockPadding.All = 1;
            this.Name = "OptionWidget";
            this.Size = new System.Drawing.Size(512, 264);
            this.ResumeLayout(false);

		}
		#endregion

        private void _treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Nodes with no entry in the table are ignored, so whatever sheet was last brought
            // forward stays in front.
            if (e.Node != null && _optionSheets.Contains(e.Node))
            {
                OptionSheet sheet = _optionSheets[e.Node] as OptionSheet;
                sheet.Location = new Point(0, 0);
                // The size is copied from the panel's current size on each selection.
                sheet.Size = _panelHolder.Size;
                sheet.BringToFront();
            }
        }
	}
}
