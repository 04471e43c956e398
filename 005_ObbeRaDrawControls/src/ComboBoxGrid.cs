/*
 * The list shown inside the combo box popup: a scroll pane wrapping a headerless data grid with
 * one column bound to each row's Caption. Most properties delegate to the inner grid. The inner
 * grid's selection change is re-raised from this outer object so the popup can listen to it.
 * Hovered rows take the style's highlight brushes, and the pointer becomes a hand over a cell.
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
	class ComboBoxGrid : ScrollPane
	{
		InnerComboBoxGrid m_winGrid;

		public event EventHandler SelectedIndexChanged;

		internal ComboBoxGrid(Control winCanvas) : base(winCanvas, true)
		{
			m_winGrid = new InnerComboBoxGrid(this);
			// Re-raises the inner grid's selection change with this object as the sender.
			m_winGrid.SelectedIndexChanged += new EventHandler(m_winGrid_SelectedIndexChanged);
			FillToParent = true;
			Columns.Add(new ComboBoxColumn(this));
		}

		void m_winGrid_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, e);
			}
		}

		public int NumRows
		{
			get{return m_winGrid.NumRows;}
		}

		public int RowHeight
		{
			// The row height is taken from the first row.
			get{return m_winGrid.GetRowHeight(0);}
		}

		public new CellColumnList Columns
		{
			get{return m_winGrid.Columns;}
		}

		public DataSourceList DataSource
		{
			get{return m_winGrid.DataSource;}
			set{m_winGrid.DataSource = value;}
		}

		public int CellPadding
		{
			get{return m_winGrid.CellPadding;}
			set{m_winGrid.CellPadding = value;}
		}


		public Style Style
		{
			get{return m_winGrid.Style;}
			// Setting the style also copies the grid's resulting back color onto the pane, so the
			// area around the rows matches.
			set{m_winGrid.Style = value; BackColor = m_winGrid.BackColor;}
		}

		public Style HoverStyle
		{
			get{return m_winGrid.HoverStyle;}
			set{m_winGrid.HoverStyle = value;}
		}

		public int SelectedIndex
		{
			get{return m_winGrid.SelectedIndex;}
		}

		public object SelectedItem
		{
			get{return m_winGrid.SelectedItem;}
		}

		public override void Draw (Context objContext)
		{
			base.Draw (objContext);
			// The border is drawn after the content, unless the style's border color is
			// Transparent.
			if(Style.BorderColor != Color.Transparent)
			{
				objContext.Graphics.DrawRectangle(GetPen(Style.BorderColor, "1", ""), Bounds);
			}
		}

		class ComboBoxColumn : DataGridColumn
		{
			internal ComboBoxColumn(Draw.Object winGrid) : base(winGrid, 0, "Caption", "Caption", -1, true)
			{
			}

			protected override int MarginX(Rectangle rCell)
			{
				// Fixed 2-pixel text margin in every cell.
				return 2;
			}


			protected override void DrawCellBackground (Graphics g, Rectangle rCell, Style objStyle, bool bCurrentCell, bool bHover)
			{
				// Only the hovered cell gets a fill; other cells show the pane's background.
				if(bHover)
				{
					g.FillRectangle(objStyle.HiliteBrush, rCell);
				}
			}


			protected override Brush GetTextBrush (Style objStyle, bool bCurrentCell, bool bHover)
			{
				if(!bHover)
				{
					return objStyle.TextBrush;
				}
				else
				{
					return objStyle.TextHiliteBrush;
				}
			}
		}
	}

	class InnerComboBoxGrid : DataGrid
	{
		internal InnerComboBoxGrid(Object objParent) : base(objParent)
		{
			ShowColumnHeader = false;
			ShowRowHeader = false;
			CellPadding = 0;
		}

		protected override void SetCursor (Control winCanvas, MouseEventArgs e)
		{
			// A hand cursor appears whenever a cell is under the pointer.
			if(m_objHoverCell != null)
			{
				winCanvas.Cursor = Cursors.Hand;
			}
			else
			{
				base.SetCursor (winCanvas, e);
			}
		}

		protected override int ComputeRowHeight(Graphics g)
		{
			return ComputeFontBasedRowHeight(g, Style, .01);
		}
	}


}
