namespace ObbeRa.AutomationConsole.Common
{
	/// <summary>
	/// Holds the namespace that DropEditor, MSMQEditor and ParamsEditor import; none of them uses
	/// a name from it.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
