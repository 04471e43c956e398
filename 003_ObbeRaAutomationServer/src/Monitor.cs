/*
 * Ties a polling message queue to one Job. The queue name comes from the QueueName child, Start
 * refuses to run until a job is set, and each received message starts a JobRunner for that job
 * with the message as its input.
 */
using System;
using System.Xml;
using System.Messaging;
using ObbeRa.Threading;
using ObbeRa.Common.Xml;
using ObbeRa.Common.Logging;
using ObbeRa.Collections;
using ObbeRa.Common;
using ObbeRa.Messaging;

namespace ObbeRa.AutomationServer
{
	// Thread to handle incoming MSMQ messages
	internal class Monitor : ObbeRa.Messaging.MessageQueue
	{
		private Job m_objJob = null;

		internal Monitor( XmlNode xmlMonitor ) : base( Common.Xml.cXmlElement.GetChildText( xmlMonitor, "QueueName" ) )
		{
		}

		internal Job Job
		{
			get { return this.m_objJob; }
			set { this.m_objJob = value; }
		}

		public override void Start()
		{
			if ( this.m_objJob != null )
			{
				base.Start();
			}
			else
			{
				throw new Exception( "Attempted to start MSMQ monitor with no associated job!" );
			}
		}

		public override void HandleMessage( object objMessage )
		{
			// A message that arrives while no job is set is dropped without error.
			if ( this.m_objJob != null )
			{
				JobRunner JobRunner = new JobRunner( this.m_objJob, objMessage, 0 );

				// The runner is registered with the dispatcher before it starts.
				Dispatcher.Instance.AddSecondTierTask( JobRunner );
				JobRunner.Start();
			}
		}
	}
}
