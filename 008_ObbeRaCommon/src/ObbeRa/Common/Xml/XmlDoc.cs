/*
 * Builds XmlDocuments from a markup string or a file path; parse and load errors are not caught
 * here, so they reach the caller.
 */
using System.Xml;

namespace ObbeRa.Common.Xml
{
	/// <summary>
	/// XmlDocument factory helpers.
	/// </summary>
	public static class XmlDoc
	{
		public static XmlDocument  LoadXml( string strXml )
		{
			XmlDocument  xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXml );
			return xmlDoc;
		}

		public static XmlDocument  LoadFile( string strPath )
		{
			XmlDocument  xmlDoc = new XmlDocument();
			xmlDoc.Load( strPath );
			return xmlDoc;
		}

		/// <summary>
		/// Null when the document has no root element, as for a new XmlDocument.
		/// </summary>
		public static XmlElement  RootElement( XmlDocument xmlDoc )  { return xmlDoc.DocumentElement; }
	}
}
