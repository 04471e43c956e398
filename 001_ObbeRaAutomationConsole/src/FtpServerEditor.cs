namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an FTP server: the fields of MailServerEditor, stored as ftpserver_address,
	/// ftpserver_login and ftpserver_password.
	/// </summary>
	public class FtpServerEditor : MailServerEditor
	{
		#region Members
		static FtpServerEditor	s_winInstance;
		#endregion

		public FtpServerEditor()
		{
			s_winInstance = this;
			Text = Properties.Resources.EditorName_FtpServer;
			groupBox1.Text = "FTP Server";
			label3.Text = "Address (e.g. ftp://host:21)";
		}

		#region Properties
		static internal new FtpServerEditor Instance
		{
			get { return s_winInstance; }
		}

		protected override string ElementPrefix
		{
			get { return "ftpserver_"; }
		}
		#endregion
	}
}
