using System.Text;
using System.Xml;

namespace ObbeRa.Common.Xml
{
	/// <summary>
	/// Forward-only builder in the manner of XmlWriter that produces an XmlDocument.
	/// </summary>
	public class cXMLWriter
	{
		private XmlDocument  m_xmlDoc;
		private XmlNode      m_xmlCurrent;

		public cXMLWriter()
		{
		}

		/// <summary>
		/// The document built so far.
		/// </summary>
		public XmlDocument  Xml  { get { return m_xmlDoc; } }

		public void  WriteStartDocument()
		{
			m_xmlDoc = new XmlDocument();
			m_xmlCurrent = m_xmlDoc;
		}

		public void  WriteStartElement( string strName )
		{
			m_xmlCurrent = m_xmlCurrent.AppendChild( m_xmlDoc.CreateElement( strName ) );
		}

		/// <summary>
		/// An element holding the value: as text when bEncode, otherwise as XML markup.
		/// </summary>
		public void  WriteElementString( string strName, string strValue, bool bEncode )
		{
			XmlElement  xmlElement = m_xmlDoc.CreateElement( strName );
			if ( bEncode )
				xmlElement.InnerText = strValue ?? "";
			else
				xmlElement.InnerXml = strValue ?? "";
			m_xmlCurrent.AppendChild( xmlElement );
		}

		public void  WriteEndElement()
		{
			m_xmlCurrent = m_xmlCurrent.ParentNode;
		}

		public void  WriteEndDocument()
		{
			m_xmlCurrent = m_xmlDoc;
		}

		/// <summary>
		/// Text with &amp;, &lt;, &gt; and quotes escaped for XML or HTML.
		/// </summary>
		public static string  Encode( string strText )
		{
			StringBuilder  sb = new StringBuilder( cString.Normalize( strText ) );
			sb.Replace( "&", "&amp;" ).Replace( "<", "&lt;" ).Replace( ">", "&gt;" ).Replace( "\"", "&quot;" );
			return sb.ToString();
		}
	}
}
