/*
 * SaveState and SetClipRegion are disposable scopes over a Graphics. One saves and restores the
 * full graphics state; the other narrows the clip and puts the old clip back on Dispose. Context
 * bundles what drawing code passes around: the Graphics, the canvas control, a clip region, the
 * display rectangle, three styles (normal, hilite, hover), and a border pen and colour. It also
 * holds printing and measuring flags and running right and bottom extents. Its DrawString
 * overloads pick the hilite or normal brush from a flag and otherwise use the normal style's font
 * and format.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.Draw
{
	//
	// Utility classes
	//

	/// <summary>
	/// Summary description for SaveState.
	/// </summary>
	public class SaveState : IDisposable
	{
		private System.Drawing.Graphics m_objGraphics;
		private System.Drawing.Drawing2D.GraphicsState m_objState;

		public SaveState(Context objContext) : this(objContext.Graphics)
		{
		}

		/// <summary>
		/// Meant for a using block. Dispose calls Restore with the state saved here, and GDI+ then
		/// also drops any states saved after it, so nested scopes must end in reverse order.
		/// </summary>
		public SaveState(System.Drawing.Graphics g)
		{
			m_objGraphics = g;
			m_objState = m_objGraphics.Save();
		}

		public void Dispose()
		{
			m_objGraphics.Restore(m_objState);
		}
	}

	/// <summary>
	/// Summary description for SetClipRegion.
	/// </summary>
	public class SetClipRegion : IDisposable
	{
		private Graphics m_objGraphics;
		private Region m_objOld;
		private Region m_objNew;

		/// <summary>
		/// The new clip is the rectangle intersected with the current clip, so a nested scope can
		/// only shrink the drawable area.
		/// </summary>
		public SetClipRegion(Context objContext, Rectangle rClip)
		{
			m_objGraphics = objContext.Graphics;
			m_objOld = m_objGraphics.Clip;
			m_objNew = new Region(rClip);
			if( m_objOld != null )
				m_objNew.Intersect(m_objOld);
			m_objGraphics.Clip = m_objNew;
		}

		public SetClipRegion(Context objContext, System.Drawing.RectangleF rClip)
		{
			m_objGraphics = objContext.Graphics;
			m_objOld = m_objGraphics.Clip;
			m_objNew = new Region(rClip);
			if( m_objOld != null )
				m_objNew.Intersect(m_objOld);
			m_objGraphics.Clip = m_objNew;
		}

		public SetClipRegion(Context objContext, System.Drawing.Drawing2D.GraphicsPath objPath)
		{
			m_objGraphics = objContext.Graphics;
			m_objOld = m_objGraphics.Clip;
			m_objNew = new Region(objPath);
			if( m_objOld != null )
				m_objNew.Intersect(m_objOld);
			m_objGraphics.Clip = m_objNew;
		}

		public SetClipRegion(Context objContext, int X, int Y, int iWidth, int iHeight) : 
			this(objContext, new Rectangle(X, Y, iWidth, iHeight))
		{
		}

		/// <summary>
		/// Unlike the Context overloads, this one replaces the clip outright without intersecting
		/// it with the old one.
		/// </summary>
		public SetClipRegion(Graphics g, Rectangle rClip)
		{
			m_objGraphics = g;
			m_objOld = m_objGraphics.Clip;
			m_objGraphics.Clip = m_objNew = new Region(rClip);
		}

		public SetClipRegion(Graphics g, int X, int Y, int iWidth, int iHeight) : 
			this(g, new Rectangle(X, Y, iWidth, iHeight))
		{
		}

		#region IDisposable Members

		/// <summary>
		/// Puts back the clip captured at construction, then frees the region this scope created.
		/// </summary>
		public void Dispose()
		{
			m_objGraphics.Clip = m_objOld;
			if( m_objNew != null )
				m_objNew.Dispose();
		}

		#endregion
	}

	/// <summary>
	/// Summary description for Context.
	/// </summary>
	public class Context
	{
		private Rectangle m_rectDisplay = new Rectangle(0,0,0,0);
		private Control m_winParent;
		private Region m_rgnClip;
		private System.Drawing.Graphics m_objGraphics;

		private Color m_clrBorder = Color.Black;
		private Pen m_penBorder = new Pen(Color.Black);
		private float m_fBorderThickness = 1f;
		private bool m_bPrinting;
		private bool m_bMeasure;
		private int m_iMaxRightExtent;
		private int m_iMaxBottomExtent;
		private Style m_objStyle;
		private Style m_objHiliteStyle;
		private Style m_objHoverStyle;
		
		/// <summary>
		/// Hilite text is white and hover starts as a copy of hilite. Graphics, canvas and clip
		/// stay unset until assigned.
		/// </summary>
		public Context()
		{
			m_objStyle = new Style();
			m_objHiliteStyle = new Style();

			// by default, set these to white
			m_objHiliteStyle.TextColor = Color.White;

			m_objHoverStyle = new Style(m_objHiliteStyle);
		}

		/// <summary>
		/// All three styles start from Style.Default, and the clip is taken from g. No canvas or
		/// display rectangle is set.
		/// </summary>
		public Context(Graphics g)
		{
			m_objStyle = Style.Default;
			m_objHiliteStyle = m_objStyle;
			m_objHoverStyle = m_objStyle;
			m_objGraphics = g;
			m_rgnClip = g.Clip;
		}

		public Context(Style objStyle)
		{
			m_objStyle = objStyle;
			m_objHiliteStyle = new Style(objStyle);

			// by default, set these to white
			m_objHiliteStyle.TextColor = Color.White;

			m_objHoverStyle = new Style(m_objHiliteStyle);
		}

		/// <summary>
		/// The border Pen object is shared with the source, not cloned. The max extents are not
		/// copied; the DisplayRectangle setter resets them to the copied rectangle's left and top.
		/// </summary>
		public Context(Context objCopy)
		{
			m_winParent = objCopy.m_winParent;
			m_rgnClip = objCopy.m_rgnClip;
			m_objGraphics = objCopy.m_objGraphics;
			m_bPrinting = objCopy.m_bPrinting;
			m_bMeasure = objCopy.m_bMeasure;
			DisplayRectangle = objCopy.DisplayRectangle;
			m_objStyle = objCopy.m_objStyle;
			m_objHiliteStyle = objCopy.m_objHiliteStyle;
			m_objHoverStyle = objCopy.m_objHoverStyle;
			m_clrBorder = objCopy.m_clrBorder;
			m_penBorder = objCopy.m_penBorder;
			m_fBorderThickness = objCopy.m_fBorderThickness;
		}

		/// <summary>
		/// Each get builds a new StringFormat: left-aligned and vertically centred.
		/// </summary>
		public static StringFormat StandardFormat
		{
			get
			{
				StringFormat f = new StringFormat();
				f.Alignment = StringAlignment.Near;
				f.LineAlignment = StringAlignment.Center;
				return f;
			}
		}

		public Graphics Graphics
		{
			set
			{
				m_objGraphics = value;
			}
			get
			{
				return m_objGraphics;
			}
		}

		/// <summary>
		/// Setting the rectangle restarts both extents at its top-left; for example, (5, 10, 200,
		/// 100) sets right extent 5 and bottom extent 10.
		/// </summary>
		public Rectangle DisplayRectangle
		{
			set
			{
				m_rectDisplay = value;
				m_iMaxRightExtent = DisplayRectangle.Left;
				m_iMaxBottomExtent = DisplayRectangle.Top;
			}
			get
			{
				return m_rectDisplay;
			}
		}

		public Control Canvas
		{
			set
			{
				m_winParent = value;
				if( m_winParent != null )
				{
					// AutoScrollPosition is negative when scrolled; at (0, -200) the client
					// rectangle (0, 0, w, h) becomes (0, 200, w, h). Setting null changes only the
					// stored control.
					Rectangle rClient = m_winParent.ClientRectangle;
					ScrollableControl scrollable = m_winParent as ScrollableControl;
					// Children are culled in logical coordinates, so a scrolled canvas shows the
					// client area moved by the scroll offset.
					if( scrollable != null )
						rClient.Offset(-scrollable.AutoScrollPosition.X, -scrollable.AutoScrollPosition.Y);
					
					m_rgnClip = new Region(rClient);
					// Setting the canvas also resets the clip to the visible client area and the
					// extents to the display's top-left.
					DisplayRectangle = value.DisplayRectangle;
				}
			}
			get
			{
				return m_winParent;
			}
		}

		public int MaxRightExtent
		{
			set
			{
				m_iMaxRightExtent = value;
			}
			get
			{
				return m_iMaxRightExtent;
			}
		}

		public int MaxBottomExtent
		{
			set
			{
				m_iMaxBottomExtent = value;
			}
			get
			{
				return m_iMaxBottomExtent;
			}
		}

		public Region ClipRegion
		{
			set
			{
				m_rgnClip = value;
			}
			get
			{
				return m_rgnClip;
			}
		}

		public Style Style
		{
			set
			{
				m_objStyle = value;
			}
			get
			{
				return m_objStyle;
			}
		}

		public Style HiliteStyle
		{
			set
			{
				m_objHiliteStyle = value;
			}
			get
			{
				return m_objHiliteStyle;
			}
		}

		public Style HoverStyle
		{
			set
			{
				m_objHoverStyle = value;
			}
			get
			{
				return m_objHoverStyle;
			}
		}

		/// <summary>
		/// These pass-through setters write into the normal style object, not into the hilite or
		/// hover styles.
		/// </summary>
		public Font Font
		{
			set
			{
				m_objStyle.Font = value;
			}
			get
			{
				return m_objStyle.Font;
			}
		}

		public Color BackColor
		{
			set
			{
				m_objStyle.BackColor = value;
			}
			get
			{
				return m_objStyle.BackColor;
			}
		}

		public Brush BackBrush
		{
			get
			{
				return m_objStyle.BackBrush;
			}
		}

		public Color TextColor
		{
			set
			{
				m_objStyle.TextColor = value;
			}
			get
			{
				return m_objStyle.TextColor;
			}
		}

		public Brush TextBrush
		{
			get
			{
				return m_objStyle.TextBrush;
			}
		}

		public Color HiliteTextColor
		{
			set
			{
				m_objHiliteStyle.TextColor = value;
			}
			get
			{
				return m_objHiliteStyle.TextColor;
			}
		}

		public Color HoverColor
		{
			set
			{
				m_objHoverStyle.TextColor = value;
			}
			get
			{
				return m_objHoverStyle.TextColor;
			}
		}

		public Brush HoverBrush
		{
			get
			{
				return m_objHoverStyle.TextBrush;
			}
		}

		public Pen BorderPen
		{
			set
			{
				m_penBorder = value;
			}
			get
			{
				return m_penBorder;
			}
		}

		public Color BorderColor
		{
			set
			{
				m_clrBorder = value;
				// The pen is rebuilt with the thickness cast to int, so a thickness of 1.5 gives a
				// 1-pixel pen until BorderThickness is set again.
				m_penBorder = new Pen(m_clrBorder, (int)m_fBorderThickness);
			}
			get
			{
				return m_clrBorder;
			}
		}

		public bool Printing
		{
			set
			{
				m_bPrinting = value;
			}
			get
			{
				return m_bPrinting;
			}
		}

		public bool Measure
		{
			set
			{
				m_bMeasure = value;
			}
			get
			{
				return m_bMeasure;
			}
		}

		public StringFormat TextFormat
		{
			set
			{
				m_objStyle.TextFormat = value;
			}
			get
			{
				return m_objStyle.TextFormat;
			}
		}

		public float BorderThickness
		{
			set
			{
				m_fBorderThickness = value;
				m_penBorder = new Pen(m_clrBorder, m_fBorderThickness);
			}
			get
			{
				return m_fBorderThickness;
			}
		}

		/// <summary>
		/// For left-aligned text the string is indented by half its measured height. Example:
		/// height 14 gives x+7 and width-7. Other alignments use the object's full bounds. The
		/// object's Hilited flag picks the brush.
		/// </summary>
		public void DrawString(string s, Object objDraw)
		{
			if( TextFormat.Alignment == StringAlignment.Near )
			{
				SizeF size = MeasureString(s);
				int iOffset = (int)(size.Height / 2f);
				DrawString(s, objDraw.X + iOffset, objDraw.Y, objDraw.Width - iOffset, objDraw.Height, objDraw.Hilited);
			}
			else
			{
				DrawString(s, objDraw.Bounds, objDraw.Hilited);
			}
		}


		public void DrawString(string s, Rectangle rBounds)
		{
			DrawString(s, rBounds, false);
		}

		public void DrawString(string s, Rectangle rBounds, Style objStyle )
		{
			Graphics.DrawString(s, objStyle.Font, objStyle.TextBrush, rBounds, objStyle.TextFormat);
		}

		static public void DrawString(Graphics g, string s, Rectangle rBounds, Style objStyle )
		{
			g.DrawString(s, objStyle.Font, objStyle.TextBrush, rBounds, objStyle.TextFormat);
		}

		public void DrawString(string s, Rectangle rBounds, bool bHilited)
		{
			DrawString(s, rBounds.X, rBounds.Y, rBounds.Width, rBounds.Height, bHilited);
		}

		/// <summary>
		/// Only the brush follows bHilited; font and format always come from the normal style.
		/// </summary>
		public void DrawString(string s, int x, int y, int iWidth, int iHeight, bool bHilited)
		{
			Rectangle rBounds = new Rectangle(x, y, iWidth, iHeight);
			Graphics.DrawString(s, m_objStyle.Font, bHilited ? m_objHiliteStyle.TextBrush : m_objStyle.TextBrush, rBounds, m_objStyle.TextFormat);
		}

		public void DrawString(string s, int x, int y, int iWidth, int iHeight, Font objFont, bool bHilited)
		{
			Rectangle rBounds = new Rectangle(x, y, iWidth, iHeight);
			Graphics.DrawString(s, objFont, bHilited ? m_objHiliteStyle.TextBrush : m_objStyle.TextBrush, rBounds, m_objStyle.TextFormat);
		}

		/// <summary>
		/// Uses the normal style's font and needs Graphics to be set first.
		/// </summary>
		public SizeF MeasureString(string s)
		{
			return Graphics.MeasureString(s, m_objStyle.Font);
		}
	}
}
