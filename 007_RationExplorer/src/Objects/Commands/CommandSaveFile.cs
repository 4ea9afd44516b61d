using System;
using System.Windows.Forms;

namespace RationExplorer.Objects.Commands
{
	/// <summary>
	/// 保存: writes the tree and the editors back into the file and saves it; a file that has no
	/// name yet asks for one.
	/// </summary>
	public class CommandSaveFile : ICommandExecutor
	{
		private MainForm _parent = null;

		public CommandSaveFile(MainForm parent)
		{
			_parent = parent;
		}

		public void Execute()
		{
			if (_parent.File == null)
				return;

			string fileName = _parent.FileName;
			if (fileName == string.Empty)
			{
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = CommandOpenFile.FILE_FILTER;
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				fileName = dialog.FileName;
			}
			Save(fileName);
		}

		public void Save(string fileName)
		{
			_parent.SaveAllToFile();
			_parent.File.SaveData(fileName);
			_parent.FileName = fileName;
		}
	}
}
