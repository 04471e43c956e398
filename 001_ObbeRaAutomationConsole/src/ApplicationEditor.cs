using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a run-executable step: the program (kept in "url") and its arguments, each
	/// passed as its name, a space and its value.
	/// </summary>
	public class ApplicationEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		protected System.Windows.Forms.Label m_lblUrl;
		protected System.Windows.Forms.TextBox m_winURL;
		protected ParamsEditor m_winParams;

		public ApplicationEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_exe;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;
				GetWebStep step = value as GetWebStep;
				m_winURL.Text = step.Url;
				m_winParams.SetDataSource(step.Params);
			}
		}

		public override void RetrieveData()
		{
			GetWebStep step = m_objData as GetWebStep;
			step.Url = m_winURL.Text.Trim();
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
			this.m_winParams.Size = new System.Drawing.Size(419, 357);
			this.m_winParams.TabIndex = 2;
			this.m_winParams.TabStop = false;
			// 
			// ApplicationEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winParams);
			this.Controls.Add(this.m_winURL);
			this.Controls.Add(this.m_lblUrl);
			this.Name = "ApplicationEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
