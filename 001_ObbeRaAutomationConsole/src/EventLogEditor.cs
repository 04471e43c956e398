/*
 * Edits an event log step as child texts of a DispatchObject. The log name and source go through
 * TextField controls, and the message goes through a ContentPicker that can take typed text, a
 * file or the input. ShowMessage hides the message picker and its label, and then neither Data nor
 * RetrieveData touches the message.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an event log step: the log name, the event source and the message, typed in,
	/// read from a file or taken from the input.
	/// </summary>
	public class EventLogEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private TextField m_winName;
		private System.Windows.Forms.Label label2;
		private TextField m_winSource;
		private System.Windows.Forms.Label label3;
		private ContentPicker m_winMessage;
		/// <summary>
		/// Starts true, so the message is shown unless a derived editor turns it off.
		/// </summary>
		private bool m_bShowMessage = true;

		public EventLogEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_eventlog;
		}

		/// <summary>
		/// Hidden by the exception editor, whose message is the exception.
		/// </summary>
		protected bool ShowMessage
		{
			get { return m_bShowMessage; }
			set
			{
				m_bShowMessage = value;
				label3.Visible = value;
				m_winMessage.Visible = value;
			}
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winName.SetData("name", value);
				m_winSource.SetData("source", value);
				// Skipped when hidden, so the step's message children are left as they were.
				if (m_bShowMessage)
					m_winMessage.Data = value;
			}
		}

		public override void RetrieveData()
		{
			m_winName.RetrieveData("name", m_objData);
			m_winSource.RetrieveData("source", m_objData);
			if (m_bShowMessage)
				m_winMessage.RetrieveData(m_objData);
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
			this.m_winName = new TextField();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winSource = new TextField();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winMessage = new ObbeRa.AutomationConsole.ContentPicker();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Log Name";
			// 
			// m_winName
			// 
			this.m_winName.Location = new System.Drawing.Point(18, 60);
			this.m_winName.Margin = new System.Windows.Forms.Padding(0);
			this.m_winName.Multiline = false;
			this.m_winName.Name = "m_winName";
			this.m_winName.Size = new System.Drawing.Size(419, 21);
			this.m_winName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Event Source";
			// 
			// m_winSource
			// 
			this.m_winSource.Location = new System.Drawing.Point(18, 105);
			this.m_winSource.Margin = new System.Windows.Forms.Padding(0);
			this.m_winSource.Multiline = false;
			this.m_winSource.Name = "m_winSource";
			this.m_winSource.Size = new System.Drawing.Size(419, 21);
			this.m_winSource.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 135);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Load message from";
			// 
			// m_winMessage
			// 
			this.m_winMessage.AllowInput = true;
			this.m_winMessage.AllowXPath = true;
			this.m_winMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winMessage.Label = "Message";
			this.m_winMessage.Location = new System.Drawing.Point(18, 151);
			this.m_winMessage.Name = "m_winMessage";
			this.m_winMessage.Size = new System.Drawing.Size(419, 290);
			this.m_winMessage.TabIndex = 5;
			this.m_winMessage.WordWrap = true;
			// 
			// EventLogEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winMessage);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winSource);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Name = "EventLogEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
