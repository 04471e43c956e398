using System;

namespace ObbeRa.AutomationServer
{
	/// <summary>
	/// Dispatch a job
	/// </summary>
	public interface IJob
	{
		/// <summary>
		/// Run the job
		/// </summary>
		/// <param name="objContext">The context to run it in</param>
		/// <param name="bCleanUp">Whether to execute instance cleanup code if supported.</param>
		/// <returns>Returns indication of whether job did any work or not</returns>
		bool Run(JobContext objContext, bool bCleanUp);

		/// <summary>
		/// Handle any dispatch errors
		/// </summary>
		/// <param name="objContext">Context in which error occurred</param>
		/// <param name="ex">The error that was caught</param>
		void HandleError(JobContext objContext, Exception ex);

		/// <summary>
		/// The job timeout
		/// </summary>
		int Timeout{get;}

		/// <summary>
		/// The job name
		/// </summary>
		string Name{get;}
	}
}
