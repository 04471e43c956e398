using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Xml;

namespace ObbeRa.Draw
{
	/// <summary>
	/// Summary description for DrawUtility.
	/// </summary>
	public sealed class DrawUtility
	{
		private DrawUtility()
		{
			// make sure nobody tries to create one of these sucka's
		}

		static public Rectangle ToRectangle(RectangleF r)
		{
			// Each edge is truncated toward zero, so fractional positions and sizes are dropped
			// rather than rounded; 10.7 wide becomes 10.
			return new Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
		}

		static public Rectangle OffsetX( Rectangle r, int xOffset )
		{
			// Width shrinks by the offset so the right edge stays put; an offset larger than the
			// width gives a negative width.
			return new Rectangle(r.Left+xOffset, r.Top, r.Width-xOffset, r.Height);
		}

	}

	public class StyleSheet : Dictionary<string, Style>
	{
		public StyleSheet() : base(17)
		{
		}

		public StyleSheet(XmlDocument xmlStyleSheet) : base(17)
		{
			Load(xmlStyleSheet);
		}

		/// <summary>
		/// Takes every style element anywhere in the document; two styles with the same name make
		/// Add throw.
		/// </summary>
		public void Load(XmlDocument xmlStyleSheet)
		{
			XmlNodeList aStyles = xmlStyleSheet.SelectNodes("//style");

			foreach (XmlElement elemStyle in aStyles)
			{
				Style objStyle = new Style(elemStyle);
				Add(objStyle.Name, objStyle);
			}
		}
	}

	/// <summary>
	/// Summary description for FontCache.
	/// </summary>
	public sealed class FontCache
	{
		static readonly Dictionary<string, Font> s_aFonts = new Dictionary<string,Font>(37);

		private FontCache()
		{
			// make sure nobody tries to create one of these sucka's
		}

		/// <summary>
		/// A font string is parsed only once, and later calls return the same Font instance, so
		/// callers must not dispose it.
		/// </summary>
		static public Font GetFont( string strFont )
		{
			if( s_aFonts.ContainsKey( strFont ) )
			{
				return s_aFonts[strFont];
			}
			else
			{
				Font font = Style.StringToFont(strFont);
				// The dictionary is static and has no lock, so calls from several threads at once
				// can corrupt it.
				s_aFonts.Add( strFont, font );
				return font;
			}
		}

	}
}
