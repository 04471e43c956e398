/*
 * The drop-down window for combo boxes: a ToolStripDropDown hosting a draw pane that holds a
 * ComboBoxGrid. The constructor registers the new popup as the instance HideAll closes. Show
 * records the owning combo box, picks a row count and side so the list fits on screen, and opens
 * at that point. Picking a row writes its index to that combo box and closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	[ToolboxItem(false)]
	public class ComboBoxPopup : ToolStripDropDown 
	{
		DrawPane m_winDrawPane;
		ComboBox m_winParent;
		ComboBoxGrid m_winGrid;
		ToolStripControlHost m_winHost;

		static ComboBoxPopup s_winInstance;

		public ComboBoxPopup()
		{
			// The most recently constructed popup is the one HideAll closes.
			s_winInstance = this;
			// The shared popup lives as long as the application; it is disposed while the
			// application ends, before Mono's finalizers would do it off the UI thread.
			Application.ApplicationExit += delegate { Dispose(); };

			Margin = Padding.Empty;
			Padding = Padding.Empty;

			// Sizing is done by hand in Show.
			AutoSize = false;
			ResizeRedraw = true;

			m_winDrawPane = new ComboBoxDrawPane();
			m_winDrawPane.Dock = DockStyle.Fill;
			m_winDrawPane.AutoScroll = false;
			m_winDrawPane.VertScroll = false; 
			m_winDrawPane.HorzScroll = false;

			m_winHost = new ToolStripControlHost(m_winDrawPane);
			m_winHost.Padding = Padding.Empty;
			m_winHost.Margin = Padding.Empty;
			m_winHost.AutoSize = false;

			Items.Add(m_winHost);

			// The grid is drawn by the draw pane and fills it.
			m_winDrawPane.DrawObject = m_winGrid = new ComboBoxGrid(m_winDrawPane);
			m_winGrid.FillToParent = true;
			m_winDrawPane.LostFocus += new EventHandler(m_winDrawPane_LostFocus);

			m_winGrid.SelectedIndexChanged += new EventHandler(m_winGrid_SelectedIndexChanged);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			e.Graphics.DrawEllipse(SystemPens.ControlText, 5, 5, 100, 100);
		}

		protected override void Dispose(bool disposing)
		{
			// Items are cleared before the host and pane are disposed.
			Items.Clear();
			m_winDrawPane.Dispose();
			m_winDrawPane = null;

			m_winHost.Dispose();
			m_winHost = null;
			base.Dispose (disposing);
		}

		void m_winGrid_SelectedIndexChanged(object sender, EventArgs e)
		{
			// m_winParent is set in Show, so this handler relies on the popup having been shown.
			m_winParent.SelectedIndex = m_winGrid.SelectedIndex;
			// a pick ends the drop-down
			Close();
		}

		void m_winDrawPane_LostFocus(object sender, EventArgs e)
		{
		}
		
		public Style Style
		{
			set{m_winGrid.Style = value;}
		}
		
		public Style HoverStyle
		{
			set{m_winGrid.HoverStyle = value;}
		}

		public ChoiceList Choices
		{
			set{m_winGrid.DataSource = DataSourceList.Create(value);}
		}

		public void Show(ComboBox winParent)
		{
			m_winParent = winParent;

			// At most 20 rows are shown.
			int cVisibleRows = Math.Min(m_winGrid.NumRows, 20);

			Rectangle rPopup = Bounds;

			// The screen's bounds in the canvas's coordinates, which the combo box's rectangle uses.
			Rectangle rScreen = winParent.Canvas.RectangleToClient(Screen.FromControl(winParent.Canvas).Bounds);

			bool bUpwards = false;
		
			// Tries below the box first, dropping one row at a time until it fits. Below 5 rows it
			// switches to above the box, starting again from the full count, until the top fits.
			// Below 2 rows it places 2 rows below regardless. For example, 20 rows of 18 pixels
			// with 200 pixels free below settles on 11 rows, 198 pixels.
			while(true)
			{
				int cyPopup = cVisibleRows * m_winGrid.RowHeight;

				if(!bUpwards)
				{
					rPopup = new Rectangle(winParent.Left, winParent.Bottom, winParent.Width, cyPopup);

					if(rPopup.Bottom <= rScreen.Bottom)
					{
						break;
					}
					cVisibleRows--;
					if(cVisibleRows < 5)
					{
						bUpwards = true;
						cVisibleRows = Math.Min(m_winGrid.NumRows, 20);
					}
				}
				else
				{
					rPopup = new Rectangle(winParent.Left, winParent.Top-cyPopup, winParent.Width, cyPopup);

					if(rPopup.Top >= rScreen.Top)
					{
						break;
					}
					cVisibleRows--;
					if(cVisibleRows < 2)
					{
						// just put downwards...
						rPopup = new Rectangle(winParent.Left, winParent.Bottom, winParent.Width, 2 * m_winGrid.RowHeight);
						break;
					}
				}
			}

			// The pane fills the drop-down from its origin.
			m_winDrawPane.Size = new System.Drawing.Size(rPopup.Width,rPopup.Height);
			m_winDrawPane.Bounds = new Rectangle(0,0,rPopup.Width,rPopup.Height);
			// The host item is not auto-sized (Mono sizes it 0x0 and centres the pane on it), so
			// it takes the pane's size here.
			m_winHost.Size = m_winDrawPane.Size;
			this.Size = m_winDrawPane.Size;

			base.Show(m_winParent.Canvas, new Point(rPopup.Left, rPopup.Top));
		}

		public static void HideAll()
		{
			// Only the latest instance is closed, and only when it is visible.
			if (s_winInstance != null && s_winInstance.Visible)
			{
				s_winInstance.Close();
			}
		}
	}
}
