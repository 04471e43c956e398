/*
 * Deletes one file on a background thread and retries until it succeeds. Each call to Do makes a
 * single attempt. A failure records the exception and returns, leaving the thread running for
 * another try, while success or an empty file name calls Stop. After 120 attempts Do throws with
 * the last failure as the inner exception. PickupDelete also deletes the pickup semaphore file
 * through the OnDelete hook once the main file is handled.
 */
using System;
using ObbeRa.Common;
using ObbeRa.Common.Logging;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
	internal class DeleteThread : Thread
	{
		private const int kMaxTrys = 120;
		private FileSpec m_objFile = null;
		private int m_nTrys = 0;
		private Exception m_objLastException = null;

		internal DeleteThread(FileSpec objFile)
		{
			m_objFile = objFile;

			this.SleepTime = 1000;
		}

		public override void DoStart()
		{
			// Resetting here gives each start a full set of 120 attempts.
			m_nTrys = 0;
			m_objLastException = null;
		}

		internal virtual void OnDelete()
		{
		}

		public override void Do()
		{
			if(m_objFile != null && m_objFile.FileName != null && m_objFile.FileName != "")
			{
				// The counter is pre-incremented, so the 121st call is the one that throws.
				if ( ++m_nTrys > kMaxTrys )
				{
					throw new Exception(String.Format("Unable to delete file [{0}] after {1} attempts.", m_objFile.FullPath, kMaxTrys), m_objLastException);
				}
				else
				{
					if ( m_objFile is DiskFileSpec )
					{
						// If the path is not absolute and there's no relative directory listed, 
						// it's an error, so stop trying.
						string strPath = m_objFile.FullPath;
						// A bare name such as file.txt yields an empty directory, so the thread
						// stops instead of retrying a path it cannot resolve.
						if ( System.IO.Path.GetDirectoryName(strPath).Replace("\\","") == String.Empty )
						{
							Stop();
							return;
						}
					}
					try 
					{
						// A file that is already gone counts as deleted and goes straight on to
						// OnDelete and Stop.
						if (m_objFile.FileExists() == true)
						{
							m_objFile.Delete(m_objFile.FullPath);
						}
						try
						{
							// Errors from the hook are ignored, so they never cause a retry of the
							// main delete.
							OnDelete();
						}
						catch{}

					}
					catch (Exception ex)
					{
						m_objLastException = ex;
						// Returning without Stop keeps the thread alive, so the next Do call
						// retries.
						return;
					}
				}
			}
			Stop();
		}
	}

	internal class PickupDelete : DeleteThread
	{
		private PickupStep.LockedFileContext m_objData;

		internal PickupDelete( PickupStep.LockedFileContext objData ) : base( objData.File )
		{
			m_objData = objData;
		}

		internal override void OnDelete()
		{
			// Runs only after the main file was deleted or found missing.
			FileStep.DeleteFile( m_objData.Semaphore );
		}
	}
}
