/*
 * Runs a stored job on request from a remote caller: the job is loaded by its id, wrapped in a
 * JobRunner with the given content, registered with the dispatcher, then started and awaited. Any
 * exception goes to Dispatcher.HandleException.
 */
using System;
using System.Runtime.Remoting;

using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
    public class AutomationServerDispatch : MarshalByRefObject
    {
        public AutomationServerDispatch()
        {
        }

        /// <summary>
        /// Always returns true, so reaching this method at all is the only result a caller gets.
        /// </summary>
        public bool CheckConnection()
        {
            return true;
        }

        #region Method: RunJob()
        public void RunJob(Guid idJob, string strContent)
        {
            try
            {
                Job theJob = DispatchLoader.LoadJob(idJob);

                JobRunner oAction = new JobRunner(theJob, strContent, 0);

                Dispatcher.Instance.AddSecondTierTask(oAction);

                oAction.Start();

                // The remote call does not return until Wait returns.
                oAction.Wait();
            }
            catch (Exception oEx)
            {
                // The exception is not rethrown, so the remote caller sees a normal return even
                // when the job failed.
                Dispatcher.HandleException(oEx);
            }
        }
        #endregion
    }
}
