namespace ObbeRa.Common
{
	/// <summary>
	/// An item that can be held in a keyed collection; the collection picks which key (i) it uses.
	/// </summary>
	public interface IDictionaryEntry<K>
	{
		K  Key( int i );
	}
}
