/*
 * Shows a row of tabs as a horizontal stack whose children are Tab objects, each created by Add
 * with its position as its index. Clicking a tab other than the current one makes it current and
 * raises OnTabClick with that index; the current tab is kept unclickable. Layout replaces the
 * stack's sizing: tabs sit edge to edge at full bar height. When minimization is allowed they
 * start at 100 pixels, and non-current tabs shrink to squares from the last one back until the row
 * fits.
 */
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
	public class TabBar : StackPane
	{
		public delegate void TabClickEventHandler(Object sender, TabClickArgs e);

		public event TabClickEventHandler OnTabClick;

		Style m_objStyle = Style.Default;
		int m_iCorner;
		Color m_clrBorder = Color.Black;
		int m_iBorderWd;
		int m_iCurrent;
		bool m_bAllowMinimization = true;

		public TabBar(Control winCanvas): base(winCanvas, true)
		{
			Init();
		}

		public TabBar(Object objParent): base(objParent, true)
		{
			Init();
		}

        public Tab CurrentTab
        {
            get
            {
                return this.Children[m_iCurrent] as Tab;
            }
        }


		public int CurrentIndex
		{
			get { return m_iCurrent; }
			set	
			{
				this.CurrentTab.Clickable = true;
				m_iCurrent = value;
				this.CurrentTab.Clickable = false;
				// The tabs are refitted, so the new current tab gets its full width.
				SetChildrenSize();
				this.CurrentTab.Invalidate();
				Invalidate();
			}
		}

		private void Init()
		{
			// Bar height is 1.6 times the style's font height, truncated; a font height of 20
			// gives 32.
			Height = (int)((double)m_objStyle.FontHeight * 1.6);
			InnerBorder = BorderStyle.None;
			BackColor = Color.Transparent;
		}

		public bool AllowMinimization
		{
			get { return m_bAllowMinimization; }
			set { m_bAllowMinimization = value; }
		}

		public Style Style
		{
			get { return m_objStyle; }
			set
			{
				m_objStyle = value;
				Init();
			}
		}

		public void Add(string strTab)
		{
			Tab child = new Tab(this, strTab, this.NumChildren);
			// When the new tab is the only child, index 0 becomes current. This also makes it
			// unclickable and lays out the bar.
			if (this.NumChildren == 1)
				this.CurrentIndex = 0;
			child.OnClick += new MouseEventHandler(winTab_OnClick);
		}

		void winTab_OnClick(object sender, MouseEventArgs e)
		{
			TabBar.TabClickEventHandler del = OnTabClick;
			if (del != null)
			{
				Tab child = sender as Tab;
				// Switching happens only when OnTabClick has a subscriber, and clicking the
				// current tab changes nothing.
				if (child.Index != m_iCurrent)
				{
					CurrentIndex = child.Index;
					del(this, new TabClickArgs(e, child.Index));
				}
			}
		}

		public int Corner
		{
			get { return m_iCorner; }
			set { m_iCorner = value; }
		}

		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value; }
		}

		public int BorderWidth
		{
			get { return m_iBorderWd; }
			set { m_iBorderWd = value; }
		}

		protected virtual Pen GetBorderPen(Context objContext)
		{
			return objContext.BorderPen;
		}

		protected override void SetChildrenSize()
		{
			List<Object> arVisible = new List<Object>();
			foreach (Object obj in Children)
			{
				if (obj.Visible)
					arVisible.Add(obj);
			}

			int iLeft = this.Left;
			int iChild = 0;

			if (AllowMinimization)
			{
				int iMaxIter = arVisible.Count - 1;
				int iExtra = Style.GetAttributeInt("corner", 10) + 2;	// pad on the right
				foreach (Tab child in Children)
				{
					child.Width = 100;
					child.Minimized = false;
				}
				// Each pass stops once the total width is under Width minus the reserve. Otherwise
				// the tab at iMaxIter, unless current, becomes as wide as the first tab is tall,
				// and tab 0 is never shrunk. For example, five 100-pixel tabs in a 400-pixel bar
				// with 12 reserved: 500, then 432 after tab 4 shrinks to 32, then 364, which fits.
				for (; iMaxIter > 0; iMaxIter--)
				{
					int iUsed = 0;
					foreach (Object child in Children)
					{
						iUsed += child.Width;
					}
					if (iUsed < Width - iExtra)
						break;

					if (m_iCurrent != iMaxIter)
					{
						Tab child = Children[iMaxIter] as Tab;
						child.Width = Children[0].Height;
						child.Minimized = true;
					}
				}
			}
			// Visible tabs are placed with no padding, each taking the bar's full height from its
			// top edge.
			foreach (Object obj in arVisible)
			{
				int iWidth = obj.Width;
				SetChildBounds(obj, iChild, iLeft, Top,
					iWidth, Height);
				iLeft += iWidth;
				iChild++;
			}
		}
	}
}
