using System;
using System.Data;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.RoadBudgetApp.Data.Ration;
using RationExplorer.Controls;

namespace RationExplorer.Objects.Commands
{
	/// <summary>
	/// Runs after a node has left the tree: removes the class and item rows of the node and of all
	/// the nodes below it, with the items' resource relations.
	/// </summary>
	public class CommandDeleteNode : ICommandExecutor
	{
		private MainForm _parent = null;
		private TreeNodeEx _node = null;

		public CommandDeleteNode(MainForm parent, TreeNodeEx node)
		{
			_parent = parent;
			_node = node;
		}

		public void Execute()
		{
			DeleteRows(_node);
		}

		private void DeleteRows(TreeNodeEx node)
		{
			RationFile file = _parent.File;
			if (node.Type == NodeType.ClassNode)
			{
				RemoveRow(file.GetClassTable(), node.ID);
			}
			else if (node.Type == NodeType.PageNode)
			{
				RemoveRow(file.GetContextTable(), node.ID);
				file.GetRelationTable().RemoveRelatons(node.ID);
			}

			foreach (TreeNode child in node.Nodes)
			{
				DeleteRows(child as TreeNodeEx);
			}
		}

		private static void RemoveRow(DataTable table, string id)
		{
			DataRow row = table.Rows.Find(id);
			if (row != null)
			{
				table.Rows.Remove(row);
			}
		}
	}
}
