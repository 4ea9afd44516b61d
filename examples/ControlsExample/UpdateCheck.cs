using System;
using System.Drawing;
using System.Windows.Forms;
using CyvaNo.WebService.AppClient;

namespace ControlsExample
{
	/// <summary>
	/// The update check (011): opens UpdateForm for a product name and version and tells whether
	/// an update exists. The service is reached through the HTTP proxy of App.config, the update
	/// service stand-in (stubs/updateservice) on 127.0.0.1:18080.
	/// </summary>
	public class UpdateCheck : Panel
	{
		private readonly TextBox _name = new TextBox();
		private readonly TextBox _version = new TextBox();
		private readonly Label _result = new Label();

		public UpdateCheck()
		{
			_name.Text = "RoadBudget";
			_version.Text = "1.0";
			AddRow(0, "产品名称：", _name);
			AddRow(1, "当前版本：", _version);
			Button check = new Button();
			check.Text = "检查更新";
			check.Location = new Point(100, 80);
			check.Click += delegate { Check(); };
			Controls.Add(check);
			_result.Location = new Point(20, 120);
			_result.Size = new Size(600, 40);
			Controls.Add(_result);
		}

		private void AddRow(int row, string caption, TextBox box)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(20, 22 + row * 30);
			label.Size = new Size(80, 20);
			box.Location = new Point(100, 20 + row * 30);
			box.Width = 160;
			Controls.Add(label);
			Controls.Add(box);
		}

		public void Check()
		{
			using (UpdateForm form = new UpdateForm(_name.Text, _version.Text))
			{
				if (!form.IsOnline)
				{
					_result.Text = "无法取得更新信息：" + form.ErrorString;
					return;
				}
				_result.Text = form.HasUpdateVersion ? "有可用的更新版本。" : "没有可用的更新版本。";
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowDialog(FindForm());
			}
		}
	}
}
