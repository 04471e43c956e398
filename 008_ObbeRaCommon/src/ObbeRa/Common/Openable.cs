namespace ObbeRa.Common
{
	/// <summary>
	/// Something that is opened on entry to a critical section and closed on the way out.
	/// </summary>
	public abstract class Openable
	{
		public abstract void  Open();
		public abstract void  Close();

		/// <summary>
		/// Opens this object now; the returned Acquire closes it when disposed.
		/// </summary>
		public Acquire  Acquire  { get { return new Acquire( this ); } }
	}
}
