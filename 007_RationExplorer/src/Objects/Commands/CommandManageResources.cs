using System;
using System.Windows.Forms;

namespace RationExplorer.Objects.Commands
{
	/// <summary>
	/// 工料机管理: opens the dialog over the file's resource table, then refreshes the item shown.
	/// </summary>
	public class CommandManageResources : ICommandExecutor
	{
		private MainForm _parent = null;

		public CommandManageResources(MainForm parent)
		{
			_parent = parent;
		}

		public void Execute()
		{
			if (_parent.File == null)
				return;

			using (ResourceManageForm form = new ResourceManageForm(_parent.File))
			{
				form.ShowDialog(_parent);
			}
			_parent.RefreshCurrentRationItem();
		}
	}
}
