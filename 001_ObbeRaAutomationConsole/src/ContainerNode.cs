/*
 * A tree node that stands for one container section of the shared DispatchDocument, finding its
 * XML by a stored data name and element name rather than holding the XML itself. The constructor
 * copies names, tag and icon from a DispatchDocument.Container. Xml, ChildNodes and Choices query
 * DispatchDocument.Instance again on every read. CreateChildNode appends a new element with the
 * default name and a fresh id, and marks the document modified.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
	public class ContainerNode : TreeNode
	{
		private string m_strDataName;
		private string m_strElementName;
		private string m_strNewName;

		public ContainerNode(DispatchDocument.Container objContainer) : base(objContainer.DisplayName)
		{
			m_strDataName = objContainer.ContainerNode;
			m_strElementName = objContainer.ElementName;
			m_strNewName = objContainer.NewObjectName;

			Tag = objContainer.Tag;
			ImageIndex = objContainer.ImageIndex;
			SelectedImageIndex = objContainer.ImageIndex;
		}

		public XmlNode Xml
		{
			get { return DispatchDocument.Instance.GetRootNode(m_strDataName); }
		}

		public XmlNodeList ChildNodes
		{
			// The "//" steps match at any depth, so data name A and element name B give "//A//B",
			// which finds every B under any A in the document.
			get { return DispatchDocument.Instance.SelectNodes("//" + m_strDataName + "//" + m_strElementName); }
		}

		public ChoiceList Choices
		{
			get
			{
				ChoiceList l_objChoices = new ChoiceList();

				XmlNodeList l_colNodes = ChildNodes;

				foreach(XmlNode l_xmlNode in l_colNodes)
					l_objChoices.Add(cXmlElement.GetAttribute(l_xmlNode, "id"), cXmlElement.GetAttribute(l_xmlNode, "name"));

				return l_objChoices;
			}
		}

		public static string NewId()
		{
			// An upper-case GUID string, so each created child gets a distinct id.
			return Guid.NewGuid().ToString().ToUpper();
		}

		public XmlNode CreateChildNode()
		{
			// The element is created by the shared document itself, because XmlDocument only lets
			// a node be appended to nodes of the document that created it.
			XmlElement l_xmlElement = DispatchDocument.Instance.Xml.CreateElement(m_strElementName);

			this.Xml.AppendChild(l_xmlElement);

			cXmlElement.SetAttribute(l_xmlElement, "name", m_strNewName);
			cXmlElement.SetAttribute(l_xmlElement, "id", NewId());

			DispatchDocument.Instance.Modified = true;

			return l_xmlElement;
		}
	}
}
