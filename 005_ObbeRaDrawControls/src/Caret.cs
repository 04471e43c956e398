using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Blinking text caret drawn as a one-pixel child control of the canvas, so it works without
	/// the Win32 caret calls. Positions are in the canvas's logical (scrolled) coordinates.
	/// </summary>
	public class Caret : IDisposable
	{
		#region Members
		private static List<Caret> s_aCarets = new List<Caret>();

		private Control m_winCanvas;
		private Control m_winCaret;
		private Timer m_objTimer;
		private bool m_bShown;
		#endregion

		#region Constructors
		public Caret(Control winCanvas)
		{
			m_winCanvas = winCanvas;
			m_winCaret = new Control();
			m_winCaret.BackColor = SystemColors.WindowText;
			m_winCaret.Size = new Size(1, 12);
			m_winCaret.Visible = false;
			m_winCaret.Enabled = false;
			if (m_winCanvas != null)
			{
				m_winCanvas.Controls.Add(m_winCaret);
			}
			m_objTimer = new Timer();
			m_objTimer.Interval = SystemInformation.CaretBlinkTime > 0 ? SystemInformation.CaretBlinkTime : 530;
			m_objTimer.Tick += new EventHandler(m_objTimer_Tick);
			lock (s_aCarets)
			{
				s_aCarets.Add(this);
			}
		}
		#endregion

		#region Properties
		public int Height
		{
			get { return m_winCaret.Height; }
			set { m_winCaret.Height = Math.Max(1, value); }
		}
		#endregion

		#region Methods
		public void Show()
		{
			m_bShown = true;
			m_winCaret.Visible = true;
			m_winCaret.BringToFront();
			m_objTimer.Start();
		}

		public void Hide()
		{
			m_bShown = false;
			m_objTimer.Stop();
			m_winCaret.Visible = false;
		}

		public void MoveTo(int x, int y)
		{
			ScrollableControl winScroll = m_winCanvas as ScrollableControl;
			if (winScroll != null)
			{
				x += winScroll.AutoScrollPosition.X;
				y += winScroll.AutoScrollPosition.Y;
			}
			m_winCaret.Location = new Point(x, y);
			if (m_bShown)
			{
				// restart the blink so the caret is seen at once where it moved
				m_winCaret.Visible = true;
				m_objTimer.Stop();
				m_objTimer.Start();
			}
		}

		/// <summary>
		/// Hides every caret, e.g. when a pane loses focus.
		/// </summary>
		public static void HideAll()
		{
			Caret[] aCarets;
			lock (s_aCarets)
			{
				aCarets = s_aCarets.ToArray();
			}
			foreach (Caret objCaret in aCarets)
			{
				objCaret.Hide();
			}
		}

		private void m_objTimer_Tick(object sender, EventArgs e)
		{
			if (m_bShown)
			{
				m_winCaret.Visible = !m_winCaret.Visible;
			}
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Hide();
			lock (s_aCarets)
			{
				s_aCarets.Remove(this);
			}
			m_objTimer.Dispose();
			if (m_winCanvas != null)
			{
				m_winCanvas.Controls.Remove(m_winCaret);
			}
			m_winCaret.Dispose();
		}
		#endregion
	}
}
