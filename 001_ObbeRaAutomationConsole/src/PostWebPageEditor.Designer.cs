namespace ObbeRa.AutomationConsole{
	partial class PostWebPageEditor{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing){
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.m_winFormsVars = new ObbeRa.AutomationConsole.ParamsEditor();
			this.label1 = new System.Windows.Forms.Label();
			this.m_winURL = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.m_winLogin = new System.Windows.Forms.TextBox();
			this.m_winPassword = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_btnPostXml = new System.Windows.Forms.RadioButton();
			this.m_btnPostForm = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_winFormsVars
			// 
			this.m_winFormsVars.AllowInputXml = true;
			this.m_winFormsVars.AllowNew = true;
			this.m_winFormsVars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winFormsVars.AutoScroll = true;
			this.m_winFormsVars.AutoScrollMinSize = new System.Drawing.Size(417, 0);
			this.m_winFormsVars.BackColor = System.Drawing.Color.Transparent;
			this.m_winFormsVars.Caption = "Form Variables";
			this.m_winFormsVars.EditName = true;
			this.m_winFormsVars.Location = new System.Drawing.Point(18, 130);
			this.m_winFormsVars.Name = "m_winFormsVars";
			this.m_winFormsVars.ShowTypeColumn = false;
			this.m_winFormsVars.Size = new System.Drawing.Size(419, 322);
			this.m_winFormsVars.TabIndex = 6;
			this.m_winFormsVars.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "URL";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winURL
			// 
			this.m_winURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winURL.Location = new System.Drawing.Point(18, 60);
			this.m_winURL.MaxLength = 512;
			this.m_winURL.Name = "m_winURL";
			this.m_winURL.Size = new System.Drawing.Size(419, 20);
			this.m_winURL.TabIndex = 0;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 26);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(33, 13);
			this.label6.TabIndex = 28;
			this.label6.Text = "Login";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winLogin
			// 
			this.m_winLogin.Location = new System.Drawing.Point(19, 41);
			this.m_winLogin.MaxLength = 64;
			this.m_winLogin.Name = "m_winLogin";
			this.m_winLogin.Size = new System.Drawing.Size(180, 20);
			this.m_winLogin.TabIndex = 0;
			// 
			// m_winPassword
			// 
			this.m_winPassword.Location = new System.Drawing.Point(218, 41);
			this.m_winPassword.MaxLength = 64;
			this.m_winPassword.Name = "m_winPassword";
			this.m_winPassword.PasswordChar = '*';
			this.m_winPassword.Size = new System.Drawing.Size(180, 20);
			this.m_winPassword.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(215, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(53, 13);
			this.label7.TabIndex = 30;
			this.label7.Text = "Password";
			this.label7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.m_winPassword);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.m_winLogin);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(18, 466);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(419, 78);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Athentication";
			// 
			// m_btnPostXml
			// 
			this.m_btnPostXml.AutoSize = true;
			this.m_btnPostXml.Location = new System.Drawing.Point(37, 98);
			this.m_btnPostXml.Name = "m_btnPostXml";
			this.m_btnPostXml.Size = new System.Drawing.Size(93, 17);
			this.m_btnPostXml.TabIndex = 1;
			this.m_btnPostXml.TabStop = true;
			this.m_btnPostXml.Text = "Post Input Xml";
			this.m_btnPostXml.UseVisualStyleBackColor = true;
			this.m_btnPostXml.CheckedChanged += new System.EventHandler(this.m_btnPostXml_CheckedChanged);
			// 
			// m_btnPostForm
			// 
			this.m_btnPostForm.AutoSize = true;
			this.m_btnPostForm.Location = new System.Drawing.Point(154, 98);
			this.m_btnPostForm.Name = "m_btnPostForm";
			this.m_btnPostForm.Size = new System.Drawing.Size(72, 17);
			this.m_btnPostForm.TabIndex = 2;
			this.m_btnPostForm.TabStop = true;
			this.m_btnPostForm.Text = "Post Form";
			this.m_btnPostForm.UseVisualStyleBackColor = true;
			this.m_btnPostForm.CheckedChanged += new System.EventHandler(this.m_btnPostForm_CheckedChanged);
			// 
			// PostWebPageEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.m_winFormsVars);
			this.Controls.Add(this.m_btnPostForm);
			this.Controls.Add(this.m_btnPostXml);
			this.Controls.Add(this.m_winURL);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Name = "PostWebPageEditor";
			this.Size = new System.Drawing.Size(453, 561);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox m_winLogin;
		private System.Windows.Forms.TextBox m_winPassword;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox m_winURL;
		private System.Windows.Forms.RadioButton m_btnPostXml;
		private System.Windows.Forms.RadioButton m_btnPostForm;
		private ParamsEditor m_winFormsVars;
	}
}
