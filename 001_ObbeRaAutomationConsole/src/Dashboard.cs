using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// The start screen shown while no file is open: the last opened file as a link that opens it.
	/// </summary>
	public class Dashboard : UserControl
	{
		#region Members
		static Dashboard	s_winInstance;
		private Label		m_lblLastFile;
		private LinkLabel	m_winLastFile;
		#endregion

		public Dashboard()
		{
			s_winInstance = this;
			InitializeComponent();
			UpdateLastOpenedLink();
		}

		/// <summary>
		/// Shows the file last opened, as the registry holds it; hidden when there is none.
		/// </summary>
		public static void UpdateLastOpenedLink()
		{
			if (s_winInstance == null)
				return;

			string	strFile = UIHelper.GetRegistryValue("Last Document Opened");
			s_winInstance.m_winLastFile.Text = strFile;
			s_winInstance.m_winLastFile.Visible = strFile != "";
			s_winInstance.m_lblLastFile.Visible = strFile != "";
		}

		private void m_winLastFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainScreen.Instance.OpenFile(m_winLastFile.Text);
		}

		private void InitializeComponent()
		{
			this.m_lblLastFile = new Label();
			this.m_winLastFile = new LinkLabel();
			this.SuspendLayout();
			this.m_lblLastFile.AutoSize = true;
			this.m_lblLastFile.Location = new Point(24, 64);
			this.m_lblLastFile.Name = "m_lblLastFile";
			this.m_lblLastFile.Text = Properties.Resources.Dashboard_LastFile;
			this.m_winLastFile.AutoSize = true;
			this.m_winLastFile.Location = new Point(96, 64);
			this.m_winLastFile.Name = "m_winLastFile";
			this.m_winLastFile.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_winLastFile_LinkClicked);
			this.Controls.Add(this.m_lblLastFile);
			this.Controls.Add(this.m_winLastFile);
			this.Name = "Dashboard";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
