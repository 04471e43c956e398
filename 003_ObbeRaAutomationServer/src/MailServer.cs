/*
 * Holds a mail server address, login and password read from child elements of a configuration
 * node. Each value is fixed at construction and exposed read-only.
 */
using System.Xml;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
	internal class MailServer
	{
		private string m_strServer;
		private string m_strLogin;
		private string m_strPassword;

		internal MailServer(XmlNode xmlMailServer)
		{
			m_strServer = Common.Xml.cXmlElement.GetChildText( xmlMailServer, "mailserver_address");
			m_strLogin = Common.Xml.cXmlElement.GetChildText( xmlMailServer, "mailserver_login");
			// The stored password is the value returned by Crypto.DecryptPassword.
			m_strPassword = Crypto.DecryptPassword( Common.Xml.cXmlElement.GetChildText( xmlMailServer, "mailserver_password" ) );
		}

		internal string Server
		{
			get { return m_strServer; }
		}

		internal string Login
		{
			get { return m_strLogin; }
		}

		internal string Password
		{
			get { return m_strPassword; }
		}
	}
}
