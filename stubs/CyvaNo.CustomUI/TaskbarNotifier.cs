// Stand-in for the maker's CyvaNo.CustomUI library, which is not part of this repository:
// a small popup window that slides up from the bottom right of the screen, stays, and slides
// away again. Written from its callers in 007 (MainForm, Program).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyvaNo.CustomUI
{
	public class TaskbarNotifier : Form
	{
		private enum State { Hidden, Appearing, Visible, Disappearing }

		private const int STEP = 20;	// timer interval, ms
		private readonly Timer _timer = new Timer();
		private readonly Size _full = new Size(280, 110);
		private State _state = State.Hidden;
		private int _show, _stay, _hide, _elapsed;
		private string _title = string.Empty;
		private string _content = string.Empty;

		public TaskbarNotifier()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			BackColor = Color.LightYellow;
			ResizeRedraw = true;
			_timer.Interval = STEP;
			_timer.Tick += new EventHandler(OnTick);
			Click += new EventHandler(OnClicked);
		}

		/// <summary>Shows the popup: it grows for timeToShow ms, stays timeToStay ms and shrinks
		/// for timeToHide ms.</summary>
		public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
		{
			_title = title;
			_content = content;
			_show = Math.Max(timeToShow, STEP);
			_stay = timeToStay;
			_hide = Math.Max(timeToHide, STEP);
			_elapsed = 0;
			_state = State.Appearing;
			Place(1);
			base.Show();
			Invalidate();
			_timer.Start();
		}

		protected override bool ShowWithoutActivation { get { return true; } }

		private void Place(int height)
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Bounds = new Rectangle(area.Right - _full.Width - 8, area.Bottom - height, _full.Width, height);
		}

		private void OnTick(object sender, EventArgs e)
		{
			_elapsed += STEP;
			if (_state == State.Appearing)
			{
				Place(Math.Max(1, _full.Height * Math.Min(_elapsed, _show) / _show));
				if (_elapsed >= _show) { _state = State.Visible; _elapsed = 0; }
			}
			else if (_state == State.Visible)
			{
				if (_elapsed >= _stay) { _state = State.Disappearing; _elapsed = 0; }
			}
			else if (_state == State.Disappearing)
			{
				Place(Math.Max(1, _full.Height * (_hide - Math.Min(_elapsed, _hide)) / _hide));
				if (_elapsed >= _hide) HidePopup();
			}
		}

		private void OnClicked(object sender, EventArgs e)
		{
			HidePopup();
		}

		private void HidePopup()
		{
			_timer.Stop();
			_state = State.Hidden;
			Hide();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = new Rectangle(0, 0, _full.Width, _full.Height);
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			using (Font bold = new Font(Font, FontStyle.Bold))
				g.DrawString(_title, bold, Brushes.DarkBlue, new RectangleF(8, 8, r.Width - 16, 20));
			g.DrawString(_content, Font, Brushes.Black, new RectangleF(8, 32, r.Width - 16, r.Height - 40));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
