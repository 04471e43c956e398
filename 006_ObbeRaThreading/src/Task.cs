/*
 * Base run loop for background work. A subclass's Start arranges for DoAction to run. DoAction
 * sets Running and Started, calls DoStart, then calls Do once or repeatedly until Stop, sleeping
 * SleepTime ms between passes, then clears Running and calls DoAfter. Each pass can be guarded by
 * a timer that fires OnTimeout on another thread. The flags and counters are locked ThreadFlag and
 * ThreadCounter objects because the caller, the task thread and the timer thread all touch them.
 * Errors go to ErrorHandler if one is set.
 */
using System;
using System.Threading;

namespace ObbeRa.Threading
{
	public abstract class Task : ObbeRa.Common.UniquelyIdentifiable, IDisposable
	{
		// dis/construction
		//
		public Task()
		{
			m_bRunning.Value = false;
			m_bStop.Value = false;
		}

		private readonly ThreadFlag	m_bRunning	= new ThreadFlag();
		private readonly ThreadFlag m_bStarted = new ThreadFlag();
		private readonly ThreadFlag	m_bStop		= new ThreadFlag();

        private readonly ThreadCounter m_iSleep = new ThreadCounter();
        private readonly ThreadCounter m_iTimeout = new ThreadCounter();

		private ObbeRa.Common.IErrorHandler m_objErrorHandler = null;
        private Timer m_objTimeoutTimer = null;

        public abstract void Abort();

		public virtual void Dispose()
		{
		}

		public ObbeRa.Common.IErrorHandler ErrorHandler
		{
			get { return m_objErrorHandler; }
			set	{ m_objErrorHandler = value; }
		}
	
		/// <summary>
		/// Clears all three flags so the task can be started again. After this, Wait spins until
		/// DoAction sets Started.
		/// </summary>
		public virtual void Start()
		{
			m_bRunning.Value = false;
			m_bStop.Value = false;
            m_bStarted.Value = false;
		}

		public virtual void Stop()
		{
			m_bStop.Value = true;
		}

		/// <summary>
		/// Milliseconds, passed in pieces to Thread.Sleep between loop passes.
		/// </summary>
		protected int SleepTime
		{
			get { return m_iSleep; }
			set { m_iSleep.Value = value; }
		}

        /// <summary>
        /// Seconds per pass; 0 or less means no timeout timer is created.
        /// </summary>
        public int Timeout
		{
			get { return m_iTimeout; }
			set { m_iTimeout.Value = value; }
		}

		/// <summary>
		/// When true, DoAction calls Do once instead of looping until Stopped.
		/// </summary>
		public virtual bool RunOnce
		{
			get { return true; }
		}

		public void StopWait()
		{
			Stop();
			Wait();
		}

        /// <summary>
        /// Polls every 10 ms, first until DoAction has set Started and then until Running clears.
        /// Because of this, a call made before the task's thread gets going does not return at
        /// once. If DoAction never runs, this does not return.
        /// </summary>
        public virtual void Wait()
        {
            while (Started == false)
                System.Threading.Thread.Sleep( 10 );

            while (Running)
                System.Threading.Thread.Sleep( 10 );
        }

        /// <summary>
        /// Runs on the timer thread. After Stop it gives the current pass 100 ms to finish before
        /// calling Abort and clearing Running itself. It reports a TimeoutException whether or not
        /// the abort was needed.
        /// </summary>
        private void OnTimeout(Object state)
        {
            StopTimeout();
            Stop();
            System.Threading.Thread.Sleep(100);
            if (Running)
            {
                Abort();
                m_bRunning.Value = false;
            }
            HandleError(new System.TimeoutException());
        }

        private void StartTimeout()
        {
            if (m_iTimeout > 0)
            {
                // One-shot timer with period 0. For example, Timeout 5 fires once after 5*1000+100
                // = 5100 ms.
                m_objTimeoutTimer = new Timer(new TimerCallback(OnTimeout), this, ((int)m_iTimeout) * 1000 + 100, 0);
            }
        }

        private void StopTimeout()
        {
            // The timer is taken from the field in one step, since the timer thread (OnTimeout)
            // and the task thread may both stop it at once.
            Timer objTimer = Interlocked.Exchange(ref m_objTimeoutTimer, null);
            if (objTimer != null)
            {
                try
                {
                    objTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                }
                catch
                {}
                objTimer.Dispose();
            }
        }

		protected virtual void DoAction()
		{
            // Started is set together with Running so the first loop in Wait can end.
            m_bRunning.Value = true;
            m_bStarted.Value = true;

            try
            {
                DoStart();

                // for the most common case, don't enter a loop
				if( RunOnce )
                {
                    // In run-once mode the timer stays armed after Do and is stopped in the
                    // finally block.
                    StartTimeout();
                    Do();
                }
				else
					while( ! Stopped )
                    {
                        StartTimeout();
                        Do();
                        StopTimeout();

                        if (Stopped)
                            break;

                        // Sleep is split into whole seconds so Stop is noticed within about a
                        // second. SleepTime 2500 gives two 1000 ms chunks, 2000 ms in all.
                        // SleepTime 400 gives one 400 ms chunk.
                        if ((int)m_iSleep != 0)
                        {
                            #region Break up sleep time into little chucks
                            // so stop can happen really fast
                            // but avoid overhead of sleeping alot

                            int iSleep      = m_iSleep,
                                iChunk      = ( iSleep >= 1000 ) ? 1000 : iSleep,
                                nIntervals  = ( iSleep >= 1000 ) ? ( iSleep / 1000 ) : 1;

                            for( int j = 0; j < nIntervals; ++j )
                            {
                                if( Stopped )
                                    break;

                                System.Threading.Thread.Sleep( iChunk );
                            }
                            #endregion
                        }
                    }
			}
            catch (System.Threading.ThreadAbortException)
            {
                // just gobble this up for now
                // the recipient should know what to do
            }
			catch( Exception ex )
			{
                // The timer is stopped before the handler runs, so a timeout cannot fire while the
                // error is being reported.
                StopTimeout();

				HandleError( ex );
            }
            finally
            {
                StopTimeout();
            }
			
			// Running clears only after the timer is stopped. DoAfter then runs on the same
			// thread.
			m_bRunning.Value = false;

            DoAfter();
		}

		/// <summary>
		/// Anything the handler throws is swallowed so reporting cannot end the task thread. With
		/// no handler set, the error is dropped.
		/// </summary>
		public virtual void HandleError( Exception ex )
		{
			if( m_objErrorHandler != null )
            {
                try
                {
                    m_objErrorHandler.HandleError(ex);
                }
                catch
                {
                }
            }
		}

		public virtual void DoStart()
		{}

		public virtual void DoAfter()
		{}

		public virtual void Do()
		{}

		public bool Stopped
		{
			get { return m_bStop.Value; }
		}

		public bool Running
		{
			get { return m_bRunning.Value; }
		}

        public bool Started
        {
            get { return m_bStarted.Value; }
        }
	}
}
