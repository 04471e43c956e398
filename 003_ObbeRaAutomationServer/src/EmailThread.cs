/*
 * Sends one email through a given SmtpClient on a retrying background thread. Each Do call tries
 * to send once and calls Stop on success; a failure keeps the exception for reporting. Once more
 * than 10 attempts have been made, an exception email stops quietly, while any other email throws
 * with Description as detail. The email is locked while sending and while being described, and
 * Dispose also disposes it.
 */
using System;
using System.Net.Mail;
using System.Text;
using ObbeRa.Common;
using ObbeRa.Common.Logging;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
	internal class EmailThread : Thread, IDescription
	{
		private const int kMaxTrys = 10;
		private ThreadCounter m_nTrys = new ThreadCounter();
		private Email m_objEmail;
		private SmtpClient m_objClient;
		private readonly ThreadVar<Exception> m_objLastException = new ThreadVar<Exception>();
		/// <summary>
		/// When true, running out of attempts stops the thread instead of throwing.
		/// </summary>
		private bool m_bExceptionEmail = false;

		internal EmailThread( Email objEmail, SmtpClient objClient, bool bExceptionEmail )
		{
			m_objEmail = objEmail;
			m_objClient = objClient;
			m_bExceptionEmail = bExceptionEmail;

			this.SleepTime = 1000;
		}

		#region IDispose implementation ...

		public override void Dispose()
		{
			if ( m_objEmail != null )
			{
				m_objEmail.Dispose();
			}
			base.Dispose();
		}

		#endregion

		public override void DoStart()
		{
			// Resets the attempt count and last error so a restarted thread gets all 10 tries
			// again.
			m_nTrys.Value = 0;
			m_objLastException.Value = null;
		}

		public override void Do()
		{
			// The count goes up before the comparison, so the 11th call gives up.
			if ( ++m_nTrys > kMaxTrys )
			{
				if ( m_bExceptionEmail )
				{
					Stop();
				}
				else
				{
					throw new Exception( "Unable to send email after 10 attempts.", new Exception( this.Description, m_objLastException.Value ) );
				}
			}
			else
			{
				try
				{
					lock ( m_objEmail )
					{
						m_objEmail.Send( m_objClient );
					}
					// Stop is reached only when Send returns without throwing.
					Stop();
				}
				catch ( Exception ex )
				{
					m_objLastException.Value = ex;
				}
			}
		}

		public string Description
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				// The count shown is the value at the time of reading, for example 11 after giving
				// up.
				sb.AppendFormat( "Email has not been sent after {0} attempts: \r\n", m_nTrys.Value );
				Exception ex = m_objLastException.Value;
				if ( ex != null )
				{
					sb.AppendFormat( "\r\nLast exception: \r\n{0}\r\n\r\n", ex.Message );
				}
				lock ( m_objEmail )
				{
					sb.Append( m_objEmail.Description );
				}
				return sb.ToString();
			}
		}
	}
}
