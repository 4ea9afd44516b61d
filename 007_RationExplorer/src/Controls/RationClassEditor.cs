using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Data.Ration;

namespace RationExplorer.Controls
{
	/// <summary>
	/// Edits a ration class (chapter): its title and notes, in the RationClass row of the node ID.
	/// </summary>
	public class RationClassEditor : System.Windows.Forms.UserControl
	{
		public event EventHandler NameChanged;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.TextBox _notes;
		private System.ComponentModel.Container components = null;

		private RationClassTable _table = null;
		private string _objectId = string.Empty;

		public RationClassEditor()
		{
			InitializeComponent();
		}

		public void SetData(RationClassTable data)
		{
			this._table = data;
			this.Reset();
		}

		public void Reset()
		{
			this._objectId = string.Empty;
			this._name.Text = string.Empty;
			this._notes.Text = string.Empty;
		}

		public string ObjectID
		{
			get{return this._objectId;}
		}

		public void SaveObjects()
		{
			if(this._table == null || this._objectId == string.Empty || this._objectId == null)return;

			DataRow row = this._table.Rows.Find(this._objectId);
			if(row == null)
			{
				this.Reset();
				return;
			}

			row[RationClassTable.FIELD_TITLE] = this._name.Text;
			row[RationClassTable.FIELD_NOTES] = this._notes.Text;
			row.AcceptChanges();
		}

		public void InitializeObject(string objectID, bool saveBefore)
		{
			if(saveBefore)
				this.SaveObjects();

			this._objectId = objectID;

			DataRow row = this._table.Rows.Find(this._objectId);
			this._name.Text = row[RationClassTable.FIELD_TITLE].ToString();
			this._notes.Text = row[RationClassTable.FIELD_NOTES].ToString();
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
			this.panel1 = new System.Windows.Forms.Panel();
			this._notes = new System.Windows.Forms.TextBox();
			this._name = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this._notes);
			this.panel1.Controls.Add(this._name);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(440, 368);
			this.panel1.TabIndex = 0;
			// 
			// _notes
			// 
			this._notes.Location = new System.Drawing.Point(104, 48);
			this._notes.Multiline = true;
			this._notes.Name = "_notes";
			this._notes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._notes.Size = new System.Drawing.Size(312, 200);
			this._notes.TabIndex = 3;
			// 
			// _name
			// 
			this._name.Location = new System.Drawing.Point(104, 16);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(312, 21);
			this._name.TabIndex = 1;
			this._name.TextChanged += new System.EventHandler(this._name_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "说明：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "类别名称：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// RationClassEditor
			// 
			this.Controls.Add(this.panel1);
			this.Name = "RationClassEditor";
			this.Size = new System.Drawing.Size(440, 368);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void _name_TextChanged(object sender, System.EventArgs e)
		{
			// Only the class being edited renames its node: clearing the editor renames nothing.
			if(this.NameChanged != null && this._objectId != string.Empty)
				this.NameChanged(sender,e);
		}
	}
}
