namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an FTP delete step: the delete rules applied to a folder of a configured FTP
	/// server (Server, Folder).
	/// </summary>
	public class FtpDeleteEditor : DeleteEditor
	{
		public FtpDeleteEditor()
		{
			Ftp = true;
			Text = Properties.Resources.StepName_ftpdelete;
		}
	}
}
