/*
 * Extends the ActiveReports viewer with Save and Export toolbar buttons and hides several stock
 * tools. The constructor applies the layout settings first, then loads two embedded icons, inserts
 * the buttons at positions 2 and 3, and hooks ToolClick. ToolClick routes by tool Id to a save
 * dialog or to an ExportForm. Property E shows or hides the tool group at indices 2 to 5 together.
 */
using System;
using DataDynamics.ActiveReports.Toolbar;
using DataDynamics.ActiveReports.Viewer;

namespace CyvaNo.RoadBudgetApp.Reports.Controls
{
	/// <summary>
	/// 定制的报表Viewer
	/// </summary>
	public class ActiveReportViewerEx : Viewer
	{
        private System.Collections.ArrayList _exportableTools;

		public ActiveReportViewerEx()
		{
            // InitializeComponent runs before InternalConstruct, so the toolbar font and page
            // layout are already set when tools are added.
            InitializeComponent();
            InternalConstruct();
		}

        private void InternalConstruct()
        {
            // Both icons are appended to the toolbar image list in order, Save then Export, before
            // the buttons that use them are created.
            System.Drawing.Icon t = new System.Drawing.Icon(this.GetType().Module.Assembly.GetManifestResourceStream("CyvaNo.RoadBudgetApp.Reports.Resources.Save16x16.ico"));
            this.Toolbar.Images.Images.Add(t);
            t = new System.Drawing.Icon(this.GetType().Module.Assembly.GetManifestResourceStream("CyvaNo.RoadBudgetApp.Reports.Resources.Export16x16.ico"));
            this.Toolbar.Images.Images.Add(t);


            Button button = new Button();
            button.ImageIndex = 12;
            button.ButtonStyle = ButtonStyle.Push;
            button.Caption = "保存";
            button.Id = 5001L;
            button.ToolTip = "保存打印文档" ;
            // Inserting at 2 and then at 3 shifts every original tool from index 2 onward right by
            // two, so all later indices count the new buttons.
            this.Toolbar.Tools.Insert(2, button);

            button = new Button();
            button.ImageIndex = 13;
            button.Id = 5002L;
            button.ButtonStyle = ButtonStyle.Push;
            button.Caption = "导出";
            button.ToolTip = "导出打印文档" ;
            this.Toolbar.Tools.Insert(3, button);
            this.ToolClick += new DataDynamics.ActiveReports.Toolbar.ToolClickEventHandler(ActiveReportViewerEx_ToolClick);

            // Count is read after both inserts, so i-1 to i-3 are the last three tools of the
            // enlarged list, while 0 and 1 are the first two original tools.
            int i = this.Toolbar.Tools.Count;
            this.Toolbar.Tools[0].Visible = false;
            this.Toolbar.Tools[1].Visible = false;
            this.Toolbar.Tools[i - 1].Visible = false;
            this.Toolbar.Tools[i - 2].Visible = false;
            this.Toolbar.Tools[i - 3].Visible = false;

            // Indices 2 and 3 are the new Save and Export buttons; 4 and 5 are the two original
            // tools that the inserts pushed there.
            _exportableTools = new System.Collections.ArrayList();
            _exportableTools.Add(2);
            _exportableTools.Add(3);
            _exportableTools.Add(4);
            _exportableTools.Add(5);        
        }

        public bool E
        {
            get
            {
                // The loop overwrites visible on each pass, so the getter returns the state of
                // index 5 alone; with an empty list it would return false.
                bool visible = false;
                foreach (int i in _exportableTools)
                {
                    visible = this.Toolbar.Tools[i].Visible;
                }

                return visible;
            }
            set
            {
                // The same value is written to all four listed tools.
                foreach (int i in _exportableTools)
                {
                    this.Toolbar.Tools[i].Visible = value;
                }                
            }
        }

        private void ActiveReportViewerEx_ToolClick(object sender, ToolClickEventArgs e)
        {
            try
            {
            long i;
            // Only the Ids 5001 and 5002 assigned in InternalConstruct are matched; any other Id
            // does nothing here.
            i = e.Tool.Id;
            switch (i)
            {
                case 5001L:
                    this.SaveDocument();
                    break;

                case 5002L:
                    this.ExportDocument();
                    break;
            }
            }
            catch
            {
                // canceled exporting
            }
        }

		#region 自定义的标准
			
        private void SaveDocument()
        {
            System.Windows.Forms.SaveFileDialog d;
            d = new System.Windows.Forms.SaveFileDialog();
            d.Title = "保存打印文档";
            // With AddExtension and DefaultExt set, a name typed without an extension gets .rdf
            // appended.
            d.Filter = "Report Document Files (*.rdf)|*.rdf";
            d.DefaultExt = "rdf";
            d.AddExtension = true;
            // Nothing is saved unless the dialog returns OK; an exception from Save is shown to the user.
            if (d.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    this.Document.Save(d.FileName);
                }
                catch (Exception ex)
                {
                    // saving failed
                    System.Windows.Forms.MessageBox.Show(this, ex.Message, d.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

		#endregion

		private void InitializeComponent()
		{
            Name = "ActiveReportViewerEx";
            ReportViewer.CurrentPage = 0;
            ReportViewer.MultiplePageCols = 3;
            ReportViewer.MultiplePageRows = 2;
            TableOfContents.Text = "目录";
            TableOfContents.Width = 200;
            Toolbar.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
        }

        private void ExportDocument()
        {
            // The viewer's current document is passed to ExportForm, which is shown modally over
            // the viewer.
            ExportForm exportForm = new ExportForm(base.Document);
            exportForm.ShowDialog(this);
        }
	}
}
