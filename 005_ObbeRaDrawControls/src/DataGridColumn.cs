using System;
using System.Drawing;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Column of a DataGrid bound to one field of the row objects. A width of 0 or less makes it
	/// flexible; the drawing steps can be overridden one by one.
	/// </summary>
	public class DataGridColumn : CellColumn
	{
		#region Members
		private Draw.Object m_objGrid;
		private string m_strDataName;
		private string m_strCaption;
		#endregion

		public DataGridColumn(Draw.Object objGrid, int iIndex, string strDataName, string strCaption, int iWidth, bool bVisible) : base(iIndex)
		{
			m_objGrid = objGrid;
			m_strDataName = strDataName;
			m_strCaption = strCaption;
			Width = iWidth;
			Visible = bVisible;
		}

		#region Properties
		public string DataName
		{
			get { return m_strDataName; }
		}

		public string Caption
		{
			get { return m_strCaption; }
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Draws one cell: background, then the row's field text inset by MarginX.
		/// </summary>
		public virtual void DrawCell(Graphics g, Rectangle rCell, IDataObjectSource objRow, Style objStyle, bool bCurrentCell, bool bHover)
		{
			DrawCellBackground(g, rCell, objStyle, bCurrentCell, bHover);
			string strText = (objRow != null && m_strDataName != "") ? objRow.GetString(m_strDataName) : "";
			int iMargin = MarginX(rCell);
			Rectangle rText = new Rectangle(rCell.Left + iMargin, rCell.Top, Math.Max(0, rCell.Width - 2 * iMargin), rCell.Height);
			g.DrawString(strText, objStyle.Font, GetTextBrush(objStyle, bCurrentCell, bHover), rText, Style.LeftTextFormat);
		}

		protected virtual int MarginX(Rectangle rCell)
		{
			// a third of the row height, as in the list view
			return rCell.Height / 3;
		}

		protected virtual void DrawCellBackground(Graphics g, Rectangle rCell, Style objStyle, bool bCurrentCell, bool bHover)
		{
			if (bCurrentCell || bHover)
			{
				g.FillRectangle(objStyle.HiliteBrush, rCell);
			}
		}

		protected virtual Brush GetTextBrush(Style objStyle, bool bCurrentCell, bool bHover)
		{
			return (bCurrentCell || bHover) ? objStyle.TextHiliteBrush : objStyle.TextBrush;
		}
		#endregion
	}
}
