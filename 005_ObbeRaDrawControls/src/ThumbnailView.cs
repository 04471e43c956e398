using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Draw;
using ObbeRa.Common;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls {
    /// <summary>
    /// Grid of thumbnails laid out in as many columns as the minimum width allows, with an outline
    /// shown while files are dragged over it.
    /// </summary>
    public class ThumbnailView : DrawGrid {
        private int m_iRowHeight = 240;
        private int m_iMinWidth = 200;
        private IList m_objDataSource;
        private Point m_ptDrag = Point.Empty;
        private bool m_bDragEnter = false;
        private bool m_bAllowDrop = false;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="winCanvas">The associated Control</param>
        public ThumbnailView(Control winCanvas) : base(winCanvas) {
            BackColor = Color.Green;
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="objParent">The parent Draw.Object</param>
        public ThumbnailView(Draw.Object objParent) : base(objParent) {
            BackColor = Color.Green;
        }

        public delegate void DropFileEventHandler(string strPath);
        public event MouseEventHandler OnThumbnailClick;
        public event DropFileEventHandler OnDropFile;

        /// <summary>
        /// Gets or Sets the source of data for this ThumbnailView
        /// </summary>
        public virtual IList DataSource {
            get {
                return m_objDataSource;
            }
            // Replacing the source clears the child objects; click wiring is only added when a
            // click handler is already subscribed at that moment.
            set {
                Children.Clear();
                m_objDataSource = value;

                if(m_objDataSource != null) {
                    if(OnThumbnailClick != null) {
                        foreach(object objItem in m_objDataSource) {
                            if(objItem is Draw.Image) {
                                Draw.Image winImage = objItem as Draw.Image;
                                winImage.Parent = this;
                                winImage.OnClick += new MouseEventHandler(winImage_OnClick);
                                winImage.Clickable = true;
                                winImage.InnerBorder = BorderStyle.Fixed3D;
                            }
                        }
                    }
                }
            }
        }

        private void winImage_OnClick(object sender, MouseEventArgs e) {
            if(OnThumbnailClick != null) {
                OnThumbnailClick(sender, e);
            }
        }

        /// <summary>
        /// Drag and drop logic.
        /// </summary>
        /// <param name="e">A DragEventArgs</param>
        public override void OnDragDrop(DragEventArgs e) {
            // Files are offered to the handler in order; the first that does not throw ends the
            // drop.
            m_bDragEnter = false;
            if(OnDropFile != null) {
                string[] aFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
                if(aFiles != null) {
                    foreach(string strPath in aFiles) {
                        try {
                            OnDropFile(strPath);
                        }
                        catch(System.Exception) {
                            continue;
                        }
                        break;
                    }
                }
            }
            // Every drop ends here, so the drag outline is cleared.
            Invalidate();
        }

        /// <summary>
        /// Drag and Drop event handler.
        /// </summary>
        /// <param name="e">A DragEventArgs</param>
        public override void OnDragEnter(DragEventArgs e) {
            if(m_bAllowDrop) {
                m_bDragEnter = true;
                m_ptDrag = new Point(e.X, e.Y);
                Invalidate();
                // Only copy is offered; drops are refused unless AllowDrop is set.
                e.Effect = DragDropEffects.Copy;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
            base.OnDragEnter(e);
        }

        /// <summary>
        /// Drag and Drop event handler.
        /// </summary>
        /// <param name="e">A DragEventArgs</param>
        public override void OnDragLeave(DragEventArgs e) {
            if(m_bDragEnter) {
                m_bDragEnter = false;
                Invalidate();
            }
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Overridden DrawSelf method.
        /// </summary>
        /// <param name="objContext">The Draw.Context object into which this control draws itself</param>
        public override void DrawSelf(Context objContext) {
            DrawRows(objContext);
            if(m_bDragEnter) {
                // Outline is a 120 by 90 rectangle centred on the last drag point.
                Rectangle rOutline = new Rectangle(m_ptDrag.X - 60, m_ptDrag.Y - 45, 120, 90);
                objContext.Graphics.DrawRectangle(SystemPens.Highlight, rOutline);
            }
        }

        public override void OnMouseMove(Control winCanvas, MouseEventArgs e) {
            base.OnMouseMove(winCanvas, e);
            if(m_bDragEnter) {
                m_ptDrag = new Point(e.X, e.Y);
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or Sets the Row Height for this thumbnail view layout.
        /// </summary>
        public int RowHeight {
            get {
                return m_iRowHeight;
            }
            set {
                m_iRowHeight = value;
            }
        }

        /// <summary>
        /// Gets or Sets whether or not this object pays attention to DragEnter events.
        /// </summary>
        public bool AllowDrop {
            get {
                return m_bAllowDrop;
            }
            set {
                m_bAllowDrop = value;
            }
        }

        /// <summary>
        /// Gets the height of a requested row.
        /// </summary>
        /// <param name="iRow">The row index</param>
        /// <returns>The height of the requested row</returns>
        public override int GetRowHeight(int iRow) {
            return m_iRowHeight;
        }

        /// <summary>
        /// Gets the width of the requested column
        /// </summary>
        /// <param name="iColumn">The index of the desired column</param>
        /// <returns>The width of the desired column</returns>
        public override int GetColumnWidth(int iColumn) {
            // Integer division leaves any remainder pixels unused on the right.
            return Width / NumColumns;
        }

        /// <summary>
        /// Gets or sets the minimum width, below which the number of columns
        /// decrements by one.
        /// </summary>
        public int MinWidth {
            get {
                return m_iMinWidth;
            }
            set {
                m_iMinWidth = value;
            }
        }

        /// <summary>
        /// Gets or Sets the number of columns that will fit inside the client control
        /// at the current column width.
        /// </summary>
        public override int NumColumns {
            get {
                // At least one column even when narrower than MinWidth, e.g. width 650 with
                // MinWidth 200 gives 3 columns.
                return Math.Max(1, (int)Math.Floor((double)Width / (double)MinWidth));
            }
            set { }
        }

        /// <summary>
        /// Gets the number of rows, based on the number of data items and the number of columns
        /// that fit into the display area.
        /// </summary>
        public override int NumRows {
            get {
                if(m_objDataSource == null) {
                    return 0;
                }
                int iRecord = m_objDataSource.Count;
                int numCols = NumColumns;
                double fRow = (double)iRecord / (double)numCols;
                // Rounds up so a partial last row is drawn, e.g. 7 items in 3 columns give 3 rows.
                return (int)Math.Ceiling(fRow);
            }
            set { }
        }

        /// <summary>
        /// Repaints the underlying control after a resize.
        /// </summary>
        public override void OnResize() {
            base.OnResize();
            Canvas.Invalidate();
        }

        /// <summary>
        /// Handles recursive grid drawing
        /// </summary>
        /// <param name="objContext">The Context object</param>
        protected override void DrawRows(Context objContext) {
            if(DataSource != null && DataSource.Count > 0) {
                int iTop = Top;
                int nRows = NumRows;
                int iHeight = GetRowHeight(0);
                int iColumn = 0;
                int nColumns = NumColumns;

                for(int y = 0; y < nRows; y++) {
                    DrawRow(objContext, iColumn, nColumns, y, iTop, iHeight, null);
                    iTop += iHeight;
                }
                Height = iTop - Top;
            }
            else {
                Height = 0;
            }
        }

        /// <summary>
        /// Overridden method to draw a row
        /// </summary>
        /// <param name="objContext">The Draw context object</param>
        /// <param name="iStartColumn">The first column to draw</param>
        /// <param name="nColumns">The last column to draw</param>
        /// <param name="iRow">The index of the current Row</param>
        /// <param name="y">Position from the top, in pixels</param>
        /// <param name="iHeight">Height of the row</param>
        /// <param name="objData">The object to draw as the data - ignored</param>
        protected override void DrawRow(Context objContext, 
                                        int iStartColumn, 
                                        int nColumns, 
                                        int iRow, 
                                        int y, 
                                        int iHeight, 
                                        object objData) {
            try {
                // Rows wholly outside the canvas display area are skipped.
                if(y > Canvas.DisplayRectangle.Bottom) {
                    return;
                }
                if(y + iHeight < Canvas.DisplayRectangle.Top) {
                    return;
                }
                GridCell objCell = new GridCell(iRow, 0, objData);
                int iColumn = iStartColumn;
                // One column object is reused and moved across the row for each cell.
                CellColumn objColumn = new CellColumn(0);
                int iLeft = Left;
                int iColumnWidth = Width / NumColumns;
                objColumn.Width = iColumnWidth;

                while(iColumn < nColumns) {
                    objColumn.Start = iLeft;
                    objCell.Column = objColumn.Index = iColumn++;
                    DrawCell(objContext, objCell, objColumn, y, iHeight);
                    iLeft += iColumnWidth;
                }
            }
            catch(Exception) {
            }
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
            // Cells horizontally outside the display area are skipped.
            if(objColumn.Start > Canvas.DisplayRectangle.Right) {
                return;
            }
            if(objColumn.Start + objColumn.Width < Canvas.DisplayRectangle.Left) {
                return;
            }

            // Items fill left to right, then top to bottom; indexes past the end in the last row
            // draw nothing.
            int iRecord = objCell.Row * NumColumns + objCell.Column;
            if(iRecord < DataSource.Count) {
                object objData = DataSource[iRecord];
                Draw.Object objItem = null;
                // Data objects are unwrapped to their underlying source before type checks.
                if (objData is Common.DataObject) {
                    objData = (objData as Common.DataObject).DataSource;
                }
                // Order matters: a thumbnail provider wins over other types; strings and paths are
                // loaded as image files.
                if(objData is IThumbnail) {
                    objItem = (objData as IThumbnail).Thumbnail;
                }
                else if(objData is Draw.Object) {
                    objItem = objData as Draw.Object;
                }
                // Items made here are drawn once and not kept, so they get no parent (a parent
                // would keep each one as a child and draw it again).
                else if(objData is System.Drawing.Image) {
                    objItem = new Draw.Image(Canvas, objData as System.Drawing.Image);
                }
                else if(objData is string) {
                    objItem = new Draw.Image((Draw.Object)null, objData.ToString());
                }
                else if(objData is IPath) {
                    objItem = new Draw.Image((Draw.Object)null, (objData as IPath).FullPath);
                }

                if (objItem != null) {
                    // A 4-pixel margin is kept inside each cell.
                    objItem.Bounds = new Rectangle(objColumn.Start + 4, y + 4, objColumn.Width - 8, iHeight - 8);
                    objItem.Draw(objContext);
                }
                else {
                    // Unknown item types are shown as an empty frame.
                    objContext.Graphics.DrawRectangle(SystemPens.ControlText,
                                                      objColumn.Start + 4,
                                                      y + 4,
                                                      objColumn.Width - 8,
                                                      iHeight - 8);
                }
            }
        }
    }
}
