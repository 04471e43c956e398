/*
 * Tree node for an FTP server entry. Every constructor sets image index 6 for both states, and the
 * copy constructor files the copy under the document's FTP servers node.
 */
using ObbeRa.Common;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
	public class FtpServer : ServerObject
	{
		public FtpServer(string strName, XmlNode xmlData)
			: base(strName, xmlData)
		{
			ImageIndex = 6;
			SelectedImageIndex = 6;
		}
		public FtpServer(XmlNode xmlData)
			: base(xmlData)
		{
			ImageIndex = 6;
			SelectedImageIndex = 6;
		}
		public FtpServer(FtpServer objCopy)
			: base(objCopy, DispatchDocument.Instance.FtpServersNode)
		{
			ImageIndex = 6;
			SelectedImageIndex = 6;
		}
	}
}
