/*
 * Reads border settings for an element from XML and paints them along the parent's bounds. Either
 * a named border kind or up to four per-side pens can be set. Load reads everything from
 * attributes of one node. LoadFromElements reads child elements and leaves the named kind
 * untouched. Top and bottom pen widths are summed into TotalHeight while the side widths are
 * discarded. DrawSelf chooses between a 3D etched frame and plain lines for each pen that exists.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using System.Windows.Forms;

namespace ObbeRa.Draw
{
	public class Borders : Object
	{
		private string m_strBorder = "";

		private Pen m_objTop;
		private Pen m_objRight;
		private Pen m_objBottom;
		private Pen m_objLeft;

		/// <summary>
		/// Sum of the widths of the top and bottom pens that were actually created, e.g. top width
		/// "2" and bottom width "1" give 3; LoadPen adds onto the current value.
		/// </summary>
		private int m_iTotalHeight;

		public Borders(Object objParent) : base(objParent)
		{}

		public int TotalHeight
		{
			get 
			{
				return m_iTotalHeight;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// Style relies on this to drop a Borders that found nothing, so it is true only
				// when no border kind and none of the four pens was loaded.
				return (m_strBorder == "" && m_objTop == null && m_objRight == null && m_objBottom == null && m_objLeft == null);
			}
		}
		public override void Load(System.Xml.XmlNode xmlData)
		{
			base.Load (xmlData);

			// Receives the left and right widths, which do not count toward height.
			int iDummy = 0;

			// Only the value "etched" changes drawing; any other value, including empty, falls
			// through to per-side lines.
			m_strBorder = cXmlElement.GetAttribute(xmlData, "border");

			m_objTop = LoadPen(xmlData, "top", ref m_iTotalHeight, true);
			m_objRight = LoadPen(xmlData, "right", ref iDummy, true);
			m_objBottom = LoadPen(xmlData, "bottom", ref m_iTotalHeight, true);
			m_objLeft = LoadPen(xmlData, "left", ref iDummy, true);
		}

		/// <summary>
		/// Same four sides as Load, but each value comes from the "value" attribute of a child
		/// element such as &lt;top_border_width value="1"/&gt;.
		/// </summary>
		public void LoadFromElements(System.Xml.XmlNode xmlData)
		{
			int iDummy = 0;

			m_objTop = LoadPen(xmlData, "top", ref m_iTotalHeight, false);
			m_objRight = LoadPen(xmlData, "right", ref iDummy, false);
			m_objBottom = LoadPen(xmlData, "bottom", ref m_iTotalHeight, false);
			m_objLeft = LoadPen(xmlData, "left", ref iDummy, false);
		}
		/// <summary>
		/// Builds one side's pen from the "&lt;side&gt;_border_color", "_width" and "_style"
		/// entries, read as attributes or as child elements depending on bAttribute.
		/// </summary>
		private Pen LoadPen(System.Xml.XmlNode xmlData, string strPrefix, ref int iTotalHeight, bool bAttribute)
		{
			string strColor = "";
			string strWidth = "";
			string strStyle = "";

			if ( bAttribute )
			{
				strColor = cXmlElement.GetAttribute(xmlData, strPrefix + "_border_color");
				strWidth = cXmlElement.GetAttribute(xmlData, strPrefix + "_border_width");
				strStyle = cXmlElement.GetAttribute(xmlData, strPrefix + "_border_style");
			}
			else
			{
				strColor = cXmlElement.GetChildAttribute(xmlData, strPrefix + "_border_color", "value");
				strWidth = cXmlElement.GetChildAttribute(xmlData, strPrefix + "_border_width", "value");
				strStyle = cXmlElement.GetChildAttribute(xmlData, strPrefix + "_border_style", "value");
			}

			// A side with all three entries empty gets no pen and adds nothing to the height.
			if ( strColor != "" || strWidth != "" || strStyle != "")
			{
				Pen objPen = Object.GetPen(strColor, strWidth, strStyle);
				// Object.GetPen may decline to build a pen; the width then stays out of
				// iTotalHeight.
				if ( objPen != null )
					iTotalHeight += Utility.ToInt(strWidth);

				return objPen;
			}

			return null;
		}
		public override void DrawSelf(Context objContext)
		{
			Rectangle rect = Parent.Bounds;

			int iDiff = objContext.Printing ? 0 : 0;

			switch(m_strBorder)
			{
				// The etched frame is drawn instead of, never in addition to, the side pens.
				case "etched":
					ControlPaint.DrawBorder3D(objContext.Graphics, rect, Border3DStyle.Etched);
					break;
				default:
					// Each side is drawn only if its pen exists, along the matching edge of
					// Parent.Bounds.
					if ( m_objTop != null )
						objContext.Graphics.DrawLine(m_objTop, rect.Left, rect.Top, rect.Right, rect.Top);

					if ( m_objBottom != null )
						objContext.Graphics.DrawLine(m_objBottom, rect.Left, rect.Bottom, rect.Right, rect.Bottom);

					if ( m_objLeft != null )
						objContext.Graphics.DrawLine(m_objLeft, rect.Left, rect.Top, rect.Left, rect.Bottom);

					if ( m_objRight != null )
						objContext.Graphics.DrawLine(m_objRight, rect.Right+iDiff, rect.Top, rect.Right+iDiff, rect.Bottom);

					break;
			}

		}


	}
}
