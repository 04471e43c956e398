/*
 * Lays out a framed panel with a banner across its top. ClientRectangle is the bounds minus four
 * insets, and DisplayRectangle is the client minus the banner and a 1 px border, which is the room
 * left for content. When FillParent is set, OnResize sizes the panel to the parent's or canvas's
 * DisplayRectangle. Drawing fills the inset margin and client background, clips the base drawing
 * to the client, and then frames it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draw = ObbeRa.Draw;

namespace ObbeRa.DrawControls
{
  public class OutlookWorkArea : DrawControl
  {
    /// <summary>
    /// Created in the constructor as this object's child. Derived classes use it directly.
    /// </summary>
    protected Banner m_objBanner;
    protected System.Drawing.Pen m_objPen = System.Drawing.SystemPens.ControlDarkDark;
    /// <summary>
    /// All four insets default to 5 px.
    /// </summary>
    private int m_iLeftInset = 5;
    private int m_iTopInset = 5;
    private int m_iRightInset = 5;
    private int m_iBottomInset = 5;
    private bool m_bFillParent = true;

    public OutlookWorkArea( Control winPane ) : base( winPane )
    {
      m_objBanner = new Banner( winPane, null );
      m_objBanner.Parent = this;
    }

    public Draw.Style BannerStyle
    {
      set
      {
        m_objBanner.Style = value;
      }
    }

    public string BannerCaption
    {
      get
      {
        return m_objBanner.Value;
      }

      set
      {
        m_objBanner.Value = value;
      }
    }

    public int LeftInset
    {
      get
      {
        return m_iLeftInset;
      }

      set
      {
        m_iLeftInset = value;
      }
    }

    public int TopInset
    {
      get
      {
        return m_iTopInset;
      }

      set
      {
        m_iTopInset = value;
      }
    }

    public int RightInset
    {
      get
      {
        return m_iRightInset;
      }

      set
      {
        m_iRightInset = value;
      }
    }

    public int BottomInset
    {
      get
      {
        return m_iBottomInset;
      }

      set
      {
        m_iBottomInset = value;
      }
    }

    public bool FillParent
    {
      get
      {
        return m_bFillParent;
      }

      set
      {
        m_bFillParent = value;
      }
    }

    public override Rectangle DisplayRectangle
    {
      get
      {
        Rectangle rectClient = ClientRectangle;

        // Example: a client of (5,5,190,290) with a 20 px banner gives (6,25,188,269).
        return new Rectangle
            ( rectClient.Left + 1,
              rectClient.Top + m_objBanner.Height,
              rectClient.Width - 2,
              rectClient.Height - m_objBanner.Height - 1 );
      }
    }

    public override Rectangle ClientRectangle
    {
      get
      {
        // Example: bounds of (0,0,200,300) with 5 px insets give (5,5,190,290).
        return new Rectangle
            ( Left + LeftInset,
              Top + TopInset,
              Width - LeftInset - RightInset,
              Height - TopInset - BottomInset );
      }
    }

    public override void OnResize()
    {
      try
      {
        if ( m_bFillParent )
        {
          // Falls back to the panel's own Bounds when there is neither a parent nor a canvas. The
          // new bounds are set before base.OnResize, so that call sees the new size.
          Rectangle rectParent = Bounds;

          if ( Parent != null )
            rectParent = Parent.DisplayRectangle;
          else if ( Canvas != null )
            rectParent = Canvas.DisplayRectangle;

          QuickSetBounds( rectParent.Left, rectParent.Top, rectParent.Width, rectParent.Height );
        }

        base.OnResize();
      }
      catch ( Exception ) { }
    }

    public override void DrawBackground( Draw.Context objContext )
    {
      Rectangle clientRect = ClientRectangle;

      // The margin fill is skipped when the insets add up to zero. The client fill then covers the
      // whole area.
      if ( LeftInset + TopInset + RightInset + BottomInset > 0 )
        objContext.Graphics.FillRectangle( SystemBrushes.Control, Bounds );

      objContext.Graphics.FillRectangle( SystemBrushes.Window, clientRect );
    }

    public override void Draw( Draw.Context objContext )
    {
      Rectangle rectClient = ClientRectangle;

      // Clipping keeps the base drawing inside the client area. The frame is drawn afterwards so
      // it lies over the content.
      using ( new Draw.SetClipRegion( objContext, rectClient ) )
        base.Draw( objContext );

      Rectangle rectFrame = rectClient;
      // A 1 px pen draws Width+1 pixels, so shrinking by one keeps the right and bottom edges
      // inside the client.
      rectFrame.Width -= 1;
      rectFrame.Height -= 1;

      objContext.Graphics.DrawRectangle( m_objPen, rectFrame );
    }
  }
}
