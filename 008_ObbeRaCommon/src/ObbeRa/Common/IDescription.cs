namespace ObbeRa.Common
{
	/// <summary>
	/// An object that can describe itself in text, e.g. for a status report.
	/// </summary>
	public interface IDescription
	{
		string Description { get; }
	}
}
