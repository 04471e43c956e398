/*
 * Polling thread over a System.Messaging queue. Each Do call checks that the queue is readable,
 * peeks with a 5-second timeout, then receives one message, decodes its body as a string and loads
 * it as XML before passing it to HandleMessage, which subclasses override. The sleep time sets the
 * pace: 50 after normal work, 5000 when the queue is unreadable or empty, and 60000 after other
 * receive errors. Errors go to ErrorHandler when one is set. SendMessage writes either an XML
 * node's outer XML or a plain string.
 */
using System;
using System.Messaging;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Threading;
using ObbeRa.Common.Xml;
using ObbeRa.Common.Logging;

namespace ObbeRa.Messaging
{
	public class MessageQueue : Threading.Thread
	{
		private System.Messaging.MessageQueue m_objQueue = null;
		/// <summary>
		/// The same 5-second timeout applies to both Peek and Receive.
		/// </summary>
		private static readonly TimeSpan s_objTimeOut = new TimeSpan( 0, 0, 0, 5, 0 );

		public MessageQueue( string strName )
		{
			m_objQueue = new System.Messaging.MessageQueue( strName );
			this.SleepTime = 50;
		}

		public void SendMessage( XmlNode xmlMessage )
		{
			m_objQueue.Send( xmlMessage.OuterXml );
		}

		public void SendMessage( string strMessage )
		{
			m_objQueue.Send( strMessage );
		}

		public virtual void HandleMessage( object objMessage )
		{
		}

		/// <summary>
		/// Mono's System.Messaging does not implement the CanRead checks; there they count as true.
		/// </summary>
		private static bool CanRead( Func<bool> objCheck )
		{
			try
			{
				return objCheck();
			}
			catch ( NotImplementedException )
			{
				return true;
			}
		}

		public override void Do(  )
		{
			// Resetting the sleep time on each call means a back-off lasts only one cycle.
			this.SleepTime = 50;

			try
			{
				if ( CanRead( () => m_objQueue.CanRead ) )
				{
					// Peek throws on timeout when the queue is empty; the outer catch turns that
					// into a 5000 sleep.
					if ( m_objQueue.Peek( s_objTimeOut ) != null )
					{
						using ( Message mesg = m_objQueue.Receive( s_objTimeOut ) )
						{
							object objMessage = null;
							try
							{
								// The formatter accepts only string bodies. A message it cannot
								// read has already been received, so returning discards it.
								XmlMessageFormatter formatter = new XmlMessageFormatter( new Type[] { typeof( string ) } );
								if ( CanRead( () => formatter.CanRead( mesg ) ) == false )
								{
									return;
								}
								mesg.Formatter = formatter;
								// A body that is not valid XML is reported and never reaches
								// HandleMessage.
								objMessage = Common.Xml.XmlDoc.LoadXml( (string)mesg.Body );
							}
							catch ( Exception ex )
							{
								if ( this.ErrorHandler != null )
								{
									this.ErrorHandler.HandleError( new Exception( "Error loading message as xml from " + m_objQueue.QueueName, ex ) );
								}
								return;
							}
							try
							{
								// Handler exceptions are reported, not rethrown, so polling
								// continues.
								this.HandleMessage( objMessage );
							}
							catch ( Exception ex )
							{
								if ( this.ErrorHandler != null )
								{
									this.ErrorHandler.HandleError( new Exception( "Error handling message from " + m_objQueue.QueueName, ex ) );
								}
							}
							// Returning with sleep time 50 lets the next message be polled
							// quickly.
							return;
						}
					}
				}
				else
				{
					this.SleepTime = 5000;
				}
			}
			catch ( Exception ex )
			{
				// Mono reports an empty queue as Generic "No Message Available" rather than IOTimeout.
				if ( ex is MessageQueueException && ((ex as MessageQueueException).MessageQueueErrorCode == MessageQueueErrorCode.IOTimeout || ex.Message == "No Message Available") )
				{
					this.SleepTime = 5000;
				}
				else
				{
					if ( this.ErrorHandler != null )
					{
						this.ErrorHandler.HandleError( new Exception( "Error receiving messages from MSMQ", ex ) );
					}
					// Any other error backs polling off to 60000.
					this.SleepTime = 60000;
				}
			}
		}
	}
}
