using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a step that writes the last exception to an event log: the log name and the
	/// event source.
	/// </summary>
	public class EventLogExceptionEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private TextField m_winName;
		private System.Windows.Forms.Label label2;
		private TextField m_winSource;

		public EventLogExceptionEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_exceptioneventlog;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winName.SetData("name", value);
				m_winSource.SetData("source", value);
			}
		}

		public override void RetrieveData()
		{
			m_winName.RetrieveData("name", m_objData);
			m_winSource.RetrieveData("source", m_objData);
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
			// EventLogExceptionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winSource);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Name = "EventLogExceptionEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
