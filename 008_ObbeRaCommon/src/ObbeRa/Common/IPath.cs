namespace ObbeRa.Common
{
	/// <summary>
	/// Something that has a file path.
	/// </summary>
	public interface IPath
	{
		string  FullPath  { get; }
	}
}
