/*
 * A tab strip control that owns a collection of TabSheet child controls, gives each visible sheet
 * a rectangle, and can show first, previous, next, last and close buttons beside the tabs.
 * Property setters, collection callbacks, mouse handlers and the size, dock, font, location and
 * parent events all end in CalculateLayout followed by Invalidate. CalculateLayout rebuilds the
 * tab and button tables from scratch, then hands them to AlignRectangles. The base MeasureTab
 * returns an empty rectangle and SetRectangleGaps does nothing, so overrides supply the real sizes
 * and gaps. Every selection change goes through SwitchSelection, which keeps _selectedTab and
 * _selectedIndex in step and raises SelectedIndexChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CyvaNo.CommonCtrl.Common;

namespace CyvaNo.CommonCtrl.Controls
{
	[Designer(typeof( TabWidgetDesigner )),
	 DefaultProperty("TabSheets")]
	public partial class TabWidget : UserControl
	{
		#region Protected

		/// <summary>
		/// Top and Bottom lay out tabs and buttons in a row. Every other value lays them out in a
		/// column.
		/// </summary>
		protected TabAlignment	_alignment;
		protected bool			_allowDrag;
		protected bool			_forwardButtons;
		protected Color			_highlightColor;
		protected bool			_hoverSelect;
		protected bool			_hotTrack;
		/// <summary>
		/// Set in OnMouseDown when a tab is hit and cleared in OnMouseUp. While it is set, the
		/// insert and remove callbacks do nothing, so the Remove/Insert pair used for drag
		/// reordering does not reset the selection or the start index.
		/// </summary>
		protected bool			_mouseCapture;
		protected ImageList		_imageList;
		/// <summary>
		/// A cached value. The SelectedIndex getter refreshes it from _selectedTab on each read.
		/// </summary>
		protected int			_selectedIndex;
		protected TabSheet		_selectedTab;
		protected bool			_selectedTextOnly;
		protected bool			_showBorder;
		protected bool			_showClose;
		protected bool			_showFirstLast;
		protected bool			_showPrevNext;
		protected bool			_showToolTips;
		protected bool			_shrinkSheets;
		/// <summary>
		/// Index into _tabSheets of the first tab placed on the strip. It is -1 when the collection
		/// is emptied. Tabs before it are moved out of view by AlignTabRectangles.
		/// </summary>
		protected int			_startIndex;
		protected TabWidgetStyle _style;
		protected int			_tabCount;
		protected TabLook		_tabLook;
		protected TabSheetCollection _tabSheets;
		/// <summary>
		/// The tab under the pointer at the last mouse move. Comparing against it lets the tooltip
		/// text be replaced only when the pointer crosses onto a different tab.
		/// </summary>
		protected TabSheet		_trackTab;

		protected HScrollBar	_hScrollBar;
		protected VScrollBar	_vScrollBar;

		protected InertButton	_closeButton;
		protected InertButton	_firstButton;
		protected InertButton	_prevButton;
		protected InertButton	_nextButton;
		protected InertButton	_lastButton;

		protected ToolTip		_toolTip;

		protected IContainer	_components = null;

		/// <summary>
		/// These four-slot arrays use slots 0 and 2 for horizontal spacing and slots 1 and 3 for
		/// vertical spacing. For example, a button's width gains _buttonGap[0] + _buttonGap[2].
		/// </summary>
		protected int[] _buttonGap;
		protected int[] _tabsRectGap;
		protected int[] _tabGap;
		protected int[] _imageGap;
		protected int[] _textGap;

		protected Rectangle _tabsRect;
		/// <summary>
		/// Maps each visible TabSheet to a boxed Rectangle. Rectangle is a struct, so any change to
		/// a copy must be written back into the table to take effect. A sheet with no entry reads
		/// back as null, which the mouse hit tests use to skip it.
		/// </summary>
		protected Hashtable _tabRects;
		/// <summary>
		/// Maps each button to its rectangle. A button has an entry only while its Show flag is on,
		/// and AlignBtnRectangles places only the buttons present here.
		/// </summary>
		protected Hashtable _buttonRects;

		protected Rectangle _imageRect;
		protected Rectangle _textRect;
		#endregion

		#region Event

		public event System.EventHandler CloseClick;
		#endregion

		#region Event

		public event System.EventHandler SelectedIndexChanged;
		#endregion

		#region Static

		/// <summary>
		/// Shared by every TabWidget. Its ImageSize is the base size of every navigation and close
		/// button.
		/// </summary>
		protected static ImageList _innerImages;

		/// <summary>
		/// Runs once, before the first instance is created or any static member is used. It reads
		/// the strip in 12 by 12 frames.
		/// </summary>
		static TabWidget()
		{
			// read the default images from the resource strip into the innerimagelist
			_innerImages = ResourceHelper.LoadBitmapStrip(
				System.Type.GetType( "CyvaNo.CommonCtrl.Controls.TabWidget" ),
				"CyvaNo.CommonCtrl.Resx.TabWidget.bmp",
				new System.Drawing.Size( 12, 12 ),
				new System.Drawing.Point( 0, 0 ) );
		}
		#endregion

		#region Public Instance Properties

		public TabAlignment Alignment
		{
			get{ return _alignment; }
			set
			{
				if( _alignment != value )
				{
					// If we change Alignment we need to switch the left and right gaps from 
					// TabsRect and recalculate the layout.
					// This is done twice because not all the sizes may have been adjusted
					// in the first pass.
					_alignment = value;
					SetRectangleGaps( _alignment, _tabsRect );
					CalculateLayout();
					SetRectangleGaps( _alignment, _tabsRect );
					CalculateLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Read only by OnMouseMove, and only while a tab press is in progress.
		/// </summary>
		public bool AllowDrag
		{
			get{ return _allowDrag;}
			set
			{
				if( _allowDrag != value )
				{
					_allowDrag = value;
				}
			}
		}

		public bool ForwardButtons
		{
			get{ return _forwardButtons; }
			set
			{
				if( _forwardButtons != value )
				{
					// Toggle the forward button symbols
					_forwardButtons = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// This setter, like those of HoverSelect, HotTrack and ImageList, only stores the value.
		/// It neither relayouts nor repaints, so the change shows on the next paint.
		/// </summary>
		public Color HighlightColor
		{
			get{ return _highlightColor; }
			set
			{
				if( _highlightColor != value )
				{
					_highlightColor = value;
				}
			}
		}

		public bool HoverSelect
		{
			get{ return _hoverSelect; }
			set
			{
				if( _hoverSelect != value )
				{
					_hoverSelect = value;
				}
			}
		}

		public bool HotTrack
		{
			get{ return _hotTrack; }
			set
			{
				if( _hotTrack != value )
				{
					_hotTrack = value;
				}
			}
		}

		public ImageList ImageList
		{
			get{ return _imageList; }
			set
			{
				if( _imageList != value )
				{
					_imageList = value;
				}
			}
		}

		public int SelectedIndex
		{
			get
			{
				// The index is recomputed from the collection on each read, so it follows reorders
				// made by dragging.
				_selectedIndex = _tabSheets.IndexOf( _selectedTab );
				return _selectedIndex;
			}
			set
			{
				// The comparison uses the cached field. If the indexer throws (for example, on an
				// index out of range), SwitchSelection is skipped and the selection stays as it
				// was. The layout is recalculated in either case.
				if( _selectedIndex != value )
				{
					try
					{
						SwitchSelection( _selectedTab, _tabSheets[value] );
					}
					catch{}
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public TabSheet SelectedTab
		{
			get{ return _selectedTab; }
			set
			{
				// A sheet that is not in the collection still becomes _selectedTab.
				// SwitchSelection leaves _selectedIndex unchanged in that case.
				if( _selectedTab != value )
				{
					try
					{
						SwitchSelection( _selectedTab, value );
					}
					catch{}
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public bool SelectedTextOnly
		{
			get{ return _selectedTextOnly; }
			set
			{
				if( _selectedTextOnly != value )
				{
					_selectedTextOnly = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public bool ShowBorder
		{
			get{ return _showBorder; }
			set
			{
				if( _showBorder != value )
				{
					// The border does not affect any rectangle, so a repaint is enough.
					_showBorder = value;
					Invalidate();
				}
			}
		}

		public bool ShowClose
		{
			get{ return _showClose; }
			set
			{
				if( _showClose != value )
				{
					_showClose = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public bool ShowFirstLast
		{
			get{ return _showFirstLast; }
			set
			{
				if( _showFirstLast != value )
				{
					_showFirstLast = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public bool ShowPrevNext
		{
			get{ return _showPrevNext; }
			set
			{
				if( _showPrevNext != value )
				{
					_showPrevNext = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public bool ShowToolTips
		{
			get{ return _showToolTips; }
			set
			{
				if( _showToolTips != value )
				{
					_showToolTips = value;
					// Takes effect at once. OnMouseMove also toggles Active as the pointer enters
					// and leaves tabs.
					_toolTip.Active = _showToolTips;
				}
			}
		}

		public bool ShrinkSheets
		{
			get{ return _shrinkSheets; }
			set
			{
				if( _shrinkSheets != value )
				{
					_shrinkSheets = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public TabWidgetStyle Style
		{
			get{ return _style; }
			set
			{
				if( _style != value )
				{
					// If we change the style we need to swap the array headings of TabsRect
					// and TabSheetGap
					_style = value;
					SetRectangleGaps( _alignment, _tabsRect );
					CalculateLayout();
					SetRectangleGaps( _alignment, _tabsRect );
					CalculateLayout();
					Invalidate();
				}
			}
		}

		public int TabCount
		{
			get{ return _tabCount; }
		}

		public TabLook TabLook
		{
			get{ return _tabLook; }
			set
			{
				if( _tabLook != value )
				{
					_tabLook = value;
					CalculateLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Content serialization makes the designer write out the sheets inside the collection. The
		/// collection itself has no setter and is never replaced.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public TabSheetCollection TabSheets
		{
			get{ return _tabSheets; }
		}
		#endregion

		#region Public Instance Methods

		/// <summary>
		/// This method shares its name with Control.Update and hides it. Callers holding a
		/// TabWidget get a relayout and repaint, but calls made through a Control reference reach
		/// the base method.
		/// </summary>
		public void Update()
		{
			CalculateLayout();
			Invalidate();
		}
		#endregion

		#region Private Instance Methods

		/// <summary>
		/// Resets the selection and start index and removes only the TabSheet children. The
		/// navigation buttons stay in Controls. No SelectedIndexChanged event is raised here.
		/// </summary>
		private void TabSheetsClearComplete()
		{
			_startIndex = -1;
			_selectedIndex = -1;
			_selectedTab = null;

			// The loop runs backwards so that removing a child does not shift the indices still to
			// be visited.
			for( int i = Controls.Count - 1; i >= 0; i-- )
			{
				Control ctrl = Controls[i];
				if( ctrl is TabSheet )
				{
					Controls.Remove(ctrl);
				}
			}
			CalculateLayout();
			Invalidate();
		}

		private void TabSheetsInsertComplete( int index, object value )
		{
			// The callback acts only on a non-null, visible sheet, and not during a drag. A hidden
			// sheet added here gets no parent and no rectangle until it becomes visible and a
			// relayout runs.
			if( _tabSheets[index] != null && ( (Control)_tabSheets[index] ).Visible && !_mouseCapture )
			{
				TabSheet ts = value as TabSheet;
				// The back-reference is set on value, which is taken to be the same object as
				// _tabSheets[index].
				ts._tabWidget = this;
				if( !Controls.Contains( (Control)_tabSheets[index] ) )
				{
					Controls.Add( (Control)_tabSheets[index] );
				}
				
				// The first visible insert into an empty strip starts the view at the first tab.
				if( _startIndex == -1 )
				{
					_startIndex = 0;
				}

				// select the new tab
				SwitchSelection( _selectedTab, _tabSheets[index] );
				
				CalculateLayout();
				Invalidate();
			}
		}

		private void TabSheetsRemoveComplete( int index, object value )
		{
			// During a drag reorder, the sheet is removed only to be reinserted, so its parent,
			// back-reference and the selection must stay as they are.
			if( _mouseCapture )
			{
				return;
			}

			// check whether any tab sheets missing from the collection have been left in the placeholder's controls collection
			foreach( Control ctrl in Controls )
			{
				if( ctrl is TabSheet && !_tabSheets.Contains( ctrl as TabSheet ) )
				{
					Controls.Remove(ctrl);
				}
			}

			// reset defaults if necessary
			TabSheet ts = value as TabSheet;
			ts._tabWidget = null;
			
			{
				// Any removal resets both the view and the selection to the first visible sheet,
				// not to a neighbour of the removed one. If sheets remain but none is visible, the
				// selection is left as it was.
				for( int i = 0; i < _tabSheets.Count; i++ )
				{
					if( ( (Control)_tabSheets[i] ).Visible )
					{
						_startIndex = i;
						SwitchSelection( _selectedTab, _tabSheets[i] );
						break;
					}
				}
				if( _tabSheets.Count == 0 )
				{
					_startIndex = -1;
					_selectedIndex = -1;
					_selectedTab = null;
				}
				CalculateLayout();
				Invalidate();
			}
		}

		/// <summary>
		/// The Selected flag changes only on enabled sheets, so a disabled sheet can become
		/// _selectedTab without being marked selected. The event is raised even when both arguments
		/// are the same sheet.
		/// </summary>
		protected void SwitchSelection( TabSheet oldSheet, TabSheet newSheet )
		{
			if( oldSheet != null && oldSheet.Enabled )
			{
				oldSheet.Selected = false;
			}
			if( newSheet != null && newSheet.Enabled )
			{
				newSheet.Selected = true;
			}
			
			// ensure we keep the selected index and the selected tab in sync
			_selectedTab = newSheet;
			if( _tabSheets.Contains( _selectedTab ) )
			{
				_selectedIndex = _tabSheets.IndexOf( _selectedTab );
			}

			// raise a selectedindexchanged event to activate any external actions
			OnSelectedIndexChanged( this, EventArgs.Empty );

			// update the display
			CalculateLayout();
			Invalidate();
		}

		/// <summary>
		/// Buttons are placed in a fixed order (first, previous, next, last, close) along the
		/// strip, starting two gaps in from its leading edge, and each is centred across the strip.
		/// For example, with a strip top of 10, a strip height of 20 and a button height of 16, Y =
		/// 10 + (20 - 16) / 2 = 12. Each result is written back to the table and copied to the
		/// button control's Location and Size.
		/// </summary>
		protected void AlignBtnRectangles( Hashtable btnRects, Rectangle btnsRect )
		{
			if( _alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom )
			{
				int posX = btnsRect.Left + 2 * _buttonGap[0];

				if( _buttonRects.Contains( _firstButton ) )
				{
					// Horizontal and vertical layouts use different ImageIndex values from the
					// shared image list.
					_firstButton.ImageIndex = 6;
					Rectangle btnFirst = (Rectangle)_buttonRects[_firstButton];
					btnFirst.X = posX;
					btnFirst.Y = btnsRect.Top + (int)( ( btnsRect.Height - btnFirst.Height ) / 2 );
					_buttonRects[_firstButton] = btnFirst;
					_firstButton.Location = btnFirst.Location;
					_firstButton.Size = btnFirst.Size;
					posX += btnFirst.Width;
				}

				if( _buttonRects.Contains( _prevButton ) )
				{
					_prevButton.ImageIndex = 0;
					Rectangle btnPrev = (Rectangle)_buttonRects[_prevButton];
					btnPrev.X = posX;
					btnPrev.Y = btnsRect.Top + (int)( ( btnsRect.Height - btnPrev.Height ) / 2 );
					_buttonRects[_prevButton] = btnPrev;
					_prevButton.Location = btnPrev.Location;
					_prevButton.Size = btnPrev.Size;

					posX += btnPrev.Width;
				}

				if( _buttonRects.Contains( _nextButton ) )
				{
					_nextButton.ImageIndex = 2;
					Rectangle btnNext = (Rectangle)_buttonRects[_nextButton];
					btnNext.X = posX;
					btnNext.Y = btnsRect.Top + (int)( ( btnsRect.Height - btnNext.Height ) / 2 );
					_buttonRects[_nextButton] = btnNext;
					_nextButton.Location = btnNext.Location;
					_nextButton.Size = btnNext.Size;
					posX += btnNext.Width;
				}

				if( _buttonRects.Contains( _lastButton ) )
				{
					_lastButton.ImageIndex = 8;
					Rectangle btnLast = (Rectangle)_buttonRects[_lastButton];
					btnLast.X = posX;
					btnLast.Y = btnsRect.Top + (int)( ( btnsRect.Height - btnLast.Height ) / 2 );
					_buttonRects[_lastButton] = btnLast;
					_lastButton.Location = btnLast.Location;
					_lastButton.Size = btnLast.Size;
					posX += btnLast.Width;
				}

				if( _buttonRects.Contains( _closeButton ) )
				{
					Rectangle btnClose = (Rectangle)_buttonRects[_closeButton];
					btnClose.X = posX;
					btnClose.Y = btnsRect.Top + (int)( ( btnsRect.Height - btnClose.Height ) / 2 );
					_buttonRects[_closeButton] = btnClose;
					_closeButton.Location = btnClose.Location;
					_closeButton.Size = btnClose.Size;
				}
			}
			else
			{
				// The column layout mirrors the row layout, starting two vertical gaps below the
				// strip top.
				int posY = btnsRect.Top + 2 * _buttonGap[1];

				if( _buttonRects.Contains( _firstButton ) )
				{
					_firstButton.ImageIndex = 14;
					Rectangle btnFirst = (Rectangle)_buttonRects[_firstButton];
					btnFirst.Y = posY;
					btnFirst.X = btnsRect.Left + (int)( ( btnsRect.Width - btnFirst.Width ) / 2 );
					_buttonRects[_firstButton] = btnFirst;
					_firstButton.Location = btnFirst.Location;
					_firstButton.Size = btnFirst.Size;
					posY += btnFirst.Width;
				}

				if( _buttonRects.Contains( _prevButton ) )
				{
					_prevButton.ImageIndex = 10;
					Rectangle btnPrev = (Rectangle)_buttonRects[_prevButton];
					btnPrev.Y = posY;
					btnPrev.X = btnsRect.Left + (int)( ( btnsRect.Width - btnPrev.Width ) / 2 );
					_buttonRects[_prevButton] = btnPrev;
					_prevButton.Location = btnPrev.Location;
					_prevButton.Size = btnPrev.Size;
					posY += btnPrev.Height;
				}

				if( _buttonRects.Contains( _nextButton ) )
				{
					_nextButton.ImageIndex = 12;
					Rectangle btnNext = (Rectangle)_buttonRects[_nextButton];
					btnNext.Y = posY;
					btnNext.X = btnsRect.Left + (int)( ( btnsRect.Width - btnNext.Width ) / 2 );
					_buttonRects[_nextButton] = btnNext;
					_nextButton.Location = btnNext.Location;
					_nextButton.Size = btnNext.Size;
					posY += btnNext.Height;
				}

				if( _buttonRects.Contains( _lastButton ) )
				{
					_lastButton.ImageIndex = 16;
					Rectangle btnLast = (Rectangle)_buttonRects[_lastButton];
					btnLast.Y = posY;
					btnLast.X = btnsRect.Left + (int)( ( btnsRect.Width - btnLast.Width ) / 2 );
					_buttonRects[_lastButton] = btnLast;
					_lastButton.Location = btnLast.Location;
					_lastButton.Size = btnLast.Size;
					posY += btnLast.Height;
				}

				if( _buttonRects.Contains( _closeButton ) )
				{
					Rectangle btnClose = (Rectangle)_buttonRects[_closeButton];
					btnClose.Y = posY;
					btnClose.X = btnsRect.Left + (int)( ( btnsRect.Width - btnClose.Width ) / 2 );
					_buttonRects[_closeButton] = btnClose;
					_closeButton.Location = btnClose.Location;
					_closeButton.Size = btnClose.Size;
				}
			}
		}

		/// <summary>
		/// Places the tab rectangles along the strip. When ShrinkSheets is on, the tabs are first
		/// fitted into the available length.
		/// </summary>
		protected void AlignTabRectangles( Hashtable tabRects, Rectangle tabsRect )
		{
			if( _alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom )
			{
				if( _shrinkSheets )
				{
					// Shrinking shows every tab, so the view always starts at the first tab.
					_startIndex = 0;

					Hashtable shrinkRects = new Hashtable();
					foreach( TabSheet ts in tabRects.Keys ) // initialise the shrink hashtable
					{
						shrinkRects.Add( ts, tabRects[ts] );
					}

					// Tabs narrower than the current average share keep their measured width and
					// leave the shrink set. The remaining length is then shared again, until no
					// tab is narrower than the share. For example, with 300 px available and
					// widths 50, 200 and 200, the first share is 100 and the 50 px tab drops out.
					// The second pass gives 250 / 2 = 125, so both wide tabs become 125. If every
					// tab fits, all of them drop out and the widths are left unchanged.
					while( shrinkRects.Count > 0 )
					{
						bool remove = false;
					
						// determine the width of all the tabs that are not on the shrink list
						int padding = 0;
						int totalwidth = 0;
						if( _style == TabWidgetStyle.MultiVTab )
						{
							// Overlapping MultiVTab tabs reclaim (count - 1) overlaps of length,
							// since each later tab starts _tabGap[0] before the previous tab ends.
							totalwidth = tabsRect.Width + ( tabRects.Count - 1 ) * _tabGap[0] - _tabsRectGap[0] - _tabsRectGap[2];
						}
						else
						{
							totalwidth = tabsRect.Width - _tabsRectGap[0] - _tabsRectGap[2];
						}

						foreach( TabSheet ts in tabRects.Keys )
						{
							if( !shrinkRects.ContainsKey( ts ) )
							{
								totalwidth -= ( (Rectangle)tabRects[ts] ).Width;
							}
						}

						// get an average width based on the remaining tabs
						padding = totalwidth / shrinkRects.Count;

						// check all the tabs to see if they are narrrower than the 
						// average width
						foreach( TabSheet ts in tabRects.Keys )
						{
							if( shrinkRects.ContainsKey( ts ) )
							{
								if( ( (Rectangle)tabRects[ts] ).Width < padding )
								{
									shrinkRects.Remove( ts );
									remove = true;
								}
							}
						}

						// if no tabs are narrower than the average width then update the sizes
						// of the tabs that are still to be resized
						if( !remove )
						{
							foreach( TabSheet ts in shrinkRects.Keys )
							{
								Rectangle tsRect = (Rectangle)shrinkRects[ts];
								tsRect.Width = totalwidth / shrinkRects.Count;
								tabRects[ts] = tsRect;
							}
							break;
						}
					}
				}

				// Holds the collection index of the previously placed tab, not a coordinate. Each
				// later tab starts at that tab's Right edge.
				int posX = 0;

				for( int i = 0; i < _tabSheets.Count; i++ )
				{
					if( ( (Control)_tabSheets[i] ).Visible && _tabRects.Contains( _tabSheets[i] ) )
					{
						Rectangle tsRect = (Rectangle)_tabRects[ _tabSheets[i] ];
						if( i >= _startIndex ) // important: sets the starting tab
						{
							if( i == _startIndex ) // the first displayed tab
							{
								// align the tab to the left
								tsRect.X = tabsRect.Left + _tabsRectGap[0];
								tsRect.Y = tabsRect.Top + _tabsRectGap[1];
								_tabRects[ _tabSheets[i] ] = tsRect;
							}
							else // the rest of the tabs
							{
								if( _style == TabWidgetStyle.MultiVTab )
								{
									// Overlap example: a previous tab with X = 4 and width 80 ends
									// at 84, so with _tabGap[0] = 6 the next tab starts at X = 78.
									tsRect.X = ( (Rectangle)_tabRects[ _tabSheets[posX] ] ).Right - _tabGap[0];
									tsRect.Y = tabsRect.Top + _tabsRectGap[1];
									_tabRects[ _tabSheets[i] ] = tsRect;
								}
								else
								{
									tsRect.X = ( (Rectangle)_tabRects[ _tabSheets[posX] ] ).Right;
									tsRect.Y = tabsRect.Top + _tabsRectGap[1];
									_tabRects[ _tabSheets[i] ] = tsRect;
								}
							}
							posX = i;
						}
						else // move the tab sheets out of view
						{
							// Tabs before _startIndex keep their size but are moved 1000 px before
							// the strip, so they lie outside the visible area.
							tsRect.X = tabsRect.Left - 1000;
							tsRect.Y = tabsRect.Top + _tabsRectGap[1];
							_tabRects[ _tabSheets[i] ] = tsRect;
						}
					}
				}
			}
			else
			{
				// The same fitting as the row layout, applied to heights.
				if( _shrinkSheets )
				{
					_startIndex = 0;

					Hashtable shrinkRects = new Hashtable();
					foreach( TabSheet ts in tabRects.Keys ) // initialise the shrink hashtable
					{
						shrinkRects.Add( ts, tabRects[ts] );
					}

					while( shrinkRects.Count > 0 )
					{
						bool remove = false;
					
						// determine the height of all the tabs that are not on the shrink list
						int padding = 0;
						int totalheight = 0;
						if( _style == TabWidgetStyle.MultiVTab )
						{
							totalheight = tabsRect.Height + ( tabRects.Count - 1 ) * _tabGap[1] - _tabsRectGap[1] - _tabsRectGap[3];
						}
						else
						{
							totalheight = tabsRect.Height - _tabsRectGap[1] - _tabsRectGap[3];
						}

						foreach( TabSheet ts in tabRects.Keys )
						{
							if( !shrinkRects.ContainsKey( ts ) )
							{
								totalheight -= ( (Rectangle)tabRects[ts] ).Height;
							}
						}

						// get an average height based on the remaining tabs
						padding = totalheight / shrinkRects.Count;

						// check all the tabs to see if they are shorter than the 
						// average height
						foreach( TabSheet ts in tabRects.Keys )
						{
							if( shrinkRects.ContainsKey( ts ) )
							{
								if( ( (Rectangle)tabRects[ts] ).Height < padding )
								{
									shrinkRects.Remove( ts );
									remove = true;
								}
							}
						}

						// if no tabs are shorter than the average height then update the sizes
						// of the tabs that are still to be resized
						if( !remove )
						{
							foreach( TabSheet ts in shrinkRects.Keys )
							{
								Rectangle tsRect = (Rectangle)shrinkRects[ts];
								tsRect.Height = totalheight / shrinkRects.Count;
								tabRects[ts] = tsRect;
							}
							break;
						}
					}
				}

				int posY = 0;

				for( int i = 0; i < _tabSheets.Count; i++ )
				{
					if( ( (Control)_tabSheets[i] ).Visible && _tabRects.Contains( _tabSheets[i] ) )
					{
						Rectangle tsRect = (Rectangle)_tabRects[ _tabSheets[i] ];
						if( i >= _startIndex ) // important: sets the starting tab
						{
							if( i == _startIndex ) // the first displayed tab
							{
								// align the tab to the top
								tsRect.X = tabsRect.Left + _tabsRectGap[0];
								tsRect.Y = tabsRect.Top + _tabsRectGap[1];
								_tabRects[ _tabSheets[i] ] = tsRect;
							}
							else // the rest of the tabs
							{
								if( _style == TabWidgetStyle.MultiVTab )
								{
									tsRect.X = ( (Rectangle)_tabRects[ _tabSheets[posY] ] ).Left;
									tsRect.Y = ( (Rectangle)_tabRects[ _tabSheets[posY] ] ).Bottom - _tabGap[1];
									_tabRects[ _tabSheets[i] ] = tsRect;
								}
								else
								{
									tsRect.X = ( (Rectangle)_tabRects[ _tabSheets[posY] ] ).Left;
									tsRect.Y = ( (Rectangle)_tabRects[ _tabSheets[posY] ] ).Bottom;
									_tabRects[ _tabSheets[i] ] = tsRect;
								}
							}
							posY = i;
						}
						else // move the tab sheets out of view
						{
							tsRect.X = tabsRect.Left + _tabsRectGap[0];
							tsRect.Y = tabsRect.Top - 1000;
							_tabRects[ _tabSheets[i] ] = tsRect;
						}
					}
				}
			}
		}

		/// <summary>
		/// Order matters here: both tables are cleared and all buttons hidden before being
		/// re-added. Without the clear, the Hashtable.Add calls would fail on keys from the
		/// previous pass.
		/// </summary>
		protected void CalculateLayout()
		{
			_tabRects.Clear();
			_buttonRects.Clear();

			_firstButton.Visible = false;
			_lastButton.Visible = false;
			_prevButton.Visible = false;
			_nextButton.Visible = false;
			_closeButton.Visible = false;

			foreach( TabSheet ts in _tabSheets )
			{
				// fill the sheet rect
				if( ts.Visible )
				{
					if( !Controls.Contains( ts ) )
					{
						Controls.Add( ts );
					}

					Rectangle sheetRect;
					// Reading Handle creates the window handle if it does not exist yet, so
					// measuring works before the control is shown. A Graphics object is created
					// and disposed for each sheet.
					using( Graphics g = Graphics.FromHwnd( Handle ) )
					{
						sheetRect = MeasureTab( g, ts );
					}
					// Hidden sheets get no entry, so they are neither aligned nor hit-tested.
					_tabRects.Add( ts, sheetRect );
				}
			}

			// fill the button rects
			Rectangle buttonRect = new Rectangle( new Point( 0, 0 ), _innerImages.ImageSize );
			buttonRect.Width += _buttonGap[0] + _buttonGap[2];
			buttonRect.Height += _buttonGap[1] + _buttonGap[3];

			if( _showFirstLast )
			{
				_firstButton.Visible = true;
				_lastButton.Visible = true;
				_buttonRects.Add( _firstButton, buttonRect );
				_buttonRects.Add( _lastButton, buttonRect );
				if( !Controls.Contains( _firstButton ) )
				{
					Controls.Add( _firstButton );
				}
				if( !Controls.Contains( _lastButton ) )
				{
					Controls.Add( _lastButton );
				}
			}
			if( _showPrevNext )
			{
				_prevButton.Visible = true;
				_nextButton.Visible = true;
				_buttonRects.Add( _prevButton, buttonRect );
				_buttonRects.Add( _nextButton, buttonRect );
				if( !Controls.Contains( _prevButton ) )
				{
					Controls.Add( _prevButton );
				}
				if( !Controls.Contains( _nextButton ) )
				{
					Controls.Add( _nextButton );
				}
			}
			if( _showClose )
			{
				_closeButton.Visible = true;
				_buttonRects.Add( _closeButton, buttonRect );
				if( !Controls.Contains( _closeButton ) )
				{
					Controls.Add( _closeButton );
				}
			}

			AlignRectangles( _tabRects, _buttonRects );
		}

		/// <summary>
		/// Overrides return each tab's size. With this base version, every tab is zero by zero and
		/// cannot be clicked.
		/// </summary>
		protected virtual Rectangle MeasureTab( Graphics g, TabSheet t )
		{
			return new Rectangle( 0, 0, 0, 0 );
		}

		protected virtual void SetRectangleGaps( TabAlignment alignment, Rectangle tabsRect )
		{}

		/// <summary>
		/// The navigation handlers only move _startIndex (the first tab shown). They never change
		/// the selection.
		/// </summary>
		protected virtual void OnFirstClick( object sender, EventArgs e )
		{
			// go back to the beginning
			for( int i = 0; i < _tabSheets.Count; i++ )
			{
				if( ( (Control)_tabSheets[i] ).Visible )
				{
					_startIndex = i;
					CalculateLayout();
					Invalidate();
					return;
				}
			}
		}

		protected virtual void OnPrevClick( object sender, EventArgs e )
		{
			// Steps back to the nearest visible tab before the current start. At the first tab it
			// does nothing.
			for( int i = _startIndex - 1; i >= 0; i-- )
			{
				if( ( (Control)_tabSheets[i] ).Visible )
				{
					_startIndex = i;
					CalculateLayout();
					Invalidate();
					return;
				}
			}
		}

		protected virtual void OnNextClick( object sender, EventArgs e )
		{
			// When _startIndex is -1, the search begins at index 0.
			for( int i = _startIndex + 1; i < _tabSheets.Count; i++ )
			{
				if( ( (Control)_tabSheets[i] ).Visible )
				{
					_startIndex = i;
					CalculateLayout();
					Invalidate();
					return;
				}
			}
		}

		protected virtual void OnLastClick( object sender, EventArgs e )
		{
			// go forward to the end
			for( int i = _tabSheets.Count - 1; i > -1; i-- )
			{
				if( ( (Control)_tabSheets[i] ).Visible )
				{
					_startIndex = i;
					CalculateLayout();
					Invalidate();
					return;
				}
			}
		}

		protected virtual void OnCloseClick( object sender, EventArgs e )
		{
			if( _selectedTab != null )
			{
				// Removing the selected sheet runs the remove callback, which selects the first
				// visible sheet. CloseClick handlers therefore already see the new selection.
				_tabSheets.Remove( _selectedTab );
			}

			if( CloseClick != null )
			{
				CloseClick( sender, e );
			}

			CalculateLayout();
			Invalidate();
		}

		protected virtual void OnSelectedIndexChanged( object sender, EventArgs e )
		{
			if( SelectedIndexChanged != null )
			{
				// The sender is always this control, whatever sender was passed in.
				SelectedIndexChanged( this, e );
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( _components != null )
				{
					_components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// Invoked when the mouse leaves the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(System.EventArgs e)
		{
			// Forgetting the tracked tab makes the tooltip text be set again when the pointer
			// comes back. The repaint clears any hot-track drawing.
			_trackTab = null;
			Invalidate();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Invoked when the mouse button is released.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Ends any drag started in OnMouseDown and lets the collection callbacks run again.
			_mouseCapture = false;

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Invoked when the mouse is clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Point p = new Point( e.X, e.Y );

			foreach( TabSheet t in _tabSheets )
			{
				if( t.Visible && _tabRects[t] != null )
				{
					// A press that hits no tab leaves _mouseCapture false, so a later move cannot
					// start a drag.
					if( ( (Rectangle)_tabRects[t] ).Contains( p ) )
					{
						if( _selectedTab != t )
						{
							SwitchSelection( _selectedTab, t );
							// The pressed sheet is brought in front of the other sheet controls.
							t.BringToFront();
						}
						_mouseCapture = true;
						break;
					}
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Invoked when the mouse is moved.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool setDefault = true;
			Point p = new Point( e.X, e.Y );

			foreach( TabSheet t in _tabSheets )
			{
				if( t.Visible && _tabRects[t] != null )
				{
					if( ( (Rectangle)_tabRects[t] ).Contains( p ) )
					{
						// Drag mode is active only while a tab press is held and AllowDrag is set.
						// In this mode setDefault stays true, so the tooltip is switched off
						// during a drag.
						if( _mouseCapture && _allowDrag )
						{
							if( _selectedTab == t )
							{
								// nothing to do
								break;
							}
							else
							{
								// re-order the tabsheets according to where
								// the mouse is

								int selIndex = _tabSheets.IndexOf( _selectedTab );
								int curIndex = _tabSheets.IndexOf( t );

								Rectangle selRect = (Rectangle)_tabRects[_selectedTab];
								Rectangle curRect = (Rectangle)_tabRects[t];

								// The two rectangles are swapped as a test, to check whether the
								// pointer would still be over the dragged tab after the swap. This
								// stops tabs of unequal width from flipping back and forth. For
								// example, take a dragged tab at X = 0 with width 100 and a
								// hovered tab at X = 100 with width 40. With the pointer at 110,
								// the dragged tab would span 40 to 140 after the swap, so the tabs
								// swap. Now take a 40 px dragged tab and a 100 px hovered tab at X
								// = 40, with the pointer at 50. The tested range is 100 to 140, so
								// nothing moves until the pointer reaches 100.
								if( _alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom )
								{
									if( selIndex < curIndex )
									{
										curRect.X = selRect.X;
										selRect.X = curRect.Right;
									}
									else
									{
										selRect.X = curRect.X;
										curRect.X = selRect.Right;
									}
								}
								else
								{
									if( selIndex < curIndex )
									{
										curRect.Y = selRect.Y;
										selRect.Y = curRect.Bottom;
									}
									else
									{
										selRect.Y = curRect.Y;
										curRect.Y = selRect.Bottom;
									}
								}
								// clear the move if no tab is hit
								if( !selRect.Contains( p ) )
								{
									break;
								}

								// The hovered tab moves into the dragged tab's old slot.
								// _mouseCapture keeps the remove and insert callbacks from
								// resetting the selection.
								_tabSheets.Remove( t );
								_tabSheets.Insert( selIndex, t );

								CalculateLayout();
								Invalidate();

								break;
							}
						}
						else
						{
							setDefault = false;
							// if needed, switch the tab
							if( _selectedTab != t && _hoverSelect )
							{
								SwitchSelection( _selectedTab, t );
								t.BringToFront();
							}

							if( _trackTab != t )
							{
								if( _showToolTips )
								{
									// The tooltip is switched off before its text is replaced and
									// back on after.
									_toolTip.Active = false;

									// An empty ToolTipText falls back to the tab's Text.
									if( t.ToolTipText == string.Empty )
									{
										_toolTip.SetToolTip( this, t.Text );
									}
									else
									{
										_toolTip.SetToolTip( this, t.ToolTipText );
									}

									_toolTip.Active = true;
								}
								_trackTab = t;
							}
							break;
						}
					}
					else
					{
						continue;
					}
				}
			}

			// The pointer is over no tab, or a drag is in progress, so the tooltip is hidden.
			if( setDefault )
			{
				_toolTip.Active = false;
				_trackTab = null;
			}

			if( _hotTrack )
			{
				// With HotTrack on, every mouse move repaints the whole control.
				Invalidate();
			}

			base.OnMouseMove(e);
		}

		/// <summary>
		/// Invoked when the dock property is changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDockChanged(EventArgs e)
		{
			// Each of these overrides recalculates the layout before the base event is raised, so
			// handlers of the event see the updated rectangles.
			CalculateLayout();
			Invalidate();
			base.OnDockChanged(e);
		}

		/// <summary>
		/// Invoked when the font property is changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			CalculateLayout();
			Invalidate();
			base.OnFontChanged(e);
		}

		/// <summary>
		/// Invoked when the size is changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			CalculateLayout();
			Invalidate();
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Invoked when the location is changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLocationChanged(EventArgs e)
		{
			CalculateLayout();
			Invalidate();
			base.OnLocationChanged(e);
		}

		/// <summary>
		/// Invoked when the parent property is changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			CalculateLayout();
			Invalidate();
			base.OnParentChanged(e);
		}
		#endregion
	}
}
