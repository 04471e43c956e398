using System;
using System.Collections;

namespace ObbeRa.Threading
{
	/// <summary>
	/// Tasks form a tree. A parent runs its sub tasks in order, and each task reports its progress
	/// scaled into its parent's share.
	/// </summary>
	public abstract class ProgressTask
	{
		public class UserCancelled : Exception {}

        public ProgressTask( int iEstMinutes )
		{
		}

		// parent info
		private double m_dPercent;
		private int m_nSteps;
		private int m_nStepsOccurred;
		private ThreadFlag m_bCancel = new ThreadFlag();
		private ProgressTask m_objParentTask;
		private ArrayList m_aSubTasks = new ArrayList();
		private double m_dSubTasksComplete;

        private ThreadVar<ProgressTask> m_objCurrentSubTask = new ThreadVar<ProgressTask>();
	
		// the task that owns this one
		public ProgressTask ParentTask
		{
			get { return m_objParentTask; }
			set	{ m_objParentTask = value; }
		}

		// sub task array
		public ArrayList SubTasks
		{
			get { return m_aSubTasks; }
		}

		// the number of steps in this task
		public int NumSteps
		{
			get { return m_nSteps; }
			set	{ m_nSteps = value;	}
		}

		// This task's portion of the parent progress
		public double PercentOfParent
		{
			get { return m_dPercent; }
			set	{ m_dPercent = value; }
		}

		// returns: 0..100 meaning the percentage complete for all sub tasks
		public double SubTasksComplete
		{
			get	{ return m_dSubTasksComplete; }
		}

		// call this to update progress
		public void UpdateStep( string strText )
		{
			// The step count stops at NumSteps, so progress never goes past 100. With NumSteps at
			// 0, progress stays 0.
			if( m_nStepsOccurred < m_nSteps )
				m_nStepsOccurred++;

			double dProgress = 0;

			if( m_nSteps > 0 )
				dProgress = (double) m_nStepsOccurred / (double) m_nSteps * 100;

			UpdateProgress( strText, dProgress );
		}
		
		// call this to update progress
		// dProgress = 0..100 meaning the percentage complete for this task
		public virtual void UpdateProgress( string strText, double dProgress )
		{
			// Progress is converted to the parent's terms. For example, with 20 already complete,
			// dProgress 50 and PercentOfParent 40, this gives (20 + 50) * 0.4 = 28. A task with no
			// parent reports nothing here.
			if( m_objParentTask != null )
				m_objParentTask.UpdateProgress( strText, ( m_dSubTasksComplete + dProgress ) * ( m_dPercent / 100.0 ) );
		}
		
		// this is for a user cancel event
		public virtual bool Cancel
		{
			get	{ return m_bCancel.Value; }
			set	
			{
				m_bCancel.Value = value;
			
				// Cancel passes down only to the sub task that is running now. Sub tasks that have
				// not started are skipped by the loop check in Do.
				if( value == true )
				{
                    ProgressTask objTask = CurrentSubTask;

					if( objTask != null )
						objTask.Cancel = true;
				}
			}
		}

        // when you figure out what task to be running, write it here
        public ProgressTask CurrentSubTask
        {
            get { return m_objCurrentSubTask.Value; }
            set { m_objCurrentSubTask.Value = value; }
        }

		// call this to notify that a sub task is complete
		public void SubTaskComplete( ProgressTask objSubTask )
		{
			// This adds the child's share. The shares of all children are meant to add up to 100.
			m_dSubTasksComplete += objSubTask.PercentOfParent;
		}

		public virtual void Do()
		{
            try
            {
                if (m_aSubTasks != null)
                {
                    int iCount = m_aSubTasks.Count;

                    // Cancel is checked before each sub task, so cancelling stops the rest of the
                    // list.
                    for (int i = 0; (i < iCount) && (Cancel == false); ++i)
                    {
                        ProgressTask objTask = (ProgressTask)m_aSubTasks[i];

                        CurrentSubTask = objTask;

                        try
                        {
                            objTask.Do();
                        }
                        catch (Exception ex)
                        {
                            // When a sub task fails, this task cancels itself and sends an
                            // "Error:" message at 100 to its parent. It rethrows only when it has
                            // a parent, so a top-level task ends without throwing.
                            Cancel = true;

                            if (m_objParentTask != null)
                                m_objParentTask.UpdateProgress("Error: " + ex.Message, 100);

                            if (ParentTask != null)
                                throw;
                            // OR...
                            // since this must be a top level task,
                            // we don't want to re-throw cuz the task
                            // thread would barf uncaughtly
                            // ...SO we'll just exit gracefully
                        }
                        finally
                        {
                            // This is cleared so a later Cancel does not reach a sub task that has
                            // already finished.
                            CurrentSubTask = null;
                        }
                    }
                }
            }
            finally
            {
                // The share is reported to the parent even after an error or a cancel.
                if (m_objParentTask != null)
                    m_objParentTask.SubTaskComplete(this);
            }
		}
	}

	/// <summary>
	/// Copies only the files directly inside the source folder into the destination, overwriting
	/// existing files. Subfolders are not copied.
	/// </summary>
	public class CopyFolder : ProgressTask
	{
		private bool m_bFolder;
		private string m_strSourcePath;
		private string m_strDestPath;

		public CopyFolder( string strSourcePath, string strDestPath, bool bFolder )
				: base( 1 )
		{
			m_strSourcePath = strSourcePath;
			// The trailing directory separator lets each file name be appended straight onto the
			// destination path.
			m_strDestPath = ObbeRa.Common.cString.EnsureLastChar( strDestPath, System.IO.Path.DirectorySeparatorChar.ToString() );
			m_bFolder = bFolder;
		}

		public override void Do()
		{
			// The first exception ends the copy and goes to the caller, as any failing sub task
			// does: the parent cancels the rest and reports the error, and this share is not counted.
			try
			{
				System.IO.DirectoryInfo objResFolder = new System.IO.DirectoryInfo( m_strSourcePath );

				System.IO.FileInfo[] aoFiles = objResFolder.GetFiles();

				foreach( System.IO.FileInfo objFile in aoFiles )
				{
					string strDestFilePath = m_strDestPath + objFile.Name;

					objFile.CopyTo( strDestFilePath, true );
				}
			}
			catch( Exception )
			{
				throw;
			}

			// Runs the sub tasks and reports completion to the parent.
			base.Do();
		}
	}
}
