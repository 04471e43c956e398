/*
 * Text is an Area that draws a string in its own Style, indented by TextOffset. When Hilited it
 * draws with the style's hover font and hilite brush. BackColor always comes from the style, and
 * assignments to it are ignored.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

namespace ObbeRa.Draw
{
	/// <summary>
	/// Summary description for Text.
	/// </summary>
	public class Text : Area
	{
		private int m_iTextOffset = 0;
		private Style m_objStyle = Style.Default;
		private string m_strText = "";

		public Text(Control winPane) : base(winPane)
		{
		}

		public Text(Draw.Object objParent) : base(objParent)
		{
		}

		public virtual Style Style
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

		public string Value
		{
			get
			{
				return m_strText;
			}
			set
			{
				m_strText = value;
			}
		}

		public int TextOffset
		{
			get
			{
				return m_iTextOffset;
			}

			set
			{
				m_iTextOffset = value;
			}
		}

		/// <summary>
		/// The base area is drawn first so the text lands on top, and nothing is drawn while not
		/// Visible.
		/// </summary>
		override public void DrawSelf(Context objContext)
		{
			if( Visible )
			{
				base.DrawSelf(objContext);
				DrawText(objContext);
			}
		}

		override public Color BackColor
		{
			get
			{
				return m_objStyle.BackColor;
			}
			set
			{
				// Ignore, illegal to set
			}
		}

		virtual public void DrawText(Context objContext)
		{
			_DrawText(objContext);
		}

		/// <summary>
		/// Example: Left 10, Width 100, TextOffset 8 gives a text rectangle at x 18, 92 pixels
		/// wide.
		/// </summary>
		private void _DrawText(Context objContext)
		{
			// area for displaying the text
			Rectangle drawArea = new Rectangle(
				Left + m_iTextOffset, Top, Width - m_iTextOffset, Height);

			if( Hilited )
			{
				objContext.Graphics.DrawString(
					Value, m_objStyle.HoverFont, 
					m_objStyle.TextHiliteBrush, drawArea, 
					m_objStyle.TextFormat);
			}
			else
			{
				objContext.Graphics.DrawString(
					Value, m_objStyle.Font, 
					m_objStyle.TextBrush, drawArea, m_objStyle.TextFormat);
			}
		}
	}
}
