using Xunit;

namespace ObbeRa.Tests.AutomationServer
{
	/// <summary>
	/// Tests that build a Dispatcher, whose last instance the whole process shares: they run one at
	/// a time, after and apart from all other tests, so that no other test swaps the instance.
	/// </summary>
	[CollectionDefinition("Dispatcher", DisableParallelization = true)]
	public class DispatcherCollection
	{
	}
}
