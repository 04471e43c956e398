/*
 * Xunit tests run the ObbeRa.Threading types on real threads through small doubles declared at the
 * top. Counter and Worker subclass Thread, Ticker subclasses TimedTask, Step, Job and Failing
 * subclass ProgressTask, and Errors collects the exceptions reported to it. Each test builds its
 * own objects and temp paths, so no state is shared between tests. Threads are started, then
 * WaitFor polls the fields the doubles update instead of relying on fixed sleeps. The later tests
 * cover file copy and save jobs, progress scaling and the ThreadLock read and write rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ObbeRa.Common;
using ObbeRa.Threading;
using Xunit;

namespace ObbeRa.Tests.Threading
{
	/// <summary>
	/// The jobs of ObbeRa.Threading, then the lock, pool and progress rules they rest on.
	/// </summary>
	public class ThreadingTests
	{
		#region Tasks
		/// <summary>
		/// Counts passes through Do. m_bLeft is set in a finally block so it turns true even when
		/// the sleep is cut short by an exception, which is what the abort check waits on.
		/// </summary>
		class Counter : Thread
		{
			/// <summary>
			/// Volatile because the test thread reads these fields while the worker writes them.
			/// </summary>
			public volatile int  m_iPasses;
			public volatile bool  m_bLeft;
			private readonly bool  m_bOnce;
			private readonly int  m_iWork;
			public Counter( bool bOnce, int iWork )  { m_bOnce = bOnce;  m_iWork = iWork;  SleepTime = 5; }
			public override bool  RunOnce  { get { return m_bOnce; } }
			public override void  Do()
			{
				m_iPasses++;
				try { System.Threading.Thread.Sleep( m_iWork ); }
				finally { m_bLeft = true; }
			}
		}

		class Step : ProgressTask
		{
			public Step() : base( 1 ) {}
		}

		/// <summary>
		/// All Workers in a test share the two counters and the one-element array. m_iNow counts
		/// workers inside Do at the same moment, and the peak of that count lands in m_aMax[0], so
		/// a throttle limit of 2 that let a third worker through would leave a peak of 3.
		/// </summary>
		class Worker : Thread
		{
			public ThreadCounter  m_iNow, m_iDone;
			public readonly int []  m_aMax;
			public Worker( ThreadCounter iNow, ThreadCounter iDone, int [] aMax )  { m_iNow = iNow;  m_iDone = iDone;  m_aMax = aMax; }
			public override bool  RunOnce  { get { return true; } }
			public override void  Do()
			{
				m_iNow++;
				// The update is locked on the shared array so that two workers cannot each read
				// the old peak and overwrite each other's result.
				lock( m_aMax )  m_aMax[ 0 ] = Math.Max( m_aMax[ 0 ], m_iNow );
				// The 50 ms pause keeps workers overlapping, so any run above the limit shows up
				// in the peak.
				System.Threading.Thread.Sleep( 50 );
				m_iNow--;
				m_iDone++;
			}
		}

		class Ticker : TimedTask
		{
			public volatile int  m_iTicks;
			public Ticker() : base( 0, 20 ) {}
			public override void  Do()  { m_iTicks++; }
		}

		class Errors : IErrorHandler
		{
			public readonly List<Exception>  m_aErrors = new List<Exception>();
			public void  HandleError( Exception e )  { lock( m_aErrors ) m_aErrors.Add( e ); }
		}

		class Job : ProgressTask
		{
			public readonly List<string>  m_aReports = new List<string>();
			public Job() : base( 1 ) {}
			/// <summary>
			/// Each report is stored as "text=progress", so tests compare the exact sequence; a
			/// double of 20 formats as "20".
			/// </summary>
			public override void  UpdateProgress( string strText, double dProgress )  { m_aReports.Add( strText + "=" + dProgress ); }
		}

		class Failing : ProgressTask
		{
			public Failing() : base( 1 ) {}
			public override void  Do()  { throw new InvalidOperationException( "broken" ); }
		}

		/// <summary>
		/// Polls every 10 ms until the condition holds or the deadline passes, then evaluates it
		/// once more, so a condition that turns true right at the deadline still counts.
		/// </summary>
		static bool  WaitFor( Func<bool> fnDone, int iMilliseconds )
		{
			DateTime  dtEnd = DateTime.Now.AddMilliseconds( iMilliseconds );
			while ( ! fnDone() && DateTime.Now < dtEnd )
				System.Threading.Thread.Sleep( 10 );
			return fnDone();
		}
		#endregion

		#region Jobs
		[Fact]
		public void  ThreadLoopsUntilStoppedAndOnceRunsOnePass()
		{
			Counter  objLoop = new Counter( false, 0 );
			objLoop.Start();
			Assert.True( WaitFor( () => objLoop.m_iPasses > 2, 5000 ) );
			// The pass count is taken after StopWait and compared again 50 ms later, which shows
			// the loop has ended rather than merely slowed.
			objLoop.StopWait();
			int  iPasses = objLoop.m_iPasses;
			System.Threading.Thread.Sleep( 50 );
			Assert.False( objLoop.Running );
			Assert.Equal( iPasses, objLoop.m_iPasses );

			Counter  objOnce = new Counter( true, 0 );
			objOnce.Start();
			objOnce.Wait();
			Assert.Equal( 1, objOnce.m_iPasses );
		}

		[Fact]
		public void  TimeoutAbortsTheWorkAndReportsToTheErrorHandler()
		{
			Errors  objErrors = new Errors();
			Counter  objSlow = new Counter( true, 20000 );
			// A Timeout of 1 against a 20000 ms sleep; the test expects Wait to return within 5 s
			// and the timeout to reach the handler.
			objSlow.Timeout = 1;
			objSlow.ErrorHandler = objErrors;
			DateTime  dtStart = DateTime.Now;
			objSlow.Start();
			objSlow.Wait();
			Assert.True( ( DateTime.Now - dtStart ).TotalSeconds < 5 );
			// The error may be reported after Wait returns, hence the poll.
			Assert.True( WaitFor( () => objErrors.m_aErrors.Count > 0, 2000 ) );
			Assert.IsType<TimeoutException>( objErrors.m_aErrors[ 0 ] );
		}

		[Fact]
		public void  TimedTaskTicksUntilStopped()
		{
			Ticker  objTicker = new Ticker();
			objTicker.Start();
			Assert.True( WaitFor( () => objTicker.m_iTicks >= 3, 5000 ) );
			objTicker.Stop();
			// The 60 ms pause lets any tick already in progress finish before the count is read;
			// no new ticks may then appear in the next 100 ms.
			System.Threading.Thread.Sleep( 60 );
			int  iTicks = objTicker.m_iTicks;
			System.Threading.Thread.Sleep( 100 );
			Assert.Equal( iTicks, objTicker.m_iTicks );
		}

		[Fact]
		public void  TaskPoolStartsStopsWaitsAndAborts()
		{
			TaskPool  objPool = new TaskPool();
			for( int  i = 0;  i < 3;  i++ )
				objPool.Add( new Counter( false, 0 ) );
			objPool.StartAll();
			System.Threading.Thread.Sleep( 50 );
			objPool.StopAll();
			objPool.WaitAll( 5000 );
			// Finished threads take themselves out of the pool.
			Assert.True( WaitFor( () => objPool.Count == 0, 2000 ) );

			Counter  objStuck = new Counter( true, 60000 );
			objPool.Add( objStuck );
			objPool.StartAll();
			Assert.True( WaitFor( () => objStuck.Running, 2000 ) );
			// WaitAll is expected to throw TimeoutException rather than block while a 60 s job is
			// running.
			Assert.Throws<TimeoutException>( () => objPool.WaitAll( 200 ) );
			objPool.AbortAll();
			// m_bLeft shows that Do was left through its finally block after the abort.
			Assert.True( WaitFor( () => objStuck.m_bLeft, 2000 ) );
		}

		[Fact]
		public void  ThrottledPoolRunsAtMostNAndFinishesAllQueued()
		{
			ThreadCounter  iNow = new ThreadCounter(), iDone = new ThreadCounter();
			int []  aMax = new int[ 1 ];
			// With true, added workers start without StartAll; the next test shows false holding
			// them in the queue.
			ThrottledThreadPool  objPool = new ThrottledThreadPool( 2, true );
			for( int  i = 0;  i < 6;  i++ )
				objPool.Add( new Worker( iNow, iDone, aMax ) );
			objPool.WaitAll( 10000 );
			Assert.True( WaitFor( () => iDone == 6, 2000 ) );
			// Six 50 ms workers under a limit of 2 must reach a peak of exactly 2, which shows
			// both the cap and that two really ran at once.
			Assert.Equal( 2, aMax[ 0 ] );
			Assert.Equal( 0, objPool.WaitListCount );
		}

		[Fact]
		public void  ThrottledPoolStoppedQueuesUntilStartAll()
		{
			ThreadCounter  iNow = new ThreadCounter(), iDone = new ThreadCounter();
			ThrottledThreadPool  objPool = new ThrottledThreadPool( 2, false );
			objPool.Add( new Worker( iNow, iDone, new int[ 1 ] ) );
			// After 100 ms the worker still waits in the queue and nothing has finished, so a
			// stopped pool starts nothing on Add.
			System.Threading.Thread.Sleep( 100 );
			Assert.Equal( 1, objPool.WaitListCount );
			Assert.Equal( 0, (int)iDone );
			objPool.StartAll();
			Assert.True( WaitFor( () => iDone == 1, 5000 ) );
		}

		[Fact]
		public void  ThreadedCollectionsCountersAndFlagUnderConcurrentUse()
		{
			ThreadedList<int>  aList = new ThreadedList<int>();
			ThreadedDictionary<int, int>  aDictionary = new ThreadedDictionary<int, int>();
			ThreadedQueue<int>  aQueue = new ThreadedQueue<int>();
			ThreadCounter  iCounter = new ThreadCounter(), iWinners = new ThreadCounter();
			ThreadFlag  bFlag = new ThreadFlag();
			List<System.Threading.Thread>  aThreads = new List<System.Threading.Thread>();
			for( int  t = 0;  t < 4;  t++ )
			{
				// Keys for thread t are t*500 to t*500+499, so the four threads never add the same
				// dictionary key. The list and queue take duplicate values without trouble.
				int  iBase = t * 500;
				aThreads.Add( new System.Threading.Thread( () =>
				{
					// Set is expected to return true only for the one caller that flips the flag,
					// so iWinners must end at 1.
					if ( bFlag.Set() )
						iWinners++;
					for( int  i = 0;  i < 500;  i++ )
					{
						aList.Add( i );
						aDictionary.Add( iBase + i, i );
						aQueue.Enqueue( i );
						iCounter++;
					}
				} ) );
			}
			aThreads.ForEach( t => t.Start() );
			aThreads.ForEach( t => t.Join() );
			// 4 threads × 500 items = 2000 in each collection and in the counter.
			Assert.Equal( 2000, aList.Count );
			Assert.Equal( 2000, aDictionary.Count );
			Assert.Equal( 2000, aQueue.Count );
			Assert.Equal( 2000, (int)iCounter );
			Assert.Equal( 1, (int)iWinners );
			Assert.True( bFlag );
			// Set on a flag that is already set returns false; once Value is reset to false, Set
			// succeeds again.
			Assert.False( bFlag.Set() );
			bFlag.Value = false;
			Assert.True( bFlag.Set() );
		}

		[Fact]
		public void  EnterOnceRefusesASecondEntryUntilClosed()
		{
			EnterOnce  objEnter = new EnterOnce();
			using( objEnter.Acquire )
			{
				Assert.False( objEnter.CanEnter );
				// A second entry throws AlreadyEntered instead of blocking.
				Assert.Throws<EnterOnce.AlreadyEntered>( () => { using( objEnter.Acquire ) {} } );
			}
			Assert.True( objEnter.CanEnter );
			using( objEnter.Acquire ) {}

			UIEnterOnce  objUI = new UIEnterOnce();
			using( new Acquire( objUI ) )
			{
				Assert.False( objUI.CanEnter );
				// Unlike EnterOnce, a nested entry on UIEnterOnce does not throw, and CanEnter is
				// true again once the outer block closes.
				using( new Acquire( objUI ) ) {}
			}
			Assert.True( objUI.CanEnter );
		}

		[Fact]
		public void  CopyFolderTreeCopiesFilesAndReportsShares()
		{
			// A Guid in the folder name keeps runs apart; the whole tree is removed in the finally
			// block.
			string  strRoot = Path.Combine( Path.GetTempPath(), "ObbeRaTests006" + Guid.NewGuid().ToString( "N" ) );
			string  strSource = Path.Combine( strRoot, "src" ), strDest = Path.Combine( strRoot, "dst" );
			Directory.CreateDirectory( strSource );
			Directory.CreateDirectory( strDest );
			File.WriteAllText( Path.Combine( strSource, "a.txt" ), "a" );
			try
			{
				Job  objJob = new Job();
				// Three sub tasks with a 25 % share each. The second throws, so the third, which
				// would copy into strRoot, must never run.
				foreach( ProgressTask objSub in new ProgressTask [] { new CopyFolder( strSource, strDest, true ), new Failing(), new CopyFolder( strSource, strRoot, true ) } )
				{
					objSub.ParentTask = objJob;
					objSub.PercentOfParent = 25;
					objJob.SubTasks.Add( objSub );
				}
				// A failing sub task cancels the rest and the top task does not throw; only the
				// copy that ran through to base.Do reports its share.
				objJob.Do();
				Assert.Equal( "a", File.ReadAllText( Path.Combine( strDest, "a.txt" ) ) );
				Assert.False( File.Exists( Path.Combine( strRoot, "a.txt" ) ) );
				Assert.True( objJob.Cancel );
				// 25 is the share of the first copy alone.
				Assert.Equal( 25, objJob.SubTasksComplete );

				// A copy from a missing folder fails the same way.
				Job  objMissing = new Job();
				CopyFolder  objCopy = new CopyFolder( Path.Combine( strRoot, "none" ), strDest, true );
				objCopy.ParentTask = objMissing;
				objCopy.PercentOfParent = 25;
				objMissing.SubTasks.Add( objCopy );
				objMissing.Do();
				Assert.True( objMissing.Cancel );
				// The failed copy adds no share.
				Assert.Equal( 0, objMissing.SubTasksComplete );
			}
			finally
			{
				Directory.Delete( strRoot, true );
			}
		}

		[Fact]
		public void  FileSaveThreadWritesTheFile()
		{
			string  strFile = Path.Combine( Path.GetTempPath(), "ObbeRaTests006" + Guid.NewGuid().ToString( "N" ) + ".txt" );
			FileSaveThread  objSave = new FileSaveThread( "saved", strFile );
			objSave.Start();
			objSave.Wait();
			Assert.Equal( "saved", File.ReadAllText( strFile ) );
			File.Delete( strFile );

			// A target that stays unwritable (here a folder) is given up on and reported; the
			// two minute window is cut short.
			Errors  objErrors = new Errors();
			FileSaveThread  objFailing = new FileSaveThread( "saved", Path.GetTempPath() );
			// Reflection shortens the private m_tsMaxTry to 200 ms. If that field is renamed,
			// GetField returns null and SetValue throws a NullReferenceException.
			typeof( FileSaveThread ).GetField( "m_tsMaxTry", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance ).SetValue( objFailing, TimeSpan.FromMilliseconds( 200 ) );
			objFailing.ErrorHandler = objErrors;
			objFailing.Start();
			objFailing.Wait();
			Assert.Single( objErrors.m_aErrors );
			// The reported error wraps the underlying failure as its InnerException.
			Assert.NotNull( objErrors.m_aErrors[ 0 ].InnerException );
		}
		#endregion

		#region Rules
		[Fact]
		public void  ProgressStepsScaleIntoTheParentShare()
		{
			Job  objJob = new Job();
			Step  objSub = new Step();
			// Two steps into a 40 % share: step 1 reports 1/2 × 40 = 20, step 2 reports 40, and a
			// third step stays capped at 40.
			objSub.NumSteps = 2;
			objSub.ParentTask = objJob;
			objSub.PercentOfParent = 40;
			objSub.UpdateStep( "one" );
			objSub.UpdateStep( "two" );
			objSub.UpdateStep( "three" );
			Assert.Equal( new [] { "one=20", "two=40", "three=40" }, objJob.m_aReports );
		}

		[Fact]
		public void  ThreadLockSharesReadsExcludesWritesAndTimesOut()
		{
			ThreadLock  objLock = new ThreadLock( 100 );
			Exception  exRead = null, exWrite = null;
			using( objLock.Read.Acquire )
			{
				// A second thread is needed because the lock is held per thread. It joins inside
				// the using block, so the first read stays held the whole time: a second read is
				// shared, while the write waits and times out.
				System.Threading.Thread  objOther = new System.Threading.Thread( () =>
				{
					try { using( objLock.Read.Acquire ) {} } catch( Exception e ) { exRead = e; }
					try { using( objLock.Write.Acquire ) {} } catch( Exception e ) { exWrite = e; }
				} );
				objOther.Start();
				objOther.Join();
			}
			Assert.Null( exRead );
			Assert.IsType<TimeoutException>( exWrite );
			// Write is had inside an upgradeable read, and the lock is free afterwards.
			using( objLock.Read.AcquireUpgradeable )
			using( objLock.Write.Acquire ) {}
			// A plain write succeeds here, which shows the upgradeable read and the nested write
			// were both released.
			using( objLock.Write.Acquire ) {}
		}
		#endregion
	}
}
