/*
 * Exports a report document in one of two forms chosen in a small dialog built in code. Ok_Click
 * passes the path, and whether the second format is picked, to Export, which is public and can be
 * called without showing the dialog. Text export writes every page's text into one UTF-8 file,
 * each page followed by a form-feed line. Picture export draws each page at 96 dpi into its own
 * PNG, named from the chosen path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Document;

namespace CyvaNo.RoadBudgetApp.Reports.Controls
{
    /// <summary>
    /// 导出打印文档: exports a document to a file, as text (the pages' text, a page after another)
    /// or as pictures (one PNG a page, numbered after the file name).
    /// </summary>
    public class ExportForm : Form
    {
        private readonly Document _document;
        private readonly ComboBox _format = new ComboBox();
        private readonly TextBox _file = new TextBox();

        public ExportForm(Document document)
        {
            _document = document;
            Text = "导出打印文档";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 110);
            _format.DropDownStyle = ComboBoxStyle.DropDownList;
            _format.Items.AddRange(new object[] { "文本文件 (*.txt)", "图片文件 (*.png)" });
            _format.SelectedIndex = 0;
            _format.SetBounds(80, 12, 200, 20);
            _file.SetBounds(80, 42, 250, 20);
            var browse = new Button { Text = "浏览...", Bounds = new Rectangle(336, 40, 72, 24) };
            browse.Click += Browse_Click;
            var ok = new Button { Text = "导出", Bounds = new Rectangle(252, 76, 75, 24) };
            ok.Click += Ok_Click;
            var cancel = new Button { Text = "取消", Bounds = new Rectangle(333, 76, 75, 24), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label { Text = "格式：", Bounds = new Rectangle(12, 15, 64, 20) }, _format,
                new Label { Text = "文件：", Bounds = new Rectangle(12, 45, 64, 20) }, _file, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private string Extension
        {
            // Index 0 means text and any other index means pictures; Ok_Click tests SelectedIndex
            // == 1, which agrees while the list has exactly two entries.
            get { return _format.SelectedIndex == 0 ? "txt" : "png"; }
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            using (var d = new SaveFileDialog())
            {
                // The filter is the shown entry plus its pattern, for example "图片文件
                // (*.png)|*.png".
                d.Filter = _format.Text + "|*." + Extension;
                d.DefaultExt = Extension;
                d.FileName = _document.Name;
                if (d.ShowDialog(this) == DialogResult.OK)
                    _file.Text = d.FileName;
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path does nothing, and the dialog stays open.
            if (_file.Text.Trim().Length == 0)
                return;
            Export(_file.Text.Trim(), _format.SelectedIndex == 1);
            // The dialog closes with OK only after Export has returned.
            DialogResult = DialogResult.OK;
        }

        /// <summary>Writes the document to fileName: its pages' text, or with pictures a PNG a page (name_1.png, ...).</summary>
        public void Export(string fileName, bool pictures)
        {
            if (!pictures)
            {
                var text = new StringBuilder();
                foreach (Page page in _document.Pages)
                    text.AppendLine(page.GetText()).AppendLine("\f");
                // Encoding.UTF8 makes File.WriteAllText put a byte order mark at the start of the
                // file.
                File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
                return;
            }
            // Pages go beside the chosen file, which is itself never written: "d:\out\r.png" gives
            // "d:\out\r_1.png", "d:\out\r_2.png" and so on.
            string stem = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), Path.GetFileNameWithoutExtension(fileName));
            for (int i = 0; i < _document.Pages.Count; i++)
            {
                Page page = _document.Pages[i];
                // Page size times 96 gives the pixel size, truncated: an 8.27 by 11.69 page
                // becomes 793 by 1122.
                using (var bitmap = new Bitmap((int)(page.Width * 96), (int)(page.Height * 96)))
                {
                    // The bitmap's resolution matches the 96 passed to Draw, so the drawing fills
                    // the bitmap.
                    bitmap.SetResolution(96, 96);
                    using (Graphics g = Graphics.FromImage(bitmap))
                        page.Draw(g, 96);
                    bitmap.Save(stem + "_" + (i + 1) + ".png", System.Drawing.Imaging.ImageFormat.Png);
                }
            }
        }
    }
}
