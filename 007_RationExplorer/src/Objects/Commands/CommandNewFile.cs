using System;
using System.Data;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Data.Ration;
using RationExplorer.Controls;

namespace RationExplorer.Objects.Commands
{
	/// <summary>
	/// 新建: starts a ration file from the extension file (Lib\System.Data.xml) and gives it the
	/// root node with the head row of the same ID that selecting the root needs.
	/// </summary>
	public class CommandNewFile : ICommandExecutor
	{
		private MainForm _parent = null;
		private string _extensionFile = string.Empty;

		public CommandNewFile(MainForm parent, string extensionFile)
		{
			_parent = parent;
			_extensionFile = extensionFile;
		}

		public void Execute()
		{
			RationFile file = new RationFile();
			file.LoadData(_extensionFile);

			string id = Guid.NewGuid().ToString();
			string title = "新建定额文件";
			DataRow node = file.GetTreeTable().NewRow();
			node[TreeTable.FIELD_ID] = id;
			node[TreeTable.FIELD_PARENTID] = "-1";
			node[TreeTable.FIELD_TEXT] = title;
			node[TreeTable.FIELD_INDEX] = 0;
			node[TreeTable.FIELD_TAG] = string.Empty;
			node[TreeTable.FIELD_TYPE] = NodeType.BaseNode;
			file.GetTreeTable().Rows.Add(node);

			DataRow head = file.GetHeadTable().NewRow();
			head[RationHeadTable.FIELD_ID] = id;
			head[RationHeadTable.FIELD_TITLE] = title;
			head[RationHeadTable.FIELD_DATE] = DateTime.Now;
			file.GetHeadTable().Rows.Add(head);

			// A new file has no name yet: the first save asks for one.
			CommandOpenFile.ShowFile(_parent, file, string.Empty);
		}
	}
}
