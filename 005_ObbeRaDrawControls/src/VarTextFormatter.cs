using System;
using System.Collections.Generic;
using System.Windows.Forms; 
using System.Drawing;

using ObbeRa.Draw; 
using ObbeRa.Common; 

namespace ObbeRa.DrawControls {
	/// <summary>
	/// Base for formatters holding an ordered list of formats, longest first, that choose the first
	/// one whose measured text fits the drawing width.
	/// </summary>
	public abstract class VarTextFormatter : IVarTextFormatter {
		List<string> m_aFormats;
		int m_iCurrentWd;
		int m_iCurrentIndex;
		Style m_objStyle;
		object m_objToFormat;
		
		protected abstract string ReallyFormatText(string strFormat, object objToFormat);
		
		/// <summary>
		/// CTOR
		/// </summary>
		public VarTextFormatter(List<string> aFormats, Style objStyle) {
			// At least one format is required, since the fallback index Count - 1 and
			// FormatText(object) would otherwise index an empty list.
			if(aFormats.Count == 0) {
				throw new ArgumentException("No formats available");
			}
			if(objStyle == null) {
				m_objStyle = Style.Default;
			}
			else {
				m_objStyle = objStyle;
			}
			
			m_aFormats = aFormats;
		}
		
		bool m_bSync = false;
		
		/// <summary>
		/// While syncing, a wider rectangle does not reset the search to the first format, so
		/// several cells drawn in a row can share the narrowest format any of them needed.
		/// </summary>
		public void BeginSync() {
			m_bSync = true;
			m_iCurrentIndex = 0;
		}
		
		public void EndSync() {
			m_bSync = false;
		}
		
		/// <summary>
		/// Gets the object's <see cref="Style"/> object.
		/// </summary>
		public Style TextStyle { 
			get { 
				return m_objStyle; 
			} 
		}
		
		/// <summary>
		/// Draws this formatters text to the rectangle, using the parameters set in the 
		/// TextStyle, including offsets.
		/// </summary>
		/// <param name="g">The Graphics object to draw to</param>
		/// <param name="rDraw">The Rectangle object in which to draw the text.</param>
		/// <param name="objToFormat">The object to format</param>
		public void DrawText(Graphics g, Rectangle rDraw, object objToFormat) {
			g.DrawString(FormatText(g, rDraw, objToFormat), m_objStyle.Font, m_objStyle.TextBrush, rDraw, m_objStyle.TextFormat);
		}
		
		/// <summary>
		/// The formatted string using the currently selected format.
		/// </summary>
		/// <param name="objToFormat">The object to format</param>
		/// <returns>The formatted string</returns>
		public string FormatText(object objToFormat) {
            return ReallyFormatText(m_aFormats[m_iCurrentIndex], objToFormat);
		}
		
		/// <summary>
		/// The best-fitting formatted string based on text format, container size, and the 
		/// associated <see cref="Control"/>'s Graphics context.
		/// </summary>
		/// <param name="g">The Graphics object</param>
		/// <param name="rDraw">A rectangle bounding the area in which this formatter is to draw</param>
		/// <param name="objToFormat">The object to format</param>
		/// <returns>The formatted string</returns>
		public string FormatText(Graphics g, Rectangle rDraw, object objToFormat) {
			// Width is snapped down to a multiple of 5 so small resizes reuse the cached choice,
			// e.g. 123 and 121 both become 120.
			Int32 iWd = (rDraw.Width / 5) * 5;
			// Cache hit: same snapped width and same object reference, so no measuring is needed.
			if(iWd == m_iCurrentWd && m_objToFormat == objToFormat) {
				return ReallyFormatText(m_aFormats[m_iCurrentIndex], objToFormat);
			}
			else if(iWd > m_iCurrentWd && !m_bSync) {
				m_iCurrentIndex = 0;
			}
			
			m_objToFormat = objToFormat;
			
			Int32 iFormatCount = m_aFormats.Count;
			string strText = "";
			Int32 iSize = 0;
			
			for(int i = m_iCurrentIndex; i < iFormatCount; i++) {
				strText = ReallyFormatText(m_aFormats[i], objToFormat);
				// Measured width is also snapped down to a multiple of 5; 5000 is the layout width
				// limit passed to MeasureString.
				iSize = 
				(Int32)(Math.Floor(g.MeasureString(strText, 
				                                   m_objStyle.Font,
				                                   5000,
				                                   m_objStyle.TextFormat).Width / 5f) * 5);
				// Keeps 6 pixels of margin, e.g. a 114-pixel text fits a 120-pixel width but a
				// 115-pixel one does not.
				if(iSize + 6 <= iWd) {
					m_iCurrentIndex = i;
					m_iCurrentWd = iWd;
					return strText; 
				}
			}
			
			// Nothing fitted, so the last, shortest format is used and its text returned.
			m_iCurrentIndex = iFormatCount - 1;
			m_iCurrentWd = iWd;
			
			return strText;
		}
	}
}
