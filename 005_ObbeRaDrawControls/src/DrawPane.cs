/*
 * Hosts a tree of Draw.Object items in a scrollable WinForms user control. It paints the root
 * object through a shared Context and routes input to it. Painting shifts the Graphics by the
 * scroll offset, draws the root, then sets the scroll range from the extents the context reports.
 * Mouse and drag positions are converted to the same scrolled coordinates and hit-tested against
 * the root to track the hovered, pressed and drag-over objects, which then get their events. An
 * optional mouse handler and an optional key handler also receive input.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// A basic user control that draws an image from an Object.
	/// </summary>
	public class DrawPane : System.Windows.Forms.UserControl, IDrawControlContainer
	{
		Draw.Object m_objDraw;
		IKeyHandler m_objKeyHandler;
		IMouseHandler m_objMouseHandler;

		Context m_objContext;
		/// <summary>
		/// Object under the pointer. OnMouseMove keeps it current by hit-testing, and mouse-leave
		/// clears it; it gets the enter, leave and move calls.
		/// </summary>
		Draw.Object m_objCurrent;
		/// <summary>
		/// Object hit by the last mouse-down. It receives the matching mouse-up or double-click and
		/// is then cleared.
		/// </summary>
		Draw.Object m_objClicked;
		/// <summary>
		/// Object under the pointer during a drag. OnDragOver keeps it for the enter and leave
		/// calls, and OnDragDrop gives it the drop.
		/// </summary>
		Draw.Object m_objDragDrop;
		bool m_bVertScroll = true;
		bool m_bHorzScroll = true;
        int m_iVScrollPadding;
        int m_iHScrollPadding;
		/// <summary>
		/// DrawControl that currently has focus inside the pane. ReceiveFocus sets it, and losing
		/// focus clears it.
		/// </summary>
		protected DrawControl m_winControl;

		private System.ComponentModel.Container components = null;

		public DrawPane()
		{
			InitializeComponent();
			try
			{
				m_objContext = new Context();
				SetStyle(ControlStyles.ContainerControl
						| ControlStyles.UserPaint
						| ControlStyles.Selectable
						| ControlStyles.AllPaintingInWmPaint
						| ControlStyles.DoubleBuffer, true);
				UpdateStyles();
				this.TabStop = false;
			}
			catch
			{}
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
			// Runs one resize pass at load, so the root object is laid out for the starting size
			// before the first paint.
			OnResize(new EventArgs());
		}

		public bool VertScroll
		{
			get {return m_bVertScroll;}
			set {m_bVertScroll = value;}
		}
		public bool HorzScroll
		{
			get {return m_bHorzScroll;}
			set {m_bHorzScroll = value;}
		}

        public int VertScrollPadding
        {
            get { return m_iVScrollPadding; }
            set { m_iVScrollPadding = value; }
        }

        public int HorzScrollPadding
        {
            get { return m_iHScrollPadding; }
            set { m_iHScrollPadding = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Context DrawContext
		{
			get {return m_objContext;}
			set {m_objContext = value;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKeyHandler KeyHandler
		{
			get {return m_objKeyHandler;}
			set {m_objKeyHandler = value;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMouseHandler MouseHandler
		{
			get {return m_objMouseHandler;}
			set {
				m_objMouseHandler = value;
				// Capture follows the handler: setting one captures the mouse and clearing it
				// releases capture. OnMouseUp clears it after each button release.
				if (m_objMouseHandler != null)
					Capture = true;
				else
					Capture = false;
			}
		}

		public virtual void ReceiveFocus(DrawControl winControl)
		{
			// Only a different, previously focused control is unfocused and repainted. Passing the
			// same control again changes nothing.
			if (m_winControl != null && m_winControl != winControl)
			{
				m_winControl.Focus = false;
				m_winControl.Invalidate();
			}
			m_winControl = winControl;
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			Caret.HideAll();
			if (m_winControl != null)
			{
				m_winControl.Focus = false;
				m_winControl.Invalidate();
				m_winControl = null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Draw.Object DrawObject
		{
			get {return m_objDraw;}
			set
			{
				// Work happens only for a different object: it is laid out, the view scrolls back
				// to the top-left, and the pane repaints.
				if (m_objDraw != value)
				{
					m_objDraw = value;
					if (m_objDraw != null)
						m_objDraw.OnResize();
					AutoScrollPosition = new Point(0, 0);
					Invalidate();
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AllowDrop = true;
			this.AutoScroll = true;
			this.Name="DrawPane";
			this.Size = new System.Drawing.Size(472, 328);
			ResumeLayout(false);
		}
		#endregion

		public override System.Drawing.Font Font
		{
			get {return base.Font;}
			set
			{
				base.Font = value;
				m_objContext.Font = value;
			}
		}

		public override System.Drawing.Color BackColor
		{
			get {return base.BackColor;}
			set
			{
				base.BackColor = value;
				m_objContext.BackColor = value;
			}
		}

		protected virtual void Draw(Graphics gDraw)
		{
			// Exceptions while drawing are caught and dropped, so they never leave the paint
			// handler.
			try
			{
				if (m_objDraw != null)
				{
					m_objContext.Canvas = this;
					m_objContext.Graphics = gDraw;
					// AutoScrollPosition is zero or negative, so this shift lets objects draw in
					// content coordinates. For example, scrolled down 50 pixels, an object at y 60
					// appears at client y 10.
					if(AutoScroll)
						gDraw.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
					if (m_objDraw.Visible)
					{
						m_objContext.DisplayRectangle = DisplayRectangle;
						DrawInContext(m_objContext);
					}

					// Runs after drawing because it reads the extents held by the context. So the
					// scroll range follows the latest paint, even when the root is hidden.
					if (this.AutoScroll)
						SetScrollSize();
				}
			}
			catch (Exception)
			{			

			}
		}

		protected virtual void DrawInContext(Context objContext)
		{
			m_objDraw.Draw(objContext);
		}

		protected virtual void SetScrollSize()
		{
			// A direction with scrolling turned off uses 1, so its minimum is just the padding
			// plus one. For example, MaxRightExtent 800 with HorzScrollPadding 20 gives a minimum
			// width of 820.
			int iWidth = HorzScroll ? m_objContext.MaxRightExtent : 1;
			int iHeight = VertScroll ? m_objContext.MaxBottomExtent : 1;
			AutoScrollMinSize = new Size(iWidth + m_iHScrollPadding, iHeight + m_iVScrollPadding);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            // Nothing is painted while the pane is no wider than a vertical scroll bar plus 5
            // pixels. With a 17-pixel bar, any width of 22 or less draws nothing.
            if (Width > SystemInformation.VerticalScrollBarWidth + 5)
            {
                if (BackColor != Color.Transparent)
                {
                    OnPaintBackground(new PaintEventArgs(e.Graphics, e.ClipRectangle));
                }
                if (m_objDraw != null)
                {
                    m_objContext.Canvas = this;
                    m_objContext.Graphics = e.Graphics;
                }
                Draw(e.Graphics);
            }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
 			base.OnPaintBackground (e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			try
			{
				if (DrawObject != null)
					DrawObject.OnResize();

				Invalidate();

			}
			catch (Exception)
			{			
			}
		}



		protected virtual void RedrawObject(Draw.Object objDraw)
		{
			RedrawObject(objDraw, false);
		}

		protected virtual void RedrawObject(Draw.Object objDraw, bool bChildren)
		{
			// Repaints the whole pane whatever the object or children flag, then drops the
			// context's Graphics reference.
			try
			{
				Invalidate();
			}
			finally
			{
				m_objContext.Graphics = null;
			}
		}

		protected void ClearCurrentObject()
		{
			m_objCurrent = null;
		}

		protected void ClearClickedObject()
		{
			m_objClicked = null;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			if (m_objCurrent != null)
			{
				// Once the mouse has left there is no real pointer position, so a fixed off-pane
				// point (-100, -100) is passed.
				bool bChange = OnMouseLeaveObject(m_objCurrent
					, new MouseEventArgs(MouseButtons.None, 1, -100, -100, 0));
				if (bChange)
					RedrawObject(m_objCurrent);
			}
			m_objCurrent = null;
		}

		protected Point TranslateMouse(int X, int Y)
		{
			// Subtracting the non-positive scroll offset turns client coordinates into content
			// coordinates. For example, scrolled right 30, a click at x 5 maps to x 35.
			return new Point(X - AutoScrollPosition.X, Y - AutoScrollPosition.Y);
		}

		protected Point TranslateMouse(MouseEventArgs e)
		{
			return TranslateMouse(e.X, e.Y);
		}

		public MouseEventArgs TranslateEventArgs(MouseEventArgs e)
		{
			Point pLog = TranslateMouse(e);
			return new MouseEventArgs(e.Button, e.Clicks, pLog.X, pLog.Y, e.Delta);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_objDraw != null)
			{
				MouseEventArgs eLog = TranslateEventArgs(e);
				// While the mouse is captured, moves go straight to the hovered object without
				// hit-testing, so the hovered object cannot change mid-drag.
				if (Capture && m_objCurrent != null)
				{
					m_objCurrent.OnMouseMove(this, eLog);
				}
				else
				{
					Draw.Object winCur = m_objDraw.IsPointIn(eLog.X, eLog.Y);
					// When the hovered object changes, the old one gets leave before the new one
					// gets enter. Each repaints the pane only if its handler reports a change.
					if (m_objCurrent != winCur)
					{
						if (m_objCurrent != null)
						{
							bool bChange = OnMouseLeaveObject(m_objCurrent, eLog);
							if (bChange)
								RedrawObject(m_objCurrent);
						}
						if (winCur != null)
						{
							bool bChange = OnMouseEnterObject(winCur, eLog);
							if (bChange)
								RedrawObject(winCur);
						}
						m_objCurrent = winCur;
						if (m_objCurrent == null)
							Cursor = Cursors.Default;
					}
					if (m_objCurrent != null)
					{
						m_objCurrent.OnMouseMove(this, eLog);
					}
				}
			}
			// The handler gets the same scrolled (logical) coordinates as the objects.
			if (m_objMouseHandler != null)
				m_objMouseHandler.OnMouseMove(TranslateEventArgs(e));
		}

		protected virtual bool OnMouseEnterObject(ObbeRa.Draw.Object objDraw, MouseEventArgs e)
		{
			return objDraw.OnMouseEnter(e);
		}

		protected virtual bool OnMouseLeaveObject(ObbeRa.Draw.Object objDraw, MouseEventArgs e)
		{
			return objDraw.OnMouseLeave(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick (e);
			// The object comes from the mouse-down just before. Clearing it here means the
			// following mouse-up finds nothing to notify.
			if (m_objClicked != null)
			{
				m_objClicked.OnDoubleClick(this, e);
				m_objClicked = null;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			Caret.HideAll();
			if (m_objDraw != null)
			{
				MouseEventArgs eLog = TranslateEventArgs(e);
				Draw.Object winCur = m_objDraw.IsPointIn(eLog.X, eLog.Y);
				if (winCur != null)
				{
					// The hit object is recorded before it receives the mouse-down, so the
					// matching mouse-up still reaches it even if the pointer has moved off.
					m_objClicked = winCur;
					// As on mouse move, the object receives scrolled (logical) coordinates.
					winCur.OnMouseDown(this, eLog);
					OnClickObject(winCur, eLog);
				}
			}
			if (m_objMouseHandler != null)
				m_objMouseHandler.OnMouseDown(TranslateEventArgs(e));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_objClicked != null)
			{
				m_objClicked.OnMouseUp(this, TranslateEventArgs(e));
				m_objClicked = null;
			}
			if (m_objMouseHandler != null)
			{
				m_objMouseHandler.OnMouseUp(TranslateEventArgs(e));
				// Clearing through the property also releases capture, so a mouse handler lasts
				// only until the next button release.
				MouseHandler = null;
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged (e);
		}
		/// <summary>
		/// Event to process a mouse click.
		/// </summary>
		/// <param name="objClick"></param>
		public virtual void OnClickObject(Draw.Object objClick, MouseEventArgs e)
		{
		}
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if (m_objKeyHandler != null)
				m_objKeyHandler.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);
			if (m_objKeyHandler != null)
				m_objKeyHandler.OnKeyUp(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
			if (m_objKeyHandler != null)
				m_objKeyHandler.OnKeyPress(e);
		}

		/// <summary>
		/// Necessary to capture cursor keys.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// 0x100 is the Windows WM_KEYDOWN message. Only key-down messages with a key handler
			// attached are looked at, and a bare Shift press goes to the base processing.
			if (msg.Msg == 0x100 && m_objKeyHandler != null
				&& keyData != (Keys.ShiftKey | Keys.Shift)) // sometimes, WinForms blows this code off when the mouse button is down.
			{
				// The key data, passed through Flag.Clear with the Shift bit, is matched against
				// these keys. A match goes to the handler as a key-down with the unaltered key
				// data, and returning true marks the key as handled.
				switch (Flag.Clear((uint)keyData, (uint)Keys.Shift))
				{
					case (uint)Keys.Left:
					case (uint)Keys.Right:
					case (uint)Keys.Up:
					case (uint)Keys.Down:
					case (uint)Keys.Delete:
					case (uint)Keys.Home:
					case (uint)Keys.End:
					case (uint)Keys.Back:	// really backspace
					case (uint)Keys.Escape:
						m_objKeyHandler.OnKeyDown(new KeyEventArgs(keyData));
						return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			// The drop goes to the object OnDragOver last tracked, which is then cleared.
			if (m_objDragDrop != null)
			{
				m_objDragDrop.OnDragDrop(e);
				m_objDragDrop = null;
			}
			base.OnDragDrop (e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			if (m_objDraw != null)
			{
				// Drag coordinates come in screen space, so they are converted to client and then
				// to content coordinates before hit-testing.
				Point pMouse = PointToClient(new Point(e.X, e.Y));
				Point pLog = TranslateMouse(pMouse.X, pMouse.Y);
				Draw.Object winCur = m_objDraw.IsPointIn(pLog.X, pLog.Y);
				if (m_objDragDrop != winCur)
				{
					// The old target gets leave before the new one gets enter. An empty spot
					// leaves no target tracked.
					if (m_objDragDrop != null)
						m_objDragDrop.OnDragLeave(e);
					if (winCur != null)
						winCur.OnDragEnter(e);

					m_objDragDrop = winCur;
				}
			}
			base.OnDragOver (e);
		}
	}
}
