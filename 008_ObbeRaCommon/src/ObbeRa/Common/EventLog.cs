using System;
using System.Diagnostics;

namespace ObbeRa.Common
{
	/// <summary>
	/// IEventLog over a System.Diagnostics.EventLog. Writing never throws, since it sits at the end
	/// of every error path.
	/// </summary>
	public class EventLog : IEventLog
	{
		private readonly System.Diagnostics.EventLog m_objLog;

		public EventLog(System.Diagnostics.EventLog objLog)
		{
			m_objLog = objLog;
		}

		public void WriteEntry(string strMessage, EventLogEntryType eType)
		{
			try
			{
				if (m_objLog != null)
					m_objLog.WriteEntry(strMessage, eType);
			}
			catch (Exception)
			{
			}
		}
	}
}
