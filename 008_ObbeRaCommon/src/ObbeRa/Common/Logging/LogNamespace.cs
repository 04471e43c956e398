namespace ObbeRa.Common.Logging
{
	/// <summary>
	/// Holds the place of the logging namespace that the server's files import; the log itself is
	/// ObbeRa.Common.IEventLog.
	/// </summary>
	internal static class LogNamespace
	{
	}
}
