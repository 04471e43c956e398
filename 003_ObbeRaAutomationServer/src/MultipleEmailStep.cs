/*
 * Email step variant that sends one email per node matched by an XPath in the job's XML content.
 * From, to and subject are resolved against each matched node. The body comes from that node when
 * the content source is xpath, otherwise from the step's content. Each email is queued on its own
 * EmailThread, and any failure is rethrown as Unable to send email.
 */
using System;
using System.Net.Mail;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Common.Logging;

namespace ObbeRa.AutomationServer
{
	internal class MultipleEmailStep : EmailStep
	{
		private string m_strEmailXPath = "";

		internal MultipleEmailStep( XmlNode xmlStep ) : base( xmlStep )
		{
			m_strEmailXPath = Common.Xml.cXmlElement.GetChildText( xmlStep, "email_xpath" );
		}

		protected internal override void Send( JobContext objContext )
		{
			try
			{
				XmlNode xmlContent = null;
				try
				{
					// Reading XmlContent throws for non-XML content, which is reported with a
					// clearer message.
					xmlContent = objContext.XmlContent;
				}
				catch ( Exception ex )
				{
					throw new Exception( "Multiple Email Step expects xml as input", ex );
				}

				if(this.m_strEmailXPath == "")
				{
					throw new Exception( "No XPath was specified for multiple emails" );
				}

				// One client is shared by every email queued in this call.
				SmtpClient client = this.SmtpServer;

				XmlNodeList emailNodes = xmlContent.SelectNodes( this.m_strEmailXPath );
				foreach ( XmlNode emailNode in emailNodes )
				{
					string from = this.m_objFrom.GetValue( emailNode );
					string to = this.m_objTo.GetValue( emailNode );
					string subject = this.m_objSubject.GetValue( emailNode );

					// A node without a to or from value is skipped silently.
					if ( to != String.Empty && from != String.Empty )
					{
						string body = "";
						if ( this.ContentSource == "xpath" )
						{
							body = Common.Xml.cXmlElement.GetChildXml( emailNode, this.ContentPath );
						}
						else
						{
							body = this.GetContent( objContext );
						}
						// HTML is detected case-insensitively, so a body starting <HTML><body> is
						// sent as HTML.
						bool isHtml = body.ToLower().Contains( "<html" );

						Common.Email email = new Common.Email();
						email.To = to;
						email.From = from;
						email.Subject = subject;
						email.Body = body;
						email.IsBodyHtml = isHtml;

						// Seperate thread for email...
						EmailThread emailThread = new EmailThread( email, client, false );
						Dispatcher.Instance.AddThirdTierTask( emailThread );
					}
				}

			}
			catch ( Exception ex )
			{
				Dispatcher.ThrowNewException( "Unable to send email", ex );
			}
		}
	}
}
