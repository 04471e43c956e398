/*
 * Writes a message built from the job context to the Windows event log, under a log name and
 * source evaluated on each run, and falls back to the dispatcher's own event log. The exception
 * variant picks the newest Exception among the job inputs and formats its whole inner-exception
 * chain as an Error entry. Logging failures never stop the job: Run swallows them and continues
 * with base.Run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Diagnostics;
using ObbeRa.Common;
using ObbeRa.Common.Xml; 
using EventLog = System.Diagnostics.EventLog;

namespace ObbeRa.AutomationServer
{
	internal class EventLogStep : Step
	{
		private DynamicText m_objName;
		private DynamicText m_objSource;
		private System.Diagnostics.EventLogEntryType m_eType = System.Diagnostics.EventLogEntryType.Information; 
		
		internal EventLogStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_objName = new DynamicText(xmlStep, "name");
			m_objSource = new DynamicText(xmlStep, "source");
		}
		
		internal EventLogEntryType Type 
		{
			get 
			{
				return m_eType;
			}
			set 
			{
				m_eType = value;
			}
		}
		
		protected internal virtual string GetMessage(JobContext objContext)
		{
			return GetContent(objContext);
		}

		internal override bool Run(JobContext objContext)
		{
			try
			{
				string strMessage = GetMessage(objContext);
				// An empty message writes nothing.
				if (strMessage != "")
				{
					string strName = m_objName.GetValue(objContext);
					string strSource = m_objSource.GetValue(objContext);
					WriteMessage(strName, strSource, strMessage, Type);
				}
			}
			catch (Exception)
			{
			}

			return base.Run (objContext);
		}
		
		internal static void WriteMessage(string strName, string strSource, string strMessage, System.Diagnostics.EventLogEntryType eType)
		{
			// Both a log name and a source are needed. If either is empty, or any part of the
			// write fails, the message goes to Dispatcher.Instance.WriteEventLog instead; the
			// return inside the try skips that fallback only after a successful write.
			if (strName != "" && strSource != "")
			{
				EventLog objLog = null;
				try
				{
					// A missing source is registered against the configured log before the log is
					// opened.
					if (!EventLog.SourceExists(strSource))
						EventLog.CreateEventSource(strSource, strName);

					objLog = new EventLog(strName);
					if (strSource != "")
						objLog.Source = strSource;

					objLog.WriteEntry(strMessage, eType);
					return;
				}
				catch
				{
				}
				finally
				{
					if (objLog != null)
						objLog.Dispose();
				}
			}

			Dispatcher.Instance.WriteEventLog(strMessage, eType);
		}
	}

	internal class ExceptionEventLogStep : EventLogStep
	{
		private static readonly ExceptionEventLogMessageFactory s_objMessageFactory = new ExceptionEventLogMessageFactory();

		internal ExceptionEventLogStep(XmlNode xmlStep) : base(xmlStep)
		{
		}
		protected internal override string GetMessage(JobContext objContext)
		{
			int nCount = objContext.Inputs.Count;
			// Scans from the last input backwards, so with inputs [text, exA, text, exB] the
			// message describes exB. With no exception the message is empty and nothing is logged.
			for (int i=nCount-1; i>=0; i--)
			{
				object objContent = objContext.Inputs[i];
				if (objContent is Exception)
					return s_objMessageFactory.CreateMessage(objContext, objContent as Exception);
			}
			return "";
		}
		internal override bool Run(JobContext objContext)
		{
			// Type is set before base.Run because EventLogStep.Run passes it to WriteMessage.
			Type = System.Diagnostics.EventLogEntryType.Error;
			return base.Run (objContext);
		}
		
		internal static string CreateMessage(Exception objException)
		{
			// Writes one block per exception, outermost first, then the timestamp, machine, OS and
			// user details once; an exception with one inner exception yields two blocks.
			StringBuilder sb = new StringBuilder("\r\n");
			for(Exception innerException = objException; innerException != null; innerException = innerException.InnerException)
			{
				sb.Append("--------------------------------------------------------------------------------------------\r\n");
				sb.Append("Message:          " + innerException.Message + "\r\n");
				sb.Append("Type:             " + innerException.GetType().ToString() + "\r\n");
				sb.Append("Source:           " + innerException.Source+ "\r\n");
				sb.Append("Stack Trace:      " + innerException.StackTrace + "\r\n\r\n");
			}
			sb.Append("--------------------------------------------------------------------------------------------\r\n");
			sb.Append("Timestamp:        " + DateTime.Now.ToString() + "\r\n"); 
			sb.Append("Machine Name:     " + System.Environment.MachineName + "\r\n");
			sb.Append("OS:               " + System.Environment.OSVersion.ToString() + "\r\n");
			sb.Append("Thread Identity:  " + System.Environment.UserName + "\r\n");
			return sb.ToString();
		}
	}
	
	internal class ExceptionEventLogMessageFactory : CachedExceptionHandler
	{
		internal ExceptionEventLogMessageFactory()
		{
		}
		/// <summary>
		/// The job context is not used; the text depends only on the exception.
		/// </summary>
		protected override string ReallyCreateMessage(JobContext objJobContext, Exception objException)
		{
			return ExceptionEventLogStep.CreateMessage(objException);
		}
	}
}
