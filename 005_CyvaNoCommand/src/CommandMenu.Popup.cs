using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CyvaNo.Command.Common;
using CyvaNo.Command.Win32;

namespace CyvaNo.Command
{
	/// <summary>
	/// The menu's defaults, and TrackPopupMenu, which lays the commanders out, shows the menu
	/// window and runs the menu's message loop until a commander is chosen or the menu is
	/// dismissed. The window and the loop are Win32's (user32/gdi32).
	/// </summary>
	public partial class CommandMenu
	{
		#region Constructor
		public CommandMenu()
		{
			// Private messages of the menu window.
			WM_DISMISS = (int)WindowMessages.WM_USER + 1;
			WM_OPERATECHILDMENU = (int)WindowMessages.WM_USER + 2;

			_commanders = new CommanderCollection();
			_itemRegions = new Hashtable();

			_animate = CyvaNo.Command.Common.Animate.System;
			_animateStyle = AnimateFlags.AW_BLEND;
			_animateTime = 150;
			_expansionDelay = 400;
			_expansionDelayGap = 100;
			_showCheckColomn = false;
			_showInfrequent = false;
			_showShortcut = true;

			// Gaps are ordered left, top, right, bottom; the extra band's are top, right, bottom,
			// left, in the turned caption's box.
			_regionGap = new int[4] { 1, 1, 1, 1 };
			_extraRegionGap = new int[4] { 2, 2, 2, 2 };
			_itemsRegionGap = new int[4] { 1, 1, 1, 1 };
			_itemGap = new int[4] { 1, 1, 1, 1 };
			_checkGap = new int[4] { 2, 2, 2, 2 };
			_imageGap = new int[4] { 3, 2, 3, 2 };
			_textGap = new int[4] { 6, 2, 6, 2 };
			_shortcutGap = new int[4] { 12, 2, 6, 2 };
			_expansionGap = new int[4] { 2, 2, 2, 2 };
			_shadowWidth = 4;
			_shadowHeight = 4;

			_font = SystemInformation.MenuFont;
			_extraFont = new Font(_font, FontStyle.Bold);
			_extraText = string.Empty;
			_backColor = SystemColors.Control;
			_foreColor = SystemColors.MenuText;
			_extraBackColor = SystemColors.ControlDark;
			_extraForeColor = SystemColors.HighlightText;
			_highlightColor = SystemColors.Highlight;

			_dismissTimer = new Timer();
			_dismissTimer.Tick += new EventHandler(OnDismissTimerExpire);
			_operateTimer = new Timer();
			_operateTimer.Tick += new EventHandler(OnOperateTimerExpire);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Shows the commanders as a popup beside parentRect (below it for Horizontal, to its right
		/// for Vertical) and returns the chosen commander, or null when the menu was dismissed.
		/// </summary>
		public Commander TrackPopupMenu(CommandBar parentBar, CommandMenu parentMenu, Rectangle parentRect, Direction direction, CommanderCollection commanders)
		{
			_parentBar = parentBar;
			_parentMenu = parentMenu;
			_parentRect = parentRect;
			_direction = direction;
			_commanders = commanders;

			Size size = MeasureRegions();
			_popupPoint = direction == Direction.Horizontal ? AjustLocationForHor(new Rectangle(Point.Empty, size), parentRect) : AjustLocationForVer(new Rectangle(Point.Empty, size), parentRect);
			// The regions are kept in screen coordinates.
			_region = new Rectangle(_popupPoint, size);
			_extraRegion.Offset(_popupPoint);
			_itemsRegion.Offset(_popupPoint);
			foreach (Commander c in new ArrayList(_itemRegions.Keys))
			{
				Rectangle rect = (Rectangle)_itemRegions[c];
				rect.Offset(_popupPoint);
				_itemRegions[c] = rect;
			}

			CreateParams cp = CreateParams;
			cp.X = _region.X;
			cp.Y = _region.Y;
			cp.Width = _region.Width;
			cp.Height = _region.Height;
			CreateHandle(cp);
			ShowWindow();
			ProcessMessage();

			_dismissTimer.Stop();
			_operateTimer.Stop();
			foreach (Commander c in _commanders)
			{
				c.Selected = false;
			}
			DestroyHandle();
			if (_parentMenu != null && _parentMenu._childMenu == this)
			{
				_parentMenu._childMenu = null;
			}
			return _returnCommander;
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Stores the extra band, the items region and each visible commander's row in client
		/// coordinates, all rows as wide as the widest; returns the window size, shadow included.
		/// </summary>
		protected Size MeasureRegions()
		{
			_itemRegions.Clear();
			int width = 0;
			int height = 0;
			int extraWidth = 0;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				foreach (Commander c in _commanders)
				{
					if (!c.Visible)
						continue;
					Rectangle rect = MeasureCommander(g, c);
					_itemRegions[c] = new Rectangle(0, height, rect.Width, rect.Height);
					width = Math.Max(width, rect.Width);
					height += rect.Height;
				}
				if (_extraText != null && _extraText.Length > 0)
				{
					extraWidth = (int)Math.Ceiling(g.MeasureString(_extraText, _extraFont).Height) + _extraRegionGap[0] + _extraRegionGap[2];
				}
			}
			int itemsHeight = _itemsRegionGap[1] + height + _itemsRegionGap[3];
			_extraRegion = new Rectangle(_regionGap[0], _regionGap[1], extraWidth, itemsHeight);
			_itemsRegion = new Rectangle(_extraRegion.Right, _regionGap[1], _itemsRegionGap[0] + width + _itemsRegionGap[2], itemsHeight);
			foreach (Commander c in new ArrayList(_itemRegions.Keys))
			{
				Rectangle rect = (Rectangle)_itemRegions[c];
				_itemRegions[c] = new Rectangle(_itemsRegion.X + _itemsRegionGap[0], _itemsRegion.Y + _itemsRegionGap[1] + rect.Y, width, rect.Height);
			}
			return new Size(_itemsRegion.Right + _regionGap[2] + _shadowWidth, _itemsRegion.Bottom + _regionGap[3] + _shadowHeight);
		}
		#endregion

		#region Window Message Handler
		/// <summary>
		/// The pointer left the menu: a pending sub-menu does not open, and the highlight goes
		/// unless a sub-menu is open.
		/// </summary>
		protected void OnWM_MOUSELEAVE()
		{
			_mouseOver = false;
			_operateTimer.Stop();
			if (_childMenu == null && _trackCommander != null)
			{
				SwitchSelection(_trackCommander, null);
			}
		}
		#endregion
	}
}
