using System.Diagnostics;

namespace ObbeRa.Common
{
	/// <summary>
	/// A log that takes entries of a given type.
	/// </summary>
	public interface IEventLog
	{
		void WriteEntry(string strMessage, EventLogEntryType eType);
	}
}
