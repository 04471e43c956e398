using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a multiple e-mail step: one e-mail for each node that email_xpath matches in the
	/// input XML, with the fields of EmailEditor; their XPaths are read relative to that node. It
	/// attaches nothing.
	/// </summary>
	public class MultipleEmailEditor : EmailEditor
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winEmailXPath;

		public MultipleEmailEditor()
		{
			// Every EmailEditor row moves down one row to make room for the e-mail XPath.
			m_winAttachment.Visible = false;
			foreach (Control winControl in Controls)
			{
				winControl.Top += 45;
				if (winControl.Top > 300)
					winControl.Top -= 25;
			}

			InitializeComponent();

			Text = Properties.Resources.StepName_multiemail;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winEmailXPath.Text = value.GetChildText("email_xpath");
			}
		}

		public override void RetrieveData()
		{
			base.RetrieveData();

			m_objData.SetChildText("email_xpath", m_winEmailXPath.Text.Trim());
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winEmailXPath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "m_lblEmailXPath";
			this.label1.Size = new System.Drawing.Size(400, 19);
			this.label1.TabIndex = 20;
			this.label1.Text = "Email XPath (one email is sent for each matching node)";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winEmailXPath
			// 
			this.m_winEmailXPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEmailXPath.Location = new System.Drawing.Point(18, 60);
			this.m_winEmailXPath.MaxLength = 512;
			this.m_winEmailXPath.Name = "m_winEmailXPath";
			this.m_winEmailXPath.Size = new System.Drawing.Size(418, 20);
			this.m_winEmailXPath.TabIndex = 21;
			// 
			// MultipleEmailEditor
			// 
			this.Controls.Add(this.m_winEmailXPath);
			this.Controls.Add(this.label1);
			this.Name = "MultipleEmailEditor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
