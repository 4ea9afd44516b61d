/*
 * Builds the options dialog for the example's tab widget in code, with two sheets, each a tree
 * node mapped to its panel in the inherited _optionSheets. Each choice box or check box starts at
 * the widget's current value. It writes back through a delegate on every change, so the tab widget
 * changes at once with no apply step. NextRow stacks the controls on a sheet from top to bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyvaNo.CommonCtrl.Common;
using CyvaNo.CommonCtrl.Controls;
using CyvaNo.CommonCtrl.Controls.OptionWidget;

namespace ControlsExample
{
	/// <summary>
	/// The host's options: a tree node for each sheet, mapped in _optionSheets; they set how the
	/// window's tab widget looks.
	/// </summary>
	public class ExampleOptions : OptionWidget
	{
		public ExampleOptions(NetTabWidget tabs)
		{
			OptionSheet look = AddSheet("标签");
			// The enum value is passed boxed, and the delegate casts the chosen item back to its
			// type.
			AddChoice(look, "位置", tabs.Alignment, delegate(object v) { tabs.Alignment = (TabAlignment)v; });
			AddChoice(look, "样式", tabs.Style, delegate(object v) { tabs.Style = (TabWidgetStyle)v; });

			OptionSheet buttons = AddSheet("按钮");
			AddCheck(buttons, "关闭", tabs.ShowClose, delegate(bool v) { tabs.ShowClose = v; });
			AddCheck(buttons, "上一个/下一个", tabs.ShowPrevNext, delegate(bool v) { tabs.ShowPrevNext = v; });
			AddCheck(buttons, "第一个/最后一个", tabs.ShowFirstLast, delegate(bool v) { tabs.ShowFirstLast = v; });
			AddCheck(buttons, "按钮在标签前", tabs.ForwardButtons, delegate(bool v) { tabs.ForwardButtons = v; });
		}

		/// <summary>
		/// The first sheet is selected once the widget is on screen: under Mono a sheet brought to
		/// the front before is not painted.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Nodes[0] is the 标签 sheet, because it is added first in the constructor.
			BeginInvoke((MethodInvoker)delegate { PropertyTree.SelectedNode = PropertyTree.Nodes[0]; });
		}

		private OptionSheet AddSheet(string text)
		{
			OptionSheet sheet = new OptionSheet();
			sheet.Text = text;
			_panelHolder.Controls.Add(sheet);
			// The tree node returned by Nodes.Add is the key that maps to this sheet.
			_optionSheets.Add(PropertyTree.Nodes.Add(text), sheet);
			return sheet;
		}

		private static Point NextRow(OptionSheet sheet)
		{
			int count = sheet.Controls.Count;
			// The first control sits at 12, and each later one 8 pixels below the bottom of the
			// last control added; after AddChoice that is the combo box, which sits 3 pixels above
			// its label's top.
			return new Point(12, count == 0 ? 12 : sheet.Controls[count - 1].Bottom + 8);
		}

		private static void AddChoice(OptionSheet sheet, string text, Enum value, Action<object> apply)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = NextRow(sheet);
			label.AutoSize = true;
			sheet.Controls.Add(label);

			ComboBox choice = new ComboBox();
			choice.DropDownStyle = ComboBoxStyle.DropDownList;
			choice.Location = new Point(80, label.Top - 3);
			// Every value of the enum's type becomes an item, and SelectedItem then finds the
			// current one by equality of boxed values.
			foreach (object item in Enum.GetValues(value.GetType()))
			{
				choice.Items.Add(item);
			}
			choice.SelectedItem = value;
			// The handler is attached after the initial selection, so filling the box does not
			// call apply; AddCheck does the same with CheckedChanged.
			choice.SelectedIndexChanged += delegate { apply(choice.SelectedItem); };
			sheet.Controls.Add(choice);
		}

		private static void AddCheck(OptionSheet sheet, string text, bool value, Action<bool> apply)
		{
			CheckBox check = new CheckBox();
			check.Text = text;
			check.AutoSize = true;
			check.Location = NextRow(sheet);
			check.Checked = value;
			check.CheckedChanged += delegate { apply(check.Checked); };
			sheet.Controls.Add(check);
		}
	}
}
