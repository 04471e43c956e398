using System;
using ObbeRa.Common;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
	/// <summary>
	/// Deletes a folder on a background thread, retrying once a second while the folder still
	/// exists.
	/// </summary>
	internal class DeleteFolderThread : Thread
	{
		private const int kMaxTrys = 120;
		private FileSpec m_objFile;

		internal DeleteFolderThread(FileSpec objFile)
		{
			m_objFile = objFile;
		}
		public override bool RunOnce
		{
			get { return true; }
		}
		internal virtual void OnDelete()
		{
		}
		public override void Do()
		{
			if (m_objFile == null || string.IsNullOrEmpty(m_objFile.DirectoryName))
				return;

			Exception eLast = null;
			int nTry = 0;
			// A disk path made only of backslashes is a root, which is never deleted.
			if (m_objFile is DiskFileSpec && m_objFile.DirectoryName.Replace("\\","") == "")
				return;

			while (true)
			{
				nTry++;
				try
				{
					// Gives up after 120 tries, about two minutes, reporting the last error as the
					// inner exception, also when checking for the folder fails each time.
					if (nTry > kMaxTrys)
					{
						base.ErrorHandler.HandleError(new Exception(string.Format("Unable to delete folder [{0}] after {1} trys!", m_objFile.DirectoryName, kMaxTrys), eLast));
						break;
					}
					if (m_objFile.FolderExists())
					{
						m_objFile.DeleteFolder();
					}
					// OnDelete failures are ignored so they do not cause a delete retry.
					try{OnDelete();}catch{}

				}
				catch (Exception ex)
				{
					eLast = ex;
					System.Threading.Thread.Sleep(1000);
					continue;
				}
				break;
			}
		}
	}
}
