/*
 * Button draws an optional image and a text label inside its bounds, and raises Clicked on
 * mouse-up when no MouseHandler is set. Buttons with a non-flat border also show a pressed look
 * between mouse-down and mouse-up. ButtonBar keeps buttons as its children and pushes its border
 * style to each one. It also turns off their auto width and re-raises each child's click as
 * ButtonClicked, with the child's position filled in as the index. ButtonEventArgs carries the
 * original mouse data plus that index and an alt flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.Draw
{
	/// <summary>
	/// Summary description for ButtonEventArgs.
	/// </summary>
	public class ButtonEventArgs : MouseEventArgs
	{
		private int m_iIndex;
		private bool m_bAlt;

		/// <summary>
		/// Copies button, click count, position and wheel delta from the source event. Button
		/// raises its clicks with index 0 and alt false, and ButtonBar later overwrites the index.
		/// </summary>
		public ButtonEventArgs(MouseEventArgs eCopy, int iIndex, bool bAlt) :
			base (eCopy.Button, eCopy.Clicks, eCopy.X, eCopy.Y, eCopy.Delta)
		{
			m_iIndex = iIndex;
			m_bAlt = bAlt;
		}

		public int Index
		{
			get
			{
				return m_iIndex;
			}
			set
			{
				m_iIndex = value;
			}
		}

		public bool Alt
		{
			get
			{
				return m_bAlt;
			}
		}
	}

	/// <summary>
	/// Summary description for Button.
	/// </summary>
	public class Button : Draw.Object
	{
		protected System.Drawing.Image m_imgButton;
		private bool m_bTextLess = false;
		private string m_strText = "";
		private Style m_objStyle = Style.Default;
		protected bool m_bDown = false;
		private Border3DStyle m_eBorderStyle = Border3DStyle.Flat;
		private bool m_bAutoSize = false;

		public Button(Control winControl, System.Drawing.Image imgButton, string strText) :
			base(winControl)
		{
			m_imgButton = imgButton;
			m_strText = strText;
			Clickable = true;
		}

		public Button(Control winControl, System.Drawing.Image imgButton) :
			base(winControl)
		{
			m_imgButton = imgButton;
			Clickable = true;
		}

		public Button(Control winControl, string strText) : 
			base(winControl)
		{
			m_strText = strText;
			Clickable = true;
		}

		/// <summary>
		/// Child-button form: it is marked text-less and sized to the image. imgButton must not be
		/// null, because its Width and Height are read here.
		/// </summary>
		public Button(Draw.Object objParent, System.Drawing.Image imgButton) :
			base(objParent)
		{
			m_imgButton = imgButton;
			Clickable = true;
			m_bTextLess = true;
			Width = imgButton.Width;
			Height = imgButton.Height;
		}

		public bool TextLess
		{
			get
			{
				return m_bTextLess;
			}
			set
			{
				m_bTextLess = value;
			}
		}

		public bool CanAutoSize
		{
			get
			{
				return m_bAutoSize;
			}
			set
			{
				m_bAutoSize = value;
			}
		}

		public Style Style
		{
			get
			{
				return m_objStyle;
			}

			set
			{
				m_objStyle = value;
			}
		}

		public Border3DStyle BorderStyle
		{
			get
			{
				return m_eBorderStyle;
			}
			set
			{
				m_eBorderStyle = value;
			}
		}

		override public bool OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter (e);
			Invalidate();
			return true;
		}

		override public bool OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave (e);
			Invalidate();
			return true;
		}

		public override void OnMouseDown(Control winCanvas, MouseEventArgs e)
		{
			base.OnMouseDown (winCanvas, e);
			// The pressed state is tracked only when no MouseHandler is set and the border is not
			// flat, because a flat border draws no pressed look.
			if( (MouseHandler == null) && (m_eBorderStyle != Border3DStyle.Flat) )
			{
				m_bDown = true;
				Invalidate();
			}
		}

		public override void OnMouseUp(Control winCanvas, MouseEventArgs e)
		{
			// The check is taken before base.OnMouseUp runs, so the release and the Clicked event
			// follow the state as it was when the mouse went up.
			bool bNoMouseHandler = (MouseHandler == null);
			base.OnMouseUp(winCanvas, e);

			if( bNoMouseHandler )
			{
				if( m_eBorderStyle != Border3DStyle.Flat )
				{
					m_bDown = false;
					Invalidate();
				}

				if( Clicked != null )
				{
					Clicked( this, new ButtonEventArgs( e, 0, false ) );
				}
			}
		}

		/// <summary>
		/// Only Width changes; Height stays as it was. Example: a 16-pixel image and text measuring
		/// 40.7 give 16+4 plus 40+4 = 64.
		/// </summary>
		public void AutoSize(Graphics g)
		{
			int iWidth = 0;
			if( m_imgButton != null )
			{
				Size sizeBitmap = m_imgButton.Size;
				iWidth += sizeBitmap.Width + 4;
			}

			if( (m_strText != "") && (!TextLess) )
			{
				SizeF size = g.MeasureString(m_strText, TextStyle.Font);
				iWidth += ((int)size.Width) + 4;
			}

			Width = iWidth;
		}

		public override void DrawSelf(Context objContext)
		{
			// The image is centred in Bounds, while text starts from Left. iTotalWidth sums the
			// same parts AutoSize does, so the width can follow the content while drawing.
			int x = Left, iTotalWidth = 0; 

			if( m_imgButton != null )
			{
				Size sizeBitmap = m_imgButton.Size;
				Rectangle rBitmap = Center( new Rectangle(0,0,sizeBitmap.Width,sizeBitmap.Height),
					Bounds);
				objContext.Graphics.DrawImage(m_imgButton, rBitmap);
				iTotalWidth += sizeBitmap.Width + 4;
			}

			if( (m_strText != "") && (!TextLess) )
			{
				int iTextWidth = DrawText(objContext.Graphics, x, m_strText);
				iTotalWidth += iTextWidth + 4;
			}

			// The auto width is the one AutoSize gives: image + 4, plus text + 4.
			if( CanAutoSize )
			{
				Width = iTotalWidth;
			}
		}

		virtual public Style TextStyle
		{
			get
			{
				return m_objStyle;
			}
		}

		/// <summary>
		/// Measures and draws the button's own text. The start shifts 2 pixels right when pressed
		/// and 2 more for a non-flat border. Example: Left 10, pressed, raised border gives x 14
		/// and y Top+2. Returns the measured width, truncated.
		/// </summary>
		virtual protected int DrawText(Graphics g, int x, string strText)
		{
			Style style = TextStyle;
			SizeF size = g.MeasureString(m_strText, style.Font);

			int iStartX = x;

			if( m_bDown )
			{
				iStartX += 2;
			}

			if( m_eBorderStyle != Border3DStyle.Flat )
			{
				iStartX += 2;
			}

			Rectangle drawArea = new Rectangle(iStartX, this.Top + (m_bDown ? 2 : 0), (int)size.Width + 2, Height);
			g.DrawString(m_strText, style.Font, style.TextBrush, drawArea, style.TextFormat);
			
			return ((int) size.Width);
		}

		public override void DrawBackground(Context objContext)
		{
			base.DrawBackground (objContext);

			// Only image-less buttons get the 3D border, and a pressed button draws it Sunken
			// whatever its own border style.
			if( (m_imgButton == null) && (m_eBorderStyle != Border3DStyle.Flat) )
			{
				ControlPaint.DrawBorder3D(objContext.Graphics, Bounds, 
					m_bDown ? Border3DStyle.Sunken : m_eBorderStyle);
			}
		}


		public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);
		public event ButtonEventHandler Clicked;

		/// <summary>
		/// Integer start of an extent centred in another. Example: start 10, destination 100,
		/// source 20 gives 10 + 40 = 50. Odd differences round toward zero.
		/// </summary>
		static private int Center(int iStart, int iDstExt, int iSrcExt)
		{
			return iStart + (iDstExt - iSrcExt) / 2;
		}
	}

	/// <summary>
	/// Summary description for ButtonBar.
	/// </summary>
	public class ButtonBar : ObbeRa.Draw.Object
	{
		private Border3DStyle m_eBorderStyle = Border3DStyle.Flat;

		public ButtonBar(Control winControl) : base(winControl)
		{
			Clickable = true;
		}

		public Border3DStyle BorderStyle
		{
			get
			{
				return m_eBorderStyle;
			}
			set
			{
				// The foreach casts every child to Draw.Button, so all children of the bar must be
				// buttons or the setter throws.
				m_eBorderStyle = value;
				foreach( Draw.Button objButton in this.Children )
				{
					objButton.BorderStyle = value;
				}
			}
		}

		virtual public Draw.Button AddButton(string strText)
		{
			Draw.Button objButton = new Draw.Button(Canvas, strText);
			AddButton( objButton );
			return objButton;
		}

		/// <summary>
		/// The bar's current border style is copied to the button, and auto-size is turned off so
		/// drawing never resizes it. Each call adds another Clicked subscription.
		/// </summary>
		public void AddButton(Draw.Button objButton)
		{
			objButton.Parent = this;
			objButton.BorderStyle = this.BorderStyle;
			objButton.CanAutoSize = false;
			objButton.Clicked += new Draw.Button.ButtonEventHandler(objButton_Clicked);
		}

		/// <summary>
		/// Does nothing without a ButtonClicked subscriber. Otherwise the index is the position of
		/// the button's first key among Children, written into the same args object before it is
		/// passed on.
		/// </summary>
		private void objButton_Clicked(object sender, ButtonEventArgs e)
		{
			if( ButtonClicked != null )
			{
				Draw.Button objButton = sender as Draw.Button;
				int iButton = Children.IndexOfKey( objButton.Key(0) );
				e.Index = iButton;
				ButtonClicked( sender, e );
			}
		}

		public event Draw.Button.ButtonEventHandler ButtonClicked;
	}
}
