namespace ObbeRa.Collections
{
	/// <summary>
	/// Holds the place of the collections namespace that the server's files import; the
	/// collections themselves are in ObbeRa.Common and ObbeRa.Threading.
	/// </summary>
	internal static class CollectionsNamespace
	{
	}
}
