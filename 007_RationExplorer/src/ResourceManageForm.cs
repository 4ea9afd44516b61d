/*
 * Shows the resource table of a ration file in a list and edits that table in place. Each list
 * item keeps its DataRow in Tag, so a selection leads straight back to the row. Add, update and
 * delete each change the table first and then rebuild the whole list with FillList, which also
 * drops the selection. A row is identified by the uuid written when it is added, and a delete is
 * refused when the file reports that uuid as in use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.RoadBudgetApp.Data.Ration;

namespace RationExplorer
{
	/// <summary>
	/// 工料机管理: lists the file's resources (资源表) and adds, changes and deletes them. A
	/// resource that an item still uses cannot be deleted.
	/// </summary>
	public class ResourceManageForm : System.Windows.Forms.Form
	{
		internal static readonly string[] CATEGORIES = { "人工", "材料", "机械" };

		private System.Windows.Forms.ListView _list;
		private System.Windows.Forms.Panel _editPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _symbol;
		private System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.TextBox _unit;
		private System.Windows.Forms.TextBox _price;
		private System.Windows.Forms.ComboBox _category;
		private System.Windows.Forms.Button _add;
		private System.Windows.Forms.Button _update;
		private System.Windows.Forms.Button _delete;
		private System.Windows.Forms.Button _close;

		private RationFile _file = null;
		private ResourceTable _table = null;

		public ResourceManageForm(RationFile file)
		{
			InitializeComponent();
			_file = file;
			_table = file.GetResourceTable();
			// The items must be in the combo box before SelectedIndex is set to 0, or that
			// assignment throws.
			_category.Items.AddRange(CATEGORIES);
			_category.SelectedIndex = 0;

			// FillList reads _table, so it can run only after the table has been taken from the
			// file.
			FillList();
		}

		public DataRow AddResource(string symbol, string name, string unit, double price, string category)
		{
			DataRow row = _table.NewRow();
			// The uuid is written only here; Fill leaves it alone, so an update keeps the row's
			// identity for the in-use check.
			row[ResourceTable.FIELD_UUID] = Guid.NewGuid().ToString();
			Fill(row, symbol, name, unit, price, category);
			_table.Rows.Add(row);
			FillList();
			return row;
		}

		/// <summary>Deletes the resource unless an item uses it; false when it is refused.</summary>
		public bool DeleteResource(DataRow row)
		{
			// The file is asked about the row's uuid; when it answers true, the table and the list
			// are left untouched.
			if(_file.CheckResouceInUse(row[ResourceTable.FIELD_UUID].ToString()))
				return false;
			_table.Rows.Remove(row);
			FillList();
			return true;
		}

		private static void Fill(DataRow row, string symbol, string name, string unit, double price, string category)
		{
			row[ResourceTable.FIELD_SYMBOL] = symbol;
			row[ResourceTable.FIELD_NAME] = name;
			row[ResourceTable.FIELD_UNIT] = unit;
			row[ResourceTable.FIELD_PRICE] = price;
			row[ResourceTable.FIELD_CATEGORY] = category;
		}

		private void FillList()
		{
			_list.Items.Clear();
			foreach(DataRow row in _table.Rows)
			{
				ListViewItem item = new ListViewItem(new string[]{ row[ResourceTable.FIELD_SYMBOL].ToString(),
					row[ResourceTable.FIELD_NAME].ToString(), row[ResourceTable.FIELD_UNIT].ToString(),
					row[ResourceTable.FIELD_PRICE].ToString(), row[ResourceTable.FIELD_CATEGORY].ToString() });
				item.Tag = row;
				_list.Items.Add(item);
			}
		}

		private DataRow CurrentRow()
		{
			// With MultiSelect off, at most one item is selected; no selection gives null, which
			// every handler treats as nothing to do.
			return _list.SelectedItems.Count == 0 ? null : (DataRow)_list.SelectedItems[0].Tag;
		}

		private void _list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRow row = CurrentRow();
			// Losing the selection leaves the boxes as they were, so a later Add copies the last
			// shown resource into a new row with a new uuid.
			if(row == null)
				return;
			_symbol.Text = row[ResourceTable.FIELD_SYMBOL].ToString();
			_name.Text = row[ResourceTable.FIELD_NAME].ToString();
			_unit.Text = row[ResourceTable.FIELD_UNIT].ToString();
			_price.Text = row[ResourceTable.FIELD_PRICE].ToString();
			_category.Text = row[ResourceTable.FIELD_CATEGORY].ToString();
		}

		private void _add_Click(object sender, System.EventArgs e)
		{
			AddResource(_symbol.Text, _name.Text, _unit.Text, AppHelper.ConvertToDouble(_price.Text), _category.Text);
		}

		private void _update_Click(object sender, System.EventArgs e)
		{
			DataRow row = CurrentRow();
			if(row == null)
				return;
			// Only the chosen row changes, and the whole list is rebuilt, so the selection is lost
			// after an update.
			Fill(row, _symbol.Text, _name.Text, _unit.Text, AppHelper.ConvertToDouble(_price.Text), _category.Text);
			FillList();
		}

		private void _delete_Click(object sender, System.EventArgs e)
		{
			DataRow row = CurrentRow();
			// A missing selection is ignored silently; only a refused delete shows the warning.
			if(row != null && !DeleteResource(row))
				MessageBox.Show("该资源正被定额条目使用，不能删除。", "工料机管理", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// _close is both the CancelButton and a button with DialogResult OK, so Escape or 关闭
		/// closes the form with OK; edits are already in the table either way.
		/// </summary>
		private void InitializeComponent()
		{
			this._list = new System.Windows.Forms.ListView();
			this._editPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._symbol = new System.Windows.Forms.TextBox();
			this._name = new System.Windows.Forms.TextBox();
			this._unit = new System.Windows.Forms.TextBox();
			this._price = new System.Windows.Forms.TextBox();
			this._category = new System.Windows.Forms.ComboBox();
			this._add = new System.Windows.Forms.Button();
			this._update = new System.Windows.Forms.Button();
			this._delete = new System.Windows.Forms.Button();
			this._close = new System.Windows.Forms.Button();
			this._editPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _list
			// 
			this._list.Columns.Add("资源代号", 70, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Columns.Add("名称和规格", 180, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Columns.Add("单位", 60, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Columns.Add("定额价", 80, System.Windows.Forms.HorizontalAlignment.Right);
			this._list.Columns.Add("类别", 60, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Dock = System.Windows.Forms.DockStyle.Fill;
			this._list.FullRowSelect = true;
			this._list.GridLines = true;
			this._list.HideSelection = false;
			this._list.MultiSelect = false;
			this._list.Name = "_list";
			this._list.TabIndex = 0;
			this._list.View = System.Windows.Forms.View.Details;
			this._list.SelectedIndexChanged += new System.EventHandler(this._list_SelectedIndexChanged);
			// 
			// _editPanel
			// 
			this._editPanel.Controls.Add(this.label1);
			this._editPanel.Controls.Add(this._symbol);
			this._editPanel.Controls.Add(this.label2);
			this._editPanel.Controls.Add(this._name);
			this._editPanel.Controls.Add(this.label3);
			this._editPanel.Controls.Add(this._unit);
			this._editPanel.Controls.Add(this.label4);
			this._editPanel.Controls.Add(this._price);
			this._editPanel.Controls.Add(this.label5);
			this._editPanel.Controls.Add(this._category);
			this._editPanel.Controls.Add(this._add);
			this._editPanel.Controls.Add(this._update);
			this._editPanel.Controls.Add(this._delete);
			this._editPanel.Controls.Add(this._close);
			this._editPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._editPanel.Name = "_editPanel";
			this._editPanel.Size = new System.Drawing.Size(520, 96);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 10);
			this.label1.Size = new System.Drawing.Size(72, 21);
			this.label1.Text = "资源代号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _symbol
			// 
			this._symbol.Location = new System.Drawing.Point(80, 10);
			this._symbol.Name = "_symbol";
			this._symbol.Size = new System.Drawing.Size(80, 21);
			this._symbol.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(164, 10);
			this.label2.Size = new System.Drawing.Size(80, 21);
			this.label2.Text = "名称和规格：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _name
			// 
			this._name.Location = new System.Drawing.Point(248, 10);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(260, 21);
			this._name.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 38);
			this.label3.Size = new System.Drawing.Size(72, 21);
			this.label3.Text = "单位：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _unit
			// 
			this._unit.Location = new System.Drawing.Point(80, 38);
			this._unit.Name = "_unit";
			this._unit.Size = new System.Drawing.Size(80, 21);
			this._unit.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(164, 38);
			this.label4.Size = new System.Drawing.Size(80, 21);
			this.label4.Text = "定额价：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _price
			// 
			this._price.Location = new System.Drawing.Point(248, 38);
			this._price.Name = "_price";
			this._price.Size = new System.Drawing.Size(80, 21);
			this._price.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(332, 38);
			this.label5.Size = new System.Drawing.Size(48, 21);
			this.label5.Text = "类别：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _category
			// 
			this._category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._category.Location = new System.Drawing.Point(384, 38);
			this._category.Name = "_category";
			this._category.Size = new System.Drawing.Size(124, 21);
			this._category.TabIndex = 5;
			// 
			// _add
			// 
			this._add.Location = new System.Drawing.Point(188, 66);
			this._add.Name = "_add";
			this._add.Size = new System.Drawing.Size(75, 25);
			this._add.TabIndex = 6;
			this._add.Text = "添加";
			this._add.Click += new System.EventHandler(this._add_Click);
			// 
			// _update
			// 
			this._update.Location = new System.Drawing.Point(268, 66);
			this._update.Name = "_update";
			this._update.Size = new System.Drawing.Size(75, 25);
			this._update.TabIndex = 7;
			this._update.Text = "修改";
			this._update.Click += new System.EventHandler(this._update_Click);
			// 
			// _delete
			// 
			this._delete.Location = new System.Drawing.Point(348, 66);
			this._delete.Name = "_delete";
			this._delete.Size = new System.Drawing.Size(75, 25);
			this._delete.TabIndex = 8;
			this._delete.Text = "删除";
			this._delete.Click += new System.EventHandler(this._delete_Click);
			// 
			// _close
			// 
			this._close.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._close.Location = new System.Drawing.Point(433, 66);
			this._close.Name = "_close";
			this._close.Size = new System.Drawing.Size(75, 25);
			this._close.TabIndex = 9;
			this._close.Text = "关闭";
			// 
			// ResourceManageForm
			// 
			this.CancelButton = this._close;
			this.ClientSize = new System.Drawing.Size(520, 400);
			this.Controls.Add(this._list);
			this.Controls.Add(this._editPanel);
			this.MinimizeBox = false;
			this.Name = "ResourceManageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "工料机管理";
			this._editPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
