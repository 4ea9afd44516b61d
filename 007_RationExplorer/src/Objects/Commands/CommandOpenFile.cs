using System;
using System.Windows.Forms;
using CyvaNo.RoadBudgetApp.Data.Ration;

namespace RationExplorer.Objects.Commands
{
	/// <summary>
	/// 打开: asks for a ration file and shows it in the main window.
	/// </summary>
	public class CommandOpenFile : ICommandExecutor
	{
		internal const string FILE_FILTER = "定额文件 (*.xml)|*.xml|所有文件 (*.*)|*.*";

		private MainForm _parent = null;

		public CommandOpenFile(MainForm parent)
		{
			_parent = parent;
		}

		public void Execute()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = FILE_FILTER;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				Open(dialog.FileName);
			}
		}

		public void Open(string fileName)
		{
			RationFile file = new RationFile();
			file.LoadData(fileName);
			ShowFile(_parent, file, fileName);
		}

		/// <summary>Makes the file the window's document: tree and editors are loaded and the root
		/// node is selected. A file that can't be shown leaves the document as it was.</summary>
		internal static void ShowFile(MainForm parent, RationFile file, string fileName)
		{
			RationFile oldFile = parent.File;
			string oldFileName = parent.FileName;
			bool hadFile = parent.HasFile;
			if (hadFile)
				parent.SaveAllToFile();
			parent.File = file;
			parent.FileName = fileName;
			parent.HasFile = true;
			try
			{
				parent.SetData();
				parent.SetTopNode();
			}
			catch
			{
				parent.File = oldFile;
				parent.FileName = oldFileName;
				parent.HasFile = hadFile;
				if (hadFile)
				{
					parent.SetData();
					parent.SetTopNode();
				}
				throw;
			}
		}
	}
}
