using System.Xml;

namespace ObbeRa.Common.Xml
{
	/// <summary>
	/// Object backed by one XmlNode, with child-text access; OnModified runs after a change.
	/// </summary>
	public class XmlObject
	{
		private readonly XmlNode  m_xmlNode;

		public XmlObject( XmlNode xmlNode )
		{
			m_xmlNode = xmlNode;
		}

		public string  GetChildText( string strChild )  { return cXmlElement.GetChildText( m_xmlNode, strChild ); }

		/// <summary>
		/// Sets the child text; OnModified runs only when the text really changes.
		/// </summary>
		public void  SetChildText( string strChild, string strText )
		{
			if ( GetChildText( strChild ) == ( strText ?? "" ) && m_xmlNode.SelectSingleNode( strChild ) != null )
				return;

			cXmlElement.SetChildText( m_xmlNode, strChild, strText );
			OnModified();
		}

		protected virtual void  OnModified()
		{
		}
	}
}
