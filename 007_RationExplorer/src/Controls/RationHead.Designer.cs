namespace RationExplorer.Controls
{
	partial class RationHead
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.TextBox _company;
		private System.Windows.Forms.TextBox _maker;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _audit;
		private System.Windows.Forms.DateTimePicker _date;
		private System.Windows.Forms.TextBox _notes;

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._notes = new System.Windows.Forms.TextBox();
			this._date = new System.Windows.Forms.DateTimePicker();
			this._audit = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this._maker = new System.Windows.Forms.TextBox();
			this._company = new System.Windows.Forms.TextBox();
			this._name = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this._notes);
			this.panel1.Controls.Add(this._date);
			this.panel1.Controls.Add(this._audit);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this._maker);
			this.panel1.Controls.Add(this._company);
			this.panel1.Controls.Add(this._name);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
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
			this._notes.Location = new System.Drawing.Point(104, 152);
			this._notes.Multiline = true;
			this._notes.Name = "_notes";
			this._notes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._notes.Size = new System.Drawing.Size(312, 120);
			this._notes.TabIndex = 12;
			this._notes.Text = "";
			// 
			// _date
			// 
			this._date.Location = new System.Drawing.Point(104, 104);
			this._date.Name = "_date";
			this._date.Size = new System.Drawing.Size(312, 21);
			this._date.TabIndex = 11;
			// 
			// _audit
			// 
			this._audit.Location = new System.Drawing.Point(296, 72);
			this._audit.Name = "_audit";
			this._audit.Size = new System.Drawing.Size(120, 21);
			this._audit.TabIndex = 9;
			this._audit.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(248, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "审核：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _maker
			// 
			this._maker.Location = new System.Drawing.Point(104, 72);
			this._maker.Name = "_maker";
			this._maker.Size = new System.Drawing.Size(128, 21);
			this._maker.TabIndex = 7;
			this._maker.Text = "";
			// 
			// _company
			// 
			this._company.Location = new System.Drawing.Point(104, 40);
			this._company.Name = "_company";
			this._company.Size = new System.Drawing.Size(312, 21);
			this._company.TabIndex = 6;
			this._company.Text = "";
			// 
			// _name
			// 
			this._name.Location = new System.Drawing.Point(104, 16);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(312, 21);
			this._name.TabIndex = 5;
			this._name.Text = "";
			this._name.TextChanged += new System.EventHandler(this._name_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 23);
			this.label5.TabIndex = 4;
			this.label5.Text = "定额说明：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "编制日期：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "编制人：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "编制单位：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "定额文件名称：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// RationHead
			// 
			this.Controls.Add(this.panel1);
			this.Name = "RationHead";
			this.Size = new System.Drawing.Size(440, 368);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
