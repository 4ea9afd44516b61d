using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CyvaNo.CommonCtrl.Controls
{
	/// <summary>
	/// Design-time support for TabWidget: only tab sheets may be dropped on the widget itself.
	/// </summary>
	public class TabWidgetDesigner : ParentControlDesigner
	{
		public override bool CanParent(Control control)
		{
			return control is TabSheet;
		}
	}
}
