/*
 * Builds a tabbed pane from a tab bar and a flip pane stacked in one StackPane. Add parents each
 * page to the flip pane and appends a matching caption to the tab bar, so a caption and its page
 * share an index. A tab click sets the flip pane's current index, which hides every page but that
 * one, then repaints and raises the click again to this pane's own listeners. Corner, border and
 * style settings live on the tab bar, and the pane reads them back when drawing its outline.
 * Banner, also here, is a button that paints a stretched background strip across its parent's
 * width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObbeRa.Common;
using ObbeRa.WinForms;
using ObbeRa.Draw;

namespace ObbeRa.DrawControls
{
	public class TabPane : StackPane
	{
		#region Private Member Variables ========================================
		private TabBar m_winTabBar;
		private FlipPane m_winFlipPane;

		Pen m_objPen;
		#endregion

		#region Constructors ====================================================
		public TabPane(Control winCanvas) : base(winCanvas, false)
		{
			Init();
		}

		public TabPane(Draw.Object objParent) : base(objParent, false)
		{
			Init();
		}
		#endregion

		#region Public Methods ==================================================
		public void Add(Draw.Object winPane, string strCaption)
		{
			winPane.Parent = m_winFlipPane;
			winPane.FillToParent = true;

			m_winTabBar.Add(strCaption);
			// Only the page that brings the flip pane's child count to one, the first added,
			// starts visible; later pages stay hidden until their tab is chosen.
			winPane.Visible = m_winFlipPane.NumChildren == 1;
		}
		#endregion

		#region Event Handlers ==================================================
		private void Init()
		{
			ResizeIndex = 1;
			InnerBorder = BorderStyle.None;

			m_winTabBar = new TabBar(this);

			m_winFlipPane = new FlipPane(this);
			m_winFlipPane.BackColor = Color.Transparent;
				
			m_winTabBar.OnTabClick += m_winTabBar_OnTabClick;
		}

		private void m_winTabBar_OnTabClick(Draw.Object sender, TabClickArgs e)
		{
			// The tab index is used directly as the page index, which holds because Add appends a
			// caption and a page together.
			m_winFlipPane.CurrentIndex = e.Index;
			Invalidate();

			if (OnTabClick != null)
				OnTabClick(this, e);
		}
		#endregion

		#region Helpers =========================================================
		private Pen BorderPen
		{
			get
			{
				// The pen is built on first use from the border color and width at that moment,
				// then cached for later draws.
				if (m_objPen == null)
					m_objPen = GetPen(BorderColor, BorderWidth.ToString(), "");

				return m_objPen;
			}
		}
		#endregion

		#region Base Class Overrides ============================================
		protected override void DrawChildren(Context objContext)
		{
				// Draw tabs (but not actual panel)
			base.DrawChildren(objContext);

				// Draw portion of border that tabs overhang
			// A border width of 0 gives no pen, and no line.
			if (BorderPen != null)
				objContext.Graphics.DrawLine(BorderPen, Left, m_winTabBar.Bottom, Right - Corner - 2, m_winTabBar.Bottom);

				// Draw selected tab last so it's on top
			if (m_winTabBar.NumChildren > 0)
				m_winTabBar.CurrentTab.Draw(objContext);
		}

		public override void DrawBackground(Context objContext)
		{
			// Height below the tab bar plus two; a 200-pixel pane with a 24-pixel tab bar gives
			// 178, and a pane no taller than its tab bar draws nothing.
			int iHeight = Height - m_winTabBar.Height + 2;

				// Since system doesn't actually draw running user control until all gets (re)drawn,
				// We just don't draw spot where graph tab is when it's running
			if (iHeight > 2)
			{
				// The first pass clips to a 30-pixel strip at the left below the tabs and draws a
				// rectangle that starts 100 pixels above the top, so its rounded top corners fall
				// outside the clip and the edge under the first tab stays square.
				var rClip = new Rectangle(Left, m_winTabBar.Bottom, 30, iHeight);
				using (new SetClipRegion(objContext, rClip))
				{
					var rTop = new RectangleF(Left, Top - 100, Width, Height+100);

					Area.DrawRect(objContext.Graphics, rTop, BorderPen, BackBrush, Corner, 0, null, objContext.Printing);
				}

				// The second pass covers the rest from 28 pixels in, overlapping the first strip
				// by two pixels, and draws the body outline from just below the tab bar with its
				// normal corners.
				rClip = new Rectangle(Left + 28, m_winTabBar.Bottom, Width-23, Height - m_winTabBar.Height+8);
				using (new SetClipRegion(objContext, rClip))
				{
					var rOutline = new RectangleF(Left, Top + m_winTabBar.Height, Width, Height - m_winTabBar.Height);

					Area.DrawRect(objContext.Graphics, rOutline, BorderPen, BackBrush, Corner, 0, null, objContext.Printing);
				}
			}
		}
		#endregion

		#region Public Properties ===============================================
		public int Corner
		{
			get { return m_winTabBar.Corner; }
			set { m_winTabBar.Corner = value; }
		}

		public Color BorderColor
		{
			get { return m_winTabBar.BorderColor; }
			set { m_winTabBar.BorderColor = value; }
		}

		public int BorderWidth
		{
			get { return m_winTabBar.BorderWidth; }
			set { m_winTabBar.BorderWidth = value; }
		}

		public int TabHeight
		{
			get { return m_winTabBar.Height; }
		}

		public Style Style
		{
			get { return m_winTabBar.Style; }
			set { m_winTabBar.Style = value; }
		}
		#endregion

		#region Events ==========================================================
		public event TabBar.TabClickEventHandler OnTabClick;
		#endregion
	}

	public class FlipPane : TransparentContainer
	{
		#region Private Member Variables ========================================
		int m_iCurrentIndex;
		#endregion

		#region Constructors ====================================================
		public FlipPane(Control winCanvas) : base(winCanvas)
		{
		}

		public FlipPane(Draw.Object objParent) : base(objParent)
		{
		}
		#endregion

		#region Helpers =========================================================
		protected override void AddChild(Draw.Object objChild)
		{
			base.AddChild(objChild);
			// Every child is sized to fill the flip pane once the base class has added it.
			objChild.FillToParent = true;
		}
		#endregion

		#region Public Properties ===============================================
		/// <summary>
		/// Values at or above the child count change nothing but still repaint. A new index shows
		/// only the matching child: with three children, setting 1 shows child 1 and hides 0 and 2.
		/// Setting the current index again only re-shows that child, which covers index 0 on a
		/// fresh pane since the field starts at 0.
		/// </summary>
		public int CurrentIndex
		{
			get { return m_iCurrentIndex; }
			set
			{
				if (value < NumChildren)
				{
					if (value != m_iCurrentIndex)
					{
						m_iCurrentIndex = value;

						int iChildIndex = 0;
                        foreach (Draw.Object winChild in Children)
							winChild.Visible = iChildIndex++ == m_iCurrentIndex;
					}
					else if (m_iCurrentIndex >= 0)
						Children[m_iCurrentIndex].Visible = true;
				}

				Invalidate();
			}
		}
		#endregion
	}

	public class Banner : OutlookButton
	{
		#region Private Member Variables ========================================
		static Bitmap s_imgBackground;
		#endregion

		#region Static Initializer ==============================================
		/// <summary>
		/// The background bitmap is shared by every banner and loaded once, when the type is first
		/// used.
		/// </summary>
		static Banner()
		{
			s_imgBackground = Resources.BannerBackground;
		}
		#endregion


		#region Constructors ====================================================
		public Banner(Control winPane, IExplorable objExplorable) : base(winPane, objExplorable)
		{
			Height = s_imgBackground.Height;
			TextOffset = 4;
		}
		#endregion

		#region Base Class Overrides ============================================
		public override void OnResize()
		{
			// Takes the parent's client area, else the canvas display area, else its own bounds,
			// and spans that full width at the banner's own height.
			Rectangle rParentSize = Bounds;
			if (Parent != null)
				rParentSize = Parent.ClientRectangle;
			else if (Canvas != null)
				rParentSize = Canvas.DisplayRectangle;

			QuickSetBounds(rParentSize.Left, rParentSize.Top, rParentSize.Width, Height);
		}

		public override void Draw(Context objContext)
		{
			base.Draw(objContext);
		}

		public override void DrawSelf(Context objContext)
		{
			using (new SetClipRegion(objContext, Bounds))
			{
				objContext.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

				// Copies only the image's first pixel column at full height and stretches it
				// across the target; the clip set above keeps the paint inside the banner's
				// bounds.
				objContext.Graphics.DrawImage(s_imgBackground, new Rectangle(Left, Top, Width * 3, Height), 0, 0, 1, s_imgBackground.Height, GraphicsUnit.Pixel);

				DrawText(objContext);
			}
		}
		#endregion
	}

}
