using System;

namespace ObbeRa.Common
{
	/// <summary>
	/// Scope guard: opens an Openable when created and closes it when disposed.
	/// </summary>
	public class Acquire : IDisposable
	{
		private Openable  m_objOpenable;

		public Acquire( Openable objOpenable )
		{
			objOpenable.Open();
			m_objOpenable = objOpenable;
		}

		/// <summary>
		/// Closes the object once; later calls do nothing.
		/// </summary>
		public void  Dispose()
		{
			Openable  objOpenable = m_objOpenable;
			m_objOpenable = null;
			if ( objOpenable != null )
				objOpenable.Close();
		}
	}
}
