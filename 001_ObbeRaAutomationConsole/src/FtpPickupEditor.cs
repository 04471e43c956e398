namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an FTP pickup step: a pickup from a folder of a configured FTP server (Server,
	/// Folder). Set the semaphore folder, since the source it defaults to is empty for FTP.
	/// </summary>
	public class FtpPickupEditor : PickupEditor
	{
		public FtpPickupEditor()
		{
			Ftp = true;
			Text = Properties.Resources.StepName_ftppickup;
		}
	}
}
