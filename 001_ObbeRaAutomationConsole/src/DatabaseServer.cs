/*
 * Tree node for a database server entry. Every constructor sets image index 5 for both states, and
 * the copy constructor files the copy under the document's database servers node.
 */
using System.Xml;

namespace ObbeRa.AutomationConsole
{
	public class DatabaseServer : ServerObject
	{
		public DatabaseServer(string strName, XmlNode xmlData)
			: base(strName, xmlData)
		{
			ImageIndex = 5;
			SelectedImageIndex = 5;
		}
		public DatabaseServer(XmlNode xmlData)
			: base(xmlData)
		{
			ImageIndex = 5;
			SelectedImageIndex = 5;
		}
		public DatabaseServer(DatabaseServer objCopy)
			: base(objCopy, DispatchDocument.Instance.DatabaseServersNode)
		{
			ImageIndex = 5;
			SelectedImageIndex = 5;
		}
	}
}
