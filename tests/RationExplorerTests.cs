/*
 * Drives the RationExplorer main window in-process to check that its editing jobs reach the
 * RationFile. The helpers show a MainForm, create a new file from the System.Data.xml schema under
 * TestRoot, read private fields by reflection, and add tree nodes the way the tree control does
 * after its add dialog. Tests then edit through the editors' text boxes, run the save, open and
 * delete commands, and reopen saved files in a second window to check what was stored. Answer runs
 * a timer that closes the modal dialogs a command brings up, so Close can be tested without a
 * user.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.RoadBudgetApp.Data.Ration;
using RationExplorer;
using RationExplorer.Controls;
using RationExplorer.Objects;
using RationExplorer.Objects.Commands;
using Xunit;

namespace RoadBudget.Tests
{
	/// <summary>
	/// The jobs of the RationExplorer window, driven through MainForm and its commands below the
	/// dialogs (the tree toolbar's add dialogs are stood for by what the tree does after them).
	/// </summary>
	public class RationExplorerTests
	{
		internal static T Field<T>(object owner, string name)
		{
			// Reads a private instance field. A wrong name makes GetField return null, and the
			// test then fails with a NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants and takes the first match. It throws when no control has
			// that name.
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>A shown window: the tree selects nodes (and so opens the editors) once it has
		/// its handle.</summary>
		internal static MainForm Shown()
		{
			MainForm form = new MainForm();
			form.Show();
			return form;
		}

		internal static MainForm NewFile()
		{
			MainForm form = Shown();
			// The new file is built from the System.Data.xml schema under the test root's Lib
			// folder.
			new CommandNewFile(form, Path.Combine(TestRoot.Path, "Lib", "System.Data.xml")).Execute();
			return form;
		}

		internal static RationTree Tree(MainForm form)
		{
			return Field<RationTreeControl>(form, "_tree").GetTreeObject();
		}

		/// <summary>What the tree control does once the add dialog is confirmed.</summary>
		internal static TreeNodeEx Add(MainForm form, TreeNode parent, string text, int type)
		{
			RationTreeControl control = Field<RationTreeControl>(form, "_tree");
			TreeNodeEx node = new TreeNodeEx();
			node.Text = text;
			node.Type = type;
			parent.Nodes.Add(node);
			// The node must already be in the tree when OnAfterAddNode runs. Selecting it
			// afterwards makes the form switch to that node's editor, so the text boxes used next
			// belong to the new node.
			typeof(RationTreeControl).GetMethod("OnAfterAddNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { node });
			control.GetTreeObject().SelectedNode = node;
			return node;
		}

		[Fact]
		public void ANewFileWithClassesItemsAndResourcesIsSavedAndOpenedAgain()
		{
			string path = Path.Combine(TestRoot.NewFolder(), "定额.xml");
			using (MainForm form = NewFile())
			{
				TreeNodeEx root = (TreeNodeEx)Tree(form).Nodes[0];
				Assert.Equal(NodeType.BaseNode, root.Type);
				// A new file starts with its base node selected, so the head editor is the one
				// showing.
				Assert.Same(root, Tree(form).SelectedNode);
				Find<TextBox>(Field<RationHead>(form, "_headEditor"), "_company").Text = "公路所";

				TreeNodeEx first = Add(form, root, "第一章", NodeType.ClassNode);
				// The notes go to 第一章, the class selected by Add.
				Find<TextBox>(Field<RationClassEditor>(form, "_classEditor"), "_notes").Text = "路基";
				TreeNodeEx second = Add(form, root, "第二章", NodeType.ClassNode);
				TreeNodeEx item = Add(form, first, "1-1-1", NodeType.PageNode);
				RationEditor editor = Field<RationEditor>(form, "_editor");
				Find<TextBox>(editor, "_title").Text = "人工挖土方";
				Find<TextBox>(editor, "_unit").Text = "1000m3";
				Find<TextBox>(editor, "_symbol").Text = "1-1-2";
				// Typing a new symbol renames the tree node at once.
				Assert.Equal("1-1-2", item.Text);

				DataRow labour = new ResourceManageForm(form.File).AddResource("1", "人工", "工日", 49.2, "人工");
				// The item view is refreshed so the editor knows the new resource before its
				// quantity is set.
				form.RefreshCurrentRationItem();
				editor.SetResource(labour["GUID"].ToString(), 181.1);
				// Moving 第二章 above 第一章 is checked after reopening.
				second.MoveUp();
				new CommandSaveFile(form).Save(path);
			}

			using (MainForm form = Shown())
			{
				new CommandOpenFile(form).Open(path);
				TreeNode root = Tree(form).Nodes[0];
				Assert.Equal(new[] { "第二章", "第一章" }, new[] { root.Nodes[0].Text, root.Nodes[1].Text });
				Assert.Equal("1-1-2", root.Nodes[1].Nodes[0].Text);
				Assert.Equal("公路所", form.File.GetHeadTable().Rows[0]["Company"]);
				Assert.IsType<DateTime>(form.File.GetHeadTable().Rows[0]["Date"]);
				// Notes are found by the class node's ID, which is the class table's key.
				Assert.Equal("路基", form.File.GetClassTable().Rows.Find(((TreeNodeEx)root.Nodes[1]).ID)["Notes"]);
				CyvaNo.ApplicationFramework.Budget.RationObject ration = form.File.GetObjectBySymbol("1-1-2");
				Assert.Equal("人工挖土方", ration.Context.Name);
				Assert.Equal("1000m3", ration.Context.Unit);
				// The resource quantity is reached through the ration found by its symbol.
				Assert.Equal(181.1, ration.GetResourceQuantity(form.File.GetResourceTable().Rows[0]["GUID"].ToString()));
			}
		}

		/// <summary>Gives each modal dialog that comes up the next result, half a second after it
		/// shows (Mono's file dialog deadlocks when closed while it still makes thumbnails).</summary>
		private static Timer Answer(params DialogResult[] results)
		{
			// A WinForms Timer ticks on the UI thread, which keeps running inside a modal loop, so
			// the ticks reach the dialog.
			Timer timer = new Timer();
			int answered = 0, ticks = 0;
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal)
						dialog = f;
				// Ticks are counted only while a modal form is open. Five ticks of 100 ms give the
				// half second.
				if (dialog == null || ++ticks < 5)
					return;
				ticks = 0;
				// Setting DialogResult closes the modal form. The count is reset so the next
				// dialog waits its own half second.
				dialog.DialogResult = results[answered++];
				if (answered == results.Length)
					timer.Stop();
			};
			timer.Start();
			return timer;
		}

		[Fact]
		public void AClosingWhoseSaveIsCancelledKeepsTheWindowAndItsFile()
		{
			using (MainForm form = NewFile())
			{
				RationFile file = form.File;
				Add(form, Tree(form).Nodes[0], "第一章", NodeType.ClassNode);
				// Yes answers the save prompt and Cancel closes the save-as dialog, so the close
				// is abandoned.
				using (Answer(DialogResult.Yes, DialogResult.Cancel))
					form.Close();
				Assert.True(form.Visible);
				Assert.Same(file, form.File);
				Assert.Equal("第一章", Tree(form).Nodes[0].Nodes[0].Text);
			}
		}

		[Fact]
		public void AFileThatIsNotARationFileLeavesTheOpenOneAsItWas()
		{
			string folder = TestRoot.NewFolder();
			string path = Path.Combine(folder, "定额.xml"), foreign = Path.Combine(folder, "其他.xml");
			File.WriteAllText(foreign, "<root><item>1</item></root>");
			using (MainForm form = NewFile())
			{
				// Saving first gives the form a FileName, which the failed open must not change.
				new CommandSaveFile(form).Save(path);
				RationFile file = form.File;
				Add(form, Tree(form).Nodes[0], "第一章", NodeType.ClassNode);

				// Opening a foreign XML file throws, and the form keeps its file, its name and the
				// unsaved node.
				Assert.ThrowsAny<Exception>(() => new CommandOpenFile(form).Open(foreign));
				Assert.Same(file, form.File);
				Assert.Equal(path, form.FileName);
				Assert.Equal("第一章", Tree(form).Nodes[0].Nodes[0].Text);
				// The save goes to the form's own path. The check that follows shows the foreign
				// file was not overwritten.
				new CommandSaveFile(form).Execute();
			}
			Assert.Equal("<root><item>1</item></root>", File.ReadAllText(foreign));
			using (MainForm form = Shown())
			{
				new CommandOpenFile(form).Open(path);
				Assert.Equal("第一章", Tree(form).Nodes[0].Nodes[0].Text);
			}
		}

		[Fact]
		public void DeletingAClassTakesItsItemsAndTheirRelations()
		{
			using (MainForm form = NewFile())
			{
				TreeNode root = Tree(form).Nodes[0];
				TreeNodeEx doomed = Add(form, root, "第一章", NodeType.ClassNode);
				TreeNodeEx section = Add(form, doomed, "第一节", NodeType.ClassNode);
				TreeNodeEx item = Add(form, section, "1-1-1", NodeType.PageNode);
				TreeNodeEx kept = Add(form, root, "第二章", NodeType.ClassNode);
				TreeNodeEx other = Add(form, kept, "2-1-1", NodeType.PageNode);
				RationFile file = form.File;
				file.GetRelationTable().AddRelation(item.ID, "R1", 1);
				file.GetRelationTable().AddRelation(other.ID, "R1", 2);

				// The tree node is taken out first, and then the command removes its data.
				doomed.Remove();
				new CommandDeleteNode(form, doomed).Execute();

				// Deleting the class also removes the nested class, the item's context and the
				// item's relation. The other chapter keeps its item and relation.
				Assert.Null(file.GetClassTable().Rows.Find(doomed.ID));
				Assert.Null(file.GetClassTable().Rows.Find(section.ID));
				Assert.Null(file.GetContextTable().Rows.Find(item.ID));
				Assert.NotNull(file.GetClassTable().Rows.Find(kept.ID));
				Assert.NotNull(file.GetContextTable().Rows.Find(other.ID));
				Assert.Equal(other.ID, file.GetRelationTable().Rows[0]["LKEY"]);
				Assert.Equal(1, file.GetRelationTable().Rows.Count);
			}
		}

		[Fact]
		public void AResourceAnItemUsesCannotBeDeleted()
		{
			RationFile file = new RationFile();
			ResourceManageForm dialog = new ResourceManageForm(file);
			DataRow used = dialog.AddResource("1", "人工", "工日", 49.2, "人工");
			DataRow unused = dialog.AddResource("2", "水泥", "t", 320, "材料");
			file.GetRelationTable().AddRelation("I1", used["GUID"].ToString(), 3);

			// A resource that appears in a relation is refused. One that no relation uses is
			// deleted.
			Assert.False(dialog.DeleteResource(used));
			Assert.True(dialog.DeleteResource(unused));
			Assert.Equal(new object[] { used["GUID"] }, new object[] { file.GetResourceTable().Rows[0]["GUID"] });
			Assert.Equal(1, file.GetResourceTable().Rows.Count);
		}

		[Fact]
		public void AnItemShowsItsBasePriceSplitIntoLabourMaterialAndMachine()
		{
			using (MainForm form = NewFile())
			{
				Add(form, Tree(form).Nodes[0], "1-1-1", NodeType.PageNode);
				RationEditor editor = Field<RationEditor>(form, "_editor");
				ResourceManageForm dialog = new ResourceManageForm(form.File);
				DataRow labour = dialog.AddResource("1", "人工", "工日", 50, "人工");
				editor.SetResource(labour["GUID"].ToString(), 2);
				editor.SetResource(dialog.AddResource("2", "水泥", "t", 10, "材料")["GUID"].ToString(), 3.5);
				editor.SetResource(dialog.AddResource("3", "压路机", "台班", 200, "机械")["GUID"].ToString(), 0.25);
				Label fee = Find<Label>(editor, "_fee");
				// Each share is price × quantity: 50 × 2 = 100, 10 × 3.5 = 35 and 200 × 0.25 = 50,
				// for a total of 185.
				Assert.StartsWith("定额基价：185.00", fee.Text);
				Assert.Contains("人工费：100.00", fee.Text);
				Assert.Contains("材料费：35.00", fee.Text);
				Assert.Contains("机械费：50.00", fee.Text);

				labour["定额价"] = 60.0;
				// After labour's price is raised to 60 and the view refreshed, labour is 120 and
				// the total is 120 + 35 + 50 = 205.
				form.RefreshCurrentRationItem();
				Assert.StartsWith("定额基价：205.00", fee.Text);
			}
		}
	}
}
