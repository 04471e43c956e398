using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an event log step: the log name and source of EventLogExceptionEditor and the
	/// message, typed in, read from a file or taken from the input.
	/// </summary>
	public class EventLogEditor : EventLogExceptionEditor
	{
		private System.Windows.Forms.Label label3;
		private ContentPicker m_winMessage;

		public EventLogEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_eventlog;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winMessage.Data = value;
			}
		}

		public override void RetrieveData()
		{
			base.RetrieveData();

			m_winMessage.RetrieveData(m_objData);
		}

		private void InitializeComponent()
		{
			this.label3 = new System.Windows.Forms.Label();
			this.m_winMessage = new ObbeRa.AutomationConsole.ContentPicker();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 135);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 13);
			this.label3.TabIndex = 20;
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
			this.m_winMessage.TabIndex = 21;
			this.m_winMessage.WordWrap = true;
			// 
			// EventLogEditor
			// 
			this.Controls.Add(this.m_winMessage);
			this.Controls.Add(this.label3);
			this.Name = "EventLogEditor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
