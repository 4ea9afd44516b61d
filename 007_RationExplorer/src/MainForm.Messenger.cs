namespace RationExplorer
{
	public partial class MainForm
	{
		/// <summary>
		/// The popup that tells the user of errors (GetMessenger, Program.Application_ThreadException).
		/// </summary>
		private void CreateMessenger()
		{
			_notifier = new CyvaNo.CustomUI.TaskbarNotifier();
			_messenger = new CyvaNo.CustomUI.Messenger(_notifier);
		}
	}
}
