/*
 * Edits a step held as a GetWebStep: the program path goes through Url and the arguments through a
 * ParamsEditor grid bound to Params. An Authentication group for login and password appears only
 * when a derived editor turns ShowLogin on. The Data setter fills the controls from the step, and
 * edits reach the step only when RetrieveData writes them back.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a run-executable step: the program (kept in "url") and its arguments, each
	/// passed as its name, a space and its value. The GET web page editor also shows the login.
	/// </summary>
	public class ApplicationEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		protected System.Windows.Forms.Label m_lblUrl;
		protected System.Windows.Forms.TextBox m_winURL;
		protected ParamsEditor m_winParams;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox m_winLogin;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox m_winPassword;
		private bool m_bShowLogin = true;

		public ApplicationEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_exe;
			// Hides the login group by default, so a derived editor sets ShowLogin to true after
			// this constructor to show it again.
			ShowLogin = false;
		}

		/// <summary>
		/// The login box, for web steps.
		/// </summary>
		protected bool ShowLogin
		{
			get { return m_bShowLogin; }
			set
			{
				m_bShowLogin = value;
				groupBox1.Visible = value;
			}
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;
				// Expects a GetWebStep or a subclass of it, because the cast yields null for any
				// other type.
				GetWebStep step = value as GetWebStep;
				m_winURL.Text = step.Url;
				m_winParams.SetDataSource(step.Params);
				if (m_bShowLogin)
				{
					m_winLogin.Text = step.Login;
					m_winPassword.Text = step.Password;
				}
			}
		}

		public override void RetrieveData()
		{
			GetWebStep step = m_objData as GetWebStep;
			step.Url = m_winURL.Text.Trim();
			if (m_bShowLogin)
			{
				step.Login = m_winLogin.Text.Trim();
				// The password is kept untrimmed, unlike the URL and login, so spaces in it are
				// kept.
				step.Password = m_winPassword.Text;
			}
			// Setting the source again writes back the parameter still being edited.
			m_winParams.SetDataSource(step.Params);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_lblUrl = new System.Windows.Forms.Label();
			this.m_winURL = new System.Windows.Forms.TextBox();
			this.m_winParams = new ObbeRa.AutomationConsole.ParamsEditor();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.m_winLogin = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.m_winPassword = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lblUrl
			// 
			this.m_lblUrl.AutoSize = true;
			this.m_lblUrl.Location = new System.Drawing.Point(15, 45);
			this.m_lblUrl.Name = "m_lblUrl";
			this.m_lblUrl.Size = new System.Drawing.Size(84, 13);
			this.m_lblUrl.TabIndex = 0;
			this.m_lblUrl.Text = "Program to Run";
			this.m_lblUrl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winURL
			// 
			this.m_winURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winURL.Location = new System.Drawing.Point(18, 60);
			this.m_winURL.MaxLength = 512;
			this.m_winURL.Name = "m_winURL";
			this.m_winURL.Size = new System.Drawing.Size(419, 20);
			this.m_winURL.TabIndex = 1;
			// 
			// m_winParams
			// 
			this.m_winParams.AllowInputXml = true;
			this.m_winParams.AllowNew = true;
			this.m_winParams.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winParams.AutoScroll = true;
			this.m_winParams.AutoScrollMinSize = new System.Drawing.Size(417, 0);
			this.m_winParams.BackColor = System.Drawing.Color.Transparent;
			this.m_winParams.Caption = "Arguments";
			this.m_winParams.EditName = true;
			this.m_winParams.Location = new System.Drawing.Point(18, 95);
			this.m_winParams.Name = "m_winParams";
			this.m_winParams.ShowTypeColumn = false;
			this.m_winParams.Size = new System.Drawing.Size(419, 265);
			this.m_winParams.TabIndex = 2;
			this.m_winParams.TabStop = false;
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
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Authentication";
			// 
			// ApplicationEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_winParams);
			this.Controls.Add(this.m_winURL);
			this.Controls.Add(this.m_lblUrl);
			this.Name = "ApplicationEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
