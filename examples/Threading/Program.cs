/*
 * Console program that exercises ObbeRa.Threading one feature at a time and prints one line per
 * feature: looping and run-once threads, a timeout, a timed task, task pools, a throttled pool,
 * threaded collections and counters fed by four raw threads, ThreadVar, enter-once guards, a
 * progress-task tree that copies files, and a background file save. Each section waits, joins or
 * sleeps before it prints, so the values come from work that has stopped or is meant to have
 * stopped. The sections share only the console and Worker's static counters. Files go under a
 * folder in the temp path, which is deleted first if it exists.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ObbeRa.Common;
using ObbeRa.Threading;

namespace ObbeRa.Examples.Threading
{
	/// <summary>
	/// Runs each job of ObbeRa.Threading once and prints what came back.
	/// </summary>
	class Program
	{
		#region Tasks used below
		/// <summary>Counts its passes; sleeps iWork ms in each.</summary>
		class Counter : Thread
		{
			/// <summary>
			/// Incremented on the task's thread and read by Main only after Wait or StopWait.
			/// </summary>
			public int  m_iPasses;
			/// <summary>
			/// Volatile because it is written on the task's thread and read by Main without a lock.
			/// It is set in finally, so it turns true even when the sleep ends in an exception or
			/// an abort.
			/// </summary>
			public volatile bool  m_bLeft;
			private readonly int  m_iWork;
			private readonly bool  m_bOnce;
			public Counter( bool bOnce, int iWork )  { m_bOnce = bOnce;  m_iWork = iWork;  SleepTime = 10; }
			public override bool  RunOnce  { get { return m_bOnce; } }
			public override void  Do()
			{
				m_iPasses++;
				try { System.Threading.Thread.Sleep( m_iWork ); }
				finally { m_bLeft = true; }
			}
		}

		/// <summary>Keeps the highest number of its kind running at once.</summary>
		class Worker : Counter
		{
			/// <summary>
			/// s_iNow and s_iDone use ThreadCounter's ++ and --. s_iMax is a plain int updated
			/// under a lock on typeof(Worker), because Math.Max followed by a store is not atomic.
			/// </summary>
			public static ThreadCounter  s_iNow = new ThreadCounter();
			public static int  s_iMax;
			public static ThreadCounter  s_iDone = new ThreadCounter();
			public Worker() : base( true, 0 ) {}
			public override void  Do()
			{
				s_iNow++;
				lock( typeof( Worker ) )  s_iMax = Math.Max( s_iMax, s_iNow );
				// The 100 ms sleep keeps each worker running long enough to overlap with others,
				// so s_iMax reflects how many the pool allowed at once.
				System.Threading.Thread.Sleep( 100 );
				s_iNow--;
				s_iDone++;
			}
		}

		class Ticker : TimedTask
		{
			public int  m_iTicks;
			public Ticker() : base( 0, 50 ) {}
			public override void  Do()  { m_iTicks++; }
		}

		class Errors : IErrorHandler
		{
			public readonly List<Exception>  m_aErrors = new List<Exception>();
			/// <summary>
			/// Locks the list so that reports arriving from several threads cannot corrupt it.
			/// </summary>
			public void  HandleError( Exception e )  { lock( m_aErrors ) m_aErrors.Add( e ); }
		}

		class Job : ProgressTask
		{
			public readonly List<string>  m_aReports = new List<string>();
			public Job() : base( 1 ) {}
			/// <summary>
			/// Logs each report as its text followed by the progress value.
			/// </summary>
			public override void  UpdateProgress( string strText, double dProgress )  { m_aReports.Add( strText + " " + dProgress ); }
		}
		#endregion

		static void  Main( string [] args )
		{
			// Run work on its own thread in a loop, then stop it; then once.
			Counter  objLoop = new Counter( false, 0 );
			objLoop.Start();
			System.Threading.Thread.Sleep( 200 );
			// Stops the loop after about 200 ms; the print shows the number of passes and whether
			// Running is still true.
			objLoop.StopWait();
			Console.WriteLine( "Thread loop: {0} passes, running after StopWait: {1}", objLoop.m_iPasses, objLoop.Running );
			Counter  objOnce = new Counter( true, 0 );
			objOnce.Start();
			objOnce.Wait();
			Console.WriteLine( "Thread once: {0} pass", objOnce.m_iPasses );

			// A Timeout aborts the work and reports to the error handler.
			Errors  objErrors = new Errors();
			Counter  objSlow = new Counter( true, 5000 );
			// A Timeout of 1 against 5000 ms of work; the elapsed seconds printed show how soon
			// the task ended.
			objSlow.Timeout = 1;
			objSlow.ErrorHandler = objErrors;
			DateTime  dtStart = DateTime.Now;
			objSlow.Start();
			objSlow.Wait();
			// An extra 100 ms pause before the error list is read.
			System.Threading.Thread.Sleep( 100 );
			Console.WriteLine( "Timeout: stopped after {0:0.0} s, handler got {1}", ( DateTime.Now - dtStart ).TotalSeconds, objErrors.m_aErrors.Count > 0 ? objErrors.m_aErrors[ 0 ].GetType().Name : "nothing" );

			// Timed task.
			Ticker  objTicker = new Ticker();
			objTicker.Start();
			System.Threading.Thread.Sleep( 330 );
			// Stop comes before the tick count is read.
			objTicker.Stop();
			Console.WriteLine( "TimedTask: {0} ticks in 330 ms", objTicker.m_iTicks );

			// Task pool: start, stop, wait; abort.
			TaskPool  objPool = new TaskPool();
			for( int  i = 0;  i < 3;  i++ )
				objPool.Add( new Counter( false, 0 ) );
			objPool.StartAll();
			System.Threading.Thread.Sleep( 100 );
			objPool.StopAll();
			// Waits at most 5000 ms, then pauses another 100 ms before Count is read.
			objPool.WaitAll( 5000 );
			System.Threading.Thread.Sleep( 100 );
			Console.WriteLine( "TaskPool: after StopAll/WaitAll {0} left in pool", objPool.Count );
			TaskPool  objAbortPool = new TaskPool();
			Counter  objStuck = new Counter( true, 60000 );
			objAbortPool.Add( objStuck );
			objAbortPool.StartAll();
			System.Threading.Thread.Sleep( 100 );
			objAbortPool.AbortAll();
			System.Threading.Thread.Sleep( 200 );
			// The 300 printed is a constant (the 100 ms and 200 ms sleeps added together), not a
			// measured time. m_bLeft shows whether the stuck task's finally has run.
			Console.WriteLine( "TaskPool: AbortAll ended a 60 s task after {0} ms: {1}", 300, objStuck.m_bLeft );

			// Throttled pool: at most 2 at once, all queued tasks finish.
			ThrottledThreadPool  objThrottled = new ThrottledThreadPool( 2, true );
			for( int  i = 0;  i < 6;  i++ )
				objThrottled.Add( new Worker() );
			// Six workers go into a pool limited to 2, and WaitAll gives them up to 10 seconds to
			// finish.
			objThrottled.WaitAll( 10000 );
			Console.WriteLine( "ThrottledThreadPool(2): {0} done, at most {1} at once", (int)Worker.s_iDone, Worker.s_iMax );

			// Threaded collections and counters under concurrent use.
			ThreadedList<int>  aList = new ThreadedList<int>();
			ThreadedDictionary<int, int>  aDictionary = new ThreadedDictionary<int, int>();
			ThreadedQueue<int>  aQueue = new ThreadedQueue<int>();
			ThreadCounter  iCounter = new ThreadCounter();
			ThreadFlag  bFlag = new ThreadFlag();
			ThreadCounter  iWinners = new ThreadCounter();
			List<System.Threading.Thread>  aThreads = new List<System.Threading.Thread>();
			for( int  t = 0;  t < 4;  t++ )
			{
				// Each thread owns a key range: thread 2 adds keys 2000 to 2999, so the dictionary
				// keys never collide. The list and queue take values 0 to 999 from every thread,
				// 4000 in all, with repeats.
				int  iBase = t * 1000;
				// The lambda captures iBase, which is declared inside the loop, so each thread
				// keeps its own value; the for variable t is one shared variable and would keep
				// changing.
				System.Threading.Thread objThread = new System.Threading.Thread( () =>
				{
					// iWinners counts the threads for which Set returned true.
					if ( bFlag.Set() )
						iWinners++;
					for( int  i = 0;  i < 1000;  i++ )
					{
						aList.Add( i );
						aDictionary.Add( iBase + i, i );
						aQueue.Enqueue( i );
						iCounter++;
					}
				} );
				aThreads.Add( objThread );
				objThread.Start();
			}
			// Joins every thread before reading the counts.
			foreach( System.Threading.Thread objThread in aThreads )
				objThread.Join();
			Console.WriteLine( "Threaded: list {0}, dictionary {1}, queue {2}, counter {3}, flag winners {4}", aList.Count, aDictionary.Count, aQueue.Count, (int)iCounter, (int)iWinners );
			ThreadVar<string>  strVar = new ThreadVar<string>();
			// Set and read on the same thread.
			strVar.Value = "set";
			Console.WriteLine( "ThreadVar: {0}", strVar.Value );

			// Enter once.
			EnterOnce  objEnter = new EnterOnce();
			using( objEnter.Acquire )
			{
				try
				{
					// A nested Acquire on the same thread; whichever message prints shows whether
					// the second entry was let in or refused.
					using( objEnter.Acquire ) {}
					Console.WriteLine( "EnterOnce: second entry let in" );
				}
				catch( EnterOnce.AlreadyEntered )
				{
					Console.WriteLine( "EnterOnce: second entry refused" );
				}
			}
			UIEnterOnce  objUIEnter = new UIEnterOnce();
			bool  bInside;
			// CanEnter is read once while the Acquire is held and once after it is disposed.
			using( new Acquire( objUIEnter ) )
				bInside = objUIEnter.CanEnter;
			Console.WriteLine( "UIEnterOnce: CanEnter inside {0}, after {1}", bInside, objUIEnter.CanEnter );

			// Progress task tree copying two folders.
			string  strRoot = Path.Combine( Path.GetTempPath(), "ThreadingExample" );
			// Starts from an empty folder each run, so old files cannot affect the count printed
			// later.
			if ( Directory.Exists( strRoot ) )
				Directory.Delete( strRoot, true );
			string  strSource = Path.Combine( strRoot, "src" ), strDest = Path.Combine( strRoot, "dst" );
			Directory.CreateDirectory( strSource );
			Directory.CreateDirectory( strDest );
			File.WriteAllText( Path.Combine( strSource, "a.txt" ), "a" );
			File.WriteAllText( Path.Combine( strSource, "b.txt" ), "b" );
			Job  objJob = new Job();
			// Two CopyFolder subtasks copy the same source into the same dst, each worth 50
			// percent of the parent, so the two shares add up to 100.
			foreach( string strTo in new string [] { strDest, strDest } )
			{
				CopyFolder  objCopy = new CopyFolder( strSource, strTo, true );
				objCopy.ParentTask = objJob;
				objCopy.PercentOfParent = 50;
				objJob.SubTasks.Add( objCopy );
			}
			// Do runs on this thread, so the copies are complete when the next line counts the
			// files.
			objJob.Do();
			Console.WriteLine( "CopyFolder: {0} files in dst, parent {1}% complete", Directory.GetFiles( strDest ).Length, objJob.SubTasksComplete );

			// Background file save.
			string  strFile = Path.Combine( strRoot, "saved.txt" );
			FileSaveThread  objSave = new FileSaveThread( "saved text", strFile );
			objSave.Start();
			// Waits for the save thread before the file is read back.
			objSave.Wait();
			Console.WriteLine( "FileSaveThread: wrote \"{0}\"", File.ReadAllText( strFile ) );
		}
	}
}
