/*
 * Wraps one XML element as a tree node, so the node's caption and the element's name attribute
 * stay paired. Reads go straight to the element through the cXmlElement helpers. Each setter
 * normalizes its value and writes only when the value differs from what is stored. It returns
 * whether it wrote, and after a write it flags the shared DispatchDocument as modified. Subclasses
 * pick the icon and, for copies, where the cloned element is attached.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ObbeRa.Common.Xml;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	public class DispatchObject : TreeNode
	{
		XmlNode			m_xmlData;
		XmlObjectSource	m_objSource;

		public DispatchObject(string strName, XmlNode xmlData) : base(strName)
		{
			m_xmlData	= xmlData;
			m_objSource = new XmlObjectSource(m_xmlData);
		}
		/// <summary>
		/// Takes the tree caption from the element's name attribute, so the two start out equal.
		/// </summary>
		public DispatchObject(XmlNode xmlData) : this(cXmlElement.GetAttribute(xmlData, "name"), xmlData)
		{
		}
    /// <summary>
    /// Deep-clones the source element. With a parent, the clone is appended to the parent's element
    /// before this node joins the parent's tree nodes. With a null parent, the clone stays detached
    /// for the caller to attach. The context menu object is shared, not copied.
    /// </summary>
    public DispatchObject(DispatchObject objCopy, DispatchObject objParent) : base(objCopy.Text)
    {
      m_xmlData = objCopy.m_xmlData.Clone();
      if (objParent != null)
      {
        objParent.Xml.AppendChild(m_xmlData);
      }
      m_objSource = new XmlObjectSource(m_xmlData);
      if (objParent != null)
      {
        objParent.Nodes.Add(this);
      }
      ContextMenuStrip = objCopy.ContextMenuStrip;
    }

		#region Properties
		public XmlNode	Xml { get { return m_xmlData; } }
		public string	ObjectName
		{
			get { return Text; }
			set 
			{
		    string strValue = value.Trim();
			  // Compares against the trimmed value, so retyping the same name with extra spaces
			  // neither rewrites the XML nor marks the document modified.
			  if (strValue != this.Text)
			  {
					Text = strValue;
					cXmlElement.SetAttribute(m_xmlData, "name", strValue);

				  DispatchDocument.Instance.Modified = true;
				}
			}
		}
		#endregion

		public string	GetAttribute(string idAttribute)				{ return cXmlElement.GetAttribute(this.Xml, idAttribute);		}
		public string	GetChildText(string idChild)					{ return cXmlElement.GetChildText(this.Xml, idChild);			}
		public int		GetChildTextInt(string idChild)					{ return cXmlElement.GetChildTextInt(this.Xml, idChild);		}
		public bool		GetChildTextBool(string idChild)				{ return cXmlElement.GetChildTextBool(this.Xml, idChild);		}
		public bool		GetAttributeBool(string idAttribute)			{ return cXmlElement.GetAttributeBool(this.Xml, idAttribute);	}
		public int		GetAttributeInt(string idAttribute)				{ return cXmlElement.GetAttributeInt(this.Xml, idAttribute);	}

		public bool		SetAttribute(string idAttribute, string strValue)
		{
			string strPreviousValue = GetAttribute(idAttribute);
			strValue = cString.Normalize(strValue);
			if (strPreviousValue != strValue)
			{
				cXmlElement.SetAttribute(this.Xml, idAttribute, strValue);
				DispatchDocument.Instance.Modified = true;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Booleans are stored as "1" or "0", the same form MultiTypeEdit's checkbox editor yields.
		/// </summary>
		public bool		SetAttribute(string idAttribute, bool bValue)	{ return SetAttribute(idAttribute, bValue ? "1" : "0");			}
		public bool		SetAttribute(string idAttribute, int iValue)	{ return SetAttribute(idAttribute, iValue.ToString());			}

		public bool		SetChildText(string idChild, string strValue)	{ return SetChildText(idChild, strValue, false);				}
		public bool		SetChildText(string idChild, string strValue, bool bCDATA)
		{
			string strPreviousValue = GetChildText(idChild);
			strValue = cString.Normalize(strValue);
			if (strPreviousValue != strValue)
			{
				cXmlElement.SetChildText(this.Xml, idChild, strValue);
				DispatchDocument.Instance.Modified = true;
				return true;
			}
			return false;
		}
		public bool		SetChildText(string idChild, bool bValue)		{ return SetChildText(idChild, bValue ? "1" : "0");				}
		public bool		SetChildText(string idChild, int iValue)		{ return SetChildText(idChild, iValue.ToString());				}

		/// <summary>
		/// Selects nodes relative to this element with the XPath and removes each from this
		/// element; the document is flagged modified even when nothing matched.
		/// </summary>
		public void		RemoveChildren(string xPath)
		{
			XmlNodeList xnlChildren = this.Xml.SelectNodes(xPath);
			foreach(XmlNode xmlChild in xnlChildren)
			{
				this.Xml.RemoveChild(xmlChild);
			}
			DispatchDocument.Instance.Modified = true;
		}
	}
}
