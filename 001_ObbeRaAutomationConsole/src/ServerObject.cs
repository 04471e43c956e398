/*
 * Shared base for the server node types. Its copy constructor clones the source without a parent,
 * then attaches the clone's XML and tree node to the given container. It then stamps the clone
 * with a fresh id.
 */
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using System.Windows.Forms;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
	public class ServerObject : DispatchObject
	{
		protected ServerObject(string strName, XmlNode xmlData)
			: base(strName, xmlData)
		{
		}
		protected ServerObject(XmlNode xmlData)
			: base(xmlData)
		{
		}
		protected ServerObject(ServerObject objCopy, ContainerNode objParent)
			: base(objCopy, null)
		{
			objParent.Xml.AppendChild(this.Xml);
			objParent.Nodes.Add(this);
			cXmlElement.SetAttribute(this.Xml, "id", ContainerNode.NewId());
		}
	}
}
