using System;
using System.Drawing;
using System.Windows.Forms;

namespace RationExplorer.Controls
{
	/// <summary>
	/// Asks for the text of a new tree node and where it goes: GetPosition() is 0 for the last
	/// child of the selected node, below 0 for just before it and above 0 for just after it.
	/// </summary>
	public class AddNodeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _prompt;
		private System.Windows.Forms.TextBox _value;
		private System.Windows.Forms.GroupBox _positionBox;
		private System.Windows.Forms.RadioButton _asChild;
		private System.Windows.Forms.RadioButton _before;
		private System.Windows.Forms.RadioButton _after;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.Button _cancel;

		protected AddNodeForm(string caption, string prompt)
		{
			InitializeComponent();
			this.Text = caption;
			this._prompt.Text = prompt;
		}

		public string GetValue()
		{
			return this._value.Text.Trim();
		}

		public int GetPosition()
		{
			if (this._before.Checked)
				return -1;
			if (this._after.Checked)
				return 1;
			return 0;
		}

		private void InitializeComponent()
		{
			this._prompt = new System.Windows.Forms.Label();
			this._value = new System.Windows.Forms.TextBox();
			this._positionBox = new System.Windows.Forms.GroupBox();
			this._asChild = new System.Windows.Forms.RadioButton();
			this._before = new System.Windows.Forms.RadioButton();
			this._after = new System.Windows.Forms.RadioButton();
			this._ok = new System.Windows.Forms.Button();
			this._cancel = new System.Windows.Forms.Button();
			this._positionBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _prompt
			// 
			this._prompt.Location = new System.Drawing.Point(12, 16);
			this._prompt.Name = "_prompt";
			this._prompt.Size = new System.Drawing.Size(80, 23);
			this._prompt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _value
			// 
			this._value.Location = new System.Drawing.Point(96, 16);
			this._value.Name = "_value";
			this._value.Size = new System.Drawing.Size(220, 21);
			this._value.TabIndex = 0;
			this._value.TextChanged += new System.EventHandler(this._value_TextChanged);
			// 
			// _positionBox
			// 
			this._positionBox.Controls.Add(this._asChild);
			this._positionBox.Controls.Add(this._before);
			this._positionBox.Controls.Add(this._after);
			this._positionBox.Location = new System.Drawing.Point(12, 48);
			this._positionBox.Name = "_positionBox";
			this._positionBox.Size = new System.Drawing.Size(304, 96);
			this._positionBox.TabIndex = 1;
			this._positionBox.TabStop = false;
			this._positionBox.Text = "位置";
			// 
			// _asChild
			// 
			this._asChild.Checked = true;
			this._asChild.Location = new System.Drawing.Point(12, 18);
			this._asChild.Name = "_asChild";
			this._asChild.Size = new System.Drawing.Size(280, 22);
			this._asChild.Text = "作为当前节点的最后一个子节点";
			// 
			// _before
			// 
			this._before.Location = new System.Drawing.Point(12, 42);
			this._before.Name = "_before";
			this._before.Size = new System.Drawing.Size(280, 22);
			this._before.Text = "插入到当前节点之前";
			// 
			// _after
			// 
			this._after.Location = new System.Drawing.Point(12, 66);
			this._after.Name = "_after";
			this._after.Size = new System.Drawing.Size(280, 22);
			this._after.Text = "插入到当前节点之后";
			// 
			// _ok
			// 
			this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ok.Enabled = false;
			this._ok.Location = new System.Drawing.Point(160, 156);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(75, 25);
			this._ok.TabIndex = 2;
			this._ok.Text = "确定";
			// 
			// _cancel
			// 
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.Location = new System.Drawing.Point(241, 156);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(75, 25);
			this._cancel.TabIndex = 3;
			this._cancel.Text = "取消";
			// 
			// AddNodeForm
			// 
			this.AcceptButton = this._ok;
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(330, 192);
			this.Controls.Add(this._prompt);
			this.Controls.Add(this._value);
			this.Controls.Add(this._positionBox);
			this.Controls.Add(this._ok);
			this.Controls.Add(this._cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this._positionBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void _value_TextChanged(object sender, System.EventArgs e)
		{
			this._ok.Enabled = this.GetValue() != string.Empty;
		}
	}

	/// <summary>添加定额类别: the title of a new class node.</summary>
	public class AddFolderForm : AddNodeForm
	{
		public AddFolderForm() : base("添加定额类别", "类别名称：")
		{
		}
	}

	/// <summary>添加定额条目: the symbol (定额编号) of a new item node.</summary>
	public class AddItemForm : AddNodeForm
	{
		public AddItemForm() : base("添加定额条目", "定额编号：")
		{
		}
	}
}
