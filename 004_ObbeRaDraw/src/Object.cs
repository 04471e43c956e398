/*
 * Base drawable node for a canvas, holding integer bounds, colours, visibility and behaviour
 * flags, a Guid id and a lazily created Group of children. Setting Parent detaches the object from
 * the old parent's Group and adds it to the new one through AddChild, which also hands down the
 * canvas. Draw paints background, self and then children, whose Group skips hidden or clipped-out
 * ones, and records the furthest right and bottom edges in the Context. Mouse events go to the
 * current IMouseHandler, usually a Resizer from CanStartResize, and otherwise drive a built-in
 * drag and the OnClick event. Pens and brushes come from static caches shared by all objects.
 */
using System;
using System.Collections;
using System.Drawing;
using ObbeRa.Common;

namespace ObbeRa.Draw
{
	public class Object : XmlDocLoadable, IIdentifiable, IDictionaryEntry<Guid>, IDisposable
	{
		#region Members
		private int m_X;
		private int m_Y;
		private int m_iWidth;
		private int m_iHeight;
		private Color m_clrBackground = Color.Transparent;
		private bool m_bClickable;
		private bool m_bDraggable;
		private bool m_bVertResizable;
		private bool m_bHorzResizable;
		private System.Windows.Forms.Control m_winCanvas;
		private bool m_bVisible = true;
		private bool m_bDragging;
		private bool m_bHilited;
		/// <summary>
		/// Pointer position at the last drag step; each move offsets the object by the difference
		/// from it.
		/// </summary>
		private int m_xDrag = -1;
		private int m_yDrag = -1;
		/// <summary>
		/// Created per instance; the Parent setter removes the object from its parent's Group by
		/// this value.
		/// </summary>
		private Guid m_id = Guid.NewGuid();
		private bool m_bFillToParent;
		/// <summary>
		/// Created on first use of Children; NumChildren and the drawing, resizing and hit-test
		/// code check the field so they do not create it.
		/// </summary>
		private Group m_aChildren;
		private Object m_objParent;
		private ObbeRa.WinForms.IMouseHandler m_objMouseHandler;

		#endregion
		#region Object
		public Object(System.Windows.Forms.Control winCanvas)
		{
			m_winCanvas = winCanvas;
		}
		public Object(Object objParent)
		{
			Parent = objParent;
		}

		/// <summary>
		/// Copies this object's canvas to the child before storing it, so the child's Invalidate
		/// repaints the same control.
		/// </summary>
		protected virtual void AddChild(Object objChild)
		{
			objChild.m_winCanvas = Canvas;
			Children.Add(objChild);
		}

		/// <summary>
		/// Removes this object by Id from the old parent's Group before adding it to the new one;
		/// assigning the current parent again does nothing, so no duplicate entry is added, and
		/// assigning null only detaches.
		/// </summary>
		public Object Parent
		{
			get { return m_objParent; }
			set
			{
				if (m_objParent != value)
				{
					if (m_objParent != null)
					{
						m_objParent.Children.Remove(this.Id);
					}
					m_objParent = value;
					if (m_objParent != null)
					{
						m_objParent.AddChild(this);
					}
				}
			}
		}
		public Group Children
		{
			get
			{
				if (m_aChildren == null)
				{
					m_aChildren = new Group(Canvas);
				}
				return m_aChildren;
			}
		}



		public bool HaveChildren
		{
			get { return (NumChildren > 0); }
		}
		public int NumChildren
		{
			get
			{
				if (m_aChildren != null)
				{
					return m_aChildren.Count;
				}
				return 0;
			}
		}

		public bool FillToParent
		{
			get { return m_bFillToParent; }
			set { m_bFillToParent = value; }
		}

	#endregion

		#region Mouse Handler
		protected ObbeRa.WinForms.IMouseHandler MouseHandler
		{
			get { return m_objMouseHandler; }
			set { m_objMouseHandler = value; }
		}	

		#endregion
		#region Draw

		public virtual Color BackColor
		{
			get { return m_clrBackground; }
			set { m_clrBackground = value; }
		}
		/// <summary>
		/// Every caller gets the same shared instance for a given key, so what GetBrush or GetPen
		/// return must not be disposed by callers.
		/// </summary>
		static System.Collections.Hashtable s_htBrushes = new System.Collections.Hashtable(37);
		static System.Collections.Hashtable s_htPens = new System.Collections.Hashtable(37);
		/// <summary>
		/// Turns the colour into RGBColor text so Color and string callers share one cache key.
		/// </summary>
		public static Pen GetPen(Color clrPen, string strWidth, string strStyle)
		{
			RGBColor rgbColor = new RGBColor(clrPen);
			return GetPen(rgbColor.ToString(), strWidth, strStyle);
		}

		public static Pen GetPen(Color clrPen)
		{
			return GetPen(clrPen, "1", "");
		}
		/// <summary>
		/// Returns null when the three strings joined are empty or whitespace; otherwise empty
		/// parts default to black, width 1 and style 1. The key is the lowercased colour, width and
		/// style joined by commas, so ("Red", "2", "") is stored as red,2,1. A pen
		/// Style.StringToPen cannot build is not cached, so the next call tries again.
		/// </summary>
		public static Pen GetPen(string strColor, string strWidth, string strStyle)
		{
			if ((strColor + strWidth + strStyle).Trim() == "")
			{
				return null;
			}
			if (strColor == "")
			{
				strColor = "black";
			}
			if (strWidth == "")
			{
				strWidth = "1";
			}
			if (strStyle == "")
			{
				strStyle = "1";
			}
			string strPen = strColor.ToLower() + "," + strWidth + "," + strStyle;
			if (s_htPens.ContainsKey(strPen))
			{
				return (Pen)s_htPens[strPen];
			}
			
			Pen objPen = Style.StringToPen(strColor, strWidth, strStyle);
			if (objPen == null)
			{
				return null;
			}
			s_htPens.Add(strPen,objPen);
			return objPen;
		}
		/// <summary>
		/// Creates one SolidBrush per distinct Color value and returns that brush on later calls.
		/// </summary>
		public static Brush GetBrush(Color clrBrush)
		{
			if (s_htBrushes.ContainsKey(clrBrush))
			{
				return (Brush)s_htBrushes[clrBrush];
			}
			Brush objBrush = new System.Drawing.SolidBrush(clrBrush);
			s_htBrushes.Add(clrBrush, objBrush);
			return objBrush;
		}

		public static Font GetFont(string strFont)
		{
			return global::ObbeRa.Draw.FontCache.GetFont(strFont);
		}
		public virtual Brush BackBrush
		{
			get { return GetBrush(BackColor); }
		}
		#endregion
		#region Behavior
		/// <summary>
		/// Turning clicking off also clears the highlight, so Area stops using the hover colour; it
		/// does not repaint.
		/// </summary>
		public bool Clickable
		{
			get { return m_bClickable; }
			set
			{
				m_bClickable = value;
				if (!value)
				{
					m_bHilited = false;
				}
			}
		}
		public virtual bool Hilited
		{
			get { return m_bHilited; }
			set { m_bHilited = value; }
		}
		/// <summary>
		/// A new canvas is passed down through every descendant; reading Children here creates an
		/// empty Group on childless objects.
		/// </summary>
		public virtual System.Windows.Forms.Control Canvas
		{
			get { return m_winCanvas; }
			set
			{
				if (m_winCanvas != value)
				{
					m_winCanvas = value;
					foreach (Object objChild in Children)
					{
						objChild.Canvas = value;
					}
				}
			}
		}

		public event System.Windows.Forms.MouseEventHandler OnClick;
		/// <summary>
		/// Becoming visible reruns OnResize, which matters because OnResize skips hidden children;
		/// hiding changes only the flag and does not repaint.
		/// </summary>
		public virtual bool Visible
		{
			get { return m_bVisible; }
			set
			{
				if (m_bVisible != value)
				{
					m_bVisible = value;
					if (value)
					{
						OnResize();
					}
				}
			}
		}
		/// <summary>
		/// Writes the fields directly, bypassing the virtual X, Y, Width and Height setters and
		/// OnResize; ResizeToParent uses it while a resize is already running.
		/// </summary>
		public void QuickSetBounds(Rectangle rBounds)
		{
			m_X = rBounds.X;
			m_Y = rBounds.Y;
			m_iWidth = rBounds.Width;
			m_iHeight = rBounds.Height;
		}
		public void QuickSetBounds(int x, int y, int iWidth, int iHeight)
		{
			m_X = x;
			m_Y = y;
			m_iWidth = iWidth;
			m_iHeight = iHeight;
		}
		public void SetVertExtent(int Y, int iHeight)
		{
			if ((this.Y != Y) || (Height != iHeight))
			{
				this.Y = Y;
				Height = iHeight;
				OnResize();
			}
		}
		public void SetHorzExtent(int X, int iWidth)
		{
			if ((this.X != X) || (Width != iWidth))
			{
				this.X = X;
				Width = iWidth;
				OnResize();
			}
		}
		/// <summary>
		/// Invalidates the whole canvas, not just this object's bounds, without its child controls;
		/// hidden objects and objects without a canvas do nothing.
		/// </summary>
		public virtual void Invalidate()
		{
			if (Visible && (m_winCanvas != null))
			{
				m_winCanvas.Invalidate(false);
			}
		}

		/// <summary>
		/// Unlike Visible, this does not call OnResize. Invalidate skips a hidden object, so it is
		/// called before the change as well as after it, and the canvas repaints when hiding too.
		/// </summary>
		public virtual void SetVisibility(bool bVisible, bool bShallow)
		{
			Invalidate();
			m_bVisible = bVisible;
			Invalidate();
			if (m_aChildren != null)
			{
				m_aChildren.SetVisibility(bVisible, bShallow);
			}
		}
		public bool Draggable
		{
			get { return m_bDraggable; }
			set { m_bDraggable = value; }
		}
		public bool VertResizable
		{
			get { return m_bVertResizable; }
			set { m_bVertResizable = value; }
		}
		public bool HorzResizable
		{
			get { return m_bHorzResizable; }
			set { m_bHorzResizable = value; }
		}
		/// <summary>
		/// The point may hit this object or a visible descendant, since IsPointIn also searches
		/// children.
		/// </summary>
		public virtual bool CanStartDrag(int x, int y)
		{
			return Draggable && IsPointIn(x, y) != null;
		}
		protected virtual Resizer CreateResizer(bool bVertical, bool bNear)
		{
			return new Resizer(this, bVertical, bNear);
		}

		/// <summary>
		/// Returns true while a resize drag is already running, so the grab zone follows the
		/// pointer. A resizer is created only when none exists for the edge under the pointer,
		/// with left, right, top and bottom edges tried in that order. Leaving every edge clears
		/// any handler.
		/// </summary>
		public virtual bool CanStartResize(System.Windows.Forms.Control winCanvas, int x, int y)
		{
			Resizer objResizer = m_objMouseHandler as Resizer;
			if (objResizer != null && objResizer.Dragging)
			{
				return true;
			}
			if (HorzResizable && IsOnLeftEdge(x, y))
			{
				if (objResizer == null || !objResizer.IsFor(false, true))
				{
					MouseHandler = CreateResizer(false, true);
				}
			}
			else if (HorzResizable && IsOnRightEdge(x, y))
			{
				if (objResizer == null || !objResizer.IsFor(false, false))
				{
					MouseHandler = CreateResizer(false, false);
				}
			}
			else if (VertResizable && IsOnTopEdge(x, y))
			{
				if (objResizer == null || !objResizer.IsFor(true, true))
				{
					MouseHandler = CreateResizer(true, true);
				}
			}
			else if (VertResizable && IsOnBottomEdge(x, y))
			{
				if (objResizer == null || !objResizer.IsFor(true, false))
				{
					MouseHandler = CreateResizer(true, false);
				}
			}
			else
			{
				MouseHandler = null;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Each edge test is an inclusive band from two pixels before to two after the edge on one
		/// axis and ignores the other coordinate: with Left 100, any x from 98 to 102 counts at any
		/// y.
		/// </summary>
		public virtual bool IsOnLeftEdge(int x, int y)
		{
			return x >= (Left - 2) && !(x > (Left + 2));
		}
		public virtual bool IsOnRightEdge(int x, int y)
		{
			return (x <= (Right + 2)) && !(x < (Right - 2));
		}
		public virtual bool IsOnTopEdge(int x, int y)
		{
			return (y <= (Top + 2)) && !(y < (Top - 2));
		}
		public virtual bool IsOnBottomEdge(int x, int y)
		{
			return (y <= (Bottom + 2)) && !(y < (Bottom - 2));
		}

		public virtual int X
		{
			get { return m_X; }
			set { m_X = value; }
		}
		public virtual int Y
		{
			get { return m_Y; }
			set { m_Y = value; }
		}

		public virtual int Width
		{
			get { return m_iWidth; }
			set { m_iWidth = value; }
		}

		public virtual int Height
		{
			get { return m_iHeight; }
			set { m_iHeight = value; }
		}

		public int Left
		{
			get { return X; }
			set { X = value; }
		}
		public int Top
		{
			get { return Y; }
			set { Y = value; }
		}
		/// <summary>
		/// Right and Bottom add the width and height fields, not the virtual Width and Height used
		/// by XCenter, YCenter and Bounds.
		/// </summary>
		public int Right
		{
			get { return X + m_iWidth; }
		}
		public int Bottom
		{
			get { return Y + m_iHeight; }
		}
		public int XCenter
		{
			get { return X + (Width/2); }
		}
		public int YCenter
		{
			get { return Y + (Height/2); }
		}
		public int Extent(bool bVertical)
		{
			return bVertical ? Height : Width;
		}
		public int NearEdge(bool bVertical)
		{
			return bVertical ? Top : Left;
		}
		public int FarEdge(bool bVertical)
		{
			return bVertical ? Bottom : Right;
		}
		public virtual Rectangle Bounds
		{
			get
			{
				return new Rectangle(X, Y, Width, Height);
			}
			set
			{
				SetBounds(value.X, value.Y, value.Width, value.Height); 
			}
		}
		/// <summary>
		/// Assigns through the virtual setters and calls OnResize only when at least one value
		/// changed, so equal bounds cause no layout pass.
		/// </summary>
		public virtual void SetBounds(int x, int y, int iWidth, int iHeight)
		{
			if (((X != x) || (Width != iWidth)) || ((Y != y) || (Height != iHeight)))
			{
				X = x;
				Y = y;
				Width = iWidth;
				Height = iHeight;
				OnResize();
			}
		}
		public virtual Rectangle ClientRectangle
		{
			get 
			{
				return Bounds;
			}
		}
		public virtual Rectangle DisplayRectangle
		{
			get 
			{
				return Bounds;
			}
		}
		/// <summary>
		/// Shrinks rScaleMe to fit rAvailable without enlarging it, keeping its aspect ratio, then
		/// centres it. Example: 200 × 100 into (0,0,100,100) becomes 100 × 50 at top 0 + (100 − 50)
		/// / 2 = 25.
		/// </summary>
		public static Rectangle Center(Rectangle rScaleMe, Rectangle rAvailable)
		{
			return Center(rScaleMe, rAvailable, true, true);
		}
		public static Rectangle Center(Rectangle rScaleMe, RectangleF rAvailable)
		{
			return Center(rScaleMe, new Rectangle((int)rAvailable.Left, (int)rAvailable.Top, (int)rAvailable.Width, (int)rAvailable.Height), true, true);
		}
		public static Rectangle Center(Rectangle rScaleMe, Rectangle rAvailable, bool bHorizontal, bool bVertical)
		{
			Size size = ScaleDimensions(rAvailable.Width, rAvailable.Height, rScaleMe.Width, rScaleMe.Height, false);
			int iLeft = bHorizontal ? Center(rAvailable.X, rAvailable.Width, size.Width) : rAvailable.Left;
			int iTop = bVertical ? Center(rAvailable.Y, rAvailable.Height, size.Height) : rAvailable.Y;
			return new Rectangle(iLeft,iTop, size.Width, size.Height);
		}
		private static int Center(int iStart, int iDstExt, int iSrcExt)
		{
			return iStart + ((iDstExt - iSrcExt)/2);

		}
		/// <summary>
		/// Caps the width first, then the height, keeping the aspect ratio. A zero limit means
		/// 999999 without stretching and 0 with it. With bStretch a result below both limits grows
		/// until one is met: limits 100 × 80 and size 50 × 20 give height 20 / 50 × 100 = 40, which
		/// fits, so 100 × 40. Results round half up.
		/// </summary>
		public static Size ScaleDimensions(int hMax, int vMax, int iWidth, int iHeight, bool bStretch)
		{
			double vMaxLoc = (vMax == 0) ? (bStretch ? 0 :999999) : vMax;
			double hMaxLoc =  (hMax == 0) ? (bStretch ? 0 : 999999) : hMax;
			double dWidthLoc = iWidth;
			double dHeightLoc = iHeight;
			if (dWidthLoc > hMaxLoc)
			{
				dHeightLoc = (dHeightLoc/dWidthLoc) * hMaxLoc;
				dWidthLoc = hMaxLoc;
			}
			if (dHeightLoc > vMaxLoc)
			{
				dWidthLoc = (dWidthLoc/dHeightLoc) * vMaxLoc;
				dHeightLoc = vMaxLoc;
			}
			if (bStretch)
			{
				if ((dWidthLoc < hMaxLoc) && (dHeightLoc < vMaxLoc))
				{
					double hCandidateWidth = hMaxLoc;
					double hCandidateHeight = (dHeightLoc/dWidthLoc) * hMaxLoc;
					if (hCandidateHeight <= vMaxLoc)
					{
						dWidthLoc = hCandidateWidth;
						dHeightLoc = hCandidateHeight;
					}
					else
					{
						dWidthLoc = (dWidthLoc/dHeightLoc) * vMaxLoc;
						dHeightLoc = vMaxLoc;
					}
				}
			}
			

			return new Size((int) (dWidthLoc + 0.5), (int) (dHeightLoc + 0.5));
		}
	#endregion
		#region Position
		public void Move(int X, int Y)
		{
			this.X = X;
			this.Y = Y;
		}
		public void Move(Point ptLocation)
		{
			X = ptLocation.X;
			Y = ptLocation.Y;
		}
		/// <summary>
		/// Moves the fields directly, without OnResize or invalidation; the drag code invalidates
		/// around it.
		/// </summary>
		public void Offset(int xAmount, int yAmount)
		{
			m_X += xAmount;
			m_Y += yAmount;
		}
		public virtual Object IsPointIn(int x, int y)
		{
			return BaseIsPointIn(x, y);
		}
		/// <summary>
		/// Searches children first, so a child is returned before its parent and the deepest hit
		/// wins; among siblings the Group returns the first visible hit in its order.
		/// </summary>
		protected Object BaseIsPointIn(int x, int y)
		{
			if (m_aChildren != null)
			{
				Object objChild = m_aChildren.IsPointIn(x, y);
				if (objChild != null)
				{
					return objChild;
				}
			}
			if (IsPointInMe(x, y))
			{
				return this;
			}
			return null;
		}
		public static bool IsPointIn(Rectangle r, Point p)
		{
			return IsPointIn(r, p.X, p.Y);
		}
		/// <summary>
		/// Inclusive on all four sides, so a point on Right or Bottom still counts as inside.
		/// </summary>
		public static bool IsPointIn(Rectangle r, int x, int y)
		{
			if ((x >= r.Left) && (x <= r.Right) && (y >= r.Top) && (y <= r.Bottom))
			{
				return true;
			}
			return false;
		}
		protected virtual bool IsPointInMe(int x, int y)
		{
			if ((x >= Left) && (x <= Right) && (y >= Top) && (y <= Bottom))
			{
				return true;
			}
			return false;
		}
		#endregion
		#region Events
		/// <summary>
		/// An active handler sets the cursor; over a draggable spot the cursor is left as it is;
		/// otherwise Hand for clickable objects and Default for others.
		/// </summary>
		protected virtual void SetCursor(System.Windows.Forms.Control winCanvas, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_objMouseHandler != null)
			{
				m_objMouseHandler.SetCursor();
			}
			else if (!CanStartDrag(e.X, e.Y))
			{
				winCanvas.Cursor = Clickable ? System.Windows.Forms.Cursors.Hand : System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// CanStartResize runs first so the handler is set or cleared for the edge under the
		/// pointer before the branch below reads it. A drag started at (50,50) that moves to
		/// (53,48) shifts the object by (3,−2), invalidating before and after, and stores (53,48)
		/// for the next step.
		/// </summary>
		public virtual void OnMouseMove(System.Windows.Forms.Control winCanvas, System.Windows.Forms.MouseEventArgs e)
		{
			CanStartResize(winCanvas, e.X, e.Y);
			if (m_objMouseHandler != null)
			{
				m_objMouseHandler.OnMouseMove(e);
			}
			else
			{
				SetCursor(winCanvas, e);
				if (m_bDragging)
				{
					int xOffset = e.X - m_xDrag;
					int yOffset = e.Y - m_yDrag;
					Invalidate();
					Offset(xOffset, yOffset);
					Invalidate();
					m_xDrag = e.X;
					m_yDrag = e.Y;
				}
			}
		}
		public virtual bool OnMouseEnter(System.Windows.Forms.MouseEventArgs e)
		{
			if (Clickable)
			{
				m_bHilited = true;
				Invalidate();
			}
			return true;
		}
		public virtual bool OnMouseLeave(System.Windows.Forms.MouseEventArgs e)
		{
			if (Clickable)
			{
				m_bHilited = false;
				Invalidate();
			}
			return true;
		}
		/// <summary>
		/// Capturing the mouse keeps move and up events coming to the canvas if the pointer leaves
		/// it during the drag.
		/// </summary>
		public virtual void OnMouseDown(System.Windows.Forms.Control winCanvas, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_objMouseHandler != null)
			{
				m_objMouseHandler.OnMouseDown(e);
			}
			else if (CanStartDrag(e.X, e.Y))
			{
				winCanvas.Capture = true;
				winCanvas.Cursor = System.Windows.Forms.Cursors.Hand;
				m_xDrag = e.X;
				m_yDrag = e.Y;
				m_bDragging = true;
			}
		}
		/// <summary>
		/// A handler receives the release and is then dropped, with no OnClick; otherwise any drag
		/// ends and OnClick fires, after a drag as well as a plain click and whether or not
		/// Clickable is set.
		/// </summary>
		public virtual void OnMouseUp(System.Windows.Forms.Control winCanvas, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_objMouseHandler != null)
			{
				MouseHandler.OnMouseUp(e);
				MouseHandler = null;
			}
			else
			{
				if (m_bDragging)
				{
					winCanvas.Capture = false;
					winCanvas.Cursor = System.Windows.Forms.Cursors.Default;
					m_bDragging = false;
				}
				if (OnClick != null)
				{
					OnClick(this, e);
				}
			}

		}
		public virtual void OnDoubleClick(System.Windows.Forms.Control winCanvas, System.EventArgs e)
		{
		}
		public virtual void OnDragDrop(System.Windows.Forms.DragEventArgs e)
		{
		}
		public virtual void OnDragEnter(System.Windows.Forms.DragEventArgs e)
		{
		}
		public virtual void OnDragLeave(System.Windows.Forms.DragEventArgs e)
		{
		}
	#endregion
		#region Drawing
		public virtual void DrawRelative(Context objContext, ref int X, ref int Y, ref int iWidth, ref int iHeight)
		{
			Draw(objContext);
		}
		public virtual void PreDraw(Context objContext)
		{
		}
		/// <summary>
		/// Paints straight onto a Graphics from Canvas.CreateGraphics with a fresh Context outside
		/// the normal paint cycle; Canvas must be set.
		/// </summary>
		public void Redraw()
		{
			using (System.Drawing.Graphics objGraphics = Canvas.CreateGraphics())
			{
				Context objContext = new Context(objGraphics);
				Draw(objContext);
			}
		}
		/// <summary>
		/// Children are drawn after the object so they appear on top, and extents are recorded only
		/// for visible objects.
		/// </summary>
		public virtual void Draw(Context objContext)
		{
			if (Visible)
			{
				DrawBackground(objContext);
				DrawSelf(objContext);
				DrawChildren(objContext);
				CheckMaxExtents(objContext);
			}
		}
		/// <summary>
		/// Raises the context's largest Right and Bottom to cover this object, so after a full draw
		/// they hold the furthest edges drawn.
		/// </summary>
		public virtual void CheckMaxExtents(Context objContext)
		{
			CheckMaxVertExtent(objContext);
			CheckMaxHorzExtent(objContext);
		}
		protected void CheckMaxVertExtent(Context objContext)
		{
			if  (Bottom > objContext.MaxBottomExtent)
			{
				objContext.MaxBottomExtent = Bottom;
			}
		}
		protected void CheckMaxHorzExtent(Context objContext)
		{
			if  (Right > objContext.MaxRightExtent)
			{
				objContext.MaxRightExtent = Right;
			}
		}
		/// <summary>
		/// Places this object against its parent first, then passes the call to visible children so
		/// they use the new bounds.
		/// </summary>
		public virtual void OnResize()
		{
			ResizeToParent();
			ResizeChildren();
		}
		/// <summary>
		/// An IAutoSize object keeps its size and moves to the parent's top-left plus its offsets,
		/// which needs a non-null Parent. A FillToParent object takes the parent's
		/// DisplayRectangle, or the canvas client area at (0,0) when it has no parent.
		/// </summary>
		protected void ResizeToParent()
		{
			if (this is IAutoSize)
			{
				IAutoSize objIAutoSize = this as IAutoSize;
				Left = Parent.Left + objIAutoSize.LeftOffset;
				Top = Parent.Top + objIAutoSize.TopOffset;
			}
			else if (FillToParent)
			{
				if (Parent == null)
				{
					QuickSetBounds(0,0, Canvas.ClientRectangle.Width, Canvas.ClientRectangle.Height);
				}
				else
				{
					QuickSetBounds(Parent.DisplayRectangle);
				}
			}		}
		protected void ResizeChildren()
		{
			if (m_aChildren != null)
			{
				foreach (Object objChild in m_aChildren)
				{
					if (objChild.Visible)
					{
						objChild.OnResize();
					}
				}
			}
		}
		
		/// <summary>
		/// Skipped for Transparent and during a measuring pass.
		/// </summary>
		public virtual void DrawBackground(Context objContext)
		{
			if (Visible && (BackColor != Color.Transparent) && (!objContext.Measure))
			{
				Rectangle r = Bounds;
				objContext.Graphics.FillRectangle(BackBrush, r);
			}
		}
		public bool ReallyVisible
		{
			get 
			{
				if (!Visible)
				{
					return false;
				}
				if (Parent == null)
				{
					return Visible;
				}
				return Parent.ReallyVisible;
			}
		}
		protected virtual void DrawChildren(Context objContext)
		{
			if (m_aChildren != null)
			{
				m_aChildren.Draw(objContext);
			}
		}
		public virtual void DrawSelf(Context objContext)
		{
		}
	#endregion
		#region IIdentifiable Members

		public Guid Id
		{
			get { return m_id; }
		}

		#endregion

		#region IDictionaryEntry<Guid> Members

		/// <summary>
		/// Ignores the index and returns Id, the same value the Parent setter uses to remove the
		/// object from its parent's Group.
		/// </summary>
		public Guid Key(int i)
		{
			return this.Id;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Only detaches from the parent; children stay attached to this object.
		/// </summary>
		public virtual void Dispose()
		{
			Parent = null;
		}

		#endregion
	}
}
