/*
 * Editor panel for an exception email step. The Data setter copies sender, recipients, subject and
 * mail server from a DispatchObject into the controls. RetrieveData writes them back under the
 * same keys.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	public class EmailExceptionEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox m_winEmailServer;
		private System.Windows.Forms.Label label3;
		private TextField m_winSubject;
		private TextField m_winRecipients;
		private TextField m_winSender;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;

		public EmailExceptionEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_exceptionemail;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				// The server list is refilled on every Data assignment. It must be filled before
				// SelectItem below, or there is no item to match the stored id against.
				UIHelper.FillList(m_winEmailServer, DispatchDocument.Instance.EmailServerChoices, true);

				m_winSender.SetData("sender", value);
				m_winRecipients.SetData("recipients", value);
				m_winSubject.SetData("subject", value);

				// Called after base.Data and the text fields, once the list holds the current
				// choices.
				UIHelper.SelectItem(m_winEmailServer, value.GetChildText("mailserver"));
			}
		}

		public override void RetrieveData()
		{
			m_winSender.RetrieveData("sender", m_objData);
			m_winRecipients.RetrieveData("recipients", m_objData);
			m_winSubject.RetrieveData("subject", m_objData);

			// The mail server is stored as the selected item's id, the same value SelectItem
			// matches when the data is loaded again.
			m_objData.SetChildText("mailserver", UIHelper.GetSelectedId(m_winEmailServer));
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			this.m_winEmailServer = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winSubject = new TextField();
			this.m_winRecipients = new TextField();
			this.m_winSender = new TextField();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_winEmailServer
			// 
			this.m_winEmailServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEmailServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winEmailServer.FormattingEnabled = true;
			this.m_winEmailServer.Location = new System.Drawing.Point(18, 229);
			this.m_winEmailServer.Name = "m_winEmailServer";
			this.m_winEmailServer.Size = new System.Drawing.Size(419, 21);
			this.m_winEmailServer.TabIndex = 41;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 213);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 13);
			this.label3.TabIndex = 40;
			this.label3.Text = "Email Server";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winSubject
			// 
			this.m_winSubject.Location = new System.Drawing.Point(18, 175);
			this.m_winSubject.Margin = new System.Windows.Forms.Padding(0);
			this.m_winSubject.Multiline = false;
			this.m_winSubject.Name = "m_winSubject";
			this.m_winSubject.Size = new System.Drawing.Size(419, 21);
			this.m_winSubject.TabIndex = 48;
			// 
			// m_winRecipients
			// 
			this.m_winRecipients.Location = new System.Drawing.Point(18, 105);
			this.m_winRecipients.Margin = new System.Windows.Forms.Padding(0);
			this.m_winRecipients.Multiline = true;
			this.m_winRecipients.Name = "m_winRecipients";
			this.m_winRecipients.Size = new System.Drawing.Size(419, 46);
			this.m_winRecipients.TabIndex = 47;
			// 
			// m_winSender
			// 
			this.m_winSender.Location = new System.Drawing.Point(18, 60);
			this.m_winSender.Margin = new System.Windows.Forms.Padding(0);
			this.m_winSender.Multiline = false;
			this.m_winSender.Name = "m_winSender";
			this.m_winSender.Size = new System.Drawing.Size(419, 21);
			this.m_winSender.TabIndex = 46;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(15, 160);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(43, 13);
			this.label5.TabIndex = 45;
			this.label5.Tag = "m_winSubject";
			this.label5.Text = "Subject";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 13);
			this.label2.TabIndex = 44;
			this.label2.Tag = "m_winRecipients";
			this.label2.Text = "Recipients";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 13);
			this.label1.TabIndex = 43;
			this.label1.Text = "Sender";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// EmailExceptionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.m_winSubject);
			this.Controls.Add(this.m_winRecipients);
			this.Controls.Add(this.m_winSender);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_winEmailServer);
			this.Controls.Add(this.label3);
			this.Name = "EmailExceptionEditor";
			this.Size = new System.Drawing.Size(453, 571);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
