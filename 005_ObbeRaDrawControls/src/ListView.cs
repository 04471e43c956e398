/*
 * Presents a list as a draw control by handing its data, columns, style, sorting, line color and
 * selection to an inner ListViewGrid, and by drawing that grid as its child content. Each
 * constructor creates the grid after the base constructor has run and subscribes to the grid's
 * selection event. That event is then raised again to outside listeners, with this control as the
 * sender.
 */
namespace ObbeRa.DrawControls
{
  using System;
  using System.Windows.Forms;

  using ObbeRa.Common;
  using ObbeRa.Draw;
  using ObbeRa.WinForms;

  using Object = ObbeRa.Draw.Object;

  /// <summary>
  /// A listview
  /// </summary>
  public class ListView:
    DrawControl,
    IKeyHandler
    {
      #region P R I V A T E  M E M B E R S
      /// <summary>
      /// Created in both constructors and never reassigned, so every forwarding property below can
      /// rely on it being set.
      /// </summary>
      private ListViewGrid m_objGrid;

      #region S T Y L E
      private Style m_objStyle = Style.Default;
      #endregion

      #region E V E N T S
      public event EventHandler SelectedIndexChanged;
      #endregion
      #endregion

      #region P U B L I C  M E T H O D S

      #region C ' T O R  /  D ' T O R 
      public ListView(Object winParent)
        :base (winParent)
      {
        m_objGrid = new ListViewGrid(this);
        // Without this subscription the public SelectedIndexChanged event would never fire, since
        // only the grid tracks the selection.
        m_objGrid.SelectedIndexChanged +=new EventHandler(m_objGrid_SelectedIndexChanged);
      } // C'tor

      public ListView(Control winCanvas)
        :base (winCanvas)
      {
        m_objGrid = new ListViewGrid(this);
        m_objGrid.SelectedIndexChanged +=new EventHandler(m_objGrid_SelectedIndexChanged);
      } // C'tor  
      #endregion      

      #region P U B L I C   P R O P E R T I E S

      #region R E A D / W R I T E
      public DataSourceList DataSource
      {
        get { return m_objGrid.DataSource; }
        set { m_objGrid.DataSource = value; }
      } // DataSource property

      public Style Style
      {
        get { return m_objGrid.Style; }
        set { m_objGrid.Style = value; }
      } // Style Property
      public bool AllowSort
      {
        get { return m_objGrid.AllowSort; }
        set { m_objGrid.AllowSort = value; }
      } // AllowSort Property
      #endregion      

      #region W R I T E   O N L Y
      public System.Drawing.Color LineColor
      {
        set { m_objGrid.LineColor = value; }
      } // LineColor Property
      #endregion

      #region R E A D   O N L Y
      public CellColumnList Columns
      {
        get { return m_objGrid.Columns; }        
        set { m_objGrid.Columns = value; }
      } // Columns Property
      /// <summary>
      /// Marks only this control's Bounds on the canvas for repainting, not the whole canvas.
      /// </summary>
      public override void Invalidate()
      {
        Canvas.Invalidate(Bounds);
      } // Invalidate method
      #endregion

      #endregion

      #region R E A D / W R I T E  P R O P E R T I E S
      /// <summary>
      /// Reads and writes pass straight to the grid, so whether a set is range-checked or raises
      /// SelectedIndexChanged is decided by the grid, not here.
      /// </summary>
      public int SelectedIndex
      {
        get { return m_objGrid.SelectedIndex; }
        set { m_objGrid.SelectedIndex = value; }
      } // SelectedIndex property
      #endregion

      #endregion
      #region P R O T E C T E D  M E M B E R S
      #region O V E R R I D E S

      /// <summary>
      /// Replaces the default drawing of children with a single call that paints the grid into the
      /// given context.
      /// </summary>
      protected override void DrawChildren(Context objContext)
      {
        m_objGrid.Draw(objContext);
      } // DrawChildren function      
      #endregion

      #region E V E N T   H A N D L E R S
      /// <summary>
      /// Passes the grid's notification on with this list view as sender and the original EventArgs
      /// unchanged. The null check skips the call when nobody has subscribed.
      /// </summary>
      private void m_objGrid_SelectedIndexChanged(object sender, EventArgs e)
      {
        if (SelectedIndexChanged != null)
          SelectedIndexChanged(this, e);
      } // m_objGrid_SelectedIndexChanged method
      #endregion

      #endregion
      #region I M P L E M E N T A T I O N

      #region I M P L E M E N T S   I K E Y H A N D L E R
      /// <summary>
      /// A key went down.
      /// </summary>
      /// <param name="e">A keyeventargs object</param>
      public virtual void OnKeyDown(KeyEventArgs e)
      {
      } // OnKeyDown method

      /// <summary>
      /// A key went up.
      /// </summary>
      /// <param name="e">A keyeventargs object</param>
      public void OnKeyUp(KeyEventArgs e)
      {
      } // OnKeyUp method

      /// <summary>
      /// A key was pressed.
      /// </summary>
      /// <param name="e">A keypresseventargs object</param>
      public void OnKeyPress(KeyPressEventArgs e)
      {
      } // OnKeyPress method

      #endregion
      #endregion
    } // ListView class
} // ObbeRa.DrawControls namespace
