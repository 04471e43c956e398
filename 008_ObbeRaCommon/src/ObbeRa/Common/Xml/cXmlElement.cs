using System.Xml;

namespace ObbeRa.Common.Xml
{
	/// <summary>
	/// XmlNode helpers that never throw for missing data: child text and attributes are read by
	/// name (or XPath) and give "", false or 0 when absent. Callable as cXmlElement.X(node, ...) or
	/// as node.X(...).
	/// </summary>
	public static class cXmlElement
	{
		#region Read
		/// <summary>
		/// The child selected by name or XPath; null when absent or when the path is not valid.
		/// </summary>
		private static XmlNode  SelectChild( XmlNode xmlNode, string strChild )
		{
			if ( xmlNode == null || string.IsNullOrEmpty( strChild ) )
				return null;

			try
			{
				return xmlNode.SelectSingleNode( strChild );
			}
			catch ( System.Xml.XPath.XPathException )
			{
				return null;
			}
		}

		public static string  GetAttribute( this XmlNode xmlNode, string strName )
		{
			if ( xmlNode == null || xmlNode.Attributes == null )
				return "";

			XmlAttribute  xmlAttribute = xmlNode.Attributes[ strName ];
			return xmlAttribute != null ? xmlAttribute.Value : "";
		}

		public static bool  GetAttributeBool( this XmlNode xmlNode, string strName )  { return Utility.IsTrue( GetAttribute( xmlNode, strName ) ); }
		public static int  GetAttributeInt( this XmlNode xmlNode, string strName )  { return Utility.ToInt( GetAttribute( xmlNode, strName ) ); }

		/// <summary>
		/// Inner text of the child named (or selected by XPath) by strChild; "" when absent.
		/// </summary>
		public static string  GetChildText( this XmlNode xmlNode, string strChild )  { return GetInnerText( SelectChild( xmlNode, strChild ) ); }
		public static bool  GetChildTextBool( this XmlNode xmlNode, string strChild )  { return Utility.IsTrue( GetChildText( xmlNode, strChild ) ); }
		public static int  GetChildTextInt( XmlNode xmlNode, string strChild )  { return Utility.ToInt( GetChildText( xmlNode, strChild ) ); }

		/// <summary>
		/// Inner XML of the selected child; "" when absent.
		/// </summary>
		public static string  GetChildXml( XmlNode xmlNode, string strChild )
		{
			XmlNode  xmlChild = SelectChild( xmlNode, strChild );
			return xmlChild != null ? xmlChild.InnerXml : "";
		}

		public static string  GetChildAttribute( XmlNode xmlNode, string strChild, string strAttribute )  { return GetAttribute( SelectChild( xmlNode, strChild ), strAttribute ); }

		public static string  GetInnerText( this XmlNode xmlNode )  { return xmlNode != null ? xmlNode.InnerText : ""; }
		#endregion

		#region Write
		private static XmlDocument  Document( XmlNode xmlNode )  { return xmlNode as XmlDocument ?? xmlNode.OwnerDocument; }

		/// <summary>
		/// Creates or sets an attribute.
		/// </summary>
		public static void  SetAttribute( XmlNode xmlNode, string strName, string strValue )
		{
			XmlAttribute  xmlAttribute = xmlNode.Attributes[ strName ];
			if ( xmlAttribute == null )
			{
				xmlAttribute = Document( xmlNode ).CreateAttribute( strName );
				xmlNode.Attributes.Append( xmlAttribute );
			}
			xmlAttribute.Value = strValue ?? "";
		}

		/// <summary>
		/// Sets the text of the named child, creating the child when absent; returns the child.
		/// </summary>
		public static XmlNode  SetChildText( XmlNode xmlNode, string strChild, string strText )
		{
			XmlNode  xmlChild = SelectChild( xmlNode, strChild );
			if ( xmlChild == null )
				return AddChild( xmlNode, strChild, strText );

			xmlChild.InnerText = strText ?? "";
			return xmlChild;
		}

		/// <summary>
		/// Appends a new child element holding the text; returns it.
		/// </summary>
		public static XmlElement  AddChild( XmlNode xmlNode, string strChild, string strText )
		{
			XmlElement  xmlChild = Document( xmlNode ).CreateElement( strChild );
			xmlChild.InnerText = strText ?? "";
			xmlNode.AppendChild( xmlChild );
			return xmlChild;
		}

		/// <summary>
		/// Removes every direct child element with this name.
		/// </summary>
		public static void  RemoveChildren( XmlNode xmlNode, string strChild )
		{
			foreach( XmlNode xmlChild in xmlNode.SelectNodes( strChild ) )
				xmlChild.ParentNode.RemoveChild( xmlChild );
		}
		#endregion
	}
}
