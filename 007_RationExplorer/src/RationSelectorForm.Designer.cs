namespace RationExplorer
{
	partial class RationSelectorForm
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ComboBox _cmbRationItem;
		private System.Windows.Forms.TreeView _indexTree;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGrid _index_dataGrid;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this._cmbRationItem = new System.Windows.Forms.ComboBox();
			this._indexTree = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this._index_dataGrid = new System.Windows.Forms.DataGrid();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._index_dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._indexTree);
			this.panel2.Controls.Add(this._cmbRationItem);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(238, 440);
			this.panel2.TabIndex = 13;
			// 
			// _cmbRationItem
			// 
			this._cmbRationItem.Dock = System.Windows.Forms.DockStyle.Top;
			this._cmbRationItem.Items.AddRange(new object[] {
																"部颁预算定额",
																"部颁概算定额",
																"部颁分项指标",
																"部颁综合指标"});
			this._cmbRationItem.Location = new System.Drawing.Point(0, 0);
			this._cmbRationItem.Name = "_cmbRationItem";
			this._cmbRationItem.Size = new System.Drawing.Size(238, 20);
			this._cmbRationItem.TabIndex = 11;
			this._cmbRationItem.SelectedIndexChanged += new System.EventHandler(this._cmbRationItem_SelectedIndexChanged);
			// 
			// _indexTree
			// 
			this._indexTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this._indexTree.ImageIndex = -1;
			this._indexTree.Location = new System.Drawing.Point(0, 20);
			this._indexTree.Name = "_indexTree";
			this._indexTree.SelectedImageIndex = -1;
			this._indexTree.Size = new System.Drawing.Size(238, 420);
			this._indexTree.TabIndex = 12;
			this._indexTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._indexTree_AfterSelect);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(238, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 440);
			this.splitter1.TabIndex = 15;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this._index_dataGrid);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(243, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 440);
			this.panel1.TabIndex = 16;
			// 
			// _index_dataGrid
			// 
			this._index_dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._index_dataGrid.DataMember = "";
			this._index_dataGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this._index_dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this._index_dataGrid.Location = new System.Drawing.Point(0, 0);
			this._index_dataGrid.Name = "_index_dataGrid";
			this._index_dataGrid.ReadOnly = true;
			this._index_dataGrid.Size = new System.Drawing.Size(442, 391);
			this._index_dataGrid.TabIndex = 18;
			this._index_dataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this._index_dataGrid_MouseUp);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(350, 407);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = "取消";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(270, 408);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 16;
			this.btnOK.Text = "确定";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(-36, 397);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(514, 4);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Brown;
			this.label1.Location = new System.Drawing.Point(12, 409);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(244, 22);
			this.label1.TabIndex = 19;
			this.label1.Text = "提示:鼠标右键单击可以多选.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RationSelectorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(685, 440);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RationSelectorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "定额检索器";
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._index_dataGrid)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
