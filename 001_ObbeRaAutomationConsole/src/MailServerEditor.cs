/*
 * Editor panel that loads a mail server object's name, address, login and password into text boxes
 * and writes them back. The password is decrypted through Crypto when shown and encrypted when
 * stored. The name is pushed into the object on every keystroke.
 */
using System;
using System.Windows.Forms;
using ObbeRa.WinForms;

namespace ObbeRa.AutomationConsole
{
  public class MailServerEditor : BaseEditor
  {
    #region Members
		static MailServerEditor	s_winInstance;
		private System.ComponentModel.IContainer components = null;
    #endregion

    #region UI Members
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox m_winName;
    private System.Windows.Forms.TextBox m_winMailServerAddress;
    protected System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox m_winMailServerLogin;
    private System.Windows.Forms.TextBox m_winMailServerPassword;
    private System.Windows.Forms.Label label7;
    protected System.Windows.Forms.GroupBox groupBox1;
    #endregion

    public MailServerEditor()
    {
      // The last constructed editor is what Instance returns; a later construction replaces it.
      // A subclass keeps its own instance.
      if (GetType() == typeof(MailServerEditor))
        s_winInstance = this;
      InitializeComponent();

      this.Text = Properties.Resources.EditorName_MailServer;
    }

		#region Properties

		static internal MailServerEditor Instance
		{
			get { return s_winInstance; }
		}

		/// <summary>
		/// Starts the names of the server's child elements (address, login, password).
		/// </summary>
		protected virtual string ElementPrefix
		{
			get { return "mailserver_"; }
		}

		/// <summary>
		/// Focuses the name box and selects its whole text so typing replaces it.
		/// </summary>
		public void SelectName()
		{
			m_winName.Focus();
			m_winName.SelectionStart = 0;
			m_winName.SelectionLength = m_winName.Text.Length;
		}

    public override DispatchObject Data
    {
      set
      {
        // The base is assigned before the boxes are filled, because setting m_winName.Text raises
        // TextChanged, whose handler writes the name through m_objData. An unchanged name causes
        // no modified flag.
        base.Data = value;
        m_winName.Text = value.GetAttribute("name");
        // With the default prefix the elements read here are mailserver_address, mailserver_login
        // and mailserver_password.
        m_winMailServerAddress.Text = value.GetChildText(ElementPrefix + "address");
        m_winMailServerLogin.Text = value.GetChildText(ElementPrefix + "login");
        m_winMailServerPassword.Text = Crypto.DecryptPassword(value.GetChildText(ElementPrefix + "password"));
      }
    }

    public override void RetrieveData()
    {
      m_objData.SetAttribute("name", m_winName.Text.Trim());
      m_objData.SetChildText(ElementPrefix + "address", m_winMailServerAddress.Text);
      m_objData.SetChildText(ElementPrefix + "login", m_winMailServerLogin.Text);
      // Only the password is trimmed before encryption; address and login pass through
      // SetChildText's normalization, and an unchanged value leaves the document unmodified.
      m_objData.SetChildText(ElementPrefix + "password", Crypto.Encrypt(m_winMailServerPassword.Text.Trim()));
    }
		#endregion

		#region UI Events
		private void m_winName_TextChanged(object sender, EventArgs e)
		{
			// Keeps the tree caption and XML name current while the user types, so RetrieveData's
			// name write usually finds nothing to change.
			m_objData.ObjectName = m_winName.Text.Trim();
		}
		#endregion

		#region [ Designer ]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.m_winName = new System.Windows.Forms.TextBox();
            this.m_winMailServerAddress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.m_winMailServerLogin = new System.Windows.Forms.TextBox();
            this.m_winMailServerPassword = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winName
            // 
            this.m_winName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winName.Location = new System.Drawing.Point(18, 60);
            this.m_winName.MaxLength = 512;
            this.m_winName.Name = "m_winName";
            this.m_winName.Size = new System.Drawing.Size(419, 20);
            this.m_winName.TabIndex = 0;
            this.m_winName.TextChanged += new System.EventHandler(this.m_winName_TextChanged);
            // 
            // m_winMailServerAddress
            // 
            this.m_winMailServerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winMailServerAddress.Location = new System.Drawing.Point(19, 39);
            this.m_winMailServerAddress.MaxLength = 128;
            this.m_winMailServerAddress.Name = "m_winMailServerAddress";
            this.m_winMailServerAddress.Size = new System.Drawing.Size(379, 20);
            this.m_winMailServerAddress.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Address";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 68);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 28;
            this.label6.Text = "Login";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winMailServerLogin
            // 
            this.m_winMailServerLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winMailServerLogin.Location = new System.Drawing.Point(19, 83);
            this.m_winMailServerLogin.MaxLength = 64;
            this.m_winMailServerLogin.Name = "m_winMailServerLogin";
            this.m_winMailServerLogin.Size = new System.Drawing.Size(180, 20);
            this.m_winMailServerLogin.TabIndex = 1;
            // 
            // m_winMailServerPassword
            // 
            this.m_winMailServerPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winMailServerPassword.Location = new System.Drawing.Point(218, 83);
            this.m_winMailServerPassword.MaxLength = 64;
            this.m_winMailServerPassword.Name = "m_winMailServerPassword";
            this.m_winMailServerPassword.PasswordChar = '*';
            this.m_winMailServerPassword.Size = new System.Drawing.Size(180, 20);
            this.m_winMailServerPassword.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(215, 68);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Password";
            this.label7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_winMailServerPassword);
            this.groupBox1.Controls.Add(this.m_winMailServerAddress);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.m_winMailServerLogin);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(18, 100);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(419, 122);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SMTP Server";
            // 
            // MailServerEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_winName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "MailServerEditor";
            this.Size = new System.Drawing.Size(453, 549);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		#endregion
	}
}
