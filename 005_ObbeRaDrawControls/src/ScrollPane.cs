namespace ObbeRa.DrawControls
{
  using System;
  using System.Windows.Forms;

  using ObbeRa.Draw;

  using Object = ObbeRa.Draw.Object;

  /// <summary>
  /// A scrollpane displays some child, and if necessary provides scrollbars to allow more of it to be displayed
  /// </summary>
  public class ScrollPane:
    StackPane
    {

      #region P R I V A T E  M E M B E R S
      ScrollBar m_winScrollBar;
      #endregion

      #region P U B L I C  M E T H O D S
      /// <summary>
      /// C'tor
      /// </summary>
      /// <param name="winCanvas">Our canvas</param>
      /// <param name="bHorizontal">Is this a horizontal stack pane?</param>
      public ScrollPane(Control winCanvas, bool bHorizontal)
        : base(winCanvas, bHorizontal)
      {
        InnerBorder   = BorderStyle.None;
        ResizeIndex   = 0; // The child is allowed
      } // C'tor

      /// <summary>
      /// C'tor
      /// </summary>
      /// <param name="objParent">Our parent</param>
      /// <param name="bHorizontal">Is this a horizontal stack pane?</param>
      public ScrollPane(Object objParent, bool bHorizontal)
        : base(objParent, bHorizontal)
      {
        InnerBorder   = BorderStyle.None;
        ResizeIndex   = 0; // The child is allowed
       } // C'tor

      public void PageDown()
      {
        m_winScrollBar.PageDown();
      } // PageDown method

      public void PageUp()
      {
        m_winScrollBar.PageUp();
      } // PageUp method
      #endregion

      #region P R O T E C T E D  M E M B E R S

      #region O V E R R I D E S
      /// <summary>
      /// Resize ourself
      /// </summary>
      public override void OnResize()
      {
        // Ensures the scrollbar exists before layout runs so it gets its share of the space.
        CheckScrollBar();      
        base.OnResize();
      } // OnResize virtual function

      /// <summary>
      /// Redraw ourself
      /// </summary>
      /// <param name="objContext">Current context</param>
      public override void Draw(Context objContext)
      {
        CheckScrollBar();
        base.Draw(objContext);        
      } // Draw virtual function
      #endregion
      #endregion

      #region I M P L E M E N T A T I O N
      /// <summary>
      /// Create the scrollbar once we have a child to scroll
      /// </summary>
      private void CheckScrollBar()
      {
        // Created lazily, once, the first time a child exists; later children never get their own
        // bar.
        if (m_winScrollBar == null)
        {
          int iNumChildren = NumChildren;
          if (iNumChildren > 0)
          {
            m_winScrollBar = new ScrollBar(this, Horizontal);
            // A non-IScrollable first child still gets a bar, but no client, so the bar cannot
            // scroll it.
            if (Children[0] is IScrollable)
              m_winScrollBar.Client = Children[0] as IScrollable;

            // Adding the bar changes our layout, so the parent relays us out, or we do it
            // ourselves when we have no parent.
            if (Parent != null)
              Parent.OnResize();
            else
              OnResize();
          } // we have a child
        } // no scrollbar yet
      } // CheckScrollBar method

      public void ScrollTo(int iPosition)
      {
      } // ScrollTo function

      #region O V E R R I D E S
      protected override void DrawChildren(Context objContext)
      {
        // Children are skipped when we are no wider than the scrollbar, leaving no room to show
        // them. Without a child there is no scrollbar yet.
        if (m_winScrollBar == null || Width > m_winScrollBar.Width)
          base.DrawChildren(objContext);
      } // DrawChildren method

      protected override void SetChildBounds(
        Object objChild,
        int    iIndex,
        int    X,
        int    Y,
        int    iWidth,
        int    iHeight)
      {
        // The last child is the scrollbar, laid out normally; earlier IScrollable children keep
        // their full height so they can be scrolled, and other children are laid out normally.
        if (iIndex == (NumChildren - 1))          
          base.SetChildBounds(objChild, iIndex, X, Y, iWidth, iHeight);
        else if (objChild is IScrollable)
        {
          int iNewHt = Math.Max(iHeight, objChild.Height);
          objChild.SetBounds(X, Y, iWidth, iNewHt);
          // The child's height may have changed, so the thumb is resized to the new visible
          // fraction.
          m_winScrollBar.CheckThumbSize();
        } // Child is not bigger than us, it is the scrollable object
        else
          base.SetChildBounds(objChild, iIndex, X, Y, iWidth, iHeight);
      } // SetChildBounds method
      #endregion
      #endregion

    } // ScrollPane class
} // ObbeRa.DrawControls namespace
