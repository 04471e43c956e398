using System;
using System.Runtime.CompilerServices;

namespace ObbeRa.AutomationServer
{
	/// <summary>
	/// Builds the report text for an exception once and hands the same text to every later caller
	/// with the same exception, e.g. an exceptioneventlog and an exceptionemail step in one error
	/// job. Safe to share between threads.
	/// </summary>
	internal abstract class CachedExceptionHandler
	{
		private readonly ConditionalWeakTable<Exception, string> m_aMessages = new ConditionalWeakTable<Exception, string>();

		internal CachedExceptionHandler()
		{
		}

		/// <summary>
		/// The report for objException; "" when there is nothing to report.
		/// </summary>
		internal string CreateMessage(JobContext objJobContext, Exception objException)
		{
			if (objException == null)
				return "";

			return m_aMessages.GetValue(objException, ex => ReallyCreateMessage(objJobContext, ex) ?? "");
		}

		protected abstract string ReallyCreateMessage(JobContext objJobContext, Exception objException);
	}
}
