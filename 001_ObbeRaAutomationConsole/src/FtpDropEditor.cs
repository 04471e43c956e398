using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an FTP drop step: the drop settings of DropEditor, dropped into a folder of a
	/// configured FTP server (Server, Folder) instead of the destination path, which the FTP
	/// location replaces.
	/// </summary>
	public class FtpDropEditor : DropEditor
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_winServer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_winFolder;

		public FtpDropEditor()
		{
			InitializeComponent();

			// The server and folder rows take the place of the destination path, which the FTP
			// location replaces, and the rows below move down by one row. They are placed from
			// DropEditor's rows, which are already scaled to the screen's font.
			Control lblDestination = Controls["label1"];
			Control winDestination = Controls["m_winDestination"];
			int iTop = Controls["label3"].Top;
			int iRow = iTop - lblDestination.Top;
			foreach (Control winControl in Controls)
			{
				if (winControl.Top >= iTop)
					winControl.Top += iRow;
			}
			label1.Bounds = lblDestination.Bounds;
			m_winServer.SetBounds(winDestination.Left, winDestination.Top, winDestination.Width, 0, BoundsSpecified.X | BoundsSpecified.Y | BoundsSpecified.Width);
			label2.Bounds = lblDestination.Bounds;
			label2.Top += iRow;
			m_winFolder.Bounds = winDestination.Bounds;
			m_winFolder.Top += iRow;
			lblDestination.Visible = false;
			winDestination.Visible = false;

			Text = Properties.Resources.StepName_ftpdrop;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				UIHelper.FillList(m_winServer, DispatchDocument.Instance.FtpServerChoices, true);
				UIHelper.SelectItem(m_winServer, value.GetChildText("Server"));
				m_winFolder.Text = value.GetChildText("Folder");
			}
		}

		public override void RetrieveData()
		{
			base.RetrieveData();

			m_objData.SetChildText("Server", UIHelper.GetSelectedId(m_winServer));
			m_objData.SetChildText("Folder", m_winFolder.Text.Trim());
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winServer = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winFolder = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 81);
			this.label1.Name = "m_lblServer";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 20;
			this.label1.Text = "FTP Server";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winServer
			// 
			this.m_winServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winServer.Location = new System.Drawing.Point(18, 102);
			this.m_winServer.Name = "m_winServer";
			this.m_winServer.Size = new System.Drawing.Size(418, 21);
			this.m_winServer.TabIndex = 21;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 129);
			this.label2.Name = "m_lblFolder";
			this.label2.Size = new System.Drawing.Size(252, 19);
			this.label2.TabIndex = 22;
			this.label2.Text = "Remote Folder";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winFolder
			// 
			this.m_winFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winFolder.Location = new System.Drawing.Point(18, 150);
			this.m_winFolder.MaxLength = 512;
			this.m_winFolder.Name = "m_winFolder";
			this.m_winFolder.Size = new System.Drawing.Size(418, 20);
			this.m_winFolder.TabIndex = 23;
			// 
			// FtpDropEditor
			// 
			this.Controls.Add(this.m_winFolder);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winServer);
			this.Controls.Add(this.label1);
			this.Name = "FtpDropEditor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
