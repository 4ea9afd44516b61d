using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Data.Ration;
using RationExplorer.Objects;

namespace RationExplorer.Controls
{
	/// <summary>
	/// Edits a ration item: symbol, title, unit, factor and contents in its RationContext row, and
	/// its resources with their quantities (Relations rows, LKEY = item, RKEY = resource). The
	/// base price with its labour, material and machine shares is shown below the resources.
	/// </summary>
	public class RationEditor : System.Windows.Forms.UserControl
	{
		public event EventHandler SymbolChanged;

		private System.Windows.Forms.Panel _fieldPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _symbol;
		private System.Windows.Forms.TextBox _title;
		private System.Windows.Forms.TextBox _unit;
		private System.Windows.Forms.TextBox _factor;
		private System.Windows.Forms.TextBox _contents;
		private System.Windows.Forms.Button _findRation;
		private System.Windows.Forms.Panel _buttonPanel;
		private System.Windows.Forms.ComboBox _resourceList;
		private System.Windows.Forms.TextBox _quantity;
		private System.Windows.Forms.Button _addResource;
		private System.Windows.Forms.Button _removeResource;
		private System.Windows.Forms.ListView _list;
		private System.Windows.Forms.Label _fee;
		private System.ComponentModel.Container components = null;

		private MainForm _parent = null;
		private RationContextTable _contextTable = null;
		private ResourceTable _resourceTable = null;
		private RelationTable _relationTable = null;
		private ResourceComputeTable _resources = new ResourceComputeTable();
		private string _objectId = string.Empty;

		public RationEditor(MainForm parent)
		{
			_parent = parent;
			InitializeComponent();
		}

		public void SetData(RationContextTable contextTable, ResourceTable resourceTable, RelationTable relationTable)
		{
			_contextTable = contextTable;
			_resourceTable = resourceTable;
			_relationTable = relationTable;
			Reset();
		}

		public void Reset()
		{
			_objectId = string.Empty;
			_symbol.Text = string.Empty;
			_title.Text = string.Empty;
			_unit.Text = string.Empty;
			_factor.Text = string.Empty;
			_contents.Text = string.Empty;
			_resources.Clear();
			_list.Items.Clear();
			_fee.Text = string.Empty;
		}

		public string ObjectID
		{
			get{return _objectId;}
		}

		public void SaveObjects()
		{
			if(_contextTable == null || _objectId == string.Empty || _objectId == null)return;

			DataRow row = _contextTable.Rows.Find(_objectId);
			if(row == null)
			{
				Reset();
				return;
			}

			row[RationContextTable.FIELD_SYMBOL] = _symbol.Text;
			row[RationContextTable.FIELD_TITLE] = _title.Text;
			row[RationContextTable.FIELD_UNIT] = _unit.Text;
			row[RationContextTable.FIELD_CONTENTS] = _contents.Text;
			double factor;
			// The factor column defaults to 1, and so does a factor that is not a number.
			row[RationContextTable.FIELD_FACTOR] = double.TryParse(_factor.Text, out factor) ? factor : 1;
			row.AcceptChanges();
		}

		public void InitializeObject(string objectID, bool saveBefore)
		{
			if(saveBefore)
				SaveObjects();

			_objectId = objectID;

			DataRow row = _contextTable.Rows.Find(_objectId);
			_symbol.Text = row[RationContextTable.FIELD_SYMBOL].ToString();
			_title.Text = row[RationContextTable.FIELD_TITLE].ToString();
			_unit.Text = row[RationContextTable.FIELD_UNIT].ToString();
			_factor.Text = row[RationContextTable.FIELD_FACTOR].ToString();
			_contents.Text = row[RationContextTable.FIELD_CONTENTS].ToString();
			RefreshResources();
		}

		/// <summary>
		/// Reloads the resource choices and the item's resources with their quantities and prices
		/// from the file's tables, and recomputes the base price.
		/// </summary>
		public void RefreshResources()
		{
			_resourceList.Items.Clear();
			if(_resourceTable != null)
			{
				foreach(DataRow res in _resourceTable.Rows)
				{
					_resourceList.Items.Add(new ResourceChoice(res));
				}
			}

			_resources.Clear();
			if(_relationTable != null && _objectId != string.Empty)
			{
				foreach(DataRowView relation in _relationTable.GetRelations(_objectId))
				{
					DataRow res = _resourceTable.GetResource(relation[RelationTable.FIELD_RIGHTKEY].ToString());
					if(res == null || _resources.Rows.Find(res[ResourceTable.FIELD_UUID]) != null)
						continue;
					// Copied column by column: the two tables order their columns differently.
					DataRow row = _resources.NewRow();
					row[ResourceComputeTable.UUID_FIELD] = res[ResourceTable.FIELD_UUID];
					row[ResourceComputeTable.SYMBOL_FIELD] = res[ResourceTable.FIELD_SYMBOL];
					row[ResourceComputeTable.NAME_FIELD] = res[ResourceTable.FIELD_NAME];
					row[ResourceComputeTable.UNIT_FIELD] = res[ResourceTable.FIELD_UNIT];
					row[ResourceComputeTable.PRICE_FIELD] = res[ResourceTable.FIELD_PRICE];
					row[ResourceComputeTable.CATEGORY_FIELD] = res[ResourceTable.FIELD_CATEGORY];
					row[ResourceComputeTable.QUANTITY_FIELD] = relation[RelationTable.FIELD_VALUE];
					_resources.Rows.Add(row);
				}
			}
			_resources.AcceptChanges();

			_list.Items.Clear();
			foreach(DataRow row in _resources.Rows)
			{
				ListViewItem item = new ListViewItem(new string[]{ row[ResourceComputeTable.SYMBOL_FIELD].ToString(),
					row[ResourceComputeTable.NAME_FIELD].ToString(), row[ResourceComputeTable.UNIT_FIELD].ToString(),
					row[ResourceComputeTable.PRICE_FIELD].ToString(), row[ResourceComputeTable.QUANTITY_FIELD].ToString(),
					row[ResourceComputeTable.CATEGORY_FIELD].ToString() });
				item.Tag = row[ResourceComputeTable.UUID_FIELD].ToString();
				_list.Items.Add(item);
			}
			_fee.Text = _objectId == string.Empty ? string.Empty : _resources.FeeString();
		}

		/// <summary>Gives the item a resource with its quantity, or sets the quantity of a
		/// resource it already has.</summary>
		public void SetResource(string resourceId, double quantity)
		{
			if(_objectId == string.Empty)
				return;
			if(!_relationTable.AddRelation(_objectId, resourceId, quantity))
				_relationTable.SetRelation(_objectId, resourceId, quantity);
			RefreshResources();
		}

		public void RemoveResource(string resourceId)
		{
			foreach(DataRowView relation in _relationTable.GetRelations(_objectId))
			{
				if(relation[RelationTable.FIELD_RIGHTKEY].ToString() == resourceId)
				{
					_relationTable.Rows.Remove(relation.Row);
					break;
				}
			}
			RefreshResources();
		}

		private void _addResource_Click(object sender, System.EventArgs e)
		{
			ResourceChoice choice = _resourceList.SelectedItem as ResourceChoice;
			double quantity;
			if(choice == null || !double.TryParse(_quantity.Text, out quantity))
			{
				MessageBox.Show("请选择资源并输入消耗量。", "定额管理器", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			SetResource(choice.ID, quantity);
		}

		private void _removeResource_Click(object sender, System.EventArgs e)
		{
			if(_list.SelectedItems.Count > 0)
				RemoveResource(_list.SelectedItems[0].Tag.ToString());
		}

		/// <summary>A resource picked in the list comes back into the choice and quantity boxes,
		/// where its quantity can be changed.</summary>
		private void _list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_list.SelectedItems.Count == 0)
				return;
			string id = _list.SelectedItems[0].Tag.ToString();
			foreach(ResourceChoice choice in _resourceList.Items)
			{
				if(choice.ID == id)
					_resourceList.SelectedItem = choice;
			}
			_quantity.Text = _list.SelectedItems[0].SubItems[4].Text;
		}

		/// <summary>
		/// Fills the item from the first ration chosen in the ration finder: symbol, title, unit
		/// and contents, and its resources with their quantities (read with RationManager.GetRation)
		/// in place of the ones it had. A resource the file lacks (by name and unit) joins its 资源表.
		/// </summary>
		public void FillFromRation(RationSelectorForm selector)
		{
			RoadBudget.BusinessObjects.RationTable rations = selector.GetSelectedRations();
			if(_objectId == string.Empty || rations.Rows.Count == 0)
				return;
			RoadBudget.BusinessObjects.Ration ration = new RoadBudget.BusinessServices.RationManager(selector.GetCurrentConnectionString())
				.GetRation(rations.Rows[0]["定额代号"].ToString());
			if(ration.Tables["定额"].Rows.Count == 0)
				return;
			DataRow head = ration.Tables["定额"].Rows[0];
			_symbol.Text = head["定额代号"].ToString();
			_title.Text = head["名称"].ToString();
			_unit.Text = head["单位"].ToString();
			_contents.Text = head["描述"].ToString();
			SaveObjects();

			_relationTable.RemoveRelatons(_objectId);
			foreach(DataRow use in ration.Tables["定额资源"].Rows)
			{
				DataRow res = ration.Tables["资源"].Rows.Find(use["资源序号"]);
				DataRow[] rows = _resourceTable.GetResource(res["名称"].ToString(), res["单位"].ToString());
				DataRow row = rows.Length > 0 ? rows[0] : _resourceTable.NewRow();
				if(rows.Length == 0)
				{
					row[ResourceTable.FIELD_UUID] = Guid.NewGuid().ToString();
					row[ResourceTable.FIELD_SYMBOL] = res["资源代号"];
					row[ResourceTable.FIELD_NAME] = res["名称"];
					row[ResourceTable.FIELD_UNIT] = res["单位"];
					row[ResourceTable.FIELD_PRICE] = res["定额单价"];
					// 资源类别序号 1, 2, 3 are labour, material and machine.
					row[ResourceTable.FIELD_CATEGORY] = ResourceManageForm.CATEGORIES[(int)res["资源类别序号"] - 1];
					_resourceTable.Rows.Add(row);
				}
				_relationTable.AddRelation(_objectId, row[ResourceTable.FIELD_UUID].ToString(), (double)use["资源数量"]);
			}
			RefreshResources();
		}

		/// <summary>Opens the ration finder (定额检索器) for the item.</summary>
		private void _findRation_Click(object sender, System.EventArgs e)
		{
			if(_objectId == string.Empty)
				return;
			using(RationSelectorForm selector = new RationSelectorForm(_parent))
			{
				if(selector.ShowDialog(this) == DialogResult.OK)
					FillFromRation(selector);
			}
		}

		private void _symbol_TextChanged(object sender, System.EventArgs e)
		{
			// Only the item being edited renames its node: clearing the editor renames nothing.
			if(SymbolChanged != null && _objectId != string.Empty)
				SymbolChanged(sender, e);
		}

		/// <summary>An entry of the resource drop-down: code, name and unit of a resource.</summary>
		private class ResourceChoice
		{
			public readonly string ID;
			private readonly string _text;

			public ResourceChoice(DataRow res)
			{
				ID = res[ResourceTable.FIELD_UUID].ToString();
				_text = res[ResourceTable.FIELD_SYMBOL] + " " + res[ResourceTable.FIELD_NAME] + " (" + res[ResourceTable.FIELD_UNIT] + ")";
			}

			public override string ToString()
			{
				return _text;
			}
		}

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

		private void InitializeComponent()
		{
			this._fieldPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this._symbol = new System.Windows.Forms.TextBox();
			this._title = new System.Windows.Forms.TextBox();
			this._unit = new System.Windows.Forms.TextBox();
			this._factor = new System.Windows.Forms.TextBox();
			this._contents = new System.Windows.Forms.TextBox();
			this._findRation = new System.Windows.Forms.Button();
			this._buttonPanel = new System.Windows.Forms.Panel();
			this._resourceList = new System.Windows.Forms.ComboBox();
			this._quantity = new System.Windows.Forms.TextBox();
			this._addResource = new System.Windows.Forms.Button();
			this._removeResource = new System.Windows.Forms.Button();
			this._list = new System.Windows.Forms.ListView();
			this._fee = new System.Windows.Forms.Label();
			this._fieldPanel.SuspendLayout();
			this._buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _fieldPanel
			// 
			this._fieldPanel.Controls.Add(this.label1);
			this._fieldPanel.Controls.Add(this._symbol);
			this._fieldPanel.Controls.Add(this.label2);
			this._fieldPanel.Controls.Add(this._unit);
			this._fieldPanel.Controls.Add(this.label3);
			this._fieldPanel.Controls.Add(this._factor);
			this._fieldPanel.Controls.Add(this.label4);
			this._fieldPanel.Controls.Add(this._title);
			this._fieldPanel.Controls.Add(this.label5);
			this._fieldPanel.Controls.Add(this._contents);
			this._fieldPanel.Controls.Add(this._findRation);
			this._fieldPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._fieldPanel.Name = "_fieldPanel";
			this._fieldPanel.Size = new System.Drawing.Size(540, 148);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Size = new System.Drawing.Size(72, 21);
			this.label1.Text = "定额编号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _symbol
			// 
			this._symbol.Location = new System.Drawing.Point(84, 12);
			this._symbol.Name = "_symbol";
			this._symbol.Size = new System.Drawing.Size(120, 21);
			this._symbol.TabIndex = 0;
			this._symbol.TextChanged += new System.EventHandler(this._symbol_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(210, 12);
			this.label2.Size = new System.Drawing.Size(48, 21);
			this.label2.Text = "单位：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _unit
			// 
			this._unit.Location = new System.Drawing.Point(262, 12);
			this._unit.Name = "_unit";
			this._unit.Size = new System.Drawing.Size(80, 21);
			this._unit.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(348, 12);
			this.label3.Size = new System.Drawing.Size(72, 21);
			this.label3.Text = "调整系数：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _factor
			// 
			this._factor.Location = new System.Drawing.Point(424, 12);
			this._factor.Name = "_factor";
			this._factor.Size = new System.Drawing.Size(60, 21);
			this._factor.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 40);
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.Text = "项目名称：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _title
			// 
			this._title.Location = new System.Drawing.Point(84, 40);
			this._title.Name = "_title";
			this._title.Size = new System.Drawing.Size(400, 21);
			this._title.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 68);
			this.label5.Size = new System.Drawing.Size(72, 21);
			this.label5.Text = "工作内容：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _contents
			// 
			this._contents.Location = new System.Drawing.Point(84, 68);
			this._contents.Multiline = true;
			this._contents.Name = "_contents";
			this._contents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._contents.Size = new System.Drawing.Size(400, 72);
			this._contents.TabIndex = 4;
			// 
			// _findRation
			// 
			this._findRation.Location = new System.Drawing.Point(8, 104);
			this._findRation.Name = "_findRation";
			this._findRation.Size = new System.Drawing.Size(72, 23);
			this._findRation.TabIndex = 10;
			this._findRation.Text = "定额检索";
			this._findRation.Click += new System.EventHandler(this._findRation_Click);
			// 
			// _buttonPanel
			// 
			this._buttonPanel.Controls.Add(this._resourceList);
			this._buttonPanel.Controls.Add(this.label6);
			this._buttonPanel.Controls.Add(this._quantity);
			this._buttonPanel.Controls.Add(this._addResource);
			this._buttonPanel.Controls.Add(this._removeResource);
			this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._buttonPanel.Name = "_buttonPanel";
			this._buttonPanel.Size = new System.Drawing.Size(540, 32);
			// 
			// _resourceList
			// 
			this._resourceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._resourceList.Location = new System.Drawing.Point(8, 5);
			this._resourceList.Name = "_resourceList";
			this._resourceList.Size = new System.Drawing.Size(196, 21);
			this._resourceList.TabIndex = 5;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(206, 5);
			this.label6.Size = new System.Drawing.Size(52, 21);
			this.label6.Text = "消耗量：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _quantity
			// 
			this._quantity.Location = new System.Drawing.Point(262, 5);
			this._quantity.Name = "_quantity";
			this._quantity.Size = new System.Drawing.Size(60, 21);
			this._quantity.TabIndex = 6;
			// 
			// _addResource
			// 
			this._addResource.Location = new System.Drawing.Point(328, 4);
			this._addResource.Name = "_addResource";
			this._addResource.Size = new System.Drawing.Size(72, 23);
			this._addResource.TabIndex = 7;
			this._addResource.Text = "添加/修改";
			this._addResource.Click += new System.EventHandler(this._addResource_Click);
			// 
			// _removeResource
			// 
			this._removeResource.Location = new System.Drawing.Point(404, 4);
			this._removeResource.Name = "_removeResource";
			this._removeResource.Size = new System.Drawing.Size(72, 23);
			this._removeResource.TabIndex = 8;
			this._removeResource.Text = "移除资源";
			this._removeResource.Click += new System.EventHandler(this._removeResource_Click);
			// 
			// _list
			// 
			this._list.Columns.Add("资源代号", 70, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Columns.Add("名称和规格", 160, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Columns.Add("单位", 50, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Columns.Add("定额价", 70, System.Windows.Forms.HorizontalAlignment.Right);
			this._list.Columns.Add("消耗量", 70, System.Windows.Forms.HorizontalAlignment.Right);
			this._list.Columns.Add("类别", 50, System.Windows.Forms.HorizontalAlignment.Left);
			this._list.Dock = System.Windows.Forms.DockStyle.Fill;
			this._list.FullRowSelect = true;
			this._list.GridLines = true;
			this._list.HideSelection = false;
			this._list.MultiSelect = false;
			this._list.Name = "_list";
			this._list.TabIndex = 9;
			this._list.View = System.Windows.Forms.View.Details;
			this._list.SelectedIndexChanged += new System.EventHandler(this._list_SelectedIndexChanged);
			// 
			// _fee
			// 
			this._fee.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._fee.Name = "_fee";
			this._fee.Size = new System.Drawing.Size(540, 24);
			this._fee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RationEditor
			// 
			this.Controls.Add(this._list);
			this.Controls.Add(this._fee);
			this.Controls.Add(this._buttonPanel);
			this.Controls.Add(this._fieldPanel);
			this.Name = "RationEditor";
			this.Size = new System.Drawing.Size(540, 427);
			this._fieldPanel.ResumeLayout(false);
			this._buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
