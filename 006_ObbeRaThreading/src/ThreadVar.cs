namespace ObbeRa.Threading
{
	/// <summary>
	/// Holds one value behind a ThreadLock. Each get and each set takes the lock on its own, so a
	/// read followed by a write is two separate steps, not one atomic one.
	/// </summary>
	public class ThreadVar<T>
	{
		#region Data
		protected T m_objVar = default( T );

		protected readonly ThreadLock m_objLock = new ThreadLock( 10000 );
		#endregion

		public T Value
		{
			get
			{
                T obj;

				using( m_objLock.Read.Acquire )
					obj = m_objVar;

				return obj;
			}
			set
			{
				using( m_objLock.Write.Acquire )
					m_objVar = value;
			}
		}
	}

	public class ThreadCounter : ThreadVar<int>
	{
		public static implicit operator int( ThreadCounter objCounter )
		{
			return objCounter.Value;
		}

		/// <summary>
		/// The increment runs under the write lock, so concurrent ++ calls do not lose counts. The
		/// same instance is returned, so the variable keeps pointing at the shared counter.
		/// </summary>
		public static ThreadCounter operator ++( ThreadCounter objCounter )
		{
			using( objCounter.m_objLock.Write.Acquire )
				++ objCounter.m_objVar;

			return objCounter;
		}

        public static ThreadCounter operator --(ThreadCounter objCounter)
		{
			using( objCounter.m_objLock.Write.Acquire )
                --objCounter.m_objVar;
    
			return objCounter;
		}
	}

	// defines an object that can only Set() once
    public sealed class ThreadFlag : ThreadVar<bool>
	{
		public ThreadFlag()
		{
			Value = false;
		}

		public static implicit operator bool( ThreadFlag objFlag )
		{
			return objFlag.Value;
		}

		public static bool operator true( ThreadFlag objFlag )
		{
			return objFlag.Value;
		}

		public static bool operator false( ThreadFlag objFlag )
		{
			return ! ( objFlag.Value );
		}

        // return TRUE if not allready set
		public bool Set()
		{
            // this can be called with or without a lock
            // wer'e keeping this lightweight cuz it's counter-intuative,
            // so we'll test it without a write lock first
			using( m_objLock.Read.AcquireUpgradeable )
            {
				// Only the call that turns false into true gets true. Every later call gets false
				// until something sets Value back to false.
				if( m_objVar )
					return false;

                using( m_objLock.Write.Acquire )
                {
				    m_objVar = true;

				    return true;
                }
			}
		}
	}
}
