/*
 * Edits one row of a RationHeadTable through the text boxes and date picker laid out in the
 * designer part. SetData supplies the table and clears the fields. InitializeObject copies the row
 * with the given key into the controls, optionally saving the row shown before. SaveObjects writes
 * the controls back to that row. Typing in the name box is forwarded as NameChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using RoadBudget.BusinessObjects;
using RoadBudget.DataAccess;
using RoadBudget.BusinessServices;
using CyvaNo.RoadBudgetApp.Data.Ration;


namespace RationExplorer.Controls
{
	/// <summary>
	/// Summary description for RationHead.
	/// </summary>
	public partial class RationHead : System.Windows.Forms.UserControl
	{
		public event EventHandler NameChanged;

		private System.ComponentModel.Container components = null;
		private RationHeadTable _table = null;
		private string _objectId = string.Empty;

		public RationHead()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetData(RationHeadTable data)
		{
			this._table = data;
			this.Reset();
		}

		public void Reset()
		{
			this._objectId = string.Empty;

			this._name.Text = string.Empty;
			this._company.Text = string.Empty;
			this._notes.Text = string.Empty;
			this._audit.Text = string.Empty;
			this._date.Value = DateTime.Now;
			this._maker.Text = string.Empty;
		}


		public string ObjectID
		{
			get{return this._objectId;}
		}

		public void SaveObjects()
		{
			// Nothing is written until InitializeObject has set an id, so a control that has just
			// been reset never touches the table.
			if(this._table == null || this._objectId == string.Empty || this._objectId == null)return;

			// Rows.Find looks up by primary key; if that row is gone, the fields are cleared
			// instead.
			DataRow row = this._table.Rows.Find(this._objectId);
			if(row == null)
			{
				this.Reset();
				return;
			}

			row["Title"] = this._name.Text;
			row["Company"] = this._company.Text;
			row["Notes"] = this._notes.Text;
			row["Audit"] = this._audit.Text;
			row["Date"] = this._date.Value;
			row["Maker"] = this._maker.Text;
			// AcceptChanges marks the row unchanged, so the table's change tracking will not list
			// these edits.
			row.AcceptChanges();
		}

		public void InitializeObject(string objectID, bool saveBefore)
		{
			// This must run before _objectId is replaced, or edits to the previous row stay only
			// in the controls and are overwritten below.
			if(saveBefore)
				this.SaveObjects();

			// 记录对象
			this._objectId = objectID;

			// 选择对象
			DataRow row = this._table.Rows.Find(this._objectId);
			// Assigning the name raises TextChanged when the text differs, so loading an object
			// can fire NameChanged.
			this._name.Text = row["Title"].ToString();
			this._company.Text = row["Company"].ToString();
			this._notes.Text = row["Notes"].ToString();
			this._audit.Text = row["Audit"].ToString();
			// A head without a date shows today, as an empty picker text would.
			this._date.Value = row["Date"] == DBNull.Value ? DateTime.Now : (DateTime)row["Date"];
			this._maker.Text = row["Maker"].ToString();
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

		private void _name_TextChanged(object sender, System.EventArgs e)
		{
			if(this.NameChanged != null)
				this.NameChanged(sender,e);
		}
	}
}
