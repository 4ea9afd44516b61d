using System.Windows.Forms;

namespace CyvaNo.CommonCtrl.Controls.OptionWidget
{
	/// <summary>
	/// A page of an OptionWidget, shown in the panel when the tree node it is mapped to is
	/// selected.
	/// </summary>
	public class OptionSheet : UserControl
	{
	}
}
