/*
 * Edits a step held as a WebServiceStep. Setting Data copies the URL, the flag and the login into
 * the controls, then calls FillFunctions, which lists the step's Functions and shows its
 * parameters. The Load button and RetrieveData both push a changed URL into the step and refill
 * the list. Choosing a method stores it on the step and reloads the parameter grid, except while
 * FillFunctions is rebuilding the list.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a web service step: the service URL, the method read from its WSDL, the method's
	/// parameters and the login. A changed URL clears the method (MethodCallStep).
	/// </summary>
	public class WebServiceEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while FillFunctions rebuilds the method list, so the selection changes it causes
		/// don't overwrite step.Function.
		/// </summary>
		private bool m_bLoading = false;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winPath;
		private System.Windows.Forms.Button m_btnLoad;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox m_winFunction;
		private System.Windows.Forms.CheckBox m_winIgnoreReturnValue;
		private ParamsEditor m_winParams;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox m_winLogin;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox m_winPassword;

		public WebServiceEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_websvc;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;
				WebServiceStep step = value as WebServiceStep;

				m_winPath.Text = step.Path;
				m_winIgnoreReturnValue.Checked = step.IgnoreReturnValue;
				m_winLogin.Text = step.Login;
				m_winPassword.Text = step.Password;
				FillFunctions();
			}
		}

		public override void RetrieveData()
		{
			WebServiceStep step = m_objData as WebServiceStep;
			// With a null sender, the click handler applies the typed URL only when it differs
			// from the stored one, so saving doesn't refill the list each time.
			m_btnLoad_Click(null, null);
			step.IgnoreReturnValue = m_winIgnoreReturnValue.Checked;
			step.Login = m_winLogin.Text.Trim();
			step.Password = m_winPassword.Text;
			m_winParams.SetDataSource(step.Params);
		}

		/// <summary>
		/// Lists the methods of the service; the stored method stays shown even when the service
		/// can't be read, so the step is not changed by a visit.
		/// </summary>
		private void FillFunctions()
		{
			WebServiceStep step = m_objData as WebServiceStep;
			m_bLoading = true;
			try
			{
				m_winFunction.Items.Clear();
				try
				{
					UIHelper.FillList(m_winFunction, step.Functions, true);
				}
				catch (Exception ex)
				{
					MainScreen.ShowError(ex.Message);
				}
				UIHelper.SelectItem(m_winFunction, step.Function);
				// A stored method that is missing from the list, because the list could not be
				// read or lacks it, is added as a plain string. Its id is its own text, so it
				// stays selected.
				if (step.Function != "" && m_winFunction.SelectedIndex < 0)
				{
					m_winFunction.Items.Add(step.Function);
					UIHelper.SelectItem(m_winFunction, step.Function);
				}
				m_winParams.SetDataSource(step.Params);
			}
			finally
			{
				m_bLoading = false;
			}
		}

		#region UI event handlers
		/// <summary>
		/// Reads the WSDL of a new URL; the stored URL is the address the server posts to.
		/// </summary>
		private void m_btnLoad_Click(object sender, EventArgs e)
		{
			WebServiceStep step = m_objData as WebServiceStep;
			// A real click (non-null sender) always reloads, even when the URL is unchanged.
			if (m_winPath.Text.Trim() == step.Path && sender == null)
				return;

			step.Path = m_winPath.Text.Trim();
			FillFunctions();
		}

		private void m_winFunction_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoading)
				return;

			WebServiceStep step = m_objData as WebServiceStep;
			try
			{
				// The setter may throw; the grid is refreshed either way from whatever Params the
				// step then holds.
				step.Function = UIHelper.GetSelectedId(m_winFunction);
			}
			catch (Exception ex)
			{
				MainScreen.ShowError(ex.Message);
			}
			m_winParams.SetDataSource(step.Params);
		}
		#endregion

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
			this.label1 = new System.Windows.Forms.Label();
			this.m_winPath = new System.Windows.Forms.TextBox();
			this.m_btnLoad = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winFunction = new System.Windows.Forms.ComboBox();
			this.m_winIgnoreReturnValue = new System.Windows.Forms.CheckBox();
			this.m_winParams = new ObbeRa.AutomationConsole.ParamsEditor();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.m_winLogin = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.m_winPassword = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Service URL";
			// 
			// m_winPath
			// 
			this.m_winPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winPath.Location = new System.Drawing.Point(18, 60);
			this.m_winPath.MaxLength = 512;
			this.m_winPath.Name = "m_winPath";
			this.m_winPath.Size = new System.Drawing.Size(358, 20);
			this.m_winPath.TabIndex = 1;
			// 
			// m_btnLoad
			// 
			this.m_btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnLoad.Location = new System.Drawing.Point(382, 58);
			this.m_btnLoad.Name = "m_btnLoad";
			this.m_btnLoad.Size = new System.Drawing.Size(55, 23);
			this.m_btnLoad.TabIndex = 2;
			this.m_btnLoad.Text = "Load";
			this.m_btnLoad.UseVisualStyleBackColor = true;
			this.m_btnLoad.Click += new System.EventHandler(this.m_btnLoad_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 90);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Method";
			// 
			// m_winFunction
			// 
			this.m_winFunction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winFunction.Location = new System.Drawing.Point(18, 105);
			this.m_winFunction.Name = "m_winFunction";
			this.m_winFunction.Size = new System.Drawing.Size(419, 21);
			this.m_winFunction.TabIndex = 4;
			this.m_winFunction.SelectedIndexChanged += new System.EventHandler(this.m_winFunction_SelectedIndexChanged);
			// 
			// m_winIgnoreReturnValue
			// 
			this.m_winIgnoreReturnValue.AutoSize = true;
			this.m_winIgnoreReturnValue.Location = new System.Drawing.Point(20, 135);
			this.m_winIgnoreReturnValue.Name = "m_winIgnoreReturnValue";
			this.m_winIgnoreReturnValue.Size = new System.Drawing.Size(200, 17);
			this.m_winIgnoreReturnValue.TabIndex = 5;
			this.m_winIgnoreReturnValue.Text = "Ignore the return value";
			this.m_winIgnoreReturnValue.UseVisualStyleBackColor = true;
			// 
			// m_winParams
			// 
			this.m_winParams.AllowInputXml = true;
			this.m_winParams.AllowNew = false;
			this.m_winParams.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winParams.AutoScroll = true;
			this.m_winParams.AutoScrollMinSize = new System.Drawing.Size(417, 0);
			this.m_winParams.BackColor = System.Drawing.Color.Transparent;
			this.m_winParams.Caption = "Parameters";
			this.m_winParams.EditName = false;
			this.m_winParams.Location = new System.Drawing.Point(18, 160);
			this.m_winParams.Name = "m_winParams";
			this.m_winParams.ShowTypeColumn = true;
			this.m_winParams.Size = new System.Drawing.Size(419, 200);
			this.m_winParams.TabIndex = 6;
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
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Authentication";
			// 
			// WebServiceEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_winParams);
			this.Controls.Add(this.m_winIgnoreReturnValue);
			this.Controls.Add(this.m_winFunction);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_btnLoad);
			this.Controls.Add(this.m_winPath);
			this.Controls.Add(this.label1);
			this.Name = "WebServiceEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
