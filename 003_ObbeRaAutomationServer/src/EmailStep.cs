/*
 * Sends an email built from the job context as one step in a job's chain. The constructor reads
 * recipients, sender and subject as DynamicText values that are evaluated on each run, plus an
 * attachment flag and a mail server id. Run calls Send and then continues to the next step. Send
 * takes the body from GetBody, checks sender and recipients, and can attach the context's stream
 * content. It then hands the message and a client from SmtpServer to the Dispatcher as a
 * third-tier task rather than sending inline.
 */
using System;
using System.Xml;
using System.Net.Mail;
using System.IO;
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
	internal class EmailStep : Step
	{
        internal EmailStep(XmlNode xmlStep)
            : base(xmlStep)
        {
            m_objTo = new DynamicText(xmlStep, "recipients");
            m_objFrom = new DynamicText(xmlStep, "sender");
            m_objSubject = new DynamicText(xmlStep, "subject");
            m_bAttachment = cXmlElement.GetChildTextBool(xmlStep, "attachment");
            m_idServer = cXmlElement.GetChildText(xmlStep, "mailserver");
        }

        protected DynamicText m_objTo;
        protected DynamicText m_objFrom;
        protected DynamicText m_objSubject;
        private bool m_bAttachment;
        protected string m_idServer = "";

        internal string Server
        {
            get { return m_idServer; }
        }
        internal bool Attachment
        {
            get { return m_bAttachment; }
        }

        protected internal virtual string GetBody(JobContext objContext, ref bool bHtml)
        {
            string strBody = GetContent(objContext);
            // The body counts as HTML when it contains "<html" in any letter case, such as
            // "<HTML><body>"; otherwise it is sent as plain text.
            bHtml = strBody.ToLower().Contains("<html");
            return strBody;
        }

		/// <summary>
		/// Builds a new client on every read from the Dispatcher's mail server entry for this
		/// step's server id. Returns null when that id is not configured.
		/// </summary>
		internal System.Net.Mail.SmtpClient SmtpServer
		{
			get
			{
				if (Dispatcher.Instance.MailServers.ContainsKey(m_idServer))
				{
					MailServer objServer = Dispatcher.Instance.MailServers[m_idServer];
                    System.Net.Mail.SmtpClient objReturn = new System.Net.Mail.SmtpClient(objServer.Server);
                    // An empty login uses default credentials; any other login is sent together
                    // with its password.
                    if (objServer.Login == "")
                        objReturn.UseDefaultCredentials = true;
                    else
                        objReturn.Credentials = new System.Net.NetworkCredential(objServer.Login, objServer.Password);
                    // A host name containing "local" in any case switches delivery to the IIS
                    // pickup directory.
                    if (objReturn.Host.ToLower().Contains("local"))
                        objReturn.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.PickupDirectoryFromIis;
					return objReturn;
				}
				return null;
			}
		}

        internal override bool Run(JobContext objContext)
        {
            Send(objContext);
            return base.Run(objContext);
        }

        protected internal virtual void Send(JobContext objContext)
        {
            bool bHtml = false;
            string strBody = GetBody(objContext, ref bHtml);
            // An empty body skips sending entirely, which is how a subclass's GetBody can decline
            // to send.
            if (strBody != "")
            {
                try
                {
                    string strFrom = m_objFrom.GetValue(objContext);
                    StringList aSendTo = m_objTo.GetValueList(objContext);
                    string strSubject = m_objSubject.GetValue(objContext);

                    if (aSendTo.Count == 0)
                        throw new Exception("Invalid recipient list");
                    if (strFrom == "")
                        throw new Exception("Invalid sender address");

                    Email message = new Email();
                    message.From = strFrom;
                    message.Recipients = aSendTo;
                    message.Subject = strSubject;
                    message.Body = strBody;
                    message.IsBodyHtml = bHtml;

                    Stream objStream = null;
                    if (Attachment)
                    {
                        // Any failure while reading or attaching the input is ignored, so the
                        // email still goes out without the attachment.
                        try
                        {
                            objStream = objContext.GetStreamContent(true);
                            if (objStream != null)
                            {
                                string strFileName = Path.GetFileName(objContext.InputFileName);
                                if (strFileName == "")
                                    strFileName = "Attachment.file";
                                System.Net.Mail.Attachment objFile = new Attachment(objStream, strFileName);
                                message.Attachments.Add(objFile);
                            }
                        }
                        catch { }
                    }

                    SmtpClient objClient = SmtpServer;

                    // The third argument tells the task whether this message comes from an
                    // exception step.
                    Dispatcher.Instance.AddThirdTierTask(new EmailThread(message, objClient, this is ExceptionEmailStep));
                }
                catch (Exception ex)
                {
                    Dispatcher.ThrowNewException("Unable to send email", ex);
                }
            }
        }
	}
}
