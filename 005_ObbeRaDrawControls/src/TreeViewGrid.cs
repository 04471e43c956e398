using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ObbeRa.Draw;
using ObbeRa.Common;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls {
    /// <summary>
    /// Grid drawing an IExplorable tree, one row per visible node, with expand triangles, optional
    /// icons and a highlighted selection.
    /// </summary>
    public class TreeViewGrid : DrawGrid {
        private IExplorable m_objSource;

        public event EventHandler SelectedIndexChanged = null;
        private int m_iRowHt = 10;
        private Style m_objStyle = Style.Default;
        private int m_iCurrentRow = -1;
        private int m_iMaxLevel = Int32.MaxValue;
        private readonly List<IExplorable> m_aItems = new List<IExplorable>();

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="winCanvas">The associated Control</param>
        public TreeViewGrid(Control winCanvas) : base(winCanvas) {
            // Setting Style computes the font-based row height, so the canvas must already exist.
            Style = m_objStyle;
            Columns = new TreeViewGridColumnList();
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="objParent">The parent Draw.Object</param>
        public TreeViewGrid(Draw.Object objParent) : base(objParent) {
            Style = m_objStyle;
            Columns = new TreeViewGridColumnList();
            // This constructor adds a single column with width -1, which takes all remaining
            // width.
            Columns.Add(new TreeViewGridColumn(0, "", "", -1));
        }

        /// <summary>
        /// Gets the index of the currently selected row
        /// </summary>
        public int SelectedIndex {
            get { return m_iCurrentRow; }
        }

        /// <summary>
        /// Gets or sets the level to which the tree is allowed to descend.
        /// </summary>
        public int MaxLevel {
            get {
                return m_iMaxLevel;
            }
            set {
                m_iMaxLevel = value;
            }
        }

        /// <summary>
        /// Gets the row and column of the grid that the mouse event applies to.
        /// </summary>
        /// <param name="e">The MouseEventArgs centered on the grid coordinate space</param>
        /// <param name="iRow">The row the mouse event applies to</param>
        /// <param name="iColumn">The column the mouse event applies to</param>
        public override void GetCell(MouseEventArgs e, ref Int32 iRow, ref Int32 iColumn) {
            iRow = GetCellRow(e);
            iColumn = GetCellColumnSlow(e);
        }

        /// <summary>
        /// Gets the currently selected item's <see cref="IExplorable"/> object
        /// </summary>
        public IExplorable SelectedItem {
            // Rows are indexed into m_aItems, which is rebuilt on every draw, so the selection
            // refers to the row position at the last paint.
            get {
                if(m_iCurrentRow != -1) {
                    return m_aItems[m_iCurrentRow];
                }
                return null;
            }
        }

        /// <summary>
        /// Override of the Cell Mouse Down handler.
        /// </summary>
        /// <param name="e">The MouseEventArgs centered on the grid coordinate space</param>
        /// <param name="iRow">The row the mouse event applies to</param>
        /// <param name="iColumn">The column the mouse event applies to</param>
        protected override void OnCellMouseDown(MouseEventArgs e, int iRow, int iColumn) {
            // Row -1 means the click hit no row; the selection and expansion checks are then
            // skipped.
            IExplorable objExpl = iRow != -1 ? m_aItems[iRow] : null;
            if(iRow != -1 && iRow != m_iCurrentRow) {
                m_iCurrentRow = iRow;
                Invalidate();
                if(SelectedIndexChanged != null) {
                    SelectedIndexChanged(this, new EventArgs());
                }
            }

            if(objExpl != null && objExpl.HasChildrenInTree) {
                // Indent level is relative to the data source's level unless that level is -1,
                // matching the drawing code.
                int iRelLevel = m_objSource.Level == -1 ? objExpl.Level : objExpl.Level - m_objSource.Level;
                int iRowHt = GetCellRect(new Cell(iRow, iColumn)).Height;
                // This hit-test geometry must stay in step with the triangle drawn in DrawCell,
                // e.g. a 21-pixel row gives a 6-pixel triangle.
                int iTriWd = (int)Math.Round(iRowHt / 3.5);
                int x = Left + iRowHt / 3 + iTriWd * 2 * (iRelLevel) - 1;
                int x2 = x + iTriWd;
                if(objExpl.Expanded) {
                    // The expanded triangle is drawn further left, so the hit area widens to its
                    // left edge.
                    x = x2 - (int)Math.Round(iRowHt / 2.1f);
                }
                // One pixel of slack on each side makes the small triangle easier to hit.
                if(e.X >= x - 1 && e.X <= x2 + 1) {
                    objExpl.Expanded = !objExpl.Expanded;
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// Override of the Cell Mouse Up handler.
        /// </summary>
        /// <param name="e">The MouseEventArgs centered on the grid coordinate space</param>
        /// <param name="iRow">The row the mouse event applies to</param>
        /// <param name="iColumn">The column the mouse event applies to</param>
        protected override void OnCellMouseUp(MouseEventArgs e, int iRow, int iColumn) {
            base.OnCellMouseUp(e, iRow, iColumn);

            if(e.Button == MouseButtons.Right && iRow != -1) {
                IExplorable objExpl = m_aItems[iRow];
                if(objExpl != null) {
                    ContextMenuStrip winCtxMenu = objExpl.ContextMenu;
                    if(winCtxMenu != null) {
                        // Translate coordinate space from this grid (scrolled) to underlying control.
                        Point ptMenu = new Point(e.X, e.Y);
                        if(Canvas is ScrollableControl)
                            ptMenu.Offset((Canvas as ScrollableControl).AutoScrollPosition);
                        winCtxMenu.Show(Canvas, ptMenu);
                    }
                }
            }
        }

        /// <summary>
        /// Access to the data source.
        /// </summary>
        public IExplorable DataSource {
            get {
                return m_objSource;
            }
            set {
                m_objSource = value;
            }
        }

        /// <summary>
        /// Gets the current number of rows in this TreeViewGrid.
        /// </summary>
        public override int NumRows {
            // Counts only the top-level children, not the expanded descendants that are actually
            // drawn.
            get {
                if(m_objSource != null) {
                    IList aChildren = m_objSource.TreeChildren;
                    if(aChildren != null) {
                        return aChildren.Count;
                    }
                }
                return 0;
            }
            set { /* No op */
            }
        }

        /// <summary>
        /// Gets or sets the Style of this TreeView grid.
        /// </summary>
        public Style Style {
            get {
                return m_objStyle;
            }
            set {
                m_objStyle = value;
                using(Graphics g = Canvas.CreateGraphics()) {
                    // Row height follows the style's font; every row uses the same height.
                    m_iRowHt = ComputeFontBasedRowHeight(g, m_objStyle, 0.1);
                }
                return;
            }
        }

        /// <summary>
        /// Gets the Row Height, in pixels.
        /// </summary>
        /// <param name="iRow">The index of the desired row</param>
        /// <returns>The row height, in pixels</returns>
        public override int GetRowHeight(int iRow) {
            return m_iRowHt;
        }

        /// <summary>
        /// Draws this tree's nodes.
        /// </summary>
        /// <param name="objContext">The Context this tree draws into</param>
        protected override void DrawRows(Context objContext) {
            // The grid fills its parent and recomputes its height from the rows drawn.
            Bounds = Parent.Bounds;
            // The item list is rebuilt in draw order so row indexes map to the nodes shown.
            IExplorable objSelected = SelectedItem;
            m_aItems.Clear();
            int iY = Top;
            int iRow = 0;
            int iHeight = GetRowHeight(iRow);

            DrawNodeChildren(objContext, m_objSource, ref iRow, ref iY, iHeight);
            Height = iY - Top;
            // The selection follows its node to its new row, and ends when the node is no longer
            // shown; the rows are painted again if it moved.
            int iSelected = m_aItems.IndexOf(objSelected);
            if(iSelected != m_iCurrentRow) {
                m_iCurrentRow = iSelected;
                Invalidate();
            }
        }

        /// <summary>
        /// Depth-first walk: a node is drawn, then its children if expanded and above MaxLevel;
        /// hidden nodes and their subtrees are skipped.
        /// </summary>
        private void DrawNodeChildren(Context objContext, IExplorable objItem, ref int iRow, ref int iY, int iHeight) {
            IList aChildren = objItem.TreeChildren;

            // Iterate through the children
            foreach(IExplorable objExpl in aChildren) {
                if(objExpl.CanShowInTree) {
                    // Draw all the children in this context.
                    DrawRow(objContext, 0, 1, iRow, iY, iHeight, objExpl);
                    iY += iHeight;
                    ++iRow;
                    m_aItems.Add(objExpl);

                    // If this object is expanded, recurse
                    if(objExpl.Expanded && objExpl.Level < m_iMaxLevel) {
                        DrawNodeChildren(objContext, objExpl, ref iRow, ref iY, iHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Override of the base class render method.
        /// </summary>
        /// <param name="objContext">The Draw context to draw into</param>
        /// <param name="iStartColumn">Retained for compatibility</param>
        /// <param name="nColumns">Retained for compatibility</param>
        /// <param name="iRow">The Row index</param>
        /// <param name="y">The vertical position</param>
        /// <param name="iHeight">The Row Height</param>
        /// <param name="objData">The data object</param>
        protected override void DrawRow(Context objContext,
                                        int iStartColumn,
                                        int nColumns,
                                        int iRow,
                                        int y,
                                        int iHeight,
                                        object objData) {
            // Any exception while drawing a row is swallowed so one bad node does not stop the
            // paint.
            try {
                // Draw just a single cell here, since there's no column model
                GridCell objCell = new GridCell(iRow, 0, objData);
                DrawCell(objContext, objCell, null, y, iHeight);
            }
            catch(Exception) {
            }
        }

        public override void DrawSelf(Context objContext) {
            // Nothing is drawn without a data source, as the row code dereferences it.
            if(m_objSource != null) base.DrawSelf(objContext);
        }

        /// <summary>
        /// Draws the content of a cell from its grid coordinates.
        /// </summary>
        /// <param name="objContext">The context</param>
        /// <param name="objCell">The cell location</param>
        /// <param name="objColumn">The Column object</param>
        /// <param name="y">The vertical position of the cell, in pixels from the top of the grid</param>
        /// <param name="iHeight">The height of the cell, in pixels</param>
        protected override void DrawCell(Context objContext, GridCell objCell, CellColumn objColumn, int y, Int32 iHeight) {
            IExplorable objSource = objCell.Data as IExplorable;

            float x;
            // Each level indents by two triangle widths, starting one third of the row height in.
            int iTriWd = (int)Math.Round(iHeight / 3.5);
            int iLv = m_objSource.Level == -1 ? objSource.Level : objSource.Level - m_objSource.Level;

            float fHeightIndent = iHeight / 3f;
            x = fHeightIndent + iLv * iTriWd * 2;

            PointF[] aPts = new PointF[3];
            int iTriHt = iTriWd + 2;

            IList aImages = objSource.ImageList;
            int iImageIndex = objSource.ImageIndex;
            System.Drawing.Image objImage = null;
            // An icon is drawn only when ImageIndex is not -1 and is within the list.
            if(aImages != null && iImageIndex != -1) {
                if(aImages.Count > iImageIndex) {
                    objImage = objSource.ImageList[iImageIndex] as System.Drawing.Image;
                }
            }

            {
                objContext.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            }
            // No triangle at or beyond MaxLevel, matching the depth limit of the walk.
            if(objSource.HasChildrenInTree && objSource.Level < m_iMaxLevel) {
                // Triangle height is made odd so the pointing tip lands on a whole pixel centre.
                if(Utility.IsEven(iTriHt)) {
                    ++iTriHt;
                }
                // Expanded nodes get a filled right-angled triangle, collapsed ones a gray
                // outlined triangle pointing right.
                if(objSource.Expanded) {
                    float fTriLen = iTriWd - 1;
                    float fTriWd = iTriWd + 1;
                    float fTriCenter = ((float)iHeight - iTriHt - 2) / 2;
                    float fRight = Left + x;
                    float fLeft = fRight + fTriLen - 1;
                    fRight = fLeft - fTriLen - 2;
                    aPts[0].X = fRight;
                    aPts[0].Y = y + fTriCenter + fTriWd;
                    aPts[1].X = fLeft;
                    aPts[1].Y = y + fTriCenter;
                    aPts[2].X = fLeft;
                    aPts[2].Y = y + fTriCenter + fTriWd;
                    objContext.Graphics.FillPolygon(System.Drawing.Brushes.Black, aPts);
                }
                else {
                    float fTriCenter = ((float)iHeight - iTriHt) / 2;
                    float fLeft = Left + x;
                    float fRight = fLeft + iTriWd;
                    aPts[0].X = fLeft;
                    aPts[0].Y = y + fTriCenter;
                    aPts[1].X = fRight;
                    aPts[1].Y = y + (float)Math.Ceiling(iHeight / 2f);
                    aPts[2].X = fLeft;
                    aPts[2].Y = y + fTriCenter + iTriHt;
                    objContext.Graphics.DrawPolygon(Pens.Gray, aPts);
                }
            }
            // Text begins after the triangle slot plus 8 pixels, and after the icon plus 4 pixels
            // when present.
            x += iTriWd + 8;
            if(objImage != null) {
                objContext.Graphics.DrawImage(objImage, Left + x, y, objImage.Width, objImage.Height);
                x += objImage.Width + 4;
            }

            bool bSelected = m_iCurrentRow == objCell.Row;
            RectangleF rText = new RectangleF(Left + x, y - 1, Width - x, iHeight);
            if(bSelected) {
                // The highlight is sized to the measured name plus 3 pixels padding each side, not
                // the full row.
                SizeF objSize = objContext.Graphics.MeasureString(objSource.Name, m_objStyle.Font, (int)rText.Width, Style.LeftTextFormat);
                RectangleF rHilite = new RectangleF(rText.Left - 3, rText.Top, objSize.Width + 6, rText.Height);
                objContext.Graphics.FillRectangle(m_objStyle.HiliteBrush, rHilite);
            }
            objContext.Graphics.DrawString(
                objSource.Name,
                m_objStyle.Font,
                bSelected ? m_objStyle.TextHiliteBrush : m_objStyle.TextBrush,
                rText,
                Style.LeftTextFormat);
        }

        /// <summary>
        /// Left empty so the base class does not lay out columns.
        /// </summary>
        protected override void SetColumnWidths() {
        }
    }
}
