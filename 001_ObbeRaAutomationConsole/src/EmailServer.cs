/*
 * Tree node for an email server entry. Every constructor sets image index 4 for both states, and
 * the copy constructor files the copy under the document's email servers node.
 */
using ObbeRa.Common;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
	public class EmailServer : ServerObject
	{
		public EmailServer(string strName, XmlNode xmlData)
			: base(strName, xmlData)
		{
			ImageIndex = 4;
			SelectedImageIndex = 4;
		}
		public EmailServer(XmlNode xmlData)
			: base(xmlData)
		{
			ImageIndex = 4;
			SelectedImageIndex = 4;
		}
		public EmailServer(EmailServer objCopy)
			: base(objCopy, DispatchDocument.Instance.EmailServersNode)
		{
			ImageIndex = 4;
			SelectedImageIndex = 4;
		}
	}
}
