using System;
using System.Windows.Forms;

namespace ControlsExample
{
	/// <summary>
	/// A host for the suite's controls: the command bar (005), the tab and option widgets (006)
	/// and 008's ration viewer, road-fee table and calculator, each opened in a sheet.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
