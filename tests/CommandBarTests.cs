/*
 * Drives the command bar and the command menu through small subclasses that open up their
 * protected hooks. A hosted bar is shown on a form, or only created, and then moved over and
 * clicked with synthetic mouse events. Its measuring and hit regions are checked against the item
 * gaps. A menu that is never shown takes up, down and mnemonic keys directly. Click counts live in
 * one-element int arrays, so the anonymous Click handlers can bump a value that the test then
 * reads.
 */
using System.Drawing;
using System.Windows.Forms;
using CyvaNo.Command;
using CyvaNo.Command.Common;
using CyvaNo.Command.Controls;
using Xunit;

namespace RoadBudget.Tests
{
	public class CommandBarTests
	{
		/// <summary>The host's NetCommandBar, with its measuring, regions and mouse events in reach.</summary>
		private class HostedBar : NetCommandBar
		{
			public Rectangle RegionOf(Commander c) { return (Rectangle)_itemRegions[c]; }
			public bool HasRegion(Commander c) { return _itemRegions.ContainsKey(c); }
			public Commander At(Point p) { return CommanderFromPoint(p); }
			public int[] ItemGap { get { return _itemGap; } }

			/// <summary>
			/// MeasureCommander leaves the image, text and drop-down parts in fields, so they are
			/// copied out straight after the call, while they still describe this commander.
			/// </summary>
			public Rectangle Measure(Commander c, out Rectangle image, out Rectangle text, out Rectangle dropDown)
			{
				using (Graphics g = CreateGraphics())
				{
					Rectangle rect = MeasureCommander(g, c);
					image = _imageRect;
					text = _textRect;
					dropDown = _dropDownRect;
					return rect;
				}
			}

			/// <summary>
			/// Uses the commander's laid-out region, so the bar must have been created or shown
			/// first, or RegionOf has nothing to return.
			/// </summary>
			public void MoveTo(Commander c)
			{
				Point p = Center(RegionOf(c));
				OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
			}

			/// <summary>
			/// The move comes first so the bar tracks the item under the pointer before the press
			/// and release arrive, as with a real click.
			/// </summary>
			public void ClickAt(Point p)
			{
				OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			}

			public void Leave() { OnMouseLeave(System.EventArgs.Empty); }
		}

		/// <summary>
		/// A menu not shown, whose keys run without the Win32 loop; as it has no window to draw
		/// on, a change of selection is only recorded.
		/// </summary>
		private class KeyedMenu : CommandMenu
		{
			public Commander Track { get { return _trackCommander; } }
			public Commander Returned { get { return _returnCommander; } }
			public void Up() { ProcessKeyUp(); }
			public void Down() { ProcessKeyDown(); }
			public bool Mnemonic(char key) { return ProcessMnemonicKey(key); }

			protected override void SwitchSelection(Commander oldCommander, Commander newCommander)
			{
				_trackCommander = newCommander;
			}

			public Commander Add(string text)
			{
				Commander c = new Commander();
				c.Text = text;
				Commanders.Add(c);
				return c;
			}
		}

		private static Point Center(Rectangle r)
		{
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>
		/// Every commander added here counts its clicks in clicks[0]. Passing one array to several
		/// commanders, as the separator test does, pools their counts so a single assert covers
		/// them all.
		/// </summary>
		private static Commander Add(CommandBar bar, string text, int[] clicks)
		{
			Commander c = new Commander();
			c.Text = text;
			c.Click += delegate { clicks[0]++; };
			bar.Commanders.Add(c);
			return c;
		}

		[Fact]
		public void ClickOnACommanderOfAHostedBarRunsIt()
		{
			using (Form form = new Form())
			{
				HostedBar bar = new HostedBar();
				bar.Dock = DockStyle.Top;
				int[] opened = new int[1];
				Commander open = Add(bar, "&Open", opened);
				Add(bar, "Save", new int[1]);
				form.Controls.Add(bar);
				// Showing the form creates the bar and lays out the item regions that MoveTo and
				// ClickAt read.
				form.Show();

				bar.MoveTo(open);
				Assert.True(open.Selected);
				// Leaving the bar drops the hover selection, which the next assert checks.
				bar.Leave();
				Assert.False(open.Selected);

				bar.ClickAt(Center(bar.RegionOf(open)));
				Assert.Equal(1, opened[0]);
			}
		}

		[Fact]
		public void CommandersAreMeasuredFromTheirPartsAndLinedUpForHitTesting()
		{
			using (HostedBar bar = new HostedBar())
			{
				int[] none = new int[1];
				Commander open = Add(bar, "Open", none);
				Commander separator = Add(bar, "-", none);
				Commander hidden = Add(bar, "Hidden", none);
				hidden.Visible = false;
				Commander save = Add(bar, "Save", none);
				save.DropDown = true;
				// Creating the control without a form is enough to measure and lay out the regions
				// used below.
				bar.CreateControl();

				Rectangle image, text, dropDown;
				// gap[0] and gap[2] pad the width and gap[1] and gap[3] pad the height, as the
				// asserts below add them.
				int[] gap = bar.ItemGap;
				Rectangle size = bar.Measure(save, out image, out text, out dropDown);
				Assert.Equal(new Size(20, 20), image.Size); // the 16x16 default image and 2-pixel gaps
				Assert.True(text.Width > 0 && dropDown.Width > 16);
				// With text beside the image, the width sums every part and the height takes the
				// taller of image and text. With TextAlign.Top below, the image and text stack, so
				// their heights add.
				Assert.Equal(gap[0] + image.Width + text.Width + dropDown.Width + gap[2], size.Width);
				Assert.Equal(gap[1] + System.Math.Max(image.Height, text.Height) + gap[3], size.Height);

				bar.TextAlign = CommanderTextAlign.Top;
				size = bar.Measure(save, out image, out text, out dropDown);
				Assert.Equal(gap[1] + image.Height + text.Height + gap[3], size.Height);

				// A commander whose text is "-" is a separator and measures 1 by 1 inside the
				// gaps.
				size = bar.Measure(separator, out image, out text, out dropDown);
				Assert.Equal(new Size(gap[0] + 1 + gap[2], gap[1] + 1 + gap[3]), size.Size);

				// Items follow one another after the gripper, all as high as the highest.
				Rectangle first = bar.RegionOf(open);
				Assert.True(first.X > 0);
				Assert.Equal(first.Right, bar.RegionOf(separator).X);
				Assert.Equal(bar.RegionOf(separator).Right, bar.RegionOf(save).X);
				Assert.Equal(first.Height, bar.RegionOf(save).Height);
				// A hidden commander gets no region, so layout and hit testing pass it by.
				Assert.False(bar.HasRegion(hidden));

				Assert.Same(save, bar.At(Center(bar.RegionOf(save))));
				// The hit test counts the left edge and the bottom row as inside but Right as
				// outside, as Rectangle.Contains does; the point one pixel left of the first item
				// hits nothing.
				Assert.Same(open, bar.At(new Point(first.X, first.Bottom - 1)));
				Assert.Null(bar.At(new Point(first.X - 1, first.Y)));
				Assert.Null(bar.At(new Point(bar.RegionOf(save).Right, first.Y)));
			}
		}

		[Fact]
		public void SeparatorsAndDisabledCommandersDoNotRunNorLightUp()
		{
			using (HostedBar bar = new HostedBar())
			{
				int[] clicks = new int[1];
				Commander separator = Add(bar, "-", clicks);
				Commander disabled = Add(bar, "Disabled", clicks);
				disabled.Enabled = false;
				Commander drop = Add(bar, "Drop", clicks);
				drop.DropDown = true;
				// A sub-commander gives the drop-down a menu to open from its arrow part.
				drop.Commanders.Add(new Commander());
				bar.CreateControl();

				bar.ClickAt(Center(bar.RegionOf(separator)));
				Assert.False(separator.Selected);
				bar.ClickAt(Center(bar.RegionOf(disabled)));
				Assert.False(disabled.Selected);
				Assert.Equal(0, clicks[0]);

				// A drop-down commander runs from its main part; its arrow part opens the menu.
				Rectangle region = bar.RegionOf(drop);
				// Two pixels in from the left falls on the main part, because the arrow part is
				// measured after the image and text.
				bar.ClickAt(new Point(region.X + 2, region.Y + region.Height / 2));
				Assert.Equal(1, clicks[0]);
			}
		}

		[Fact]
		public void UpAndDownInAMenuPassOverSeparatorsAndDisabledCommandersAndWrapAround()
		{
			KeyedMenu menu = new KeyedMenu();
			Commander open = menu.Add("Open");
			menu.Add("-");
			menu.Add("Disabled").Enabled = false;
			menu.Add("Hidden").Visible = false;
			Commander save = menu.Add("Save");

			// With nothing tracked, Up starts from the bottom and lands on Save. Open and Save are
			// the only commanders that can be tracked, so each later step, up or down, wraps to
			// the other.
			menu.Up();
			Assert.Same(save, menu.Track);
			menu.Up();
			Assert.Same(open, menu.Track);
			menu.Up();
			Assert.Same(save, menu.Track);
			menu.Down();
			Assert.Same(open, menu.Track);
			menu.Down();
			Assert.Same(save, menu.Track);
		}

		[Fact]
		public void ALowerCaseMnemonicInAMenuMatchesItsKey()
		{
			KeyedMenu menu = new KeyedMenu();
			menu.Add("&open");
			Commander file = menu.Add("&file");

			// (char)Keys.F is the upper-case 'F', while the text carries a lower-case "&file", so
			// the match has to ignore case.
			Assert.True(menu.Mnemonic((char)Keys.F));
			Assert.Same(file, menu.Returned);
		}
	}
}
