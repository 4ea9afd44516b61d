using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyvaNo.CommonCtrl.Common;
using CyvaNo.CommonCtrl.Controls;
using CyvaNo.CommonCtrl.Controls.OptionWidget;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.RoadBudgetApp.Data.Project;
using CyvaNo.RoadBudgetApp.Data.Ration;
using Xunit;

namespace RoadBudget.Tests
{
	public class ControlsTests
	{
		/// <summary>
		/// Mono's file dialog opens in the folder it last used (~/.mono/mwf_config) and, where that
		/// is gone, on the desktop folder; where that too is missing, a message box stops it.
		/// </summary>
		static ControlsTests()
		{
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
		}

		/// <summary>The host's NetTabWidget, with its rectangles and buttons in reach.</summary>
		private class HostedTabs : NetTabWidget
		{
			public Rectangle TabsRect { get { return _tabsRect; } }
			public Rectangle TabOf(TabSheet t) { return (Rectangle)_tabRects[t]; }
			public InertButton Next { get { return _nextButton; } }
			public InertButton Prev { get { return _prevButton; } }
			public InertButton Close { get { return _closeButton; } }

			public void Press(TabSheet t)
			{
				Rectangle r = TabOf(t);
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
			}
		}

		/// <summary>A host's option widget: a tree node for each sheet.</summary>
		private class HostedOptions : OptionWidget
		{
			public OptionSheet Add(string text)
			{
				OptionSheet sheet = new OptionSheet();
				_panelHolder.Controls.Add(sheet);
				_optionSheets.Add(PropertyTree.Nodes.Add(text), sheet);
				return sheet;
			}
		}

		/// <summary>
		/// Answers the next modal dialog, so that none blocks a test. Under Mono the file dialogs
		/// are forms too: the file name goes into their focused name box. act may work the dialog
		/// before its accept button is pressed.
		/// </summary>
		private sealed class DialogAnswer : IDisposable
		{
			private readonly Timer _timer = new Timer();
			private int _ticks;

			public DialogAnswer(string fileName, Action<Form> act = null)
			{
				_timer.Interval = 100;
				_timer.Tick += delegate
				{
					// A dialog is answered after half a second: Mono's file dialog deadlocks when it
					// is closed while it still makes the thumbnails of its folder.
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					if (dialog == null || ++_ticks < 5)
						return;
					_timer.Stop();
					if (fileName != null)
						All(dialog).OfType<ComboBox>().First(c => c.Focused).Text = fileName;
					if (act != null)
						act(dialog);
					dialog.AcceptButton.PerformClick();
				};
				_timer.Start();
			}

			public void Dispose() { _timer.Dispose(); }
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control child in All(c))
					yield return child;
			}
		}

		/// <summary>Raises a protected On* event method, as the user's click would.</summary>
		private static void Raise(object target, string method, EventArgs e)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
		}

		/// <summary>Clicks the button of a control's tool bar, as its user does.</summary>
		private static void ClickTool(Control control, string text, string answer = null, Action<Form> act = null)
		{
			ToolBar bar = All(control).OfType<ToolBar>().First();
			using (new DialogAnswer(answer, act))
				Raise(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons.Cast<ToolBarButton>().First(b => b.Text == text)));
		}

		/// <summary>Clicks a cell of a grid, whose mouse-up handler selects the row.</summary>
		private static void ClickRow(DataGrid grid, int row)
		{
			Rectangle cell = grid.GetCellBounds(row, 0);
			Raise(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0));
		}

		private static Form Host(Control control)
		{
			Form form = new Form();
			form.ClientSize = new Size(520, 360);
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			form.Show();
			return form;
		}

		[Fact]
		public void TabsAreMeasuredLinedUpSwitchedScrolledAndClosed()
		{
			HostedTabs tabs = new HostedTabs();
			TabSheet[] sheets = { new TabSheet("一"), new TabSheet("第二页"), new TabSheet("第三页的标题") };
			int changes = 0, closes = 0;
			tabs.SelectedIndexChanged += delegate { changes++; };
			tabs.CloseClick += delegate { closes++; };
			tabs.TabSheets.AddRange(sheets);
			using (Host(tabs))
			{
				// Tabs follow one another from the strip's start, sized by their text, as thick
				// as the strip; the buttons close the strip; the sheets fill the page below it.
				Rectangle strip = tabs.TabsRect;
				Rectangle first = tabs.TabOf(sheets[0]);
				Assert.Equal(strip.Left + 3, first.X);
				Assert.Equal(first.Right, tabs.TabOf(sheets[1]).X);
				Assert.Equal(tabs.TabOf(sheets[1]).Right, tabs.TabOf(sheets[2]).X);
				Assert.True(first.Width > 0 && first.Width < tabs.TabOf(sheets[1]).Width);
				Assert.Equal(strip.Height - 3, first.Height);
				Assert.True(tabs.Close.Left >= strip.Right && tabs.Close.Right <= tabs.ClientSize.Width);
				Assert.Equal(new Rectangle(0, strip.Bottom, tabs.ClientSize.Width, tabs.ClientSize.Height - strip.Bottom), sheets[1].Bounds);
				Assert.Equal(3, tabs.TabCount);

				// The last added sheet is selected; pressing a tab selects its sheet.
				Assert.Same(sheets[2], tabs.SelectedTab);
				changes = 0;
				tabs.Press(sheets[0]);
				Assert.Equal(0, tabs.SelectedIndex);
				Assert.True(sheets[0].Selected && !sheets[2].Selected);
				Assert.Equal(1, changes);

				// Next scrolls the first tab out of the strip, previous brings it back.
				Raise(tabs.Next, "OnClick", EventArgs.Empty);
				Assert.True(tabs.TabOf(sheets[0]).Right < strip.Left);
				Assert.Equal(strip.Left + 3, tabs.TabOf(sheets[1]).X);
				Raise(tabs.Prev, "OnClick", EventArgs.Empty);
				Assert.Equal(strip.Left + 3, tabs.TabOf(sheets[0]).X);

				// Close removes the selected sheet and selects the first left.
				Raise(tabs.Close, "OnClick", EventArgs.Empty);
				Assert.Equal(1, closes);
				Assert.Equal(2, tabs.TabSheets.Count);
				Assert.Same(sheets[1], tabs.SelectedTab);
				Assert.False(tabs.Controls.Contains(sheets[0]));

				// At the bottom the strip takes the last rows and the page starts at the top.
				tabs.Alignment = TabAlignment.Bottom;
				Assert.Equal(tabs.ClientSize.Height, tabs.TabsRect.Bottom);
				Assert.Equal(0, sheets[1].Top);
				Assert.Equal(tabs.TabsRect.Top, sheets[1].Bottom);
			}
		}

		[Fact]
		public void OptionTreeShowsTheSheetOfTheSelectedNode()
		{
			HostedOptions options = new HostedOptions();
			OptionSheet general = options.Add("常规");
			OptionSheet view = options.Add("显示");
			using (Host(options))
			{
				options.PropertyTree.SelectedNode = options.PropertyTree.Nodes[1];
				Assert.Equal(0, view.Parent.Controls.GetChildIndex(view));
				Assert.Equal(view.Parent.Size, view.Size);

				options.PropertyTree.SelectedNode = options.PropertyTree.Nodes[0];
				Assert.Equal(0, general.Parent.Controls.GetChildIndex(general));
			}
		}

		[Fact]
		public void RationViewerOpensAFileBrowsesChaptersAndPicksItems()
		{
			string path = Path.Combine(TestRoot.NewFolder(), "ration.xml");
			RationFile file = new RationFile();
			file.GetTreeTable().Rows.Add("R", "-1", "定额", 0, "", 0);
			file.GetTreeTable().Rows.Add("C", "R", "第一章", 0, "", 1);
			file.GetTreeTable().Rows.Add("I1", "C", "1-1", 0, "1-1", 2);
			file.GetTreeTable().Rows.Add("I2", "C", "1-2", 1, "1-2", 2);
			file.GetContextTable().Rows.Add("I1", "人工挖土方", "1-1", "", "1000m3", 1.0);
			file.GetContextTable().Rows.Add("I2", "推土机推土", "1-2", "", "1000m3", 1.0);
			file.GetResourceTable().Rows.Add("G1", "1", "人工", "工日", 49.2, "人工");
			file.GetRelationTable().AddRelation("I2", "G1", 4.5);
			file.SaveData(path);

			// a tree table of its own is saved and loaded more than once
			TreeTable alone = new TreeTable();
			alone.Rows.Add("R", "-1", "定额", 0, "", 0);
			alone.Save(path + ".tree", "定额树");
			alone.Save(path + ".tree", "定额树");
			alone.Clear();
			alone.Load(path + ".tree");
			alone.Clear();
			alone.Load(path + ".tree");
			Assert.Equal("定额", alone.Rows.Cast<DataRow>().Single()[TreeTable.FIELD_TEXT]);

			RationViewer viewer = new RationViewer();
			using (Host(viewer))
			{
				ClickTool(viewer, "打开定额", path);
				TreeView tree = All(viewer).OfType<TreeView>().First();
				DataGrid candidates = All(viewer).OfType<DataGrid>().First(g => g.Name == "_forSelectedGrid");
				DataGrid picked = All(viewer).OfType<DataGrid>().First(g => g.Name == "_selectedGrid");
				Assert.Equal("第一章", tree.Nodes[0].Nodes[0].Text);
				Assert.Empty(tree.Nodes[0].Nodes[0].Nodes); // items are listed, not shown as nodes

				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Application.DoEvents(); // the grid takes in its new rows
				Assert.Equal(2, ((DataView)candidates.DataSource).Count);

				// Both items are picked: Mono's grid takes in the rows added to an empty list only
				// from the second on, and the picked grid is clicked afterwards.
				ClickRow(candidates, 0);
				ClickRow(candidates, 1);
				ClickTool(viewer, "加入条目");
				ClickTool(viewer, "加入条目"); // items picked already are not added twice
				Assert.Equal(2, viewer.GetSelectedContext().Count);
				CyvaNo.ApplicationFramework.Budget.RationObject ration = viewer.GetSelectedRations().Cast<CyvaNo.ApplicationFramework.Budget.RationObject>().Single(r => r.Context.Symbol == "1-2");
				Assert.Equal(4.5, ration.GetResourceQuantity("G1"));

				ClickRow(picked, 0);
				ClickTool(viewer, "移除条目");
				Assert.Single(viewer.GetSelectedContext());
			}
		}

		[Fact]
		public void RoadFeesImportAddDeleteAndExport()
		{
			TableYLF table = new TableYLF();
			foreach (string symbol in new[] { "1003", "1035", "2011", "2020" })
				table.Rows.Add("M" + symbol, symbol, "机械" + symbol);
			table.AcceptChanges();
			string dir = TestRoot.NewFolder();
			string input = Path.Combine(dir, "卡车.csv");
			// Fields: symbol, fee, tax, fee measure, tax measure, months, shifts, total (not read).
			File.WriteAllLines(input, new[]
			{
				"1003,120,40,0.75,1,10,150,0",
				"1035,150,60,0.8,1,10,180",   // seven fields: skipped
				"9999,1,1,1,1,1,1,0",          // no such machine: skipped
				"2011,abc,30,1,1,12,250,0",    // a field that is no number counts 0
			});

			YLFControl control = new YLFControl();
			control.Initialize(table, "养路费");
			using (Host(control))
			{
				ClickTool(control, "导入文件", input);
				Assert.Equal("卡车", control.YLFName);
				DataRow truck = table.GetRowBySymbol("1003");
				Assert.Equal(new[] { "1003", "2011" }, table.GetRowsByFlat(1).Select(r => (string)r[TableYLF.FIELD_SYMBOL]).OrderBy(s => s));
				Assert.Equal((120 * 0.75 * 10 + 40) / 150, (double)truck[TableYLF.FIELD_SUM], 9);
				Assert.Equal(0.0, (double)table.GetRowBySymbol("2011")[TableYLF.FIELD_YLF]);

				// The add dialog lists the unused machines by symbol; the first is picked.
				ClickTool(control, "添加机械", null, dialog => All(dialog).OfType<DataGrid>().First().Select(0));
				Assert.Equal(1, table.GetRowBySymbol("1035")[TableYLF.FIELD_FLAT]);

				DataGrid grid = All(control).OfType<DataGrid>().First();
				DataView shown = (DataView)grid.DataSource;
				grid.Select(Enumerable.Range(0, shown.Count).First(i => (string)shown[i][TableYLF.FIELD_SYMBOL] == "2011"));
				ClickTool(control, "删除机械");
				Assert.Equal(0, table.GetRowBySymbol("2011")[TableYLF.FIELD_FLAT]);
				Assert.Equal(1.0, table.GetRowBySymbol("2011")[TableYLF.FIELD_TB]);

				string output = Path.Combine(dir, "out.csv");
				ClickTool(control, "导出文件", output);
				string[] lines = File.ReadAllLines(output);
				Assert.Equal(2, lines.Length);
				Assert.StartsWith("1003,120,40,0.75,1,10,150,6.26", lines.First(l => l.StartsWith("1003")));
			}
		}

		[Fact]
		public void CalculatorEvaluatesItsButtonsAndVariablesAndReportsErrors()
		{
			CalculatorControl.ValueTable values = new CalculatorControl.ValueTable();
			values.Rows.Add("A", "5");
			values.Rows.Add("B", "4");
			CalculatorControl calculator = new CalculatorControl();
			calculator.InitializeValueTable(values);
			string error = null;
			calculator.CalculateFailed += delegate(string s) { error = s; };
			using (Host(calculator))
			{
				Func<string, Button> button = text => All(calculator).OfType<Button>().First(b => b.Text == text);
				ListBox names = All(calculator).OfType<ListBox>().First();
				TextBox expression = All(calculator).OfType<TextBox>().First();

				button("0").PerformClick(); // no leading zero
				names.SelectedIndex = 0;
				Raise(names, "OnDoubleClick", EventArgs.Empty);
				button("+").PerformClick();
				button("*").PerformClick(); // no second operator
				button("2").PerformClick();
				button("0").PerformClick();
				Raise(names, "OnDoubleClick", EventArgs.Empty); // no name right after a number
				button("%").PerformClick();
				Assert.Equal("{A}+20%", expression.Text);
				button("=").PerformClick();
				Assert.Equal("5.2", expression.Text);
				Assert.Null(error);

				expression.Text = "{A}*(";
				button("=").PerformClick();
				Assert.NotNull(error);
				Assert.Equal("{A}*(", expression.Text);
			}

			// Square brackets group; a name with no value is an error.
			bool hasError = true;
			string message = null;
			Assert.Equal(18.0, CalculatorControl.Calculate(values, "[{A}+{B}]*2", ref hasError, ref message));
			Assert.False(hasError);
			CalculatorControl.Calculate(values, "{C}+1", ref hasError, ref message);
			Assert.True(hasError);
		}
	}
}
