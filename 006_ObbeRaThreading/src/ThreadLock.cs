using System;
using System.Threading;

using ObbeRa.Common;

namespace ObbeRa.Threading
{
	/// <summary>
	/// Reader/writer lock. Read and Write are Openable sides, so `using( lock.Read.Acquire )` holds
	/// them for a block; Read.AcquireUpgradeable holds a read that may take Write inside it. A side
	/// not had within the timeout throws TimeoutException.
	/// </summary>
	public class ThreadLock
	{
		#region Data
		private readonly ReaderWriterLockSlim  m_objLock = new ReaderWriterLockSlim( LockRecursionPolicy.SupportsRecursion );
		private readonly int  m_iTimeOut;
		private readonly ReadLock   m_objRead;
		private readonly WriteLock  m_objWrite;
		#endregion

		/// <summary>
		/// Waits without limit.
		/// </summary>
		public ThreadLock() : this( Timeout.Infinite )
		{
		}

		/// <summary>
		/// iTimeOut: milliseconds to wait for a side before TimeoutException.
		/// </summary>
		public ThreadLock( int iTimeOut )
		{
			m_iTimeOut = iTimeOut;
			m_objRead = new ReadLock( this );
			m_objWrite = new WriteLock( this );
		}

		public ReadLock  Read  { get { return m_objRead; } }
		public WriteLock  Write  { get { return m_objWrite; } }

		private static void  Check( bool bEntered )
		{
			if ( ! bEntered )
				throw new TimeoutException( "ThreadLock was not had in time." );
		}

		#region Sides
		/// <summary>
		/// Shared side.
		/// </summary>
		public class ReadLock : Openable
		{
			private readonly ThreadLock  m_objOwner;
			private readonly UpgradeableLock  m_objUpgradeable;

			internal ReadLock( ThreadLock objOwner )
			{
				m_objOwner = objOwner;
				m_objUpgradeable = new UpgradeableLock( objOwner );
			}

			public override void  Open()  { Check( m_objOwner.m_objLock.TryEnterReadLock( m_objOwner.m_iTimeOut ) ); }
			public override void  Close()  { m_objOwner.m_objLock.ExitReadLock(); }

			/// <summary>
			/// A read under which Write.Acquire may be taken; one holder at a time.
			/// </summary>
			public Acquire  AcquireUpgradeable  { get { return new Acquire( m_objUpgradeable ); } }
		}

		/// <summary>
		/// Upgradeable read side.
		/// </summary>
		public class UpgradeableLock : Openable
		{
			private readonly ThreadLock  m_objOwner;

			internal UpgradeableLock( ThreadLock objOwner )
			{
				m_objOwner = objOwner;
			}

			public override void  Open()  { Check( m_objOwner.m_objLock.TryEnterUpgradeableReadLock( m_objOwner.m_iTimeOut ) ); }
			public override void  Close()  { m_objOwner.m_objLock.ExitUpgradeableReadLock(); }
		}

		/// <summary>
		/// Exclusive side.
		/// </summary>
		public class WriteLock : Openable
		{
			private readonly ThreadLock  m_objOwner;

			internal WriteLock( ThreadLock objOwner )
			{
				m_objOwner = objOwner;
			}

			public override void  Open()  { Check( m_objOwner.m_objLock.TryEnterWriteLock( m_objOwner.m_iTimeOut ) ); }
			public override void  Close()  { m_objOwner.m_objLock.ExitWriteLock(); }
		}
		#endregion
	}
}
