/*
 * Shows a list of data objects as a grid: grid row 0 is a header of column captions and each later
 * row draws one object from the data source. Pressing a header cell only marks that column;
 * releasing the mouse sorts the source by the column's DataName, flips the direction when the same
 * column is clicked again, and then finds the selected object again so the selection follows it.
 * Pressing a data row selects it and raises SelectedIndexChanged. Row height comes from the
 * style's font, and column positions come from ListViewGridColumnList in OnResize, where fixed,
 * shared and remainder-filling widths are worked out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using ObbeRa.Common;
using ObbeRa.DrawControls;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
    public class ListViewGrid : DrawGrid
    {
        private DataSourceList      m_objSource = null;
        private Brush               m_objHeaderBrush = null;
        private Pen                 m_objLinePen = null;
        /// <summary>
        /// Fallback height; it is replaced when the Style property is assigned, which both
        /// constructors do.
        /// </summary>
        private int                 m_iRowHt = 10;
        private Style               m_objStyle = Style.Default;
        public event EventHandler   SelectedIndexChanged;
        /// <summary>
        /// Index into the data source, not the grid row: grid row N is data index N - 1 because the
        /// header takes row 0. -1 means nothing is selected.
        /// </summary>
        private int                 m_iCurrentRow = -1;
        /// <summary>
        /// Header column pressed but not yet released, or -1. It also makes that header cell draw
        /// sunken until the mouse is released.
        /// </summary>
        private int                 m_iCurrentCell = -1;
        /// <summary>
        /// Column the data was last sorted by, or -1; that header shows the direction arrow.
        /// </summary>
        private int                 m_iCurrentSort = -1;
        private bool                m_bAscending = true;
        private bool                m_bAllowSort = true;

        public ListViewGrid(Control winCanvas) : base(winCanvas)
        {
            // Going through the Style property measures the font with Canvas.CreateGraphics, so
            // the canvas set up by the base constructor must already exist.
            Style = m_objStyle;
            HeaderColor    = BackColor;
            Columns = new ListViewGridColumnList();
        }

        public ListViewGrid(Object objParent) : base(objParent)
        {
            Style = m_objStyle;
            HeaderColor = BackColor;
            Columns = new ListViewGridColumnList();
        }

        public int SelectedIndex
        {
            get
            {
                return m_iCurrentRow;
            }
            set
            {
                m_iCurrentRow = value;
            }
        }

        /// <summary>
        /// Any row, header included, shows the hand cursor; a negative row (outside the grid)
        /// restores the default.
        /// </summary>
        protected override void SetCursor(int iRow, int iColumn)
        {
            if (iRow >= 0)
            {
                Canvas.Cursor = Cursors.Hand;
            }
            else
            {
                Canvas.Cursor = Cursors.Default;
            }
        }

        public override void GetCell(MouseEventArgs e, ref int iRow, ref int iColumn)
        {
            iRow     = GetCellRow(e);
            iColumn  = GetCellColumnSlow(e);
        }

        /// <summary>
        /// Header presses count only while AllowSort is true, and the sort waits for OnMouseUp. For
        /// a body press, grid row 3 selects data index 2, and the event fires only when that index
        /// differs from the current one.
        /// </summary>
        protected override void OnCellMouseDown(MouseEventArgs e, int iRow, int iColumn)
        {
            if (iRow == 0 && AllowSort) 
            {
                m_iCurrentCell = iColumn; // let OnMouseUp take care of the action
                Invalidate();
            }
            else if (iRow > 0)
            {
                if (m_iCurrentRow != iRow - 1)
                {
                    m_iCurrentRow = iRow - 1;
                    Invalidate();
                    if (SelectedIndexChanged != null)
                    {
                        SelectedIndexChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Nothing happens unless a header press is pending. Example: first click on column 2 sorts
        /// ascending, a second click on column 2 sorts descending, and a click on column 1 then
        /// sorts ascending again.
        /// </summary>
        public override void OnMouseUp(Control winCanvas, MouseEventArgs e)
        {
            base.OnMouseUp(winCanvas, e);
            if (m_iCurrentCell != -1)
            {
                if (AllowSort)
                {
                    if (m_iCurrentSort != m_iCurrentCell)
                    {
                        m_iCurrentSort = m_iCurrentCell;
                        m_bAscending = true;
                    }
                    else
                    {
                        m_bAscending = !m_bAscending;
                    }
                }
                // The selected object is taken before sorting so the selection can follow it. If
                // it was at index 4 and sorts to index 0, m_iCurrentRow becomes 0. This only works
                // when the source is an IList.
                object objRow = null;
                if (m_iCurrentRow != -1 && m_objSource.Source is System.Collections.IList)
                {
                    objRow = (m_objSource.Source as System.Collections.IList)[m_iCurrentRow];
                }
                if (AllowSort)
                {
                    OnSort(m_iCurrentCell, m_bAscending);
                }
                // Cleared before the repaint so the header cell draws raised again.
                m_iCurrentCell = -1;

                if (objRow != null)
                {
                    m_iCurrentRow = (m_objSource.Source as System.Collections.IList).IndexOf(objRow);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Subclasses can override this to sort another way; by default the column's DataName is
        /// the sort key.
        /// </summary>
        protected virtual void OnSort(int iColumn, bool bAscending)
        {
            m_objSource.Sort((Columns[iColumn] as ListViewGridColumn).DataName, bAscending);
        }

        /// <summary>
        /// The header is drawn at Top with the shared row height. Then each data object gets one
        /// band, highlighted if it is selected. Example: row height 20 with 3 objects puts the
        /// header at 0-20 and the rows at 20-80, so Height becomes 80 and the control grows or
        /// shrinks to fit its rows.
        /// </summary>
        protected override void DrawRows(Context objContext)
        {
            int  iTop     = base.Top; 
            int  iNumRows = NumRows;
            int  iRowIdx  = 0; 
            int  iRowHt = GetRowHeight(iRowIdx); // Header height

            DrawHeaderRow(objContext, iTop, iRowHt);
            iTop += iRowHt;
            int iBaseRow    = 0; // 1st row to draw
            int iNumColumns = this.Columns.Count;
            foreach (IDataObjectSource objDataSource in m_objSource)
            {
                if (m_iCurrentRow == iRowIdx)
                {
                    // The highlight is inset one pixel at the top and bottom so it leaves the
                    // separator lines visible.
                    RectangleF rHilite = new RectangleF(Left, iTop + 1, Width, iRowHt - 2);
                    objContext.Graphics.FillRectangle(m_objStyle.HiliteBrush, rHilite);
                }
                DrawRow(objContext, iBaseRow, iNumColumns, iRowIdx, iTop, iRowHt, objDataSource);
                iTop += iRowHt;
                if (m_objLinePen != null)
                {
                    // The horizontal line sits on the last pixel of each row.
                    objContext.Graphics.DrawLine(m_objLinePen, Left, iTop - 1, Right, iTop - 1);
                }
                iRowIdx++;
            }
            Height = iTop - base.Top;
            if (m_objLinePen != null)
            {
                // Vertical lines run from the top of the header to the bottom of the last row,
                // after every column except the last, at the running sum of ActualWidth values.
                int y2 = iTop;
                int x  = Left;
                for (int iColumn = 0; iColumn < iNumColumns - 1; iColumn++)
                {
                    CellColumn objColumn = Columns[iColumn];
                    x += objColumn.ActualWidth;
                    objContext.Graphics.DrawLine(m_objLinePen, x, base.Top, x, y2);
                }
            }
        }

        protected virtual void DrawHeaderRow(Context objContext, int y, int iHeight)
        {
            // Any exception while drawing header cells is caught here, so the data rows are still
            // drawn.
            try
            {
                foreach (CellColumn objColumn in Columns)
                {
                    DrawHeaderCell(objContext, objColumn, y, iHeight);
                }
            }
            catch
            {
            }
        }

        protected virtual void DrawHeaderCell(Context objContext, CellColumn objColumn, int y, int iHeight)
        {
            ListViewGridColumn objListViewColumn = objColumn as ListViewGridColumn;
            // A third of the row height serves as the caption's left inset and as the arrow's
            // height.
            float fOffset = (float)iHeight / 3.0f;
            RectangleF r = new RectangleF((float)objColumn.Start, (float)y, objColumn.ActualWidth, (float)iHeight);

            objContext.Graphics.FillRectangle(m_objHeaderBrush, r);
            if (m_iCurrentCell == objColumn.Index)
            {
                System.Windows.Forms.ControlPaint.DrawBorder3D(objContext.Graphics, objColumn.Start, y, objColumn.ActualWidth, iHeight, Border3DStyle.Sunken);
            }
            else
            {
                System.Windows.Forms.ControlPaint.DrawBorder3D(objContext.Graphics, objColumn.Start, y, objColumn.ActualWidth, iHeight);
            }

            // Example with iHeight 24: fOffset is 8, so the text box starts 8 pixels into the cell
            // and ends up ActualWidth - 9 wide, one pixel taller at each edge.
            r.Inflate(-fOffset, 1.0f);
            r.Width += fOffset - 1.0f;
            objContext.Graphics.DrawString(objListViewColumn.Caption, this.m_objStyle.Font, m_objStyle.TextBrush, r, Style.LeftTextFormat);
            if (objColumn.Index == m_iCurrentSort)
            {
                float fTextWidth = objContext.Graphics.MeasureString(objListViewColumn.Caption, m_objStyle.Font).Width;
                float fHeight = fOffset - 1.0f, fWidth = iHeight / 2.0f - 1.0f;
                // The arrow goes just after the caption text, fWidth / 3 past its end, with its
                // left edge cut to a whole pixel and its height centred. With iHeight 24 it is 11
                // wide and 7 high, and its top is at y + 8.5.
                RectangleF objArrow = new RectangleF((float)((int)(r.Left + fTextWidth + fWidth / 3.0f)), y + (iHeight - fHeight) / 2.0f, fWidth, fHeight);
                PointF[] points = new PointF[3];
                float fMid = objArrow.Left + (objArrow.Width / 2.0f);
                // Ascending draws an upward triangle with the apex at the top; descending draws a
                // downward one, nudged by half pixels.
                if (m_bAscending)
                {
                    points[0].X = fMid;  points[0].Y = objArrow.Top;
                    points[1].X = objArrow.Left; points[1].Y = objArrow.Bottom;
                    points[2].X = objArrow.Right; points[2].Y = objArrow.Bottom;
                }
                else
                {
                    points[0].X = objArrow.Left;  points[0].Y = objArrow.Top + .5f;
                    points[1].X = objArrow.Right - .5f; points[1].Y = objArrow.Top + .5f;
                    points[2].X = fMid - .25f; points[2].Y = objArrow.Bottom;
                }
                objContext.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                objContext.Graphics.FillPolygon(SystemBrushes.ControlText, points);
            }
        }

        public Style Style
        {
            get{ return m_objStyle; }
            set
            {
                m_objStyle = value;
                using (Graphics g = Canvas.CreateGraphics())
                {
                    // Row height is 1.3 times the measured height of "XX". A measured 15 gives
                    // 19.5, which Math.Round turns into 20.
                    m_iRowHt   = (int)Math.Round(g.MeasureString("XX", m_objStyle.Font).Height * 1.3);
                }
            }
        }

        /// <summary>
        /// Write-only. Transparent leaves no pen, and then every grid line in DrawRows is skipped;
        /// any other colour replaces the old pen after disposing it.
        /// </summary>
        public Color LineColor
        {
            set
            {
                if (m_objLinePen != null)
                {
                    m_objLinePen.Dispose();
                }
                m_objLinePen = null;
                if (value != Color.Transparent)
                {
                    m_objLinePen = new Pen(value);
                }
            }
        }

        /// <summary>
        /// Brush used to fill each header cell before its 3D border is drawn.
        /// </summary>
        public Color HeaderColor
        {
            set
            {
                m_objHeaderBrush = new SolidBrush(value);
            }

        }

        public bool AllowSort
        {
            get { return m_bAllowSort; }
            set { m_bAllowSort = value; }
        }

        
        /// <summary>
        /// Every row, the header included, has the same height.
        /// </summary>
        public override int GetRowHeight(int iRow)
        {
            return m_iRowHt;
        }

        public DataSourceList DataSource
        { 
            get
            {
                return m_objSource;
            }
            set
            {
                m_objSource = value;
                // A row index of the old list selects nothing in the new one.
                m_iCurrentRow = -1;
            }
        }

        /// <summary>
        /// The row count always follows the data source, so assigning a value has no effect; it is
        /// 0 when there is no source.
        /// </summary>
        public override int NumRows
        {
            get
            {
                if (m_objSource != null)
                {
                    return m_objSource.Count;
                }
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Without a data source nothing is drawn at all, not even the header.
        /// </summary>
        public override void DrawSelf(Context objContext)
        {
            if (m_objSource != null)
            {
                base.DrawSelf(objContext);
            }
        }

        /// <summary>
        /// Each column draws its own cells; the flag tells it whether this cell's row matches the
        /// selected index.
        /// </summary>
        protected override void DrawCell(Context objContext, GridCell objCell, CellColumn objColumn, int y, int iHeight)
        {
            ListViewGridColumn objListViewColumn = objColumn as ListViewGridColumn;
            objListViewColumn.Draw(objContext, objCell, y, iHeight, m_objStyle, m_iCurrentRow == objCell.Row);
        }

        public override void OnResize()
        {
            // The grid takes the list view's place and width; its height follows the rows.
            Rectangle rParent = (Parent != null) ? Parent.Bounds : Canvas.ClientRectangle;
            Bounds = new Rectangle(rParent.Left, rParent.Top, rParent.Width, Height);
            // The column list skips the work when the width has not changed since its last layout.
            Columns.SetColumnWidths(Bounds);
        }

        /// <summary>
        /// Left empty on purpose: column widths come from Columns.SetColumnWidths in OnResize.
        /// </summary>
        protected override void SetColumnWidths()
        {
        }
    }

    /// <summary>
    /// DataName is the key read from each row's data object; an empty DataName draws an empty cell.
    /// Caption is the header text.
    /// </summary>
    public class ListViewGridColumn : CellColumn
    {
        public string DataName = "";
        public string Caption  = "";

        public ListViewGridColumn(int iColumn, string strColumn, string strCaption, int iWidth) : base(iColumn)
        {
            DataName  = strColumn;
            Caption   = strCaption;
            Width     = iWidth;
        }

        public virtual void Draw(Context objContext, GridCell objCell, int y, int iHeight, Style objStyle, bool bCurrent)
        {
            IDataObjectSource objDataSource = objCell.Data as IDataObjectSource;
            // Text is indented by a third of the row height and uses the highlight brush on the
            // selected row.
            float fOffset    = (float)iHeight / 3.0f;
            string strData   = DataName != "" ? objDataSource.GetString(DataName) : "";

            objContext.Graphics.DrawString(strData, objStyle.Font,  bCurrent ? objStyle.TextHiliteBrush : objStyle.TextBrush, new RectangleF(Start + fOffset, y, ActualWidth - fOffset, iHeight), Style.LeftTextFormat);

        }
    }

    /// <summary>
    /// Draws the field as a themed checkbox instead of text. The value goes through
    /// Common.Utility.ToBool, and one painter created in the static constructor serves every
    /// instance.
    /// </summary>
    public class ListViewCheckBoxColumn : ListViewGridColumn
    {
        static CheckBoxPainter s_objPainter;

        static ListViewCheckBoxColumn()
        {
            s_objPainter = new CheckBoxPainter();
        }

        public ListViewCheckBoxColumn(int iColumn, string strColumn, string strCaption, int iWidth) : base(iColumn, strColumn, strCaption, iWidth)
        {
        }

        public override void Draw(Context objContext, GridCell objCell, int y, int iHeight, Style objStyle, bool bCurrent)
        {
            IDataObjectSource objDataSource = objCell.Data as IDataObjectSource;
            bool bChecked             = Common.Utility.ToBool(DataName != "" ? objDataSource.GetString(DataName) : "");
            Rectangle rCheckBox = new Rectangle(Start, y, ActualWidth, iHeight);
            // The checkbox fills the whole cell and is always drawn in the Normal state.
            s_objPainter.Draw(objContext.Graphics, rCheckBox, ControlPainter.State.Normal, bChecked);
        }
    }

    /// <summary>
    /// m_iWidth caches the last width laid out; it starts at 0, so the first call with a nonzero
    /// width always works out the columns.
    /// </summary>
    public class ListViewGridColumnList : CellColumnList
    {
        private int m_iWidth = 0;

        public ListViewGridColumnList(): base()
        {
        }

        /// <summary>
        /// Positive widths are fixed, zero widths share the space left, and a negative width takes
        /// whatever remains. Example: width 500 with columns 100, 0, 0 and -1 leaves 400, split
        /// among 3, so each zero column gets 133 and the negative one gets 134. If several widths
        /// are negative, only the last becomes the remainder column.
        /// </summary>
        public override bool SetColumnWidths(Rectangle rClient)
        {
            int iWidth = rClient.Width;
            if (m_iWidth == iWidth)
            {
                return false;
            }

            int          iCount      = this.Count;
            int          iNumDynamic = 0;
            int          iAvail      = iWidth;
            CellColumn   objDynamic  = null;

            // An empty list returns before the width is cached, so columns added later are still
            // laid out.
            if (iCount == 0)
            {
                return false;
            }

            // Calculate available space
            for (int iIndex = 0; iIndex < iCount; iIndex++)
            {
                CellColumn objColumn = this[iIndex];
                if (objColumn.Width < 0)  // This is our negative space column
                {
                    objDynamic = objColumn;
                }
                else if (objColumn.Width != 0)  // Non-negative widths are fixed width, so can take them off the available list
                {
                    iAvail -= objColumn.Width;
                }
                else iNumDynamic++;
            }

            // Figure out dynamic widths
            if (iNumDynamic > 0)
            {
                if (objDynamic != null) 
                {
                    iNumDynamic++;
                }
                // Integer division can leave a few pixels over; the remainder column takes them.
                int iDynamic = iAvail / iNumDynamic;
                foreach (CellColumn objColumn in this)
                {
                    if (objColumn.Width == 0 && objColumn != objDynamic)
                    {
                        objColumn.ActualWidth = iDynamic;
                        iAvail   -= objColumn.ActualWidth;
                    }
                }
            }

            // Set the actual widths
            if (objDynamic != null)
            {
                objDynamic.ActualWidth = iAvail;
            }

            // Update the start for each column
            int iStart = rClient.Left;
            // Starts are running sums from the client's left edge: 100, 133, 133 and 134 give
            // offsets 0, 100, 233 and 366.
            foreach (CellColumn objColumn in this)
            {
                objColumn.Start  = iStart;
                iStart          += objColumn.ActualWidth;
            }
            m_iWidth = iWidth;
            return true;
        }
    }
}
