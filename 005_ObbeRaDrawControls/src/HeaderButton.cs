using System;
using System.Drawing;
using System.Windows.Forms;
using ObbeRa.Draw;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Column button of a Header: painted as a header item and resizable by dragging its inner
	/// edges, which resizes the neighbour column through Header.OnResizeButton.
	/// </summary>
	public class HeaderButton : Draw.Button
	{
		#region Members
		private static HeaderPainter s_objPainter;

		private string m_strText;
		private bool m_bFirst = true;
		private bool m_bLast = true;
		private int m_iIndex;
		#endregion

		public HeaderButton(Control winCanvas, string strText) : base(winCanvas, strText)
		{
			m_strText = strText;
			HorzResizable = true;
		}

		#region Properties
		public bool First
		{
			get { return m_bFirst; }
			set { m_bFirst = value; }
		}

		public bool Last
		{
			get { return m_bLast; }
			set { m_bLast = value; }
		}

		public int Index
		{
			get { return m_iIndex; }
			set { m_iIndex = value; }
		}
		#endregion

		#region Resizing
		/// <summary>
		/// The outer edges of the first and last buttons have no neighbour and do not resize.
		/// </summary>
		public override bool IsOnLeftEdge(int x, int y)
		{
			return !m_bFirst && base.IsOnLeftEdge(x, y);
		}

		public override bool IsOnRightEdge(int x, int y)
		{
			return !m_bLast && base.IsOnRightEdge(x, y);
		}

		protected override Resizer CreateResizer(bool bVertical, bool bNear)
		{
			return new HeaderResizer(this, bNear);
		}

		private class HeaderResizer : Resizer
		{
			public HeaderResizer(HeaderButton objButton, bool bNear) : base(objButton, false, bNear)
			{
			}

			protected override void Resize(int iDiff)
			{
				base.Resize(iDiff);
				Header objHeader = m_objClient.Parent as Header;
				if (objHeader != null)
				{
					// the right neighbour gives up the width and its left edge follows the drag
					if (!m_bNear)
					{
						objHeader.Children[(m_objClient as HeaderButton).Index + 1].X += iDiff;
					}
					objHeader.OnResizeButton(m_objClient as HeaderButton, iDiff, m_bNear);
				}
			}
		}
		#endregion

		#region Drawing
		public override void DrawBackground(Context objContext)
		{
			if (s_objPainter == null)
			{
				s_objPainter = new HeaderPainter();
			}
			HeaderPainter.Position ePosition = m_bFirst ? HeaderPainter.Position.Left :
				(m_bLast ? HeaderPainter.Position.Right : HeaderPainter.Position.Middle);
			ControlPainter.State eState = m_bDown ? ControlPainter.State.Pressed :
				(Hilited ? ControlPainter.State.Hot : ControlPainter.State.Normal);
			s_objPainter.DrawItem(Canvas, objContext.Graphics, Bounds, ePosition, eState, m_strText);
		}

		/// <summary>
		/// The painter already drew the caption.
		/// </summary>
		public override void DrawSelf(Context objContext)
		{
		}
		#endregion
	}
}
