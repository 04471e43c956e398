/*
 * Sends the job's string content as one message to the configured message queue, and skips content
 * that normalizes to empty. Send failures are reported through Dispatcher.ThrowNewException with
 * the queue name.
 */
using System;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Messaging;

namespace ObbeRa.AutomationServer
{
	internal class MSMQStep : Step
	{
		private string m_strQueue = "";

		internal MSMQStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_strQueue = ObbeRa.Common.Xml.cXmlElement.GetChildText(xmlStep, "QueueName");
		}

		internal string QueueName
		{
			get 
			{ 
				return m_strQueue; 
			}
		}

		internal override bool Run(JobContext objContext)
		{
			try
			{
				string strContent = objContext.StringContent;
				if (ObbeRa.Common.cString.Normalize(strContent) != "")
				{
					// A new queue object is created on every run.
					MessageQueue objQ = new MessageQueue(m_strQueue);
					objQ.SendMessage(strContent);
				}
			}
			catch (Exception ex)
			{
				Dispatcher.ThrowNewException(string.Format("Error in sending message to MSMQ queue: {0}", m_strQueue), ex);
			}

			return base.Run (objContext);
		}
	}
}
