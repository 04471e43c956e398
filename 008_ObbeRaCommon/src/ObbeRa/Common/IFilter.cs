namespace ObbeRa.Common
{
	/// <summary>
	/// Tells whether an item passes the filter.
	/// </summary>
	public interface IFilter<T>
	{
		bool Matches(T objCheck);
	}
}
