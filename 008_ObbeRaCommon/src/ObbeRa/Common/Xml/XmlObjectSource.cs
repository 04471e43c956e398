using System.Xml;

namespace ObbeRa.Common.Xml
{
	/// <summary>
	/// Row over an XmlNode: a column is the text of the child element of that name.
	/// </summary>
	public class XmlObjectSource : IDataObjectSource
	{
		private readonly XmlNode  m_xmlNode;

		public XmlObjectSource( XmlNode xmlNode )
		{
			m_xmlNode = xmlNode;
		}

		public string  GetString( string strColumnName )  { return cXmlElement.GetChildText( m_xmlNode, strColumnName ); }
	}
}
