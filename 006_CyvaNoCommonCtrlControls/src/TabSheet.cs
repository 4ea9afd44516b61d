using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyvaNo.CommonCtrl.Controls
{
	/// <summary>
	/// A page of a TabWidget. The widget gives every sheet its page area and draws a tab for each
	/// visible one; the selected sheet is brought in front of the others.
	/// </summary>
	[ToolboxItem(false)]
	public class TabSheet : Panel
	{
		/// <summary>
		/// The widget hosting this sheet, set when the sheet is added and cleared when it is
		/// removed.
		/// </summary>
		internal TabWidget _tabWidget;

		private bool _selected;
		private int _imageIndex = -1;
		private string _toolTipText = string.Empty;

		public TabSheet()
		{
		}

		public TabSheet(string text)
		{
			Text = text;
		}

		[Browsable(false)]
		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				if (_selected)
				{
					BringToFront();
				}
			}
		}

		/// <summary>
		/// The tab's image in the widget's ImageList; -1 for none.
		/// </summary>
		[DefaultValue(-1)]
		public int ImageIndex
		{
			get { return _imageIndex; }
			set
			{
				_imageIndex = value;
				UpdateTab();
			}
		}

		/// <summary>
		/// Shown over the tab; an empty text shows the sheet's Text instead.
		/// </summary>
		[DefaultValue("")]
		public string ToolTipText
		{
			get { return _toolTipText; }
			set { _toolTipText = value == null ? string.Empty : value; }
		}

		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			UpdateTab();
			base.OnTextChanged(e);
		}

		/// <summary>
		/// The tab is measured from the text and image, so it is laid out again when they change.
		/// </summary>
		private void UpdateTab()
		{
			if (_tabWidget != null)
			{
				_tabWidget.Update();
			}
		}
	}
}
