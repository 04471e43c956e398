using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a GET web page step: the URL, the query string variables and the login; the
	/// fields of ApplicationEditor plus an authentication box.
	/// </summary>
	public class GetWebPageEditor : ApplicationEditor
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox m_winLogin;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox m_winPassword;

		public GetWebPageEditor()
		{
			m_lblUrl.Text = "URL";
			m_winParams.Caption = "Query String Variables";
			m_winParams.Height -= 92;

			InitializeComponent();

			Text = Properties.Resources.StepName_getweb;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;
				m_winLogin.Text = (value as Step).Login;
				m_winPassword.Text = (value as Step).Password;
			}
		}

		public override void RetrieveData()
		{
			base.RetrieveData();
			(m_objData as Step).Login = m_winLogin.Text.Trim();
			(m_objData as Step).Password = m_winPassword.Text;
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.m_winLogin = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.m_winPassword = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 26);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(33, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Login";
			// 
			// m_winLogin
			// 
			this.m_winLogin.Location = new System.Drawing.Point(19, 41);
			this.m_winLogin.MaxLength = 64;
			this.m_winLogin.Name = "m_winLogin";
			this.m_winLogin.Size = new System.Drawing.Size(180, 20);
			this.m_winLogin.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(215, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(53, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Password";
			// 
			// m_winPassword
			// 
			this.m_winPassword.Location = new System.Drawing.Point(218, 41);
			this.m_winPassword.MaxLength = 64;
			this.m_winPassword.Name = "m_winPassword";
			this.m_winPassword.PasswordChar = '*';
			this.m_winPassword.Size = new System.Drawing.Size(180, 20);
			this.m_winPassword.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.m_winPassword);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.m_winLogin);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(18, 374);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(419, 78);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Authentication";
			// 
			// GetWebPageEditor
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "GetWebPageEditor";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
