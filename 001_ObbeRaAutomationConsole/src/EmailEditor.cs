/*
 * Edits an e-mail step stored as named child texts of a DispatchObject. Sender, recipients and
 * subject go through TextField controls, the mail server is an id chosen from the document's
 * server list, and the body goes through a ContentPicker. The Multiple flag swaps the attachment
 * checkbox for the e-mail XPath box. The Data setter and RetrieveData read and write only
 * whichever of the two is shown.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an e-mail step: sender, recipients, subject, mail server, whether the input is
	/// attached, and the body. The multiple e-mail editor shows the e-mail XPath in place of the
	/// attachment.
	/// </summary>
	public class EmailEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private TextField m_winSender;
		private System.Windows.Forms.Label label2;
		private TextField m_winRecipients;
		private System.Windows.Forms.Label label5;
		private TextField m_winSubject;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox m_winEmailServer;
		private System.Windows.Forms.CheckBox m_winAttachment;
		private System.Windows.Forms.Label m_lblEmailXPath;
		private System.Windows.Forms.TextBox m_winEmailXPath;
		private bool m_bMultiple = false;
		private System.Windows.Forms.Label label4;
		private ContentPicker m_winBody;

		public EmailEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_email;
		}

		/// <summary>
		/// Set by the multiple e-mail editor: one e-mail for each node that email_xpath matches,
		/// with no attachment.
		/// </summary>
		protected bool Multiple
		{
			get { return m_bMultiple; }
			set
			{
				m_bMultiple = value;
				m_winAttachment.Visible = !value;
				m_lblEmailXPath.Visible = value;
				m_winEmailXPath.Visible = value;
			}
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				// Filled on each Data set, before SelectItem below, so the stored mailserver id is
				// matched against the document's current choices.
				UIHelper.FillList(m_winEmailServer, DispatchDocument.Instance.EmailServerChoices, true);

				m_winSender.SetData("sender", value);
				m_winRecipients.SetData("recipients", value);
				m_winSubject.SetData("subject", value);

				UIHelper.SelectItem(m_winEmailServer, value.GetChildText("mailserver"));
				// GetChildTextBool reads the flag that RetrieveData stores as "1" or "0".
				if (m_bMultiple)
					m_winEmailXPath.Text = value.GetChildText("email_xpath");
				else
					m_winAttachment.Checked = value.GetChildTextBool("attachment");
				m_winBody.Data = value;
			}
		}

		public override void RetrieveData()
		{
			m_winSender.RetrieveData("sender", m_objData);
			m_winRecipients.RetrieveData("recipients", m_objData);
			m_winSubject.RetrieveData("subject", m_objData);

			m_objData.SetChildText("mailserver", UIHelper.GetSelectedId(m_winEmailServer));
			// Only the child that matches the mode is written; the other keeps whatever value the
			// step already had.
			if (m_bMultiple)
				m_objData.SetChildText("email_xpath", m_winEmailXPath.Text.Trim());
			else
				m_objData.SetChildText("attachment", m_winAttachment.Checked ? "1" : "0");
			// The body picker writes its own children into the step, the counterpart of setting
			// its Data in the Data setter.
			m_winBody.RetrieveData(m_objData);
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
			this.label1 = new System.Windows.Forms.Label();
			this.m_winSender = new TextField();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winRecipients = new TextField();
			this.label5 = new System.Windows.Forms.Label();
			this.m_winSubject = new TextField();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winEmailServer = new System.Windows.Forms.ComboBox();
			this.m_winAttachment = new System.Windows.Forms.CheckBox();
			this.m_lblEmailXPath = new System.Windows.Forms.Label();
			this.m_winEmailXPath = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.m_winBody = new ObbeRa.AutomationConsole.ContentPicker();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Sender";
			// 
			// m_winSender
			// 
			this.m_winSender.Location = new System.Drawing.Point(18, 60);
			this.m_winSender.Margin = new System.Windows.Forms.Padding(0);
			this.m_winSender.Multiline = false;
			this.m_winSender.Name = "m_winSender";
			this.m_winSender.Size = new System.Drawing.Size(419, 21);
			this.m_winSender.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Recipients";
			// 
			// m_winRecipients
			// 
			this.m_winRecipients.Location = new System.Drawing.Point(18, 105);
			this.m_winRecipients.Margin = new System.Windows.Forms.Padding(0);
			this.m_winRecipients.Multiline = true;
			this.m_winRecipients.Name = "m_winRecipients";
			this.m_winRecipients.Size = new System.Drawing.Size(419, 46);
			this.m_winRecipients.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(15, 160);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(43, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Subject";
			// 
			// m_winSubject
			// 
			this.m_winSubject.Location = new System.Drawing.Point(18, 175);
			this.m_winSubject.Margin = new System.Windows.Forms.Padding(0);
			this.m_winSubject.Multiline = false;
			this.m_winSubject.Name = "m_winSubject";
			this.m_winSubject.Size = new System.Drawing.Size(419, 21);
			this.m_winSubject.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 205);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Email Server";
			// 
			// m_winEmailServer
			// 
			this.m_winEmailServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEmailServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winEmailServer.FormattingEnabled = true;
			this.m_winEmailServer.Location = new System.Drawing.Point(18, 220);
			this.m_winEmailServer.Name = "m_winEmailServer";
			this.m_winEmailServer.Size = new System.Drawing.Size(419, 21);
			this.m_winEmailServer.TabIndex = 7;
			// 
			// m_winAttachment
			// 
			this.m_winAttachment.AutoSize = true;
			this.m_winAttachment.Location = new System.Drawing.Point(20, 250);
			this.m_winAttachment.Name = "m_winAttachment";
			this.m_winAttachment.Size = new System.Drawing.Size(150, 17);
			this.m_winAttachment.TabIndex = 8;
			this.m_winAttachment.Text = "Attach the input to the email";
			this.m_winAttachment.UseVisualStyleBackColor = true;
			// 
			// m_lblEmailXPath
			// 
			this.m_lblEmailXPath.AutoSize = true;
			this.m_lblEmailXPath.Location = new System.Drawing.Point(15, 252);
			this.m_lblEmailXPath.Name = "m_lblEmailXPath";
			this.m_lblEmailXPath.Size = new System.Drawing.Size(190, 13);
			this.m_lblEmailXPath.TabIndex = 8;
			this.m_lblEmailXPath.Text = "One email for each node of the XPath";
			this.m_lblEmailXPath.Visible = false;
			// 
			// m_winEmailXPath
			// 
			this.m_winEmailXPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEmailXPath.Location = new System.Drawing.Point(215, 248);
			this.m_winEmailXPath.MaxLength = 512;
			this.m_winEmailXPath.Name = "m_winEmailXPath";
			this.m_winEmailXPath.Size = new System.Drawing.Size(222, 20);
			this.m_winEmailXPath.TabIndex = 8;
			this.m_winEmailXPath.Visible = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 275);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "Load body from";
			// 
			// m_winBody
			// 
			this.m_winBody.AllowInput = true;
			this.m_winBody.AllowXPath = true;
			this.m_winBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winBody.Label = "Body";
			this.m_winBody.Location = new System.Drawing.Point(18, 291);
			this.m_winBody.Name = "m_winBody";
			this.m_winBody.Size = new System.Drawing.Size(419, 160);
			this.m_winBody.TabIndex = 10;
			this.m_winBody.WordWrap = true;
			// 
			// EmailEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winBody);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_winEmailXPath);
			this.Controls.Add(this.m_lblEmailXPath);
			this.Controls.Add(this.m_winAttachment);
			this.Controls.Add(this.m_winEmailServer);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winSubject);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.m_winRecipients);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winSender);
			this.Controls.Add(this.label1);
			this.Name = "EmailEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
