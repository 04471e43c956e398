namespace ObbeRa.DrawControls
{
  using System;
  using System.Drawing;
  using System.Threading;
  using System.Windows.Forms;

  using ObbeRa.Draw;
  using ObbeRa.WinForms;

  using Object = ObbeRa.Draw.Object;

  /// <summary>
  /// A basic scrollbar
  /// </summary>
  public class ScrollBar:
    Object
    {
      #region P R I V A T E  M E M B E R S

      /// <summary>
      /// One painter is shared by every scrollbar; the static constructor creates it before any
      /// instance draws.
      /// </summary>
      private static ScrollBarPainter s_objPainter;

      //
      // Constant members
      //
      private readonly bool m_bVertical;    // Scrollbar is horizontal or vertical
      private readonly int m_iArrowHt;      // Height of each arrow button at the end of the scrollbar

      //
      // Volatile members
      // These values change based on the size of the client and the current scroll amount of the client
      //
      private int m_iThumbPosition;   // Our current scroll amount
      private int m_iThumbSize;       // Size of the thumb

      /// <summary>
      /// Null until Client is set; the paging and scrolling methods and the ThumbPosition setter
      /// call it without a null check.
      /// </summary>
      private IScrollable m_winClient;

      #region Button states
      private ControlPainter.State m_eUpButtonState   = ControlPainter.State.Normal;
      private ControlPainter.State m_eDownButtonState = ControlPainter.State.Normal;
      private ControlPainter.State m_eThumbState      = ControlPainter.State.Normal;
      private ControlPainter.State m_eUpperTrackState = ControlPainter.State.Normal;
      private ControlPainter.State m_eLowerTrackState = ControlPainter.State.Normal;
      #endregion

      #region IMouseHandler stuff

      #region ThumbDragger class
      /// <summary>
      /// Mouse handler installed while the thumb is dragged, so moves go to the drag logic rather
      /// than to hover tracking.
      /// </summary>
      private class ThumbDragger:
        IMouseHandler
        {
          #region M E M B E R S
          private ScrollBar m_winScrollBar;

          private bool m_bDragging = false;
          private int  m_iStart;
          private int  m_iStartScroll;
          private int  m_iMaxThumbPosition;
          #endregion

          #region P U B L I C   M E T H O D S

          /// <summary>
          /// C'tor - save our scrollbar pointer
          /// </summary>
          /// <param name="winScrollBar">the scrollbar corresponding to this thumbdragger</param>
          internal ThumbDragger(ScrollBar winScrollBar)
          {
            m_winScrollBar = winScrollBar;
          } // C'tor

          #endregion

          #region P U B L I C  M E T H O D S
          #region R E A D   O N L Y  P R O P E R T I E S
          /// <summary>
          /// Is the user dragging the Thumb?
          /// </summary>
          internal bool Dragging
          {
            get { return m_bDragging; }
          } // Dragging Property
          #endregion

          #region I M P L E M E N T S  I M O U S E H A N D L E R
          /// <summary>
          /// The mouse was pressed
          /// </summary>
          /// <param name="e">mouse event args</param>
          public virtual void OnMouseDown(MouseEventArgs e)
          {
            m_bDragging       = true;
            // Only the axis the bar scrolls along matters, so the other mouse coordinate is
            // ignored.
            m_iStart          = m_winScrollBar.Vertical ? e.Y : e.X;
            m_iStartScroll    = m_winScrollBar.ThumbPosition;
            // Recorded at press time; the ThumbPosition setter clamps to the live maximum whatever
            // is stored here.
            m_iMaxThumbPosition = m_winScrollBar.MaxThumbPosition;
            // Capturing the canvas keeps mouse moves and the release coming to us when the pointer
            // leaves the bar mid-drag.
            m_winScrollBar.Canvas.Capture = true;
          } // OnMouseDown virtual function

          /// <summary>
          /// The mouse was released
          /// </summary>
          /// <param name="e">mouse event args</param>
          public virtual void OnMouseUp(MouseEventArgs e)
          {
            m_bDragging = false;
            m_winScrollBar.Canvas.Capture = false;
          } // OnMouseUp virtual function

          /// <summary>
          /// The mouse was moved
          /// </summary>
          /// <param name="e">mouse event args</param>
          public virtual void OnMouseMove(MouseEventArgs e)
          {
            if (m_bDragging)
            {
              int iCurrent = m_winScrollBar.Vertical ? e.Y : e.X;     // Get current mouse position
              // Thumb moves one pixel per pixel of mouse travel from where the drag began, e.g.
              // start 40 at y=100, now y=130, gives 70 before clamping.
              int iAmount  = m_iStartScroll + iCurrent - m_iStart;    // Get amound we've scrolled
              m_winScrollBar.ThumbPosition = iAmount;
            } // have scrolled
          } // OnMouseMove virtual function

          public virtual void SetCursor()
          {
            m_winScrollBar.Canvas.Cursor = Cursors.Default;
          } // SetCursor virtual function
          #endregion
          #endregion

        } // ThumbDragger class
      #endregion

      #endregion

      protected internal enum Part
        {
          None = 0,
          TopArrow,
          UpperTrack,
          Thumb,
          LowerTrack,
          BottomArrow
        } // Part enum

      /// <summary>
      /// Maps a mouse coordinate to a region, in order: arrows at both ends, then the track above
      /// the thumb, the thumb, and the track below it.
      /// </summary>
      private Part GetPart(MouseEventArgs e)
      {
        int iPosition = m_bVertical ? e.Y : e.X;
        // A horizontal bar runs from Left to Right.
        int iStart = m_bVertical ? Top : Left;
        int iEnd = m_bVertical ? Bottom : Right;

        if (iPosition < iStart)
          return Part.None;
        if (iPosition > iEnd)
          return Part.None;

        // Arrows win over the thumb, so a thumb at position 0 is still hit-tested as the top arrow
        // on its first pixel.
        if (iPosition <= iStart + m_iArrowHt)
          return Part.TopArrow;

        if (iPosition > iEnd - m_iArrowHt)
          return Part.BottomArrow;

        if (iPosition <= (iStart + m_iArrowHt + m_iThumbPosition))
          return Part.UpperTrack;

        if (iPosition <= (iStart + m_iArrowHt + m_iThumbPosition + m_iThumbSize))
          return Part.Thumb;

        return Part.LowerTrack;
      } // GetPart function

      private System.Windows.Forms.Timer m_objTimer;
      private void StartTimer(MouseEventArgs e, int iWhen)
      {
        // Timer that repeats the press after 100 ms; it ticks on the UI thread, between the mouse
        // messages, so a release stops it before its next tick.
        m_objTimer = new System.Windows.Forms.Timer();
        m_objTimer.Interval = iWhen;
        m_objTimer.Tick += delegate { OnTimer(e); };
        m_objTimer.Start();
      } // StartTimer function
      private void OnTimer(MouseEventArgs e)
      {
        // Each tick replaces itself, so pressing keeps repeating until a step stops moving
        // anything or the mouse is released.
        StopTimer();
        // Repeats pass false so a held press never starts a thumb drag when the thumb moves under
        // the pointer.
        _OnMouseDown(e, false);
      } // OnTimer method
      private void _OnMouseDown(MouseEventArgs e, bool bAllowTracking)
      {
        switch (GetPart(e))
        {
          case Part.Thumb:
            if (bAllowTracking)
              MouseHandler = new ThumbDragger(this);
            break;

          case Part.TopArrow:
            // Repeat only while the thumb actually moved; at either end ScrollThumb returns false
            // and the auto-repeat stops.
            if (ScrollThumb(-1))
              StartTimer(e, 100);
            break;

          case Part.BottomArrow:
            if (ScrollThumb(1))
              StartTimer(e, 100);
            break;

          case Part.LowerTrack:
            if (PageDown())
              StartTimer(e, 100);
            break;

          case Part.UpperTrack:
            if (PageUp())
              StartTimer(e, 100);

            break;

        } // switch
      } // _OnMouseDown method

      #endregion

      #region P R O T E C T E D  M E M B E R S

      #region O V E R R I D E S
      public override void OnMouseDown(Control winCanvas, MouseEventArgs e)
      {
        _OnMouseDown(e, true);
        base.OnMouseDown(winCanvas, e);
      } // OnMouseDown virtual function
      public bool PageDown()
      {
        if (m_winClient.PageDown(Vertical))
        {
          CheckThumbPosition(false);
          return true;
        } // Cool, we are in sync with the client

        return false;
      } // PageDown function
      public bool PageUp()
      {
        if (m_winClient.PageUp(Vertical))
        {
          CheckThumbPosition(false);
          return true;
        } // Cool, we are in sync with the client

        return false;
      } // PageUp function

      private bool ScrollThumb(int iAmount)
      {
        int iOld = ThumbPosition;
        ThumbPosition = iOld + iAmount;
        return (ThumbPosition != iOld);
      } // ScrollThumb function
      public bool ScrollDown(int iAmount)
      {
        if (m_winClient.ScrollDown(Vertical, iAmount))
        {
          CheckThumbPosition(false);
          return true;
        } // Cool, we are in sync with the client

        return false;
      } // ScrollDown function
      public bool ScrollUp(int iAmount)
      {
        if (m_winClient.ScrollUp(Vertical, iAmount))
        {
          CheckThumbPosition(false);
          return true;
        } // Cool, we are in sync with the client

        return false;
      } // ScrollUp function
      private void StopTimer()
      {
        if (m_objTimer != null)
        {
          m_objTimer.Stop();
          m_objTimer.Dispose();
          m_objTimer = null;
        } // we have a timer
      } // StopTimer function
      /// <summary>
      /// Stopping the timer first ends auto-repeat before the handler is dropped; MouseHandler is
      /// cleared after the base call.
      /// </summary>
      public override void OnMouseUp(Control winCanvas, MouseEventArgs e)
      {
        StopTimer();
        base.OnMouseUp(winCanvas, e);
        MouseHandler = null;
      } // OnMouseUp virtual function
      public override void OnMouseMove(Control winCanvas, MouseEventArgs e)
      {
        if (MouseHandler == null)
        {
          // A zero thumb size means the content fits, so hover highlighting is skipped entirely.
          if (m_iThumbSize > 0)
          {
            #region Init button states
            m_eUpButtonState   = ControlPainter.State.Hot;
            m_eDownButtonState = ControlPainter.State.Hot;
            m_eThumbState      = ControlPainter.State.Normal;
            m_eUpperTrackState = ControlPainter.State.Normal;
            m_eLowerTrackState = ControlPainter.State.Normal;
            #endregion

            Part ePart = GetPart(e);
            switch (ePart)
            {
              case Part.None  :
                m_eUpButtonState   = ControlPainter.State.Normal;
                m_eDownButtonState = ControlPainter.State.Normal;
                break;

              // Only None and Thumb change states here; hovering over the track or an arrow keeps
              // the defaults set above.
              case Part.Thumb      : m_eThumbState      = ControlPainter.State.Hot; break;
            } // switch

            Invalidate();
          } // this scrollbar is used
        } // no mouse handler
        else
          MouseHandler.OnMouseMove(e);

      } // OnMouseMove virtual function

      public override bool OnMouseLeave(MouseEventArgs e)
      {
        m_eUpButtonState   = ControlPainter.State.Normal;
        m_eDownButtonState = ControlPainter.State.Normal;
        m_eThumbState      = ControlPainter.State.Normal;
        m_eUpperTrackState = ControlPainter.State.Normal;
        m_eLowerTrackState = ControlPainter.State.Normal;
        Invalidate();
        return base.OnMouseLeave(e);
      } // OnMouseLeave virtual function

      #endregion

      #endregion

      #region P U B L I C  M E T H O D S

      /// <summary>
      /// C'tor
      /// </summary>
      public ScrollBar(
        Object objParent,              // Our parent
        bool   bVertical)              // Realign the scrollbabr is horizontal or vertical
        :base(objParent)
      {
        m_bVertical  = bVertical;

        if (bVertical)
        {
          Width        = SystemInformation.VerticalScrollBarWidth;
          // Arrow length comes from the system arrow height for vertical bars and from the arrow
          // width for horizontal ones.
          m_iArrowHt   = SystemInformation.VerticalScrollBarArrowHeight;
        } // vertical scrollbar
        else
        {
          Height       = SystemInformation.HorizontalScrollBarHeight;
          m_iArrowHt   = SystemInformation.HorizontalScrollBarArrowWidth;
        }
      } // C'tor

      /// <summary>
      /// Draw ourself
      /// </summary>
      /// <param name="objContext">Current context</param>
      public override void DrawSelf(Context objContext)
      {
        Rectangle
          rcTopButton    = new Rectangle(0, 0, 0, 0),
          rcBottomButton = rcTopButton,
          rcThumb        = rcTopButton,
          rcUpperTrack   = rcTopButton,
          rcLowerTrack   = rcTopButton;

        int iTrackHt = 0;

        if (m_bVertical)
        {
          //
          // Vertical scrollbar
          //
          rcTopButton    = new Rectangle(Left, Top,                  Width, m_iArrowHt);
          rcBottomButton = new Rectangle(Left, Bottom - m_iArrowHt, Width, m_iArrowHt);
          rcThumb        = new Rectangle(Left, rcTopButton.Bottom + m_iThumbPosition, Width, m_iThumbSize);
          rcUpperTrack   = new Rectangle(Left, rcTopButton.Bottom, Width, rcThumb.Top    - rcTopButton.Bottom);
          rcLowerTrack   = new Rectangle(Left, rcThumb.Bottom,     Width, rcBottomButton.Top - rcThumb.Bottom);
          iTrackHt       = rcBottomButton.Top - rcTopButton.Bottom;
        } // vertical scrollbar
        else
        {
          //
          // Horizontal scrollbar
          //
          rcTopButton    = new Rectangle(Left, Top, m_iArrowHt, Height);
          rcBottomButton = new Rectangle(Right - m_iArrowHt, Top, m_iArrowHt, Height);
          rcThumb        = new Rectangle(rcTopButton.Right + m_iThumbPosition, Top, m_iThumbSize, Height);
          rcUpperTrack   = new Rectangle(rcTopButton.Right, Top, rcThumb.Left - rcTopButton.Right, Height);
          rcLowerTrack   = new Rectangle(rcThumb.Right, Top, rcBottomButton.Left - rcThumb.Right, Height);
          iTrackHt       = rcBottomButton.Left - rcTopButton.Right;
        }

        s_objPainter.DrawTopButton   (objContext.Graphics, m_bVertical, rcTopButton   , m_eUpButtonState);
        s_objPainter.DrawBottomButton(objContext.Graphics, m_bVertical, rcBottomButton, m_eDownButtonState);

        s_objPainter.DrawUpperTrack  (objContext.Graphics, m_bVertical, rcUpperTrack  , m_eUpperTrackState);
        s_objPainter.DrawLowerTrack  (objContext.Graphics, m_bVertical, rcLowerTrack  , m_eLowerTrackState);

        // Thumb and gripper are drawn only when there is more than 14 pixels of room, the same 14
        // used as the minimum thumb size.
        if (iTrackHt > 14)
        {
          s_objPainter.DrawThumb(objContext.Graphics, m_bVertical, rcThumb , m_eThumbState);
          if (m_iThumbSize > 14)
            s_objPainter.DrawGripper(objContext.Graphics, m_bVertical, rcThumb);
        } // room to draw the thumb
      } // DrawSelf virtual function

      #endregion

      #region R E A D   O N L Y  P R O P E R T I E S
      public bool Vertical
      {
        get { return m_bVertical; }
      } // Vertical Property
      #endregion

      #region I M P L E M E N T A T I O N
      internal IScrollable Client
      {
        set
        {
          // Replacing the client resets the thumb to the start before the size is recomputed for
          // the new content.
          m_winClient       = value;
          m_iThumbPosition  = 0;

          if (m_winClient != null)
            m_winClient.SetScrollBar(Vertical, this);

          CheckThumbSize();
        } // set
      } // Client Property

      /// <summary>
      /// Thumb length is track length times the visible fraction, at least 14; e.g. 200 px bar, 17
      /// px arrows, page 100 of range 400 gives 166*0.25 = 41.
      /// </summary>
      internal void CheckThumbSize()
      {
        if (m_winClient != null)
        {
          int iNewSize = m_iThumbSize;

          int iRange     = m_winClient.GetScrollRange        (Vertical);
          int iNonScroll = m_winClient.GetNonScrollableExtent(Vertical);
          int iClientExtent = iRange + iNonScroll;
          int iParentHt  = Vertical ? Height : Width;
          int iMaxSz     = iParentHt - iNonScroll;
          int iPageExtent = m_winClient.GetPageExtent(Vertical, iMaxSz);

          // No thumb when everything fits; MaxThumbPosition then spans the whole track.
          if (iClientExtent <= iParentHt)
            iNewSize = 0;
          else
          {
            double dSizeAvailable = iParentHt - (m_iArrowHt * 2);
            double dPercentVisible = iPageExtent / (double)iRange;
            iNewSize  = Math.Max(14, (int)(dSizeAvailable * dPercentVisible));
          } // client is bigger than our scrollbar

          if (iNewSize != m_iThumbSize)
          {
            m_iThumbSize = iNewSize;
            Invalidate();
          } // we changed
        } // we have a client
      } // CheckThumbSize method

      public override void OnResize()
      {
        base.OnResize();
        CheckThumbPosition(false);
      } // OnResize virtual function

      /// <summary>
      /// Check the position of the thumb against the current scroll amount of the canvas
      /// </summary>
      /// <param name="bSizeToo">Do we need to check the size?</param>
      public void CheckThumbPosition(bool bSizeToo)
      {
        if (m_winClient != null)
        {
          if (bSizeToo)
            CheckThumbSize();

          int iScrollPos     = m_winClient.GetScrollPosition   (Vertical);
          int iRange         = m_winClient.GetScrollRange      (Vertical);
          int iNonScroll     = m_winClient.GetNonScrollableExtent(Vertical);

          int iParentHt = Vertical ? Height : Width;
          int iMaxSz    = iParentHt - iNonScroll;

          int iPageExtent = m_winClient.GetPageExtent(Vertical, iMaxSz);
          // Client offset as a fraction of its scrollable span, scaled onto the thumb travel; e.g.
          // 150 of (400-100) gives 0.5 of MaxThumbPosition.
          // Content that fits its page has nothing to scroll: the thumb stays at the top.
          double dPercentScrolled = (iRange > iPageExtent) ? iScrollPos / (double)(iRange - iPageExtent) : 0;
          int iNewPos = (int)(dPercentScrolled * MaxThumbPosition);

          if (iNewPos != m_iThumbPosition)
          {
            m_iThumbPosition = iNewPos;
            Invalidate();
          } // change in scroll position
        } // we have a client
      } // CheckThumbPosition method
      #endregion

      #region R E A D / W R I T E  P R O P E R T I E S
      /// <summary>
      /// How far the thumb has scrolled
      /// </summary>
      internal int ThumbPosition
      {
        get { return m_iThumbPosition; }
        set
        {
          // Clamps to 0..MaxThumbPosition so dragging or arrow steps past either end stop at the
          // edge.
          int iMax = MaxThumbPosition;
          int iValue = value;
          if (iValue < 0)
            iValue = 0;
          else if (iValue >= iMax)
            iValue = iMax;

          if (m_iThumbPosition != iValue)
          {
            m_iThumbPosition = iValue;
            Invalidate();

            //
            // Tell our client how far it needs to scroll
            //
            double dPercentScrolled = iValue / (double)iMax;
            int iRange         = m_winClient.GetScrollRange      (Vertical);
            int iNonScroll     = m_winClient.GetNonScrollableExtent(Vertical);

            int iParentHt = Vertical ? Height : Width;
            int iMaxSz    = iParentHt - iNonScroll;

            int iPageExtent = m_winClient.GetPageExtent(Vertical, iMaxSz);

            int iScrollAmount = (int)((iRange - iPageExtent) * dPercentScrolled);

            m_winClient.ScrollTo(Vertical, iScrollAmount);
          } // we have scrolled
        } // set
      } // ThumbPosition Property
      #endregion

      #region R E A D   O N L Y  P R O P E R T I E S
      internal int MaxThumbPosition
      {
        get 
        {
          int iParentHt = Vertical ? Height : Width;
          // Travel is the bar length less both arrows and the thumb; e.g. 200 - (2*17 + 41) = 125.
          return iParentHt - ((m_iArrowHt * 2) + m_iThumbSize);
        }
      } // MaxThumbPosition Property
      #endregion

      static ScrollBar()
      {
        s_objPainter  = new ScrollBarPainter();
      } // static c'tor

    } // ScrollBar class
} // ObbeRa.DrawControls namespace
