/*
 * Extends the work area with a strip of buttons under its content. Each button added through
 * AddButton gets the current button style, a click handler and the strip as its parent. Choosing a
 * button, by click or by id, puts its caption and explorable into the banner, repaints and raises
 * OnButtonSelect. Clicking the banner raises the same event with the banner itself.
 */
using System.Drawing;
using System.Windows.Forms;
using ObbeRa.WinForms;
using Draw = ObbeRa.Draw;

namespace ObbeRa.DrawControls
{
  public class OutlookNavigator : OutlookWorkArea
  {
    public delegate void ButtonEventHandler( OutlookButton sender );

    /// <summary>
    /// The style is copied onto each button as it is added, so changing ButtonStyle later leaves
    /// existing buttons as they are.
    /// </summary>
    private Draw.Style m_objButtonStyle = global::ObbeRa.Draw.Style.Default;
    private OutlookButtonArray m_aButtons;
    private OutlookButton m_objCurrent;

    public event ButtonEventHandler OnButtonSelect;

    public OutlookNavigator( Control winPane ) : base( winPane )
    {
      m_aButtons = new OutlookButtonArray( winPane );
      m_aButtons.Parent = this;

      m_objBanner.OnClick += new MouseEventHandler( objBanner_OnClick );

      // With no right inset, the client area reaches the right edge of the bounds.
      RightInset = 0;
    }

    public Draw.Style ButtonStyle
    {
      set
      {
        m_objButtonStyle = value;
      }
    }

    public override Rectangle DisplayRectangle
    {
      get
      {
        Rectangle rectDisplay = base.DisplayRectangle;

        rectDisplay.X += 2;
        rectDisplay.Y += 2;
        rectDisplay.Width -= 6;
        // Leaves room for the button strip plus a 5 px gap. For example, a base height of 400 with
        // a strip height of 100 gives 295.
        rectDisplay.Height -= m_aButtons.Height + 5;

        return rectDisplay;
      }
    }

    public OutlookButton CurrentButton
    {
      get
      {
        return m_objCurrent;
      }

      set
      {
        // Expects a non-null button, since its Value and Explorable are read. Handlers run after
        // Invalidate and receive the new current button.
        m_objCurrent = value;

        BannerCaption = value.Value;
        m_objBanner.Explorable = value.Explorable;

        Invalidate();

        if ( OnButtonSelect != null ) OnButtonSelect( m_objCurrent );
      }
    }

    public override void Draw( Draw.Context objContext )
    {
      base.Draw( objContext );

      Rectangle rect = Bounds;

      // The separator runs across the full Bounds, insets included, at the strip's top. It is
      // drawn after the base so it sits on top.
      objContext.Graphics.DrawLine
          ( m_objPen, rect.Left, m_aButtons.Top, rect.Right - 1, m_aButtons.Top );
    }

    public void SetCurrentButton( string idButton )
    {
      OutlookButton objButton = m_aButtons.GetButton( idButton );

      // An unknown id is ignored and the current selection stays.
      if ( objButton != null ) CurrentButton = objButton;
    }

    public OutlookButton AddButton( string strCaption, IExplorable objExplorable )
    {
      OutlookButton objButton = m_aButtons.AddButton( strCaption, objExplorable );

      objButton.OnClick += new MouseEventHandler( objButton_OnClick );

      objButton.Style = m_objButtonStyle;
      objButton.Parent = m_aButtons;

      // Only the first button added becomes current on its own. Later additions keep the
      // selection.
      if ( m_aButtons.NumChildren == 1 ) CurrentButton = objButton;

      // Runs the layout again after the new button is in place.
      OnResize();

      return objButton;
    }

    private void objButton_OnClick( object sender, MouseEventArgs e )
    {
      if ( sender is OutlookButton ) CurrentButton = sender as OutlookButton;
    }

    private void objBanner_OnClick( object sender, MouseEventArgs e )
    {
      if ( OnButtonSelect != null ) OnButtonSelect( m_objBanner );
    }
  }
}
