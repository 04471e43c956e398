namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a step that writes the last exception to an event log: the log name and the
	/// event source of EventLogEditor; the exception is the message.
	/// </summary>
	public class EventLogExceptionEditor : EventLogEditor
	{
		public EventLogExceptionEditor()
		{
			ShowMessage = false;
			Text = Properties.Resources.StepName_exceptioneventlog;
		}
	}
}
