/*
 * Draws a filled, outlined rectangle with optional rounded corners and a drop shadow on a Windows
 * Forms canvas. DrawSelf first calls DrawBorder, which takes its fill from GetBackColor and its
 * outline from GetBorderPen. It then paints a shadow band past the right and bottom edges and, on
 * screen, removes that band from the context's clip region before the base class runs.
 * GetRoundedRect supplies the outline path, switching to GetCapsule when the radius reaches half
 * the shorter side. DrawRect does the same drawing statically with the caller's pen and brushes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ObbeRa.Common;


namespace ObbeRa.Draw
{
	public class Area : Draw.Object
	{
		/// <summary>
		/// One light gray brush shared by every Area for the shadow band in DrawSelf.
		/// </summary>
		private static System.Drawing.Brush s_objShadowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGray);
		private Color m_clrBorder = System.Drawing.Color.Black;
		/// <summary>
		/// Shadow depth in pixels; DrawSelf paints a shadow only when it is above zero.
		/// </summary>
		private int m_iShadow;
		/// <summary>
		/// Corner radius; zero draws square corners with plain rectangle calls, any other value
		/// goes through GetRoundedRect.
		/// </summary>
		private int m_iCorner;
		/// <summary>
		/// Outline width; zero draws no outline, and the number is passed as text to the shared pen
		/// cache.
		/// </summary>
		private int m_iBorderWd;
		public Area(Control winPane) : base(winPane)
		{
			BorderColor = System.Drawing.Color.Black;
			BackColor = Color.White;
		}
		public Area(Draw.Object objParent) : base(objParent)
		{
			BorderColor = System.Drawing.Color.Black;
			BackColor = Color.White;
		}

		public int Corner
		{
			get { return m_iCorner; }
			set { m_iCorner = value; }
		}
		public int Shadow
		{
			get { return m_iShadow;}
			set { m_iShadow = value; }
		}
		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value;}
		}

		public int BorderWidth
		{
			get { return m_iBorderWd; }
			set { m_iBorderWd = value; }
		}
		public override Color BackColor
		{
			get { return base.BackColor; }
			set {base.BackColor = value; }
		}
		/// <summary>
		/// Left empty because DrawBorder paints the background inside the rounded outline; the base
		/// version would fill the full square bounds and show behind rounded corners.
		/// </summary>
		public override void DrawBackground(Context objContext)
		{
		}
	

		/// <summary>
		/// Traced: rBounds (10,10,100,50) with iShadow 3 gives a shadow rectangle (16,16,97,47)
		/// reaching x 113 and y 63, so after excluding rBounds a 3-pixel band shows at the right
		/// and bottom. When printing, nothing is excluded and no fill is drawn, so the whole offset
		/// rectangle is filled over the outline. A shadow is drawn whenever objShadowBrush is set,
		/// whatever iShadow is.
		/// </summary>
		public static void DrawRect(System.Drawing.Graphics g, System.Drawing.RectangleF rBounds, System.Drawing.Pen objPen, System.Drawing.Brush objFillBrush, int iCorner, int iShadow, System.Drawing.Brush objShadowBrush, bool bPrinting)
		{
			// Shrinks the outline by one pixel so the stroke on the right and bottom sides stays
			// within rBounds.
			System.Drawing.Drawing2D.GraphicsPath objRoundRect = GetRoundedRect(new RectangleF(rBounds.Left, rBounds.Top, rBounds.Width - 1, rBounds.Height - 1), iCorner);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			if (!bPrinting && (objFillBrush != null))
			{
				g.FillPath(objFillBrush, objRoundRect);
			}
			if (objPen != null)
			{
				g.DrawPath(objPen, objRoundRect);
			}
			if (objShadowBrush != null)
			{
				System.Drawing.RectangleF rArea = rBounds;
				rArea.X += iShadow * 2;
				rArea.Y += iShadow * 2;
				rArea.Width = rBounds.Width - iShadow;
				rArea.Height = rBounds.Height - iShadow;

				Region rgnShadow = new System.Drawing.Region(rArea);
				if (!bPrinting)
				{
					rgnShadow.Exclude(rBounds);
				}
				g.FillRegion(objShadowBrush, rgnShadow);
			}
		}

		protected virtual Pen GetBorderPen(Context objContext)
		{
			return Object.GetPen(BorderColor, BorderWidth.ToString(), "");
		}

		/// <summary>
		/// Falls back to BackColor when the hover colour is Transparent; the result may still be
		/// Transparent, which DrawBorder treats as no fill.
		/// </summary>
		protected virtual Color GetBackColor(Context objContext)
		{
			Color clrResult = Hilited ? objContext.HoverColor : BackColor;
			if (clrResult == Color.Transparent)
			{
				clrResult = BackColor;
			}
			return clrResult;
	
		}
		/// <summary>
		/// Returns without drawing when there is neither an outline nor a fill; no fill is drawn
		/// while printing, so printed output keeps only the outline.
		/// </summary>
		protected virtual void DrawBorder(Context objContext, Rectangle rBounds)
		{
		
			Color clrBack = GetBackColor(objContext);
		
			bool bDoBack = (!objContext.Printing) && ( clrBack != Color.Transparent);
		
			if ((BorderWidth == 0) && (!bDoBack))
			{
				return;
			}
			if (m_iCorner != 0)
			{
				using (GraphicsPath path = GetRoundedRect(new RectangleF(rBounds.Left, rBounds.Top, rBounds.Width - 1, rBounds.Height - 1), m_iCorner))
				{
					objContext.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					if (bDoBack)
					{
						objContext.Graphics.FillPath(Object.GetBrush(clrBack), path);
					}
					if (BorderWidth > 0)
					{
						objContext.Graphics.DrawPath(GetBorderPen(objContext), path);
					}
				}
			}
			else
			{
				if (bDoBack)
				{
					objContext.Graphics.FillRectangle(Object.GetBrush(clrBack), rBounds);
				}
				if (BorderWidth > 0)
				{
					objContext.Graphics.DrawRectangle(GetBorderPen(objContext), rBounds);
				}
			}
		}
		public override void DrawSelf(Context objContext)
		{
			if (Visible)
			{
				DrawBorder(objContext, Bounds);

				// Same geometry as DrawRect: shifted by twice the depth and shrunk by the depth,
				// leaving a band of that depth past the right and bottom edges.
				if (m_iShadow > 0)
				{
					RectangleF rArea = Bounds;
					rArea.X += m_iShadow * 2;
					rArea.Y += m_iShadow * 2;
					rArea.Width = Width - m_iShadow;
					rArea.Height = Height - m_iShadow;

					Region rgnShadow = new System.Drawing.Region(rArea);
					if (!objContext.Printing)
					{
						rgnShadow.Exclude(Bounds);
					}
					objContext.Graphics.FillRegion(s_objShadowBrush, rgnShadow);
					if (!objContext.Printing)
					{
						// The shadow band is removed from the clip, so Group.Draw's bounds test
						// can skip later children that lie wholly under it; the shape's inside
						// stays in the clip for its own children.
						objContext.ClipRegion.Exclude(rgnShadow);
					}
				}
				base.DrawSelf(objContext);
			}
			

		}

		/// <summary>
		/// Adds four quarter arcs of diameter 2 × radius clockwise from the top-left; GDI+ joins
		/// consecutive arcs with straight sides and CloseFigure adds the last one. Example: 100 ×
		/// 40 with radius 25 meets 25 ≥ 40 / 2 and becomes a capsule.
		/// </summary>
		protected static GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
		{
			if (radius <= 0.0F)
			{		
				GraphicsPath mPath = new GraphicsPath();
				mPath.AddRectangle(baseRect);
				mPath.CloseFigure();
				return mPath;
			}
			
			// If the corner radius is greater than or equal to    
			// half the width, or height (whichever is shorter)    
			// then return a capsule instead of a lozenge    

			if(radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0){    
				return GetCapsule(baseRect);  
			}
			// Create the arc for the rectangle sides and declare    
			// a graphics path object for the drawing    
			float diameter = radius * 2.0F;    
			SizeF sizeF = new SizeF(diameter, diameter);    
			RectangleF arc = new RectangleF(baseRect.Location, sizeF);
			GraphicsPath path = new GraphicsPath();
			
			// Top left arc    
			path.AddArc(arc, 180, 90);

			// Top right arc
			arc.X = baseRect.Right - diameter;
			path.AddArc(arc, 270, 90);

			// Bottom right arc
			arc.Y = baseRect.Bottom - diameter;    
			path.AddArc(arc, 0, 90);
    
			// Bottom left arc 
			arc.X = baseRect.Left;    
			path.AddArc(arc, 90, 90);    
			
			path.CloseFigure();    
			return path;
		}
		
		/// <summary>
		/// Builds two half circles whose diameter is the shorter side, one at each end of the
		/// longer side, or a circle when the sides are equal; if building throws, an ellipse over
		/// the bounds is added instead, and the figure is closed either way.
		/// </summary>
		private static GraphicsPath GetCapsule(RectangleF baseRect)

		{
			// Note that the syntax for the arc method is as follows:
			//   AddArc(RectangleF.X, RectangleF.Y, RectangleF.Width, RectangleF.Height, startAngle, sweepAngle)
		
			float diameter;    
			RectangleF arc;    
			GraphicsPath path = new GraphicsPath();
			try    
			{        
				if(baseRect.Width > baseRect.Height)        {            
					// Horizontal capsule            
					diameter = baseRect.Height;            
					SizeF sizeF = new SizeF(diameter, diameter);            
					arc = new RectangleF(baseRect.Location, sizeF);            
					path.AddArc(arc, 90, 180);            
					arc.X = baseRect.Right - diameter;            
					path.AddArc(arc, 270, 180);        
				}        
				else if(baseRect.Width < baseRect.Height)        {            
					// Vertical capsule            
					diameter = baseRect.Width;            
					SizeF sizeF = new SizeF(diameter, diameter);            
					arc = new RectangleF(baseRect.Location, sizeF);            
					path.AddArc(arc, 180, 180);            
					arc.Y = baseRect.Bottom - diameter;            
					path.AddArc(arc, 0, 180);            
				}        
				else
				{            
					// Circle            
					path.AddEllipse(baseRect);        
				}    
			}    
			catch(Exception)    
			{
				path.AddEllipse(baseRect);    
			}    
			finally    
			{        
				path.CloseFigure();    
			}    
			return path;
		}

	}
}
