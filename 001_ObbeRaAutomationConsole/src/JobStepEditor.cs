using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a step that runs another job; the job's id is stored in the "job" attribute.
	/// </summary>
	public class JobStepEditor : BaseEditor
	{
		private static JobStepEditor s_winInstance;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_winJob;

		public JobStepEditor()
		{
			// Set before InitializeComponent, so UpdateJobList always fills the most recently
			// constructed editor.
			s_winInstance = this;

			InitializeComponent();

			Text = Properties.Resources.StepName_job;
		}

		/// <summary>
		/// Refills the job list after jobs were added, removed or renamed.
		/// </summary>
		internal static void UpdateJobList(IEnumerable aJobs)
		{
			UIHelper.FillList(s_winInstance.m_winJob, aJobs, false);
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				// The step's own job is left out: a job that runs itself would never end.
				List<Job> aJobs = new List<Job>();
				foreach (Job objJob in DispatchDocument.Instance.JobChoices)
				{
					if (objJob != value.Parent)
						aJobs.Add(objJob);
				}
				UIHelper.FillList(m_winJob, aJobs, false);
				UIHelper.SelectItem(m_winJob, value.GetAttribute("job"));
			}
		}

		public override void RetrieveData()
		{
			m_objData.SetAttribute("job", UIHelper.GetSelectedId(m_winJob));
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
			this.m_winJob = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Job to Run";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winJob
			// 
			this.m_winJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winJob.FormattingEnabled = true;
			this.m_winJob.Location = new System.Drawing.Point(18, 60);
			this.m_winJob.Name = "m_winJob";
			this.m_winJob.Size = new System.Drawing.Size(418, 21);
			this.m_winJob.TabIndex = 1;
			// 
			// JobStepEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winJob);
			this.Controls.Add(this.label1);
			this.Name = "JobStepEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
