/*
 * Runs a popup command menu as a bare native window with its own modal message loop, as one link
 * in a chain of nested menus that may hang off a command bar. ProcessMessage waits for and peeks
 * at every message in the thread queue, handles mouse, cursor and key messages itself, then drops,
 * dispatches or leaves each one queued. Selection lives in _trackCommander and changes through
 * SwitchSelection. Two one-shot timers close a stale submenu and then post WM_OPERATECHILDMENU,
 * which reaches OnOperateChildMenu. Choosing a leaf item stores it in _returnCommander, posts
 * WM_DISMISS down to any child and sets _exitLoop. Painting, measuring and opening submenus are
 * virtual hooks, and layered windows are redrawn by pushing a whole bitmap through
 * UpdateLayeredWindow.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CyvaNo.Command.Common;
using CyvaNo.Command.Win32;

namespace CyvaNo.Command
{
	public partial class CommandMenu : NativeWindow
	{
		
		#region Private variables
		/// <summary>
		/// Used as the window caption in CreateParams.
		/// </summary>
		private const string COMMANMENU_CLASSNAME = "CommandMenu";
		protected Animate _animate;
		protected AnimateFlags _animateStyle;
		protected int _animateTime;
		protected CommanderCollection _commanders;
		protected int _expansionDelay;
		protected int _expansionDelayGap;
		protected bool _showCheckColomn;
		protected bool _showInfrequent;
		protected bool _showShortcut;
		/// <summary>
		/// Set once in the static constructor; it picks WS_EX_LAYERED in CreateParams and the
		/// bitmap-push drawing path in ShowWindow and SwitchSelection.
		/// </summary>
		protected static bool _supportLayered;
		/// <summary>
		/// Shared by all menus and loaded once, before the first instance is used, as a strip of 16
		/// by 16 images.
		/// </summary>
		protected static ImageList _innerImages;
		
		protected int[] _regionGap;
		protected int[] _extraRegionGap;
		protected int[] _itemsRegionGap;
		protected int[] _itemGap;
		protected int[] _checkGap;
		protected int[] _imageGap;
		protected int[] _textGap;
		protected int[] _shortcutGap;
		protected int[] _expansionGap;
		
		/// <summary>
		/// Size of the shadow strip along the right and bottom edges; it is counted inside _region
		/// and subtracted from it wherever the menu body is hit-tested.
		/// </summary>
		protected int _shadowWidth;
		protected int _shadowHeight;

		/// <summary>
		/// Screen rectangle of the whole menu, shadow included, compared directly with screen
		/// points from MousePositionToScreen.
		/// </summary>
		protected Rectangle _region;
		protected Rectangle _extraRegion;
		protected Rectangle _itemsRegion;
		/// <summary>
		/// Values are Rectangles in screen coordinates, converted by ScreenToClient before drawing
		/// and compared with screen points on mouse move; an item with no entry makes the unboxing
		/// cast throw.
		/// </summary>
		protected Hashtable _itemRegions; // of the Commander instances
		protected Rectangle _checkRect;
		protected Rectangle _imageRect;
		protected Rectangle _textRect;
		protected Rectangle _shortcutRect;
		protected Rectangle _expansionRect;

		private Point _popupPoint;
		/// <summary>
		/// Last screen point handled by OnWM_MOUSEMOVE, so repeated moves to the same point do not
		/// reselect or restart timers.
		/// </summary>
		private Point _lastMousePos;

		protected Font _font;
		protected Font _extraFont;
		protected string _extraText;
		protected Color _backColor;
		protected Color _extraBackColor;
		protected Color _foreColor;
		protected Color _extraForeColor;
		protected Color _highlightColor;

		/// <summary>
		/// Parent menus and the bar are walked upward to route mouse input, and the child is
		/// dismissed downward.
		/// </summary>
		protected CommandMenu _parentMenu;
		protected CommandMenu _childMenu;
		protected CommandBar _parentBar;
		protected Rectangle _parentRect;
		protected Direction _direction;

		/// <summary>
		/// Item currently highlighted; ProcessMessage clears it at the start of each run.
		/// </summary>
		protected Commander _trackCommander;
		
		protected int _returnKey;
		/// <summary>
		/// Item chosen by Enter, a click or a mnemonic; a parent also writes it into its child
		/// before posting WM_DISMISS.
		/// </summary>
		protected Commander _returnCommander;

		/// <summary>
		/// Checked before each peek, so setting it from any handler stops the loop once the current
		/// message is finished.
		/// </summary>
		protected bool _exitLoop;
		protected bool _mouseOver;
		/// <summary>
		/// One-shot timers, since each expiry handler stops its own timer. The dismiss timer closes
		/// a stale child; the operate timer posts WM_OPERATECHILDMENU.
		/// </summary>
		protected Timer _dismissTimer;
		protected Timer _operateTimer;

		/// <summary>
		/// Ids of the menu's own dismiss and open-child messages, which menus of the chain send and
		/// post to each other.
		/// </summary>
		protected readonly int WM_DISMISS;
		protected readonly int WM_OPERATECHILDMENU;
		#endregion

		#region Static constructor
		static CommandMenu()
		{
			// GetVersionPresent returns null when the feature is absent, so _supportLayered is
			// false on systems without layered windows.
			_supportLayered = OSFeature.Feature.GetVersionPresent( OSFeature.LayeredWindows ) != null;

			_innerImages = ResourceHelper.LoadBitmapStrip(typeof(Commander), "CyvaNo.Command.Resx.Command.bmp", new Size(16, 16), new Point(0, 0));
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Read by ShowWindow only on the layered path; System follows the user's menu animation
		/// setting.
		/// </summary>
		public CyvaNo.Command.Common.Animate Animate
		{
			get
			{
				return _animate;
			}
			set
			{
				if (_animate != value)
				{
					_animate = value;
				}
			}
		}

		/// <summary>
		/// Milliseconds handed to AnimateWindow.
		/// </summary>
		public int AnimateTime
		{
			get
			{
				return _animateTime;
			}
			set
			{
				if (_animateTime != value)
				{
					_animateTime = value;
				}
			}
		}

		public AnimateFlags AnimateStyle
		{
			get
			{
				return _animateStyle;
			}
			set
			{
				if (_animateStyle != value)
				{
					_animateStyle = value;
				}
			}
		}

		/// <summary>
		/// Returns the held collection itself, so callers edit the items in place.
		/// </summary>
		public CommanderCollection Commanders
		{
			get
			{
				return _commanders;
			}
		}

		public bool ShowCheckColumn
		{
			get
			{
				return _showCheckColomn;
			}
			set
			{
				if (_showCheckColomn != value)
				{
					_showCheckColomn = value;
				}
			}
		}
		
		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				if (_font != value)
				{
					_font = value;
				}
			}
		}
		
		public Font ExtraFont
		{
			get
			{
				return _extraFont;
			}
			set
			{
				if (_extraFont != value)
				{
					_extraFont = value;
				}
			}
		}

		public string ExtraText
		{
			get
			{
				return _extraText;
			}
			set
			{
				if (_extraText != value)
				{
					_extraText = value;
				}
			}
		}
		
		public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				if (_backColor != value)
				{
					_backColor = value;
				}
			}
		}

		public Color ExtraBackColor
		{
			get
			{
				return _extraBackColor;
			}
			set
			{
				if (value != _extraBackColor)
				{
					_extraBackColor = value;
				}
			}
		}

		public Color ForeColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				if (_foreColor != value)
				{
					_foreColor = value;
				}
			}
		}

		public Color ExtraForeColor
		{
			get
			{
				return _extraForeColor;
			}
			set
			{
				if (_extraForeColor != value)
				{
					_extraForeColor = value;
				}
			}
		}

		public Color HighlightColor
		{
			get
			{
				return _highlightColor;
			}
			set
			{
				if (_highlightColor != value)
				{
					_highlightColor = value;
				}
			}
		}

		public Rectangle Region
		{
			get
			{
				return _region;
			}
		}

		public int ShadowWidth
		{
			get
			{
				return _shadowWidth;
			}
			set
			{
				if (_shadowWidth != value)
				{
					_shadowWidth = value;
				}
			}
		}

		public int ShadowHeight
		{
			get
			{
				return _shadowHeight;
			}
			set
			{
				if (_shadowHeight != value)
				{
					_shadowHeight = value;
				}
			}
		}

		public bool ShowInfrequent
		{
			get
			{
				return _showInfrequent;
			}
			set
			{
				if (_showInfrequent != value)
				{
					_showInfrequent = value;
				}
			}
		}

		public bool ShowShortcut
		{
			get
			{
				return _showShortcut;
			}
			set
			{
				if (_showShortcut != value)
				{
					_showShortcut = value;
				}
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// A parentless, topmost popup that a tool window keeps off the taskbar. When it is
		/// layered, its content comes from UpdateLayeredWindow rather than from WM_PAINT.
		/// </summary>
		protected virtual CreateParams CreateParams
		{
			get
			{
				// Control
				CreateParams cp = new CreateParams();

				// Caption
				cp.Caption = COMMANMENU_CLASSNAME;

				// Parent
				cp.Parent = IntPtr.Zero;

				// Style
				cp.Style = unchecked((int)(WindowStyles.WS_POPUP));

				// ExStyle
				cp.ExStyle = (int) (WindowExStyles.WS_EX_TOPMOST|WindowExStyles.WS_EX_TOOLWINDOW);
				if(_supportLayered)
				{
					cp.ExStyle |= (int) (WindowExStyles.WS_EX_LAYERED);
				}
				
				return cp;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Each message is first only peeked (flag 0 leaves it queued). It is then removed and
		/// dropped (noForward), or removed and dispatched, or left queued with
		/// requireHandleMnemonics cleared so that the loop running after this one reads it. The
		/// peek sees messages for every window of the thread, which is how clicks and moves outside
		/// the menu reach it.
		/// </summary>
		private void ProcessMessage()
		{
			MSG msg = new MSG();
			bool requireHandleMnemonics = false;

			// Continuously process messages. We need to control if the WM_KEYDOWN
			// will passed to parent. For instance, the enable key forward to parent.
			// however, the WM_KEYMENU(ALT key) will not be forwored.
			
			_exitLoop = false;
			// _returnCommander stays null unless an item is chosen, so a run ended by Escape, Alt
			// or an outside click yields null.
			_returnKey = 0;
			_returnCommander = null;
			_mouseOver = false;
			_trackCommander = null;
			while(!_exitLoop)
			{
				// WaitMessage blocks until input arrives; the inner loop then drains everything
				// queued.
				if(User32.WaitMessage())
				{
					while (!_exitLoop && User32.PeekMessage(ref msg, 0, 0, 0, 0))
					{
						bool noForward = false;

						// Dismiss
						if (msg.message == (int)(WindowMessages.WM_LBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_MBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_RBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_XBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_NCLBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_NCMBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_NCRBUTTONUP) ||
							msg.message == (int)(WindowMessages.WM_NCXBUTTONUP))
						{
							// A button release over the menu activates the tracked item; elsewhere
							// it is passed to a parent menu or the bar.
							OnWM_MOUSEUP(ref msg);
							noForward = true;
						}

						// Dismiss
						if (msg.message == (int)(WindowMessages.WM_LBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_MBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_RBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_XBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_NCLBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_NCMBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_NCRBUTTONDOWN) ||
							msg.message == (int)(WindowMessages.WM_NCXBUTTONDOWN))
						{
							// Inside the body a press is swallowed. In the shadow strip the loop
							// ends and the press stays queued for the window beneath. Outside the
							// menu it goes to an ancestor menu (swallowed), else to the bar
							// (handled there), else it ends the loop and stays queued.
							POINT pt = MousePositionToScreen(msg);
							if (pt.x >= _region.X && pt.x <= _region.Right && pt.y >= _region.Y && pt.y <= _region.Bottom)
							{
								// For a region at (100,100) sized 200 by 150 with a 4-pixel
								// shadow, the body spans x 100..296 and y 100..246, both ends
								// included; a press at x 298 falls in the shadow.
								Rectangle rect = new Rectangle(_region.X, _region.Y, _region.Width - _shadowWidth, _region.Height - _shadowHeight);
								if(pt.x < rect.X || pt.x > rect.Right || pt.y < rect.Y || pt.y > rect.Bottom)
								{
									_exitLoop = true;
									requireHandleMnemonics = true;
								}
								else
								{
									noForward = true;
								}
							}
							else
							{
								CommandMenu parentMenu = MouseMessageToParentMenu(ref msg);
								if(parentMenu == null)
								{
									CommandBar parentBar = MouseMessageToParentBar(ref msg);
									if(parentBar != null)
									{
										parentBar.OnWM_MOUSEDOWN(ref msg);
										noForward = true;
									}
									else
									{
										_exitLoop = true;
										requireHandleMnemonics = true;
									}
								}
								else
								{
									noForward = true;
								}
							}
						}

						// Dimiss for other operations
						if (msg.message == (int)(WindowMessages.WM_LBUTTONDBLCLK) ||
							msg.message == (int)(WindowMessages.WM_MBUTTONDBLCLK) ||
							msg.message == (int)(WindowMessages.WM_RBUTTONDBLCLK) ||
							msg.message == (int)(WindowMessages.WM_XBUTTONDBLCLK))
						{
							// Double-clicks are swallowed so that no window gets them while the
							// menu is open.
							noForward = true;
						}

						// Mouse move
						if (msg.message == (int)(WindowMessages.WM_MOUSEMOVE))
						{
							OnWM_MOUSEMOVE(ref msg);
							noForward = true;
						}

						// Cursor
						if (msg.message == (int)(WindowMessages.WM_SETCURSOR))
						{
							OnWM_SETCURSOR();
							noForward = true;
						}

						// Mnemonics
						if(msg.message == (int)(WindowMessages.WM_SYSKEYDOWN))
						{
							if((int)msg.wParam == (int)(VirtualKeys.VK_MENU))
							{
								// dimiss for the WM_KEYMENU message
								// When ALT pressed it will send a WM_KEYMENU to
								// ensure the alt-key interaction
								_exitLoop = true;
							}
							else
							{
								// Alt plus another key is rewritten as a plain key press, so the
								// WM_KEYDOWN handling below treats it as a mnemonic.
								msg.message = unchecked((int)(WindowMessages.WM_KEYDOWN));
							}
						}

						// Handle WM_KEYDOWN message
						if(msg.message == (int)(WindowMessages.WM_KEYDOWN) )
						{
							switch((int)msg.wParam) // virtual key code
							{
								case (int)(VirtualKeys.VK_UP):
									ProcessKeyUp();
									break;
								case (int)(VirtualKeys.VK_DOWN):
									ProcessKeyDown();
									break;
								case (int)(VirtualKeys.VK_LEFT):
									ProcessKeyLeft();
									break;
								case (int)(VirtualKeys.VK_RIGHT):
									// True means there was no submenu to open; the key itself is
									// still dropped by the check below, because noForward takes
									// precedence over requireHandleMnemonics.
									if(ProcessKeyRight())
									{
										requireHandleMnemonics = true;
									}
									break;
								case (int)(VirtualKeys.VK_RETURN):
									OnWM_VKRETURN();
									break;
								case (int)(VirtualKeys.VK_ESCAPE):
									_exitLoop = true;
									break;
								default:
									// The virtual key code is cast straight to char; Mnemonic
									// gives a letter in upper case, as the key code has it.
									requireHandleMnemonics = ProcessMnemonicKey((char)msg.wParam);
									break;
							}
						}

						// Every key message is swallowed, used or not, so no key reaches the
						// focused window while the menu runs.
						if (msg.message == (int)(WindowMessages.WM_KEYDOWN) ||
							msg.message == (int)(WindowMessages.WM_KEYUP) ||
							msg.message == (int)(WindowMessages.WM_SYSKEYDOWN) ||
							msg.message == (int)(WindowMessages.WM_SYSKEYUP))
						{
							noForward = true;
						}

						if(noForward)
						{
							// Dequeue, do not forward this message to the window under cursor again
							MSG dummyMsg = new MSG();
							User32.GetMessage(ref dummyMsg, 0, 0, 0);
						}
						else if(!requireHandleMnemonics)
						{
							// Forward this message
							if (User32.GetMessage(ref msg, 0, 0, 0) )
							{
								User32.TranslateMessage(ref msg);
								User32.DispatchMessage(ref msg);
							}
						}
						else
						{
							// The message stays queued; clearing the flag limits it to this one
							// message.
							requireHandleMnemonics = false;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Shows the menu at a screen point with a zero-size reference rectangle, horizontal
		/// direction, no parent menu or bar, and this menu's own items.
		/// </summary>
		public Commander TrackPopupMenu(Point screenPoint)
		{
			return TrackPopupMenu(null, null, new Rectangle(screenPoint, new Size(0, 0)), Direction.Horizontal, _commanders);
		}

		/// <summary>
		/// Does nothing until the handle exists. Children close first; WM_DISMISS is sent, not
		/// posted, so OnWM_DISMISS has run when this returns.
		/// </summary>
		public void Dismiss()
		{
			if(Handle != System.IntPtr.Zero)
			{
				_dismissTimer.Stop();
				_operateTimer.Stop();
				if(_childMenu != null)
				{
					_childMenu.Dismiss();
				}
				
				_exitLoop = true;
				
				HideWindow();
				User32.SendMessage(Handle, WM_DISMISS, 0, 0);
			}
		}
		#endregion
		
		#region Protected methods
		/// <summary>
		/// Records the child and copies the look and behaviour settings down; items, extra text and
		/// expansion delays are not copied. A null child is ignored and leaves _childMenu
		/// unchanged.
		/// </summary>
		protected void PropertiesToChildMenu(CommandMenu childMenu)
		{
			if(childMenu == null)
				return;

			_childMenu = childMenu;
			childMenu.Animate = Animate;
			childMenu.AnimateStyle = AnimateStyle;
			childMenu.AnimateTime = AnimateTime;
			childMenu.BackColor = BackColor;
			childMenu.ExtraBackColor = ExtraBackColor;
			childMenu.ExtraFont = ExtraFont;
			childMenu.ExtraForeColor = ExtraForeColor;
			childMenu.Font = Font;
			childMenu.ForeColor = ForeColor;
			childMenu.HighlightColor = HighlightColor;
			childMenu.ShadowHeight = ShadowHeight;
			childMenu.ShadowWidth = ShadowWidth;
			childMenu.ShowCheckColumn = ShowCheckColumn;
			childMenu.ShowInfrequent = ShowInfrequent;
			childMenu.ShowShortcut = ShowShortcut;
		}

		/// <summary>
		/// Both arrow handlers return MoveSelection's result, which ProcessMessage ignores.
		/// </summary>
		protected bool ProcessKeyUp()
		{
			return MoveSelection(-1);
		}

		protected bool ProcessKeyDown()
		{
			return MoveSelection(1);
		}

		/// <summary>
		/// A submenu closes back to its parent menu, whose item stays selected; a top menu has no
		/// parent to go back to (true).
		/// </summary>
		protected bool ProcessKeyLeft()
		{
			if(_parentMenu == null)
				return true;
			_exitLoop = true;
			return false;
		}

		/// <summary>
		/// Opens the selected item's submenu, posted as the operate timer does, so it opens once
		/// the key is off the queue; with no submenu to open the key is left for the bar.
		/// </summary>
		protected bool ProcessKeyRight()
		{
			if(_trackCommander != null && _trackCommander.Enabled &&
				_trackCommander.Commanders != null && _trackCommander.Commanders.Count > 0)
			{
				// Stopping the operate timer first keeps a pending hover expansion from posting a
				// second request.
				_operateTimer.Stop();
				User32.PostMessage(Handle, WM_OPERATECHILDMENU, 0, 0);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Selects the previous (step -1) or next (step 1) visible, enabled item that is not a
		/// separator, wrapping around; true when there is none.
		/// </summary>
		private bool MoveSelection(int step)
		{
			// With no items the loop never runs, so no modulo by zero happens and true is
			// returned.
			int count = _commanders.Count;
			int index = _commanders.IndexOf(_trackCommander);
			// Stepping back from -1 would reach (-1 - count + count) % count = -1 on the last
			// pass. Starting at 0 makes the last item the first candidate.
			if(index < 0 && step < 0)
				index = 0;
			for(int i = 1; i <= count; i++)
			{
				// Adding count keeps the operand non-negative. With 5 items, index 1 and step -1,
				// the candidates are 0, 4, 3, 2 and finally 1 itself; with step 1 from index -1
				// they start at 0.
				Commander c = _commanders[(index + step * i + count) % count];
				if(c.Visible && c.Enabled && c.Text != "-")
				{
					SwitchSelection(_trackCommander, c);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true only when the matched item has no submenu and so becomes the result.
		/// Pressing the mnemonic of the already tracked item does nothing. The loop does not stop
		/// at a match, so when several items share a mnemonic each is selected in turn and the last
		/// one stays tracked.
		/// </summary>
		protected bool ProcessMnemonicKey(char key)
		{
			bool require = false;
			foreach(Commander c in _commanders)
			{
				if(c.Visible && c.Enabled && 
					c.Mnemonic == key && _trackCommander != c)
				{
					SwitchSelection(_trackCommander, c);

					// Check delay timers
					_dismissTimer.Stop();
					_operateTimer.Stop();
					if(c.Commanders != null && c.Commanders.Count > 0)
					{
						if(_childMenu != null)
						{
							if(_childMenu.Commanders != c.Commanders)
							{
								// The stale child closes _expansionDelayGap before the new one
								// opens: with a delay of 400 and a gap of 100, the dismiss fires
								// at 300 ms and the operate at 400 ms. Timer.Interval rejects
								// values below 1, so the delay must exceed the gap. A child that
								// already shows these items is left open.
								_dismissTimer.Interval = _expansionDelay - _expansionDelayGap;
								_dismissTimer.Start();
							
								_operateTimer.Interval = _expansionDelay;
								_operateTimer.Start();
							}
						}
						else
						{
							_operateTimer.Interval = _expansionDelay;
							_operateTimer.Start();
						}	
					}
					else
					{
						// Dimiss child menu
						if(_childMenu != null)
						{
							// The child gets the same result before it is told to close, so both
							// menus hold the chosen item.
							_childMenu._returnCommander = _trackCommander;
							User32.PostMessage(_childMenu.Handle, WM_DISMISS, 0, 0);
						}

						_trackCommander.Selected = false;
						_returnCommander = _trackCommander;
						_exitLoop = true;
						require = true;
					}
				}
			}
			return require;
		}

		// For the layered window
		protected void UpdateLayeredWindow(byte alpha)
		{
			// Renders the whole window through OnPaint into a 32-bit ARGB bitmap of the window's
			// current size and sets it as the layered content at the window's screen position.
			// alpha is a constant opacity applied on top of the per-pixel alpha; 255 leaves the
			// bitmap's own alpha as it is.
			RECT wndRect = new RECT();
			User32.GetWindowRect(this.Handle, ref wndRect);
			Rectangle imageRect = new Rectangle(0, 0, wndRect.right - wndRect.left, wndRect.bottom - wndRect.top);
			SIZE size;
			size.cx = imageRect.Width;
			size.cy = imageRect.Height;
			POINT srcPoint;
			srcPoint.x = 0;
			srcPoint.y = 0;
			POINT topPos;
			topPos.x = wndRect.left;
			topPos.y = wndRect.top;

			Bitmap bitmap = new Bitmap(imageRect.Width, imageRect.Height, PixelFormat.Format32bppArgb);
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				PaintEventArgs e = new PaintEventArgs(g, imageRect);
				OnPaint( e );

				// Need alpha channel
				IntPtr screenHdc = User32.GetDC(IntPtr.Zero);
				IntPtr memDc = Gdi32.CreateCompatibleDC(screenHdc);
				IntPtr hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				IntPtr oldBitmap = Gdi32.SelectObject(memDc, hBitmap);
	
				BLENDFUNCTION blend = new BLENDFUNCTION();
				blend.BlendOp = (byte) BlendOps.AC_SRC_OVER;
				blend.BlendFlags = (byte) 0;
				blend.SourceConstantAlpha = alpha;
				blend.AlphaFormat = (byte) BlendOps.AC_SRC_ALPHA;
	
				User32.UpdateLayeredWindow(Handle, screenHdc, ref topPos, ref size, memDc, ref srcPoint, 0, ref blend, (uint)(LayeredWindowFlags.ULW_ALPHA) );
					
				// Release runs in reverse order of creation: the old bitmap goes back into the
				// memory DC before the DC and the converted bitmap are deleted.
				Gdi32.SelectObject(memDc, oldBitmap);
				User32.ReleaseDC(IntPtr.Zero, screenHdc);
				Gdi32.DeleteObject( hBitmap );
				Gdi32.DeleteDC( memDc );
			}
			bitmap.Dispose();
		}

		/// <summary>
		/// Places adjRect below refRect if it fits in the working area, else above it if that fits,
		/// else on the side with more room. It is then shifted left by any overflow past the right
		/// edge.
		/// </summary>
		protected Point AjustLocationForHor(Rectangle adjRect, Rectangle refRect)
		{
			// Prefer expanding down
			Point refPoint1 = new Point(refRect.Left, refRect.Bottom);
			Point point = refPoint1;
			Rectangle workingArea = Screen.GetWorkingArea(refPoint1);

			// Down
			int yDown = workingArea.Bottom - (refPoint1.Y + adjRect.Height);
				
			// Up
			int yUp = refPoint1.Y - refRect.Height - adjRect.Height - workingArea.Top;

			// With a working area 0..768 high, refRect at y 700 and 20 high, and a menu 200 high:
			// yDown = 768 - 920 = -152 and yUp = 720 - 20 - 200 = 500, so the menu goes to y 500
			// and its bottom meets refRect's top.
			if(yDown >= 0)
			{
				// Down
				point.Y = refPoint1.Y;
			}
			else if(yUp >= 0)
			{
				// Up
				point.Y = refPoint1.Y - refRect.Height - adjRect.Height;		
			}
			else
			{
				// The one with more space
				if(yDown - yUp >= 0)
				{
					// Down
					point.Y = refPoint1.Y;		
				}
				else
				{
					// Up
					point.Y = refPoint1.Y - refRect.Height - adjRect.Height;		
				}
			}

			// Right adjustment
			int yRight = workingArea.Right - (refPoint1.X + adjRect.Width);
			if(yRight >= 0)
			{
				point.X = refPoint1.X;		
			}
			else
			{
				// yRight is negative here; at -30 the menu moves 30 pixels left so its right edge
				// meets the working area's edge.
				point.X = refPoint1.X + yRight;
			}

			return point;
		}

		/// <summary>
		/// Mirror for a menu opening beside refRect: right of it, else left, else the roomier side,
		/// then lifted by any overflow past the bottom. With a working area 1024 wide, refRect
		/// spanning x 900..1020 and a menu 150 wide: xRight = -146 and xLeft = 1020 - 120 - 150 =
		/// 750, so the menu sits at x 750 and ends where refRect begins.
		/// </summary>
		protected Point AjustLocationForVer(Rectangle adjRect, Rectangle refRect)
		{
			// Prefer expanding right
			Point refPoint1 = new Point(refRect.Right, refRect.Top);
			Point point = refPoint1;
			Rectangle workingArea = Screen.GetWorkingArea(refPoint1);

			// Right
			int xRight = workingArea.Right - (refPoint1.X + adjRect.Width);
				
			// Left
			int xLeft = refPoint1.X - refRect.Width - adjRect.Width - workingArea.Left;

			if(xRight >= 0)
			{
				// Right
				point.X = refPoint1.X;
			}
			else if(xLeft >= 0)
			{
				// Left
				point.X = refPoint1.X - refRect.Width - adjRect.Width;		
			}
			else
			{
				// The one with more space
				if(xRight - xLeft >= 0)
				{
					// Right
					point.X = refPoint1.X;		
				}
				else
				{
					// Left
					point.X = refPoint1.X - refRect.Width - adjRect.Width;			
				}
			}

			// Down adjustment
			int yDown = workingArea.Bottom - (refPoint1.Y + adjRect.Height);
			if(yDown >= 0)
			{
				point.Y = refPoint1.Y;		
			}
			else
			{
				point.Y = refPoint1.Y + yDown;
			}
			return point;
		}

		/// <summary>
		/// On the layered path the content is pushed once at full opacity before showing, since a
		/// layered window shows only what UpdateLayeredWindow gave it. The plain show calls do not
		/// activate, so the focused window keeps focus.
		/// </summary>
		protected virtual void ShowWindow()
		{
			if(_supportLayered)
			{
				// Decide whether to animate
				bool animate = false;
				UpdateLayeredWindow(255);
				// Any Animate value outside the three cases leaves animate false.
				switch(_animate)
				{
					case CyvaNo.Command.Common.Animate.No:
						animate = false;
						break;
					case CyvaNo.Command.Common.Animate.Yes:
						animate = true;
						break;
					case CyvaNo.Command.Common.Animate.System:
						int winAnimate = 0;
						User32.SystemParametersInfo((uint)SPIActions.SPI_GETMENUANIMATION, 0, ref winAnimate, 0);
						animate = winAnimate != 0;
						break;
					default:
						break;
				}
				if(animate)
				{
					User32.AnimateWindow(Handle, (uint)_animateTime, (uint)_animateStyle);
				}
				else
				{
					User32.ShowWindow(Handle, (int)ShowWindowCommands.SW_SHOWNOACTIVATE);
				}	
			}
			else
			{
				User32.ShowWindow(Handle, (int)ShowWindowCommands.SW_SHOWNOACTIVATE);
			}
		}

		protected virtual void HideWindow()
		{
			User32.ShowWindow(Handle, (int)ShowWindowCommands.SW_HIDE);
		}

		/// <summary>
		/// Base hooks measure nothing, draw nothing and paint nothing, so the menu stays blank
		/// unless overridden.
		/// </summary>
		protected virtual Rectangle MeasureCommander(Graphics g, Commander c)
		{
			return new Rectangle(0, 0, 0, 0);
		}

		protected virtual void DrawCommander(Graphics g, Commander c, Rectangle bounds)
		{
		}
		
		protected virtual void OnPaint(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Receives the item tracked when WM_OPERATECHILDMENU is handled, not the one tracked when
		/// it was posted.
		/// </summary>
		protected virtual void OnOperateChildMenu(Commander commander)
		{
		}

		protected Point ScreenToClient(Point screenPoint)
		{
			POINT pClient = new POINT();
			pClient.x = screenPoint.X;
			pClient.y = screenPoint.Y;
			User32.ScreenToClient(Handle, ref pClient);
			return new Point(pClient.x, pClient.y);
		}

		/// <summary>
		/// Only the origin is converted; width and height are kept.
		/// </summary>
		protected Rectangle ScreenToClient(Rectangle screenRect)
		{
			POINT pClient = new POINT();
			pClient.x = screenRect.X;
			pClient.y = screenRect.Y;
			User32.ScreenToClient(Handle, ref pClient);
			return new Rectangle(pClient.x, pClient.y, screenRect.Width, screenRect.Height);
		}

		/// <summary>
		/// lParam holds x in the low word and y in the high word as signed 16-bit values, read as
		/// client coordinates of msg.hwnd and turned into screen coordinates. For 0xFFF60014 the
		/// client point is (20, -10).
		/// </summary>
		protected POINT MousePositionToScreen(MSG msg)
		{
			POINT pt;
			pt.x = unchecked((short)((uint)msg.lParam & 0xFFFF));
			pt.y = unchecked((short)(((uint)msg.lParam & 0xFFFF0000) >> 16));
			User32.ClientToScreen(msg.hwnd, ref pt);
			return pt;
		}
		
		/// <summary>
		/// A null or disabled item gets no redraw and no change to Selected, but can still become
		/// tracked. Each item's screen rectangle from _itemRegions is converted to client
		/// coordinates for DrawCommander.
		/// </summary>
		protected virtual void SwitchSelection(Commander oldCommander, Commander newCommander)
		{
			// Setup
			if(oldCommander != null && oldCommander.Enabled)
			{
				oldCommander.Selected = false;

				// Convert ractalge to client window
				Rectangle rect = ScreenToClient((Rectangle)_itemRegions[oldCommander]);
						
				// Get graphics
				using (Graphics g = Graphics.FromHwnd(Handle))
					DrawCommander(g, oldCommander, rect);
			}
			if(newCommander != null && newCommander.Enabled)
			{						
				// Setup
				newCommander.Selected = true;

				// Convert ractalge to client window
				Rectangle rect = ScreenToClient((Rectangle)_itemRegions[newCommander]);
						
				// Get graphics
				using (Graphics g = Graphics.FromHwnd(Handle))
					DrawCommander(g, newCommander, rect);
			}			

			_trackCommander = newCommander;

			// Update for the layered window
			if(_supportLayered)
			{
				// Drawing through Graphics.FromHwnd does not show on a layered window, so the
				// whole bitmap is pushed again.
				UpdateLayeredWindow(255);
			}
		}

		/// <summary>
		/// Stops itself, closes the child synchronously and drops the reference, so later handlers
		/// see no child.
		/// </summary>
		protected void OnDismissTimerExpire(object sender, EventArgs e)
		{
			_dismissTimer.Stop();
			if(_childMenu != null)
			{
				User32.SendMessage(_childMenu.Handle, WM_DISMISS, 0, 0);
				_childMenu = null;
			}
		}

		/// <summary>
		/// Posts rather than calls, so the submenu opens from the queue after the current input is
		/// finished.
		/// </summary>
		protected void OnOperateTimerExpire(object sender, EventArgs e)
		{
			_operateTimer.Stop();
			User32.PostMessage(this.Handle, WM_OPERATECHILDMENU, 0, 0);
		}

		/// <summary>
		/// Returns the first menu, from this one up through its parents, whose window rectangle
		/// contains the point, or null. This menu is tested by window rectangle, not by _region.
		/// </summary>
		protected CommandMenu MouseMessageToParentMenu(ref MSG m)
		{
			POINT pt = MousePositionToScreen(m);

			// Test posibility belong to this menu
			RECT cRect = new RECT();
			User32.GetWindowRect(this.Handle, ref cRect);
			if(pt.x >= cRect.left && pt.x <= cRect.right && pt.y >= cRect.top && pt.y <= cRect.bottom)
			{
				return this;
			}

			// Test parent menu
			if(_parentMenu != null)
			{
				return _parentMenu.MouseMessageToParentMenu(ref m);
			}
			return null;
		}

		/// <summary>
		/// Each level tests only its own bar before asking its parent, so the nearest bar
		/// containing the point wins.
		/// </summary>
		protected CommandBar MouseMessageToParentBar(ref MSG m)
		{
			POINT pt = MousePositionToScreen(m);

			// Test parent bar
			if(_parentBar != null)
			{
				RECT cRect = new RECT();
				User32.GetWindowRect(_parentBar.Handle, ref cRect);
				if(pt.x >= cRect.left && pt.x <= cRect.right && pt.y >= cRect.top && pt.y <= cRect.bottom)
				{
					return _parentBar;
				}
			}

			// Pass to parent menu
			if(_parentMenu != null)
			{
				return _parentMenu.MouseMessageToParentBar(ref m);
			}
			return null;
		}
		#endregion

		#region Window Message Handler
		/// <summary>
		/// Acts only on an enabled, non-separator leaf; an item with sub-items is left for the
		/// Right key or hover to open. Any child is told by a posted WM_DISMISS.
		/// </summary>
		protected void OnWM_VKRETURN()
		{
			// Test if is current
			if(_trackCommander != null && _trackCommander.Enabled && _trackCommander.Text != "-")
			{
				if(_trackCommander.Commanders != null && _trackCommander.Commanders.Count > 0)
				{
					// Do nothing with CommanderCollection
				}
				else
				{
					// Return
					_dismissTimer.Stop();
					_operateTimer.Stop();
					if(_childMenu != null)
					{
						_childMenu._returnCommander = _trackCommander;
						User32.PostMessage(_childMenu.Handle, WM_DISMISS, 0, 0);
					}

					_trackCommander.Selected = false;
					_returnCommander = _trackCommander;
					_exitLoop = true;
				}
			}
		}

		/// <summary>
		/// A release inside the region, shadow included, acts like Enter. Outside it goes to the
		/// first ancestor menu containing the point, which then runs the same test against its own
		/// region, and failing that to the bar.
		/// </summary>
		protected void OnWM_MOUSEUP(ref MSG m)
		{
			POINT pt = MousePositionToScreen(m);
			if(pt.x >= _region.X && pt.x <= _region.Right && pt.y >= _region.Y && pt.y <= _region.Bottom)
			{
				// Test if is current
				if(_trackCommander != null && _trackCommander.Enabled && _trackCommander.Text != "-")
				{
					if(_trackCommander.Commanders != null && _trackCommander.Commanders.Count > 0)
					{
						// Do nothing with CommanderCollection
					}
					else
					{
						// Return
						_dismissTimer.Stop();
						_operateTimer.Stop();
						if(_childMenu != null)
						{
							_childMenu._returnCommander = _trackCommander;
							User32.PostMessage(_childMenu.Handle, WM_DISMISS, 0, 0);
						}

						_trackCommander.Selected = false;
						_returnCommander = _trackCommander;
						_exitLoop = true;
					}
				}			
			}
			else
			{
				CommandMenu parentMenu = MouseMessageToParentMenu(ref m);
				if(parentMenu != null)
				{
					parentMenu.OnWM_MOUSEUP(ref m);
					return;
				}

				CommandBar parentBar = MouseMessageToParentBar(ref m);
				if(parentBar != null)
				{
					parentBar.OnWM_MOUSEUP(ref m);
					return;
				}
			}
		}
		
		/// <summary>
		/// The first visible, untracked item under the point is selected. An item with sub-items
		/// schedules its submenu and first closes a different open one; a leaf schedules closing
		/// any open child.
		/// </summary>
		protected void OnWM_MOUSEMOVE(ref MSG m)
		{
			POINT pt = MousePositionToScreen(m);

			// Test within region
			if(pt.x >= _region.X && pt.x <= _region.Right && pt.y >= _region.Y && pt.y <= _region.Bottom)
			{
				_mouseOver = true;
				Point newMousePos = new Point(pt.x, pt.y);
				if(_lastMousePos != newMousePos)
				{
					foreach(Commander c in _commanders)
					{
						if(c.Visible)
						{
							if(((Rectangle)_itemRegions[c]).Contains(newMousePos) && _trackCommander != c)
							{
								SwitchSelection(_trackCommander, c);

								// Check delay timers
								_dismissTimer.Stop();
								_operateTimer.Stop();
								if(c.Commanders != null && c.Commanders.Count > 0)
								{
									if(_childMenu != null)
									{
										if(_childMenu.Commanders != c.Commanders)
										{
											_dismissTimer.Interval = _expansionDelay - _expansionDelayGap;
											_dismissTimer.Start();
							
											_operateTimer.Interval = _expansionDelay;
											_operateTimer.Start();
										}
									}
									else
									{
										_operateTimer.Interval = _expansionDelay;
										_operateTimer.Start();
									}	
								}
								else
								{
									// A leaf opens nothing, but an open child closes after the
									// shortened delay.
									if(_childMenu != null)
									{
										_dismissTimer.Interval = _expansionDelay - _expansionDelayGap;
										_dismissTimer.Start();
									}
								}
								break;
							}
						}
					}	
					_lastMousePos = newMousePos;	
				}
			}
			else
			{
				// Outside the menu the move goes, after OnWM_MOUSELEAVE if the pointer had been
				// over this menu, to an ancestor menu containing it, or else to the bar as a
				// screen point.
				if(_mouseOver)
				{
					OnWM_MOUSELEAVE();
				}

				CommandMenu parentMenu = MouseMessageToParentMenu(ref m);
				if(parentMenu != null)
				{
					parentMenu.OnWM_MOUSEMOVE(ref m);
					return;
				}

				CommandBar parentBar = MouseMessageToParentBar(ref m);
				if(parentBar != null)
				{
					parentBar.OnWM_MOUSEMOVE(pt);
				}
			}
		}

		/// <summary>
		/// Renders the window, sized from its window rectangle, off-screen through OnPaint and
		/// copies it out in one step. BeginPaint and EndPaint bracket the work so the update region
		/// is validated.
		/// </summary>
		protected void OnWM_PAINT(ref System.Windows.Forms.Message m)
		{
			PAINTSTRUCT ps = new PAINTSTRUCT();
			IntPtr hDC = User32.BeginPaint(m.HWnd, ref ps);
			
			System.Windows.Forms.PaintEventArgs e = null;
			RECT rect = new RECT();
			User32.GetWindowRect(this.Handle, ref rect);
			Rectangle imageRect = new Rectangle(0, 0, rect.right - rect.left, rect.bottom - rect.top);
			using( Graphics g = Graphics.FromHdc(hDC)  )
			{
				Bitmap bmp = new Bitmap(imageRect.Width, imageRect.Height);
				using(Graphics pG = Graphics.FromImage(bmp))
				{
					e = new System.Windows.Forms.PaintEventArgs(pG, imageRect);
					OnPaint( e );
				}
				g.DrawImageUnscaled(bmp, 0, 0);
				bmp.Dispose();
			}

			User32.EndPaint(m.HWnd, ref ps);
		}

		/// <summary>
		/// Same drawing as OnWM_PAINT but into the DC given in wParam, as when AnimateWindow asks
		/// for the client area; there is no paint cycle to begin or end.
		/// </summary>
		protected void OnWM_PRINTCLIENT(ref System.Windows.Forms.Message m)
		{
			System.Windows.Forms.PaintEventArgs e = null;
			RECT rect = new RECT();
			User32.GetWindowRect(this.Handle, ref rect);
			Rectangle imageRect = new Rectangle(0, 0, rect.right - rect.left, rect.bottom - rect.top);
			using( Graphics g = Graphics.FromHdc(m.WParam)  )
			{
				Bitmap bmp = new Bitmap(imageRect.Width, imageRect.Height);
				using(Graphics pG = Graphics.FromImage(bmp))
				{
					e = new System.Windows.Forms.PaintEventArgs(pG, imageRect);
					OnPaint( e );
				}
				g.DrawImageUnscaled(bmp, 0, 0);
				bmp.Dispose();
			}
		}

		/// <summary>
		/// Always sets the standard arrow.
		/// </summary>
		protected void OnWM_SETCURSOR()
		{
			User32.SetCursor(User32.LoadCursor(IntPtr.Zero, (uint)(CursorIDs.IDC_ARROW)));
		}

		protected void OnWM_MOUSEACTIVATE(ref Message m)
		{
			// A click does not activate the popup, so the window that had focus keeps it.
			m.Result = (System.IntPtr)((int)MouseActivate.MA_NOACTIVATE);
		}

		/// <summary>
		/// wParam is not read, so any activation change for the application ends the loop.
		/// </summary>
		protected void OnWM_ACTIVATEAPP(ref Message m)
		{
			// dismiss menu when another app is activated
			_exitLoop = true;
		}

		/// <summary>
		/// Clears every highlight, closes the child synchronously and ends the loop; it does not
		/// hide the window.
		/// </summary>
		protected void OnWM_DISMISS()
		{
			foreach(Commander c in _commanders)
			{
				c.Selected = false; // Reset items
			}

			// Dismiss child
			if(_childMenu != null)
			{
				User32.SendMessage(_childMenu.Handle, WM_DISMISS, 0, 0);
			}
			
			// Stop the timers
			_operateTimer.Stop();
			_dismissTimer.Stop();
			_exitLoop = true;
		}

		/// <summary>
		/// Here lParam already holds screen coordinates and is compared with _region directly.
		/// Points outside the body, such as the shadow strip, answer HTTRANSPARENT so the mouse
		/// passes to the window beneath. Returns true when it set the result, and false to let
		/// default processing run.
		/// </summary>
		protected bool OnWM_NCHITTEST(ref System.Windows.Forms.Message m)
		{
			POINT screenPoint;
			screenPoint.x = unchecked((short)((uint)m.LParam & 0xFFFF));
			screenPoint.y = unchecked((short)(((uint)m.LParam & 0xFFFF0000) >> 16));
			Rectangle rect = new Rectangle(_region.X, _region.Y, _region.Width - _shadowWidth, _region.Height - _shadowHeight);
			if(screenPoint.x < rect.X || screenPoint.x > rect.Right || screenPoint.y < rect.Y || screenPoint.y > rect.Bottom)
			{
				m.Result = (System.IntPtr)((int)WindowHitTests.HTTRANSPARENT);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Ignored when nothing is tracked, or a disabled item is, at delivery time.
		/// </summary>
		protected void OnWM_OPERATECHILDMENU(ref Message m)
		{
			if(_trackCommander != null && _trackCommander.Enabled)
			{
					OnOperateChildMenu(_trackCommander);
			}
		}
		#endregion
		
		#region NativeWindow Overrides
		/// <summary>
		/// The two menu messages are tested with if statements because their ids are readonly
		/// fields, which case labels cannot use. Unhandled messages, and hit tests inside the body,
		/// go to the default procedure.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if(m.Msg == WM_DISMISS)
			{
				OnWM_DISMISS();
				return;
			}

			if(m.Msg == WM_OPERATECHILDMENU)
			{
				OnWM_OPERATECHILDMENU(ref m);
				return;
			}
			
			switch(m.Msg)
			{
				case (int)WindowMessages.WM_PAINT:
					OnWM_PAINT(ref m);
					break;
				case (int)WindowMessages.WM_ACTIVATEAPP:
					OnWM_ACTIVATEAPP(ref m);
					break;
				case (int)WindowMessages.WM_MOUSEACTIVATE:
					OnWM_MOUSEACTIVATE(ref m);
					break;
				case (int)WindowMessages.WM_PRINTCLIENT:
					OnWM_PRINTCLIENT(ref m);
					break;
				case (int)WindowMessages.WM_NCHITTEST:
					if(!OnWM_NCHITTEST(ref m))
					{
						base.WndProc (ref m);
					}
					break;
				case (int)WindowMessages.WM_SETCURSOR:
					// Returning without the default procedure keeps the class cursor from
					// replacing the arrow.
					OnWM_SETCURSOR();
					break;
				default:
					base.WndProc (ref m);
					break;
			}
		}
		#endregion
		
	}
}
