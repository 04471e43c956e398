using System.Xml;

namespace ObbeRa.Common.Xml
{
	/// <summary>
	/// Source object over the XmlNode of a document object.
	/// </summary>
	public class XmlObjectSource
	{
		private readonly XmlNode  m_xmlNode;

		public XmlObjectSource( XmlNode xmlNode )
		{
			m_xmlNode = xmlNode;
		}
	}
}
