using System;
using System.Threading;

namespace ObbeRa.Threading
{
	/// <summary>
	/// DoAction runs on thread-pool timer callbacks, first after the start delay and then every
	/// interval, both in milliseconds.
	/// </summary>
	public class TimedTask : Task
	{
        public TimedTask(TimeSpan tsStart, TimeSpan tsInterval)
        {
            // The milliseconds are truncated to int.
            m_iStart = (int)tsStart.TotalMilliseconds;
            m_iInterval = (int)tsInterval.TotalMilliseconds;
        }

        public TimedTask(int iStart, int iInterval)
        {
            m_iStart = iStart;
            m_iInterval = iInterval;
        }

        protected TimedTask()
        {}

        protected int StartTime
        {
            set { m_iStart = value; }
        }

        protected int Interval
        {
            set { m_iInterval = value; }
        }

        public override void Start()
        {
            base.Start();
            // An interval of 0 becomes Timeout.Infinite, so the task runs only once after the start delay.
            m_objTimer = new Timer(new TimerCallback(OnTimer), this, m_iStart, ((m_iInterval == 0) ? (System.Threading.Timeout.Infinite) : (m_iInterval)));
        }

        private void OnTimer(Object state)
        {
            // Callbacks can overlap when DoAction takes longer than the interval.
            DoAction();
        }

        public override void Abort()
        {
            // Stops further callbacks. A callback that is already running carries on.
            Stop();
        }

        public override void Stop()
        {
            base.Stop();
            // Taken from the field in one step, since a timeout (OnTimeout) and a caller may stop
            // at once.
            Timer objTimer = Interlocked.Exchange(ref m_objTimer, null);
            if (objTimer != null)
            {
                // Change(Timeout.Infinite, Timeout.Infinite) stops further callbacks before the timer is disposed.
                objTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                objTimer.Dispose();
            }
        }

        private Timer m_objTimer = null;
        private int m_iStart;
        private int m_iInterval;
	}
}
