// Stand-in for the maker's CyvaNo.CustomUI library, which is not part of this repository:
// hands a message to the user through a TaskbarNotifier popup.
namespace CyvaNo.CustomUI
{
	public class Messenger
	{
		private readonly TaskbarNotifier _notifier;

		public Messenger(TaskbarNotifier notifier)
		{
			_notifier = notifier;
		}

		/// <summary>Pops the message up: show, stay and hide times are in ms.</summary>
		public void CallAssistant(string title, string text, int timeToShow, int timeToStay, int timeToHide)
		{
			_notifier.Show(title, text, timeToShow, timeToStay, timeToHide);
		}
	}
}
