/*
 * A modal dialog that, as soon as it is built, asks the web service about a product name and
 * version and fills its labels, link and detail box from the newest update it returns. The two
 * service calls run synchronously inside the constructor, so creating the form blocks until they
 * finish or fail. Any failure is caught and kept rather than thrown. After construction the caller
 * reads IsOnline, ErrorString and HasUpdateVersion to decide whether to show the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CyvaNo.WebService.AppClient.com.ixreto.service;

namespace CyvaNo.WebService.AppClient
{
	/// <summary>
	/// Summary description for UpdateForm.
	/// </summary>
	public class UpdateForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Info the service returns for the caller's own version; HasUpdateVersion compares it with
		/// _updateUI.
		/// </summary>
		private com.ixreto.service.UpdateInfo _curUI=null;
		private com.ixreto.service.UpdateInfo _updateUI=null;
		private bool _online=false;
		private string _err=string.Empty;
		private System.Windows.Forms.Label _lblTimeUpdate;
		private System.Windows.Forms.Label _lblVerUpdate;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel _lnkUrl;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _txtDetail;
		private System.Windows.Forms.Button _btnClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because LoadNetInfo writes into the labels and text
		/// box that it creates.
		/// </summary>
		public UpdateForm(string name,string version)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LoadNetInfo(name,version);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateForm));
			this._lblTimeUpdate = new System.Windows.Forms.Label();
			this._lblVerUpdate = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._lnkUrl = new System.Windows.Forms.LinkLabel();
			this._txtDetail = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lblTimeUpdate
			// 
			this._lblTimeUpdate.Location = new System.Drawing.Point(235, 12);
			this._lblTimeUpdate.Name = "_lblTimeUpdate";
			this._lblTimeUpdate.Size = new System.Drawing.Size(138, 14);
			this._lblTimeUpdate.TabIndex = 11;
			// 
			// _lblVerUpdate
			// 
			this._lblVerUpdate.Location = new System.Drawing.Point(81, 12);
			this._lblVerUpdate.Name = "_lblVerUpdate";
			this._lblVerUpdate.Size = new System.Drawing.Size(78, 14);
			this._lblVerUpdate.TabIndex = 10;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(163, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(69, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "发布时间：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(14, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 16);
			this.label7.TabIndex = 8;
			this.label7.Text = "版本号：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(-1, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 16);
			this.label4.TabIndex = 12;
			this.label4.Text = "下载地址：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lnkUrl
			// 
			this._lnkUrl.Location = new System.Drawing.Point(81, 34);
			this._lnkUrl.Name = "_lnkUrl";
			this._lnkUrl.Size = new System.Drawing.Size(286, 14);
			this._lnkUrl.TabIndex = 13;
			this._lnkUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(_lnkUrl_LinkClicked);
			// 
			// _txtDetail
			// 
			this._txtDetail.Location = new System.Drawing.Point(12, 60);
			this._txtDetail.Multiline = true;
			this._txtDetail.Name = "_txtDetail";
			this._txtDetail.ReadOnly = true;
			this._txtDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._txtDetail.Size = new System.Drawing.Size(368, 81);
			this._txtDetail.TabIndex = 17;
			this._txtDetail.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(13, 145);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(364, 5);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.Location = new System.Drawing.Point(297, 156);
			this._btnClose.Name = "_btnClose";
			this._btnClose.TabIndex = 19;
			this._btnClose.Text = "关闭";
			this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
			// 
			// UpdateForm
			// 
			this.AcceptButton = this._lnkUrl;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(388, 185);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnClose,
																		  this.groupBox1,
																		  this._txtDetail,
																		  this._lnkUrl,
																		  this.label4,
																		  this._lblTimeUpdate,
																		  this._lblVerUpdate,
																		  this.label6,
																		  this.label7});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UpdateForm";
			this.Text = "目前可更新版本信息";
			this.ResumeLayout(false);

		}
		#endregion

		private void _lnkUrl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Uri url;
			// The text comes from the service's DownloadUrl, so empty or relative text makes the
			// click do nothing.
			if(!Uri.TryCreate(this._lnkUrl.Text,UriKind.Absolute,out url))
			{
				return;
			}
			if(url.Scheme!=Uri.UriSchemeHttp&&url.Scheme!=Uri.UriSchemeHttps)
			{
				return;
			}
			// Only absolute http or https addresses reach this point; they are opened by the
			// shell's default handler.
			System.Diagnostics.Process.Start(url.AbsoluteUri);
		}

		/// <summary>
		/// The constructor ignores the return value; IsOnline exposes the same result afterwards.
		/// </summary>
		private bool LoadNetInfo(string name,string version)
		{
			com.ixreto.service.AppClientService cs=new com.ixreto.service.AppClientService();
			bool online=true;
			try
			{
				// If this first call throws, the second is never made and both fields stay null,
				// so HasUpdateVersion reports false.
				this._curUI=cs.GetCurrentVersionUpdateInfo(name,version);
				this._updateUI=cs.GetLatestUpdateInfoByName(name);
				// When the service has no update record, the labels keep their empty designer
				// text.
				if(this._updateUI!=null)
				{
					this._lblVerUpdate.Text=this._updateUI.Version;
					this._lblTimeUpdate.Text=this._updateUI.UpdateTime;
					this._lnkUrl.Text=this._updateUI.DownloadUrl;
					this._txtDetail.Text=this._updateUI.Detail;
				}

			}
			catch(Exception ex)
			{
				// Any exception from either call, such as a network or SOAP fault, marks the form
				// offline and keeps only its message.
				online=false;
				this._err=ex.Message;
			}
			this._online=online;
			return online;
		}

		public bool IsOnline
		{
			get
			{
				return this._online;
			}
		}

		public string ErrorString
		{
			get
			{
				return this._err;
			}
		}

		public bool HasUpdateVersion
		{
			get
			{
				if(this._curUI==null||this._updateUI==null)
				{
					return false;
				}
				// Versions are compared as plain text: "1.0" against "1.0" gives false, while
				// "1.0" against "1.00" gives true. Any difference counts as an update, even an
				// older one.
				return this._curUI.Version!=this._updateUI.Version;
			}
		}

		private void _btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
