using System;
using System.Collections.Generic;
using System.Linq;
using ObbeRa.Common;
using System.Threading;

namespace ObbeRa.Threading
{
    /// <summary>
    /// A pool of tasks that can be started, stopped or aborted all at once.
    /// </summary>
    public class TaskPool: ThreadedList<Task>
    {
        public TaskPool()
        {
        }

        /// <summary>
        /// Handles threads completing and getting removed from the task pool.
        /// </summary>
        /// <param name="objThread"></param>
        private void TaskPool_Completed(Thread objThread)
        {
            OnComplete(objThread);
        }

        /// <summary>
        /// When a thread completes, this get's called and the thread gets removed from the pool.
        /// </summary>
        /// <param name="objThread"></param>
        protected virtual void OnComplete(Thread objThread)
        {
            // Goes through the overridable Remove, so a derived pool can start queued work when a
            // slot frees.
            Remove(objThread);
        }

        /// <summary>
        /// Clear the task pool and dispose all tasks in the pool.
        /// </summary>
        public override void Clear()
        {
            Clear(true);
        }

        /// <summary>
        /// Removes a task from the pool and disposes the task.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool Remove(Task item)
        {
            Utility.Dispose(item);
            // Dispose runs before the base removal, so the task is disposed even when it was not
            // in the pool and false is returned.
            return base.Remove(item);
        }

        /// <summary>
        /// Removes a task from the pool at the specified index and disposes the task.
        /// </summary>
        /// <param name="index"></param>
        public override void RemoveAt(int index)
        {
            Task objTask = this[index];
            base.RemoveAt(index);
            // The task is read before removal because the index no longer points to it afterwards;
            // disposal happens after it is out of the list.
            Utility.Dispose(objTask);
        }

        /// <summary>
        /// Backend add new tasks to the pool and starts them.
        /// </summary>
        /// <param name="objTask"></param>
        protected override void BaseAdd(Task objTask)
        {
            //  Figure out what type of task we're adding and do any needed preparations.
            if (objTask is Thread)
                (objTask as Thread).Completed += new Thread.CompletedEventHandler(TaskPool_Completed);
            // Only Thread tasks get the Completed hook, so other task types stay in the pool until
            // removed by hand.
            base.BaseAdd(objTask);
        }

        /// <summary>
        /// Starts all the tasks in the pool.
        /// </summary>
        public virtual void StartAll()
        {
            foreach (Task objTask in this)
                objTask.Start();
        }

        /// <summary>
        /// Asks all the tasks to safely stop running.
        /// </summary>
        public virtual void StopAll()
        {
            foreach (Task objTask in this)
                objTask.Stop();
        }

        /// <summary>
        /// Aborts all the tasks, probably killing them.
        /// </summary>
        public virtual void AbortAll()
        {
            foreach (Task objTask in this)
                objTask.Abort();
        }

        /// <summary>
        /// Waits for all the tasks in the pool to be completed.  Watch out when you're waiting that 
        /// the thing you're waiting for won't create infinite loop or you'll go forever.
        /// </summary>
        public virtual void WaitAll(int iTimeOut)
        {
            bool bComplete = false;
            // Zero or negative means wait with no practical limit, not return at once.
            if (iTimeOut <= 0)
                iTimeOut = Int32.MaxValue;
            while (!bComplete)
            {
                bComplete = true;
                // The pool is scanned again from the start on every poll, since completed threads
                // remove themselves while we wait.
                foreach (Task objTask in this)
                    if (objTask.Running)
                    {
                        bComplete = false;
                        break;
                    }
                if (!bComplete)
                {
                    // Polling every 100 ms means the timeout is checked in 100 ms steps; a timeout
                    // of 250 throws on the third empty poll, after about 300 ms.
                    System.Threading.Thread.Sleep(100);
                    iTimeOut -= 100;
                    if (iTimeOut <= 0)
                        throw new TimeoutException("Timed out while waiting for tasks to complete.");
                }
            }
        }
    }
}
