using System;
using System.Net.Mail;
using System.Text;

namespace ObbeRa.Common
{
	/// <summary>
	/// One e-mail to send. Recipients come from To (separated by ';' or ',') and from Recipients.
	/// </summary>
	public class Email : IDisposable
	{
		private readonly MailMessage m_objMessage = new MailMessage();
		private string m_strFrom = "";
		private string m_strTo = "";
		private StringList m_aRecipients = new StringList();
		private string m_strSubject = "";
		private string m_strBody = "";
		private bool m_bHtml;

		#region Properties

		public string From
		{
			get { return m_strFrom; }
			set { m_strFrom = value ?? ""; }
		}

		public string To
		{
			get { return m_strTo; }
			set { m_strTo = value ?? ""; }
		}

		public StringList Recipients
		{
			get { return m_aRecipients; }
			set { m_aRecipients = value ?? new StringList(); }
		}

		public string Subject
		{
			get { return m_strSubject; }
			set { m_strSubject = value ?? ""; }
		}

		public string Body
		{
			get { return m_strBody; }
			set { m_strBody = value ?? ""; }
		}

		public bool IsBodyHtml
		{
			get { return m_bHtml; }
			set { m_bHtml = value; }
		}

		public AttachmentCollection Attachments
		{
			get { return m_objMessage.Attachments; }
		}

		/// <summary>
		/// Sender, recipients and subject, for error reports.
		/// </summary>
		public string Description
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("From: {0}\r\n", From);
				sb.AppendFormat("To: {0}\r\n", string.Join("; ", new string[] { To, string.Join("; ", Recipients) }).Trim(' ', ';'));
				sb.AppendFormat("Subject: {0}\r\n", Subject);
				sb.AppendFormat("Attachments: {0}\r\n", Attachments.Count);
				return sb.ToString();
			}
		}

		#endregion

		/// <summary>
		/// Sends through objClient; null uses an SmtpClient set up from the application's config.
		/// </summary>
		public void Send(SmtpClient objClient)
		{
			m_objMessage.From = new MailAddress(From);
			m_objMessage.To.Clear();
			System.Collections.Generic.List<string> aLists = new System.Collections.Generic.List<string>(Recipients);
			aLists.Add(To);
			foreach (string strList in aLists)
				foreach (string strTo in strList.Split(';', ','))
					if (strTo.Trim() != "")
						m_objMessage.To.Add(strTo.Trim());
			m_objMessage.Subject = Subject;
			m_objMessage.Body = Body;
			m_objMessage.IsBodyHtml = IsBodyHtml;
			// UTF-8 makes the body go base64 or quoted-printable, in lines SMTP accepts; in 7bit a
			// long line (an exception report is one) is refused.
			m_objMessage.BodyEncoding = new UTF8Encoding(false);

			// A retry sends the attachments from their start again.
			foreach (Attachment objAttachment in m_objMessage.Attachments)
				if (objAttachment.ContentStream.CanSeek)
					objAttachment.ContentStream.Position = 0;

			(objClient ?? new SmtpClient()).Send(m_objMessage);
		}

		#region IDisposable Members

		public void Dispose()
		{
			m_objMessage.Dispose();
		}

		#endregion
	}
}
