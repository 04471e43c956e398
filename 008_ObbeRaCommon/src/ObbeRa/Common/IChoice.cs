namespace ObbeRa.Common
{
	/// <summary>
	/// An (id, caption) pair shown in choice lists.
	/// </summary>
	public interface IChoice
	{
		string  Id  { get; }
		string  Caption  { get; }
	}
}
