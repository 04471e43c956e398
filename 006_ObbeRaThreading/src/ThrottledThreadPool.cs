using System;
using System.Collections.Generic;
using System.Linq;
using ObbeRa.Common;
using System.Threading;

namespace ObbeRa.Threading
{
    /// <summary>
    /// Holds multiple threads with a limit to the number of running threads and a pool of waiting threads waiting to run.  A
    /// bucket of threads, where only a maximum number can run at a time, the rest waiting to become unblocked.  Items are
    /// checked into the internal wait list (thread-safe queue) and then executed when resources allow.
    /// </summary>
    public class ThrottledThreadPool: TaskPool
    {
        public ThrottledThreadPool()
            : this(true)
        {
        }
        public ThrottledThreadPool(int nMaxThreads)
            : this(nMaxThreads, true)
        {
        }
        public ThrottledThreadPool(bool bStart)
            : this(Environment.ProcessorCount * 8, bStart)
        {
        }
        public ThrottledThreadPool(int nMaxThreads, bool bStart)
        {
            //  Since we use a queue inside a pool, we can end up with useless waits if the user sets
            //  a max threads count too high (the OS will never allocate more resources than we have cores),
            //  so we'll limit the maximum # of threads to something sane (64x single core count if we're not
            //  smart enough to figure out when the pool is empty).
            m_nMaxThreads.Value = Math.Min(nMaxThreads, Environment.ProcessorCount * 64);
            //  We do this to enforce initial 'Stopped' event.
            m_bStopped.Value = true;
            if (bStart)
                StartAll();
        }

        /// <summary>
        /// The number of threads that we've started running in the pool (not including tasks themselves).
        /// </summary>
        protected int RunningThreads
        {
            get
            {
                // Only started tasks live in the base list; queued ones sit in the wait list, so
                // Count equals the running slot usage.
                return Count;
            }
        }

        /// <summary>
        /// Number of threads waiting to be started to run.
        /// </summary>
        public int WaitListCount
        {
            get
            {
                return m_aWaitList.Count;
            }
        }

        /// <summary>
        /// A list of threads waiting to be started to run.  Only a snapshot of this list is returned - changes are not reflected in the snapshot.
        /// </summary>
        public IList<Task> WaitList
        {
            get
            {
                // Copying the queue first keeps enumeration off the live queue while other threads
                // enqueue or dequeue.
                IList<ThreadEntry> objList = m_aWaitList.ToList();
                IList<Task> objReturnList = new List<Task>();
                foreach (ThreadEntry objEntry in objList)
                    objReturnList.Add(objEntry.Task);
                return objReturnList;
            }
        }
        /// <summary>
        /// Don't check threads to run if this is set to true.
        /// </summary>
        private readonly ThreadFlag m_bStopped = new ThreadFlag();
        public bool Stopped
        {
            get { return (bool)m_bStopped; }
        }

        public override bool Contains(Task objTask)
        {
            return base.Contains(objTask);
        }

        /// <summary>
        /// Starts new tasks.
        /// </summary>
        /// <param name="objTask"></param>
        protected override void BaseAdd(Task objTask)
        {
            base.BaseAdd(objTask);
            objTask.Start();
        }

        private struct ThreadEntry
        {
            internal Task Task;
            internal DateTime Entered;

            internal ThreadEntry(Task objTask)
            {
                Task = objTask;
                // Entered records the local time of queueing; nothing here reads it.
                Entered = DateTime.Now;
            }
        }
        /// <summary>
        /// Maximum number of threads that can be running at once (not including wait list).
        /// </summary>
        private readonly ThreadCounter m_nMaxThreads = new ThreadCounter();
        /// <summary>
        /// All threads that are waiting to be started.
        /// </summary>
        private readonly ThreadedQueue<ThreadEntry> m_aWaitList = new ThreadedQueue<ThreadEntry>();
        /// <summary>
        /// Thread safe code to make sure we can't stomp on ourselves when we check the wait list for things to execute.
        /// </summary>
        private readonly ThreadLock m_objWaitLock = new ThreadLock();
        /// <summary>
        /// Makes sure only a single execute can happen at a time.
        /// </summary>
        private readonly EnterOnce m_objEnterOnce = new EnterOnce();
        public override void Add(Task objTask)
        {
            // Adding never starts a task directly; it queues and lets CheckToRun decide against
            // the limit and the Stopped flag.
            m_aWaitList.Enqueue(new ThreadEntry(objTask));
            CheckToRun();
        }

        public override bool Remove(Task objTask)
        {
            // A task still queued is taken out of the wait list, so it never starts. Removing a
            // started task frees a slot, so the queue is checked after every removal, even when
            // nothing was removed.
            bool bRemoved = base.Remove(objTask) || m_aWaitList.Remove(objEntry => objEntry.Task == objTask);
            CheckToRun();
            return bRemoved;
        }

        /// <summary>
        /// Checks to see if it's ok to start more threads, and obeys the rules to not start on stopped pools or suspended pools.
        /// </summary>
        protected void CheckToRun()
        {
            while (true)
            {
                try
                {
                    Task objTask;
                    // Only one caller drains the queue at a time; a second caller waits and
                    // retries rather than returning, so its own queued task is not left behind
                    // while a slot is free.
                    using (Acquire objEntered = m_objEnterOnce.Acquire)
                    {
                        // Stopped and the running count are checked again before every dequeue, so
                        // a stop or a full pool ends the loop with tasks left queued.
                        while (!Stopped && RunningThreads < (int)m_nMaxThreads)
                        {
                            if (m_aWaitList.Count == 0)
                                return;
                            else
                            {
                                //  Start & remove from wait list
                                objTask = m_aWaitList.Dequeue().Task;
                                // BaseAdd both adds to the running list and starts the task, which
                                // is what counts it against the limit.
                                BaseAdd(objTask);
                            }
                        }
                    }
                    return;
                }
                catch (EnterOnce.AlreadyEntered)
                {
                    //  If we tried to collide with ourselves, just sleep a nice bit to let things run.
                    System.Threading.Thread.Sleep(50);
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Starts all the tasks in the pool, but first sets 'Stopped' to false.
        /// </summary>
        public override void StartAll()
        {
            // Only a stopped pool acts; calling StartAll on a running pool does nothing.
            if (Stopped)
            {
                m_bStopped.Value = false;
                CheckToRun();
            }
        }
        
        /// <summary>
        /// Stops all tasks in the pool, and prevents any waiting tasks from starting.  Set 'Stopped' to true.
        /// </summary>
        public override void StopAll()
        {
            // The flag is set before stopping running tasks so their completion does not pull more
            // work from the queue.
            m_bStopped.Value = true;
            base.StopAll();
        }
        public override void AbortAll()
        {
            m_bStopped.Value = true;
            base.AbortAll();
        }

        public override void WaitAll(int iTimeOut)
        {
            if (iTimeOut <= 0)
                iTimeOut = Int32.MaxValue;
            // The queue must drain first, and its waiting uses up the same timeout budget handed
            // to the base wait.
            while (WaitListCount > 0)
            {
                System.Threading.Thread.Sleep(100);
                iTimeOut -= 100;
                if (iTimeOut <= 0)
                    throw new TimeoutException("Timed out while waiting for thread wait list to finish.");
            }
            base.WaitAll(iTimeOut);
            // After everything finishes the pool is marked stopped, so tasks added later stay
            // queued until StartAll.
            m_bStopped.Value = true;
        }
    }
}
