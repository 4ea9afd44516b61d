using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyvaNo.Command
{
	/// <summary>
	/// A command shown on a command bar or in a command menu. The text "-" makes it a separator;
	/// sub-commanders open as a popup menu; Click is raised when the command is chosen.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	[DefaultProperty("Text")]
	[DefaultEvent("Click")]
	public class Commander : Component
	{
		private string _text = string.Empty;
		private Image _image;
		private ImageList _imageList;
		private int _imageIndex = -1;
		private bool _enabled = true;
		private bool _visible = true;
		private bool _checked;
		private bool _selected;
		private bool _dropDown;
		private Shortcut _shortcut = Shortcut.None;
		private Font _font;
		private static readonly Font _menuFont = SystemInformation.MenuFont;
		private CommanderCollection _commanders = new CommanderCollection();

		public event EventHandler Click;

		public string Text
		{
			get { return _text; }
			set { _text = value == null ? string.Empty : value; }
		}

		public Image Image
		{
			get { return _image; }
			set { _image = value; }
		}

		public ImageList ImageList
		{
			get { return _imageList; }
			set { _imageList = value; }
		}

		[DefaultValue(-1)]
		public int ImageIndex
		{
			get { return _imageIndex; }
			set { _imageIndex = value; }
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		[DefaultValue(false)]
		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; }
		}

		/// <summary>Set by the bar or menu while the commander is hot-tracked.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get { return _selected; }
			set { _selected = value; }
		}

		/// <summary>On a bar, shows an arrow part that opens the sub-commanders, while the rest clicks.</summary>
		[DefaultValue(false)]
		public bool DropDown
		{
			get { return _dropDown; }
			set { _dropDown = value; }
		}

		/// <summary>
		/// The character after the first single '&amp;' of the text, in upper case as the menu
		/// compares it with the virtual-key code; '\0' if none.
		/// </summary>
		[Browsable(false)]
		public char Mnemonic
		{
			get
			{
				for (int i = 0; i < _text.Length - 1; i++)
				{
					if (_text[i] != '&')
						continue;
					if (_text[i + 1] != '&')
						return char.ToUpperInvariant(_text[i + 1]);
					i++;
				}
				return '\0';
			}
		}

		[DefaultValue(Shortcut.None)]
		public Shortcut Shortcut
		{
			get { return _shortcut; }
			set { _shortcut = value; }
		}

		/// <summary>The menu font unless one is set.</summary>
		public Font Font
		{
			get { return _font != null ? _font : _menuFont; }
			set { _font = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CommanderCollection Commanders
		{
			get { return _commanders; }
		}

		/// <summary>Raises Click; the bar and the menus call it for the chosen commander.</summary>
		public virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}
	}
}
