using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CyvaNo.CommonCtrl.Common;

namespace CyvaNo.CommonCtrl.Controls
{
	public partial class TabWidget
	{
		/// <summary>
		/// Sets up the state only. The buttons and gaps are made by the subclass after this
		/// constructor has run, so nothing here may lay the widget out.
		/// </summary>
		public TabWidget()
		{
			_components = new Container();
			_toolTip = new ToolTip(_components);

			_tabSheets = new TabSheetCollection();
			_tabSheets.ClearComplete += new CollectionClearHandler(TabSheetsClearComplete);
			_tabSheets.InsertComplete += new CollectionChangeHandler(TabSheetsInsertComplete);
			_tabSheets.RemoveComplete += new CollectionChangeHandler(TabSheetsRemoveComplete);

			_tabRects = new Hashtable();
			_buttonRects = new Hashtable();

			// -1 marks the empty widget.
			_startIndex = -1;
			_selectedIndex = -1;

			_alignment = TabAlignment.Top;
			_style = TabWidgetStyle.MultiBox;
			_tabLook = TabLook.Text;
			_highlightColor = SystemColors.Highlight;
			_showClose = true;
			_showPrevNext = true;
			_showToolTips = true;
			_toolTip.Active = _showToolTips;

			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Lays the strip along the aligned edge, as thick as the thickest tab and at least a
		/// button or a line of text. The buttons take the start of the strip when ForwardButtons is
		/// set and its end otherwise; the tabs get the rest (_tabsRect). Every tab is stretched to
		/// the strip's thickness, and every sheet is given the page area beside the strip.
		/// </summary>
		protected void AlignRectangles( Hashtable tabRects, Hashtable buttonRects )
		{
			bool horizontal = _alignment == TabAlignment.Top || _alignment == TabAlignment.Bottom;
			Rectangle client = ClientRectangle;
			Size button = _innerImages.ImageSize + new Size( _buttonGap[0] + _buttonGap[2], _buttonGap[1] + _buttonGap[3] );

			int thickness = Math.Max( Font.Height + _textGap[1] + _textGap[3] + _tabGap[1] + _tabGap[3], horizontal ? button.Height : button.Width );
			foreach( Rectangle rect in tabRects.Values )
			{
				thickness = Math.Max( thickness, horizontal ? rect.Height : rect.Width );
			}
			foreach( TabSheet ts in new ArrayList( tabRects.Keys ) )
			{
				Rectangle rect = (Rectangle)tabRects[ts];
				if( horizontal )
				{
					rect.Height = thickness;
				}
				else
				{
					rect.Width = thickness;
				}
				tabRects[ts] = rect;
			}

			int stripThickness = thickness + ( horizontal ? _tabsRectGap[1] + _tabsRectGap[3] : _tabsRectGap[0] + _tabsRectGap[2] );
			Rectangle strip;
			Rectangle page = client;
			switch( _alignment )
			{
				case TabAlignment.Bottom:
					strip = new Rectangle( client.Left, client.Bottom - stripThickness, client.Width, stripThickness );
					page.Height -= stripThickness;
					break;
				case TabAlignment.Left:
					strip = new Rectangle( client.Left, client.Top, stripThickness, client.Height );
					page.X += stripThickness;
					page.Width -= stripThickness;
					break;
				case TabAlignment.Right:
					strip = new Rectangle( client.Right - stripThickness, client.Top, stripThickness, client.Height );
					page.Width -= stripThickness;
					break;
				default:
					strip = new Rectangle( client.Left, client.Top, client.Width, stripThickness );
					page.Y += stripThickness;
					page.Height -= stripThickness;
					break;
			}

			// Two button gaps before the first button and two after the last.
			int buttonsLength = 0;
			if( buttonRects.Count > 0 )
			{
				buttonsLength = horizontal
					? buttonRects.Count * button.Width + 4 * _buttonGap[0]
					: buttonRects.Count * button.Height + 4 * _buttonGap[1];
			}

			Rectangle buttonsRect = strip;
			_tabsRect = strip;
			if( horizontal )
			{
				buttonsRect.Width = buttonsLength;
				_tabsRect.Width -= buttonsLength;
				if( _forwardButtons )
				{
					_tabsRect.X += buttonsLength;
				}
				else
				{
					buttonsRect.X = _tabsRect.Right;
				}
			}
			else
			{
				buttonsRect.Height = buttonsLength;
				_tabsRect.Height -= buttonsLength;
				if( _forwardButtons )
				{
					_tabsRect.Y += buttonsLength;
				}
				else
				{
					buttonsRect.Y = _tabsRect.Bottom;
				}
			}

			// The gaps depend on the side and on the strip, both known from here on.
			SetRectangleGaps( _alignment, _tabsRect );

			AlignTabRectangles( tabRects, _tabsRect );
			AlignBtnRectangles( buttonRects, buttonsRect );
			_tabCount = tabRects.Count;

			if( _showBorder )
			{
				page.Inflate( -1, -1 );
			}
			foreach( TabSheet ts in _tabSheets )
			{
				ts.Bounds = page;
			}
		}

		/// <summary>
		/// A sheet counts as hidden while the widget is, and hidden sheets get no tab, so the tabs
		/// are measured again when the widget is shown.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			CalculateLayout();
			Invalidate();
			base.OnVisibleChanged( e );
		}
	}
}
