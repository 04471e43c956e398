using System;
using System.Drawing;
using System.Windows.Forms;
using Draw = ObbeRa.Draw;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
  /// <summary>
  /// Grid whose rows and columns share the object's area evenly unless column widths are cached.
  /// </summary>
  public class DrawGrid : Draw.Object
  {
    private bool m_bColumnsWidthsSet;
    private int m_nRows = 1;
    /// <summary>
    /// int.MaxValue means no cell has been entered yet, so no leave is sent on the first move.
    /// </summary>
    private int m_iMouseRow = int.MaxValue;
    private int m_iMouseColumn = int.MaxValue;
    private CellColumnList m_aColumns = new CellColumnList();

    public DrawGrid( Control winCanvas ) : base( winCanvas ) { }

    public DrawGrid( Draw.Object objParent ) : base( objParent ) { }

    static public Point TranslateMouse( ScrollableControl winControl, MouseEventArgs e )
    {
      return new Point( e.X - winControl.AutoScrollPosition.X, e.Y - winControl.AutoScrollPosition.Y );
    }

    public MouseEventArgs TranslateEventArgs( MouseEventArgs e )
    {
      if ( Canvas is ScrollableControl )
      {
        Point ptTranslated = TranslateMouse( Canvas as ScrollableControl, e );
        return new MouseEventArgs( e.Button, e.Clicks, ptTranslated.X, ptTranslated.Y, e.Delta );
      }

      return e;
    }

    /// <summary>
    /// Do not call from outside this object -- simply works _with_ Draw.Object.
    /// </summary>
    public override void DrawSelf( Draw.Context objContext )
    {
      // Column widths are cached lazily on first draw and recomputed after any reset.
      if ( !m_bColumnsWidthsSet )
      {
        SetColumnWidths();
        m_bColumnsWidthsSet = true;
      }

      DrawRows( objContext );
    }

    // Override this to customize the way the grid looks.
    protected virtual void DrawRows( Draw.Context objContext )
    {
      int y = Top;
      int nRows = NumRows;
      int nColumns = Columns.Count;

      for ( int iRow = 0; iRow < nRows; iRow++ )
      {
        int iRowHeight = GetRowHeight( iRow );

        // Only rows that reach into the clip bounds are drawn; a row starting above the clip is
        // drawn when its lower part shows.
        if ( y + iRowHeight > objContext.Graphics.ClipBounds.Top )
        {
          if ( y <= objContext.Graphics.ClipBounds.Bottom )
            DrawRow( objContext, 0, nColumns, iRow, y, iRowHeight, null );
        }

        y += iRowHeight;
      }
    }

    // Draw only part of the row
    protected virtual void DrawRow( Draw.Context objContext, int iStartColumn, int nColumns, int iRow, int y, int iHeight, object objData )
    {
      try
      {
        // One cell object is reused for every column, so DrawCell must not keep a reference to it.
        GridCell objCell = new GridCell( iRow, 0, objData );

        for ( int i = iStartColumn; i < nColumns; i++ )
        {
          CellColumn objColumn = Columns[i];

          objCell.Column = objColumn.Index = i;

          DrawCell( objContext, objCell, objColumn, y, iHeight );
        }
      }
      catch ( Exception ) { }
    }

    public virtual int GetRowHeight( int iRow )
    {
      // Spreads leftover pixels over the first rows: 100 pixels in 3 rows gives 34, 33, 33.
      // NumRows of zero throws.
      int nPixels = Height;
      int nRows = NumRows;
      int iBaseHeight = nPixels / nRows;
      int nRect = nRows * iBaseHeight;
      int nError = nPixels - nRect;

      if ( iRow < nError ) iBaseHeight++;

      return iBaseHeight;
    }

    public virtual int GetRowStart( int iRow )
    {
      // Adds the preceding rows' own heights, so a row starts where DrawRows draws it, spread
      // remainder pixels included.
      int y = Top;
      for ( int i = 0; i < iRow; i++ )
        y += GetRowHeight( i );
      return y;
    }

    public virtual int GetColumnStart( int iColumn )
    {
      // Any columns present are assumed to have Start set, even before widths are cached.
      if ( m_aColumns != null && m_aColumns.Count > 0 )
        return m_aColumns[iColumn].Start;

      return Left + iColumn * GetColumnWidth( 0 );
    }

    public virtual int GetColumnWidth( int iColumn )
    {
      // Cached widths win once set; otherwise the width is split like rows, with Max guarding
      // against zero columns.
      if ( m_aColumns != null && m_bColumnsWidthsSet )
        return m_aColumns[iColumn].ActualWidth;

      int nPixels = Width;
      int nColumns = NumColumns;
      int iBaseWidth = nPixels / System.Math.Max( 1, nColumns );
      int nRect = nColumns * iBaseWidth;
      int nError = nPixels - nRect;

      if ( iColumn < nError ) iBaseWidth++;

      return iBaseWidth;
    }

    protected virtual void DrawCell( Draw.Context objContext, GridCell objCell, CellColumn objColumn, int y, int iHeight ) { }

    public virtual int NumRows
    {
      get
      {
        return m_nRows;
      }

      set
      {
        m_nRows = value;
      }
    }

    public CellColumnList Columns
    {
      set
      {
        m_aColumns = value;
        ResetColumnsWidths();
      }

      get
      {
        return m_aColumns;
      }
    }

    public virtual int NumColumns
    {
      get
      {
        return m_aColumns.Count;
      }

      set
      {
        int nOld = m_aColumns.Count;

        // Shrinking trims from the end; growing creates columns through the overridable factory.
        if ( value < nOld )
          m_aColumns.RemoveRange( value, nOld - value );
        else
        {
          for ( int i = nOld; i < value; i++ )
            m_aColumns.Add( CreateColumn( i ) );
        }

        ResetColumnsWidths();
      }
    }

    protected virtual int GetCellRow( MouseEventArgs e )
    {
      try
      {
        // Fast lookup assuming equal row heights; a zero height throws and is reported as row 0.
        return ( e.Y - Top ) / GetRowHeight( 0 );
      }
      catch
      {
        return 0;
      }
    }

    protected virtual int GetCellColumn( MouseEventArgs e )
    {
      try
      {
        // Same equal-width assumption; a point left of the grid yields a negative or zero index,
        // not an error.
        return ( e.X - Left ) / GetColumnWidth( 0 );
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// The pane already hands objects scrolled (logical) coordinates, so e is used as it is.
    /// </summary>
    public virtual void GetCell( MouseEventArgs e, ref int iRow, ref int iColumn )
    {
      iRow = GetCellRow( e );
      iColumn = GetCellColumn( e );
    }

    /// <summary>
    /// Walks actual row heights so uneven rows map exactly; points outside every row report row 0.
    /// </summary>
    protected int GetCellRowSlow( MouseEventArgs e )
    {
      try
      {
        int nRows = NumRows;
        int y = Top;

        for ( int iRow = 0; iRow < nRows; ++iRow )
        {
          int nHeight = GetRowHeight( iRow );

          if ( e.Y >= y && e.Y < y + nHeight ) return iRow;

          y += nHeight;
        }
      }
      catch { }

      return 0;
    }

    protected int GetCellColumnSlow( MouseEventArgs e )
    {
      try
      {
        int nColumns = NumColumns;
        int x = Left;

        for ( int iColumn = 0; iColumn < nColumns; ++iColumn )
        {
          int nWidth = GetColumnWidth( iColumn );

          if ( e.X >= x && e.X < x + nWidth ) return iColumn;

          x += nWidth;
        }
      }
      catch { }

      return 0;
    }

    protected void GetCellSlow( MouseEventArgs e, ref int iRow, ref int iColumn )
    {
      iRow = GetCellRowSlow( e );
      iColumn = GetCellColumnSlow( e );
    }

    public Rectangle GetCellRect( Cell objCell )
    {
      int x = GetColumnStart( objCell.Column );
      int y = GetRowStart( objCell.Row );
      int w = GetColumnWidth( objCell.Column );
      int h = GetRowHeight( objCell.Row );

      return new Rectangle( x, y, w, h );
    }

    public void InvalidateCell( Cell objCell )
    {
      // Without a canvas nothing is invalidated.
      if ( Canvas != null ) Canvas.Invalidate( GetCellRect( objCell ) );
    }

    /// <summary>
    /// This event handler is called when the mouse comes up in the  control
    /// </summary>
    protected virtual void OnCellMouseUp( MouseEventArgs e, int iRow, int iColumn ) { }

    /// <summary>
    /// This event handler is called when the mouse is pressed down in the control
    /// </summary>
    protected virtual void OnCellMouseDown( MouseEventArgs e, int iRow, int iColumn ) { }

    /// <summary>
    /// This event handler is called when the mouse is pulled along the control
    /// </summary>
    protected virtual void OnCellMouseMove( MouseEventArgs e, int iRow, int iColumn ) { }

    /// <summary>
    /// This event handler is called when the mouse enters the control
    /// </summary>
    protected virtual void OnCellMouseEnter( MouseEventArgs e, int iRow, int iColumn ) { }

    /// <summary>
    /// This event handler is called when the mouse leaves the control
    /// </summary>
    protected virtual void OnCellMouseLeave( MouseEventArgs e, int iRow, int iColumn ) { }

    public override void OnMouseUp( Control winCanvas, MouseEventArgs e )
    {
      int iRow = 0, iColumn = 0;

      GetCell( e, ref iRow, ref iColumn );
      OnCellMouseUp( e, iRow, iColumn );
      base.OnMouseUp( winCanvas, e );
    }

    public override void OnMouseDown( Control winCanvas, MouseEventArgs e )
    {
      int iRow = 0, iColumn = 0;

      GetCell( e, ref iRow, ref iColumn );
      OnCellMouseDown( e, iRow, iColumn );
      base.OnMouseDown( winCanvas, e );
    }

    public override void OnMouseMove( Control winCanvas, MouseEventArgs e )
    {
      int iRow = 0, iColumn = 0;

      GetCell( e, ref iRow, ref iColumn );

      // Leave is sent before the cursor change and enter, and the new position is stored last so
      // the leave gets the old cell.
      if ( iRow != m_iMouseRow || iColumn != m_iMouseColumn )
      {
        // First: notify that mouse left previous cell
        if ( m_iMouseRow != int.MaxValue && m_iMouseColumn != int.MaxValue )
          OnCellMouseLeave( e, m_iMouseRow, m_iMouseColumn );

        // Second: set appropriate cursor
        SetCursor( iRow, iColumn );

        // Third: notify that mouse entered new cell
        OnCellMouseEnter( e, iRow, iColumn );

        // Last: record position as most recent
        m_iMouseRow = iRow;
        m_iMouseColumn = iColumn;
      }

      OnCellMouseMove( e, iRow, iColumn );
      base.OnMouseMove( winCanvas, e );
    }

    protected virtual void SetCursor( int iRow, int iColumn )
    {
      Canvas.Cursor = Cursors.Arrow;
    }

    protected virtual CellColumn CreateColumn( int iColumn )
    {
      return new CellColumn( iColumn );
    }

    public void ResetColumnsWidths()
    {
      m_bColumnsWidthsSet = false;
    }

    // Computes the height of a row based on the font in the given style, plus a factor
    static public int ComputeFontBasedRowHeight( Graphics g, Draw.Style objStyle )
    {
      return ComputeFontBasedRowHeight( g, objStyle, 0.03 );
    }

    // Computes the height of a row based on the font in the given style, plus an expansion factor
    static public int ComputeFontBasedRowHeight( Graphics g, Draw.Style objStyle, double dExpandFactor )
    {
      float fFontHeight = objStyle.Font.GetHeight();

      // Adds a rounded fraction of the font height, 3% by default: a 20-pixel font gives 20 + 1 =
      // 21. Negative expansion is clamped to zero.
      return (int) ( fFontHeight + Math.Max( 0, (float) Math.Round( fFontHeight * dExpandFactor ) ) );
    }

    // Compute the width and starting distance of each grid column
    protected virtual void SetColumnWidths()
    {
      int nColumns = NumColumns;
      int start = Left;

      for ( int iColumn = 0; iColumn < nColumns; ++iColumn )
      {
        CellColumn objColumn = Columns[iColumn];

        // Columns are laid end to end from Left, so each start is the sum of the earlier widths.
        objColumn.Start = start;
        objColumn.Width = GetColumnWidth( iColumn );

        start += objColumn.Width;
      }
    }
  }
}
