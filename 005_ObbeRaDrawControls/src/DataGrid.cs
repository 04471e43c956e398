/*
 * Draws a scrolling grid over a DataSourceList and maps mouse and scroll input back to data rows.
 * DrawSelf lays out the columns, paints the header, then paints rows starting at m_iScrollRow,
 * with each cell drawn by its DataGridColumn. Every position depends on a single cached row
 * height, which GetRowHeight rebuilds whenever m_iRowHeight is 0. The mouse handlers turn points
 * into rows through GetCellRow and update the hover and selection state. The IScrollable members
 * convert pixel positions to whole rows, and a registered scroll bar rechecks its thumb when the
 * source or size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Grid over a DataSourceList: one row per data object, an optional column header row and row
	/// header column, a hover row and a selected row. Rows scroll vertically through IScrollable.
	/// SelectedIndex and the hover cell's Row are data rows, -1 for none.
	/// </summary>
	public class DataGrid : DrawGrid, IScrollable
	{
		#region Members
		private DataSourceList m_objSource;
		private Style m_objStyle = Style.Default;
		private Style m_objHoverStyle;
		private bool m_bShowColumnHeader = true;
		private bool m_bShowRowHeader = true;
		private int m_iCellPadding = 2;
		/// <summary>
		/// Cached height shared by all rows. A value of 0 means it is not computed yet, which is
		/// why the Style and CellPadding setters reset it.
		/// </summary>
		private int m_iRowHeight;
		private int m_iSelectedIndex = -1;
		/// <summary>
		/// First data row drawn under the header. It is kept in whole rows, and pixel scroll
		/// positions are this value times the row height.
		/// </summary>
		private int m_iScrollRow;
		private ScrollBar m_winScrollBar;
		/// <summary>
		/// Only its Row affects drawing. It is cleared whenever the rows under the mouse may have
		/// changed.
		/// </summary>
		protected Cell m_objHoverCell;

		public event EventHandler SelectedIndexChanged;
		#endregion

		#region Constructors
		public DataGrid(Control winCanvas) : base(winCanvas)
		{
			BackColor = m_objStyle.BackColor;
		}

		public DataGrid(Object objParent) : base(objParent)
		{
			BackColor = m_objStyle.BackColor;
		}
		#endregion

		#region Properties
		public DataSourceList DataSource
		{
			get { return m_objSource; }
			set
			{
				m_objSource = value;
				// Old indexes mean nothing in a new source, so selection, scroll and hover are
				// reset. The field is set directly, so SelectedIndexChanged is not raised here.
				m_iSelectedIndex = -1;
				m_iScrollRow = 0;
				m_objHoverCell = null;
				if (m_winScrollBar != null)
				{
					m_winScrollBar.CheckThumbPosition(true);
				}
				Invalidate();
			}
		}

		public Style Style
		{
			get { return m_objStyle; }
			set
			{
				m_objStyle = value;
				BackColor = m_objStyle.BackColor;
				m_iRowHeight = 0;
			}
		}

		public Style HoverStyle
		{
			get { return m_objHoverStyle; }
			set { m_objHoverStyle = value; }
		}

		public bool ShowColumnHeader
		{
			get { return m_bShowColumnHeader; }
			set { m_bShowColumnHeader = value; }
		}

		public bool ShowRowHeader
		{
			get { return m_bShowRowHeader; }
			set { m_bShowRowHeader = value; }
		}

		public int CellPadding
		{
			get { return m_iCellPadding; }
			set
			{
				m_iCellPadding = value;
				m_iRowHeight = 0;
			}
		}

		public int SelectedIndex
		{
			get { return m_iSelectedIndex; }
			set
			{
				// Assigning the current index does nothing. The range is not checked, and
				// SelectedItem yields null for an index outside the rows.
				if (m_iSelectedIndex != value)
				{
					m_iSelectedIndex = value;
					Invalidate();
					if (SelectedIndexChanged != null)
					{
						SelectedIndexChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public object SelectedItem
		{
			get { return GetRowData(m_iSelectedIndex); }
		}

		public override int NumRows
		{
			get { return (m_objSource != null) ? m_objSource.Count : 0; }
			// Ignored, because the row count always follows the source and is 0 without one.
			set { }
		}

		private int HeaderHeight
		{
			get { return m_bShowColumnHeader ? GetRowHeight(0) : 0; }
		}

		/// <summary>
		/// The grid may be taller than what shows of it (a scroll pane keeps its height); the
		/// parent's height is the view.
		/// </summary>
		private int ViewHeight
		{
			get { return (Parent != null) ? Math.Min(Height, Parent.Height) : Height; }
		}

		private int RowHeaderWidth
		{
			// Equal to the row height, so each row header cell is square.
			get { return m_bShowRowHeader ? GetRowHeight(0) : 0; }
		}
		#endregion

		#region Rows
		/// <summary>
		/// The data object of a row, or null outside the rows.
		/// </summary>
		public IDataObjectSource GetRowData(int iRow)
		{
			if (m_objSource == null || iRow < 0)
			{
				return null;
			}
			// Walks the enumeration from the start; for example, row 3 reads four items.
			int i = 0;
			foreach (object objRow in m_objSource)
			{
				if (i++ == iRow)
				{
					return objRow as IDataObjectSource;
				}
			}
			return null;
		}

		/// <summary>
		/// All rows share one height, worked out once from the style's font.
		/// </summary>
		public override int GetRowHeight(int iRow)
		{
			if (m_iRowHeight <= 0)
			{
				// Without a canvas there is no Graphics to measure with, so an estimate is
				// returned uncached and the next call tries again.
				if (Canvas == null)
				{
					return ComputeFontHeight();
				}
				using (Graphics g = Canvas.CreateGraphics())
				{
					// The floor of 1 keeps the divisions by row height in GetCellRow,
					// GetPageExtent and ScrollTo from dividing by zero.
					m_iRowHeight = Math.Max(1, ComputeRowHeight(g));
				}
			}
			return m_iRowHeight;
		}

		private int ComputeFontHeight()
		{
			return (int)m_objStyle.Font.GetHeight() + 2 * m_iCellPadding;
		}

		protected virtual int ComputeRowHeight(Graphics g)
		{
			return ComputeFontBasedRowHeight(g, m_objStyle) + 2 * m_iCellPadding;
		}

		/// <summary>
		/// Data row under the point; -1 on the header or below the last row.
		/// </summary>
		protected override int GetCellRow(MouseEventArgs e)
		{
			// Example: Top 10, header 20, row height 20, scroll row 5 and e.Y 75 give y 45, which
			// is 45/20 = 2 rows down, so row 7. The result is -1 if there are 7 rows or fewer.
			int y = e.Y - Top - HeaderHeight;
			if (y < 0)
			{
				return -1;
			}
			int iRow = y / GetRowHeight(0) + m_iScrollRow;
			return (iRow < NumRows) ? iRow : -1;
		}

		public override void GetCell(MouseEventArgs e, ref int iRow, ref int iColumn)
		{
			iRow = GetCellRow(e);
			iColumn = GetCellColumnSlow(e);
		}
		#endregion

		#region Layout
		/// <summary>
		/// Fixed columns keep their width; flexible ones (width 0 or less) share what is left
		/// after the row header.
		/// </summary>
		protected override void SetColumnWidths()
		{
			// The first pass subtracts fixed widths and counts flexible columns. For example,
			// Width 300, row header 20, one fixed column of 100 and two flexible columns leave
			// 180, so 90 each. With 181 left, the last flexible column gets 181 - 90 = 91.
			int iAvail = Width - RowHeaderWidth;
			int nFlexible = 0;
			foreach (CellColumn objColumn in Columns)
			{
				if (!objColumn.Visible)
				{
					continue;
				}
				if (objColumn.Width > 0)
				{
					iAvail -= objColumn.Width;
				}
				else
				{
					nFlexible++;
				}
			}
			// Columns are placed left to right after the row header. Hidden columns get width 0
			// but still receive a Start.
			int iStart = Left + RowHeaderWidth;
			int iFlexible = 0;
			foreach (CellColumn objColumn in Columns)
			{
				if (!objColumn.Visible)
				{
					objColumn.ActualWidth = 0;
				}
				else if (objColumn.Width > 0)
				{
					objColumn.ActualWidth = objColumn.Width;
				}
				else
				{
					iFlexible++;
					// the last flexible column takes the rounding remainder
					objColumn.ActualWidth = Math.Max(0, (iFlexible == nFlexible) ? iAvail - (nFlexible - 1) * (iAvail / nFlexible) : iAvail / nFlexible);
				}
				objColumn.Start = iStart;
				iStart += objColumn.ActualWidth;
			}
		}

		public override int GetColumnWidth(int iColumn)
		{
			return Columns[iColumn].ActualWidth;
		}

		public override void OnResize()
		{
			base.OnResize();
			ResetColumnsWidths();
			if (m_winScrollBar != null)
			{
				// A new height changes the page size, so the scroll bar rechecks its thumb.
				m_winScrollBar.CheckThumbPosition(true);
			}
		}
		#endregion

		#region Drawing
		public override void DrawSelf(Context objContext)
		{
			// Widths are recomputed on each draw, so width or visibility changes apply without a
			// resize.
			SetColumnWidths();
			Graphics g = objContext.Graphics;
			int iRowHt = GetRowHeight(0);
			int y = Top;
			if (m_bShowColumnHeader)
			{
				DrawColumnHeader(g, y, iRowHt);
				y += iRowHt;
			}
			if (m_objSource == null)
			{
				return;
			}
			// Clipping below the header stops the last partly visible row from spilling past
			// Bottom. Rows before m_iScrollRow are counted but skipped.
			using (new SetClipRegion(objContext, new Rectangle(Left, y, Width, Math.Max(0, Bottom - y))))
			{
				int iRow = 0;
				foreach (object objRow in m_objSource)
				{
					if (iRow >= m_iScrollRow)
					{
						if (y > Bottom)
						{
							break;
						}
						DrawDataRow(g, iRow, y, iRowHt, objRow as IDataObjectSource);
						y += iRowHt;
					}
					iRow++;
				}
			}
		}

		private void DrawColumnHeader(Graphics g, int y, int iHeight)
		{
			Rectangle r = new Rectangle(Left, y, Width, iHeight);
			g.FillRectangle(SystemBrushes.Control, r);
			foreach (CellColumn objColumn in Columns)
			{
				DataGridColumn objDataColumn = objColumn as DataGridColumn;
				if (objColumn.Visible && objColumn.ActualWidth > 0)
				{
					Rectangle rCell = new Rectangle(objColumn.Start, y, objColumn.ActualWidth, iHeight);
					System.Windows.Forms.ControlPaint.DrawBorder3D(g, rCell, Border3DStyle.RaisedInner);
					if (objDataColumn != null)
					{
						rCell.Inflate(-m_iCellPadding, 0);
						g.DrawString(objDataColumn.Caption, m_objStyle.Font, SystemBrushes.ControlText, rCell, Style.LeftTextFormat);
					}
				}
			}
		}

		private void DrawDataRow(Graphics g, int iRow, int y, int iHeight, IDataObjectSource objRow)
		{
			bool bCurrent = (iRow == m_iSelectedIndex);
			bool bHover = (m_objHoverCell != null) && (m_objHoverCell.Row == iRow);
			// The hover style replaces the normal one only when a HoverStyle has been set.
			Style objStyle = (bHover && m_objHoverStyle != null) ? m_objHoverStyle : m_objStyle;
			if (m_bShowRowHeader)
			{
				Rectangle rHeader = new Rectangle(Left, y, RowHeaderWidth, iHeight);
				g.FillRectangle(SystemBrushes.Control, rHeader);
				System.Windows.Forms.ControlPaint.DrawBorder3D(g, rHeader, Border3DStyle.RaisedInner);
				if (bCurrent)
				{
					// a small arrow marks the selected row
					int cx = rHeader.Width / 3, cy = rHeader.Height / 2;
					// For a 20x20 header the arrow points are (Left+6, y+5), (Left+6, y+15) and
					// (Left+12, y+10).
					g.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(rHeader.Left + cx, y + cy / 2),
						new Point(rHeader.Left + cx, y + cy + cy / 2), new Point(rHeader.Left + 2 * cx, y + cy) });
				}
			}
			foreach (CellColumn objColumn in Columns)
			{
				DataGridColumn objDataColumn = objColumn as DataGridColumn;
				// Only DataGridColumn columns draw cells; other columns leave their area undrawn
				// here.
				if (objDataColumn != null && objColumn.Visible && objColumn.ActualWidth > 0)
				{
					objDataColumn.DrawCell(g, new Rectangle(objColumn.Start, y, objColumn.ActualWidth, iHeight), objRow, objStyle, bCurrent, bHover);
				}
			}
		}
		#endregion

		#region Mouse
		protected override void OnCellMouseMove(MouseEventArgs e, int iRow, int iColumn)
		{
			int iOldRow = (m_objHoverCell != null) ? m_objHoverCell.Row : -1;
			// Only the row matters for drawing, so a repaint happens only when the hovered row
			// changes.
			m_objHoverCell = (iRow >= 0) ? new Cell(iRow, iColumn) : null;
			if (iOldRow != iRow)
			{
				Invalidate();
			}
		}

		public override bool OnMouseLeave(MouseEventArgs e)
		{
			if (m_objHoverCell != null)
			{
				m_objHoverCell = null;
				Invalidate();
			}
			return base.OnMouseLeave(e);
		}

		protected override void OnCellMouseUp(MouseEventArgs e, int iRow, int iColumn)
		{
			// Only a left-button release on a data row selects it. Clicks on the header or below
			// the rows keep the current selection.
			if (iRow >= 0 && e.Button == MouseButtons.Left)
			{
				SelectedIndex = iRow;
			}
		}

		protected override void SetCursor(int iRow, int iColumn)
		{
		}
		#endregion

		#region IScrollable Members
		public int GetScrollRange(bool bVertical)
		{
			// The total height of all rows in pixels. The header is reported separately through
			// GetNonScrollableExtent.
			return NumRows * GetRowHeight(0);
		}

		public int GetNonScrollableExtent(bool bVertical)
		{
			return HeaderHeight;
		}

		public int GetScrollPosition(bool bVertical)
		{
			return m_iScrollRow * GetRowHeight(0);
		}

		public int GetPageExtent(bool bVertical, int iViewPort)
		{
			int iRowHt = GetRowHeight(0);
			// Counts the whole rows that fit under the header. For example, viewport 110, header
			// 20 and row height 20 give 90/20 = 4 rows, so 80.
			return Math.Max(0, (iViewPort - GetNonScrollableExtent(bVertical)) / iRowHt) * iRowHt;
		}

		public void SetScrollBar(bool bVertical, ScrollBar winScrollBar)
		{
			m_winScrollBar = winScrollBar;
		}

		/// <summary>
		/// Scrolls in whole rows, never past the row that fills the last page.
		/// </summary>
		public bool ScrollTo(bool bVertical, int iPosition)
		{
			int iRowHt = GetRowHeight(0);
			int nPageRows = GetPageExtent(bVertical, ViewHeight) / iRowHt;
			// Example: row height 20, 10 rows, 4 rows per page and position 150 give 150/20 = 7,
			// capped at 10 - 4 = 6. If there are fewer rows than a page, the cap goes negative and
			// Max brings it back to 0.
			int iNew = Math.Max(0, Math.Min(iPosition / iRowHt, NumRows - nPageRows));
			if (iNew != m_iScrollRow)
			{
				m_iScrollRow = iNew;
				// Different rows now sit under the mouse, so the old hover no longer applies.
				m_objHoverCell = null;
				Invalidate();
				return true;
			}
			return false;
		}

		public bool ScrollUp(bool bVertical, int iAmount)
		{
			// At the top this returns false without calling ScrollTo. ScrollDown relies on the
			// clamp in ScrollTo instead.
			return (m_iScrollRow > 0) && ScrollTo(bVertical, GetScrollPosition(bVertical) - iAmount);
		}

		public bool ScrollDown(bool bVertical, int iAmount)
		{
			return ScrollTo(bVertical, GetScrollPosition(bVertical) + iAmount);
		}

		public bool PageUp(bool bVertical)
		{
			return ScrollUp(bVertical, GetPageExtent(bVertical, ViewHeight));
		}

		public bool PageDown(bool bVertical)
		{
			return ScrollDown(bVertical, GetPageExtent(bVertical, ViewHeight));
		}
		#endregion
	}
}
