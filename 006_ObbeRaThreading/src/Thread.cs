using System;
using System.Threading;

namespace ObbeRa.Threading
{
	/// <summary>
	/// Runs DoAction on its own thread in a loop, sleeping 5 seconds between passes by default.
	/// </summary>
	public class Thread : Task
	{
		public delegate void CompletedEventHandler( Thread objThread );

		public event Thread.CompletedEventHandler Completed;

		private void _OnComplete()
		{
			if( Completed != null )
				try
				{
					// An exception from a handler is wrapped and passed to HandleError instead of
					// escaping on the worker thread.
					Completed( this );
				}
				catch( Exception ex )
				{
					HandleError( new Exception( "Error encountered while handling \"On Completed\" event", ex ) );
				}
		}

		// dis/construction
		//
		public Thread()
		{
            SleepTime = 5000;
		}

        private String m_strName = "";

		// properties
		//
		public override bool RunOnce
		{
			get { return false; }
		}

		public String Name
		{
			get { return m_strName; }
			set 
			{ 
				m_strName = value; 

				if( m_objThread != null )
					m_objThread.Name = m_strName;
			}
		}
	
		// threading
		//
		private System.Threading.Thread m_objThread = null;

		#region Start - Description
		/// <summary>
		/// Starts a new thread and begins the Do() method of the Task
		/// </summary>
		#endregion
		public override void Start()
		{
			base.Start ();

			// A new thread is created on each Start, so the task can run again after it ends.
			m_objThread = new System.Threading.Thread( new ThreadStart( DoAction ) );
			// A name set before this start is given to the new thread.
			if( m_strName != "" )
				m_objThread.Name = m_strName;
			m_objThread.Start();
		}

		#region Abort - Description
		/// <summary>
		/// Forces and immediately abortion of the Task. Any Clean up operations and exception 
		/// handling/reporting are not executed. 
		/// </summary>
		#endregion
		public override void Abort()
		{
			if( m_objThread != null )
				m_objThread.Abort();
		}

		protected override void DoAction()
		{
			base.DoAction();

			// Raised on the worker thread after DoAfter. It is not raised after an abort, because
			// the abort is raised again before this line.
			_OnComplete();
		}
	}
}
