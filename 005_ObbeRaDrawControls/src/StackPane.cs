// StackPane.cs
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// A drawable container that lays its visible children out in a row (horizontal) or a column
	/// (vertical). OuterPadding goes around the edge and InnerPadding between neighbors, and each
	/// child fills the cross axis inside the outer padding.
	/// </summary>
	public class StackPane : Object
	{
		public StackPane(Control winCanvas, bool bHorizontal)
			: base(winCanvas)
		{
			m_bHorizontal = bHorizontal;
			BackColor = Color.Transparent;
		}

		public StackPane(Control winCanvas)
			: this(winCanvas, true)
		{
		}

		public StackPane(Object objParent, bool bHorizontal)
			: base(objParent)
		{
			m_bHorizontal = bHorizontal;
			BackColor = Color.Transparent;
		}

		public StackPane(Object objParent)
			: this(objParent, true)
		{
		}

		public override Object IsPointIn(int x, int y)
		{
			// Children are hit-tested only when the point lies inside the stack's own bounds;
			// outside them, nothing is found.
			if (ObbeRa.Draw.Object.IsPointIn(Bounds, x, y))
				return base.IsPointIn(x, y);
			return null;
		}

		bool m_bHorizontal = true;
		/// <summary>
		/// Chooses main-axis sizing in SetChildrenSize when no visible child stretches. -2 splits
		/// the space evenly, 0 or more names the visible child that takes the leftover space, and
		/// any other value keeps each child's current size.
		/// </summary>
		int m_iResize = -1;
        int m_iInnerPadding;
        int m_iOuterPadding;
        BorderStyle m_eInnerBorder = BorderStyle.FixedSingle;
		

		protected virtual void OnContextMenu(MouseEventArgs e)
		{
		}


		/// <summary>
		/// Direction of the stack: true=Horizontal, false=Vertical
		/// </summary>
		public bool Horizontal
		{
			get { return m_bHorizontal; }
		}

		public BorderStyle InnerBorder
		{
			get { return m_eInnerBorder; }
			set { m_eInnerBorder = value; }
		}

		/// <summary>
		/// The index of the child to resize. Only used when no child is marked stretched.
		/// </summary>
		public int ResizeIndex
		{
			get { return m_iResize; }
			set { m_iResize = value; }
		}

		public int InnerPadding
		{
			get { return m_iInnerPadding; }
			set { m_iInnerPadding = value; }
		}

		public int OuterPadding
		{
			get { return m_iOuterPadding; }
			set { m_iOuterPadding = value; }
		}

		public override void OnResize()
		{
			// The stack first fits itself to its parent, so the child sizing below works from its
			// new Width and Height.
			ResizeToParent();
			SetChildrenSize();
			ResizeChildren();
		}

		private static int GetStretchExtent(IResizeable winChild, bool bVertical, int iAvailable)
		{
			// StretchFactor is a percentage of the available length, truncated. A factor of 25
			// with 400 available gives 100.
			double dStretch = ((double)winChild.StretchFactor(bVertical)) / 100.0d;
			return (int)(((double)iAvailable) * dStretch);
		}

		public override void OnMouseUp(Control winCanvas, MouseEventArgs e)
		{
			base.OnMouseUp(winCanvas, e);
			// A right-button release calls OnContextMenu after the base handling.
			if (e.Button == MouseButtons.Right)
				OnContextMenu(e);
		}

		protected virtual void SetChildrenSize()
		{
			List<Object> arVisible = new List<Object>();
			int iReSize = 0;
			bool bStretch = false;

			foreach (Object obj in Children)
			{
				if (obj.Visible)
				{
					arVisible.Add(obj);
					if (obj is IResizeable)
					{
						if ((obj as IResizeable).Stretch(!Horizontal))
							bStretch = true;
					}
				}
			}
			int iCount = arVisible.Count;
			if (iCount == 0)
				return;

			// A single visible child fills the whole area inside the outer padding, and the other
			// sizing rules are skipped.
			if (iCount == 1)
			{
				SetChildBounds(arVisible[0], 0, Left + m_iOuterPadding, Top + m_iOuterPadding,
					Width - m_iOuterPadding * 2, Height - m_iOuterPadding*2);
				return;
			}
			if (bStretch)
			{
				// Reset to -1 so placement keeps the stretched sizes. The space left after gaps,
				// padding and non-stretching children is shared by stretch percentage: Width 500,
				// three children, inner padding 5 and outer 10 give 470, less a fixed 100-pixel
				// child is 370, so a 50 percent child gets 185.
				m_iResize = -1;
				int iTotal = 0;
				if (m_bHorizontal)
				{
					iTotal = Width - (NumChildren - 1) * m_iInnerPadding - m_iOuterPadding*2;
					foreach (Object obj in Children)
					{
						if (!(obj is IResizeable) || (obj as IResizeable).StretchFactor(false) == 0)
							iTotal -= obj.Width;
					}
					foreach (Object obj in Children)
					{
						if (obj is IResizeable && (obj as IResizeable).StretchFactor(false) > 0)
							obj.Width = GetStretchExtent(obj as IResizeable, false, iTotal);
					}
				}
				else
				{
					iTotal = Height - (NumChildren - 1) * m_iInnerPadding- m_iOuterPadding*2;
					foreach (Object obj in Children)
					{
						if (!(obj is IResizeable) || (obj as IResizeable).StretchFactor(true) == 0)
							iTotal -= obj.Height;
					}
					foreach (Object obj in Children)
					{
						if (obj is IResizeable && (obj as IResizeable).StretchFactor(true) > 0)
							obj.Height = GetStretchExtent(obj as IResizeable, true, iTotal);
					}
				}
			}
			else if (m_iResize == -2)
			{
				if (m_bHorizontal)
				{
					int iTotal = m_iOuterPadding * 2 + m_iInnerPadding * (iCount - 1);
					int iSize = (Width - iTotal) / iCount;
					// The first visible child takes the division remainder. For example, Width
					// 300, three children, inner padding 5 and no outer padding give 10 reserved,
					// 96 for each of the others and 98 for the first.
					arVisible[0].Width = Width - iTotal - iSize * (iCount - 1);
					for (int i = 1; i < iCount; i++)
					{
						arVisible[i].Width = iSize;
					}
				}
				else
				{
					int iTotal = m_iOuterPadding * 2 + m_iInnerPadding * (iCount - 1);
					int iSize = (Height - iTotal) / iCount;
					arVisible[0].Height = Height - iTotal - iSize * (iCount - 1);
					for (int i = 1; i < iCount; i++)
					{
						arVisible[i].Height = iSize;
					}
				}			
			}
			else if (m_iResize >= 0)
			{
				if (m_bHorizontal)
				{
					// The chosen child's length is what remains after the other visible children,
					// both outer paddings and the gaps. It comes out zero or negative if the
					// others already fill the stack.
					int iUsed = 0;
					for (int i = 0; i < iCount; i++)
					{
						if(i != m_iResize)
							iUsed += arVisible[i].Width;
					}
					iReSize = Width - (m_iOuterPadding*2 + m_iInnerPadding * (iCount - 1)) - iUsed;
				}
				else
				{
					int iUsed = 0;
					for (int i = 0; i < iCount; i++)
					{
						if (i != m_iResize)
							iUsed += arVisible[i].Height;
					}
					iReSize = Height - (m_iOuterPadding * 2 + m_iInnerPadding * (iCount - 1)) - iUsed;
				}
			}

			{
				// Placement walks the visible children along the axis. Each starts after the
				// previous one's length plus InnerPadding.
				if (m_bHorizontal)
				{
					int iX = m_iOuterPadding + Left;
					int iChild = 0;
					foreach (Object obj in arVisible)
					{
						int iWidth = obj.Width;
						if (iChild == m_iResize)
							iWidth = iReSize;

						SetChildBounds(obj, iChild,
							iX, m_iOuterPadding + Top,
							iWidth, Height - m_iOuterPadding*2);
						iX += m_iInnerPadding + iWidth;
						iChild++;
					}
				}
				else
				{
					int iY = m_iOuterPadding + Top;
					int iChild = 0;
					foreach (Object obj in arVisible)
					{
						int iHeight = obj.Height;
						if (iChild == m_iResize)
							iHeight = iReSize;
						SetChildBounds(obj, iChild,
							m_iOuterPadding + Left, iY,
							Width - m_iOuterPadding*2, iHeight);
						iY += m_iInnerPadding + iHeight;
						iChild++;
					}
				}
			}
		}

		/// <summary>
		/// Override point for the final bounds of each child; iIndex is its position among the
		/// visible children.
		/// </summary>
		protected virtual void SetChildBounds(Object objChild, int iIndex, int X, int Y, int iWidth, int iHeight)
		{
			objChild.SetBounds(X, Y, iWidth, iHeight);
		}

		protected virtual void DrawChild(Context objContext, Object objChild, int iIndex)
		{
			objChild.Draw(objContext);
		}

		protected override void DrawChildren(Context objContext)
		{
			// Border rectangles are drawn in dark gray just outside each visible child, before any
			// child itself is drawn.
			if (m_eInnerBorder != BorderStyle.None)
			{
				List<Object> arVisible = new List<Object>();
				foreach (Object obj in Children)
				{
					if (obj.Visible)
						arVisible.Add(obj);
				}
				Pen pen = Pens.DarkGray;
				foreach (Object obj in arVisible)
				{
					objContext.Graphics.DrawRectangle(pen, obj.Left - 1, obj.Top - 1, obj.Width + 1, obj.Height +2);
				}
			}
			int iChild = 0;
			// Each visible child is drawn clipped to its slot within the stack's inner cross-axis
			// extent. The index passed counts hidden children too, and an exception from one child
			// is caught so the rest still draw.
			foreach (Object obj in Children)
			{
				if (obj.Visible)
				{
					try
					{
						if(m_bHorizontal)
							using (new SetClipRegion(objContext, new Rectangle(obj.Left, Top + m_iOuterPadding, obj.Width + 1, Height - m_iOuterPadding * 2 + 1)))
							{
								DrawChild(objContext, obj, iChild);
							}
						else
							using (new SetClipRegion(objContext, new Rectangle(Left + m_iOuterPadding, obj.Top, Width - m_iOuterPadding * 2, obj.Height)))
							{
								DrawChild(objContext, obj, iChild);
							}
					}
					catch (Exception)
					{					
					}
				}		
				iChild++;
			}
		}
	}
}
