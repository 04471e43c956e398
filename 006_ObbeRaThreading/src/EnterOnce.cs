/*
 * Guards a section against being entered twice. Open claims a flag, Close releases it, and
 * CanEnter reports whether the section is free. EnterOnce keeps the flag in a locked ThreadFlag
 * and throws AlreadyEntered on a second Open, while UIEnterOnce uses a plain bool and never
 * throws.
 */
using System;

namespace ObbeRa.Threading
{
	public class EnterOnce : ObbeRa.Common.Openable
	{
		public class AlreadyEntered : Exception {}

		private readonly ThreadFlag m_bEnter = new ThreadFlag();

		public override void Open()
		{
            // nothing fancy here
			if( ! m_bEnter.Set() )
				throw new AlreadyEntered();
		}

		public override void Close()
		{
			m_bEnter.Value = false;
		}

		public bool CanEnter
		{
			get { return ! m_bEnter.Value; }
		}
	}

    public class UIEnterOnce : ObbeRa.Common.Openable
    {
		private bool m_bEnter;

		public override void Open()
		{
            // nothing fancy here
			m_bEnter = true;
		}

		public override void Close()
		{
			m_bEnter = false;
		}

		public bool CanEnter
		{
			get { return ! m_bEnter; }
		}
    }
}
