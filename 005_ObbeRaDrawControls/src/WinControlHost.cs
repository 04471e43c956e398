using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Draw object that hosts a native Windows Forms control on the canvas and keeps it over its
	/// own bounds; the control is shown once the object is laid out or drawn.
	/// </summary>
	public class WinControlHost : DrawControl
	{
		private Control m_winControl;

		public WinControlHost(Draw.Object objParent) : base(objParent)
		{
		}

		public Control Control
		{
			get { return m_winControl; }
			set { m_winControl = value; }
		}

		public override void OnResize()
		{
			base.OnResize();
			PlaceControl();
		}

		public override void Draw(Draw.Context objContext)
		{
			PlaceControl();
			base.Draw(objContext);
		}

		public override void SetVisibility(bool bVisible, bool bShallow)
		{
			base.SetVisibility(bVisible, bShallow);
			if (m_winControl != null)
			{
				m_winControl.Visible = bVisible;
			}
		}

		/// <summary>
		/// Moves the hosted control over the bounds, which are in scrolled canvas coordinates.
		/// </summary>
		private void PlaceControl()
		{
			if (m_winControl == null || Width <= 0 || Height <= 0)
			{
				return;
			}
			Rectangle r = Bounds;
			ScrollableControl winScroll = Canvas as ScrollableControl;
			if (winScroll != null)
			{
				r.Offset(winScroll.AutoScrollPosition);
			}
			if (m_winControl.Bounds != r)
			{
				m_winControl.Bounds = r;
			}
			if (!m_winControl.Visible && ReallyVisible)
			{
				m_winControl.Visible = true;
			}
		}
	}
}
