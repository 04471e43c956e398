/*
 * Editor for a monitor record: display name, queue name, description, job to run and an active
 * flag. Each constructor stores itself in a static field, which UpdateJobList uses to refill the
 * job combo box, so an editor must be constructed before that call. The Data setter loads the
 * controls from a DispatchObject. RetrieveData writes them back, except the name, which the
 * TextChanged handler writes as it changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
	public class MonitorEditor : BaseEditor
	{
		/// <summary>
		/// Holds the most recently constructed editor; each new instance overwrites it.
		/// </summary>
		private static MonitorEditor s_winInstance;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.ComboBox m_winJob;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox m_winActive;
		private System.Windows.Forms.TextBox m_winQueue;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_winDescription;
		private System.Windows.Forms.Label label3;

		/// <summary>
		///		This is a single object control.
		///		Multiple instances of this window are not allowed.
		///		static Instance is used to let the remainder of the program
		///		communicate with this class.
		/// </summary>
		public MonitorEditor()
		{
			s_winInstance = this;

			InitializeComponent();

			Text = Properties.Resources.EditorName_MSMQ;
		}

		internal static MonitorEditor Instance
		{
			get { return s_winInstance; }
		}

		public void SelectName()
		{
			m_winName.Focus();
			m_winName.SelectionStart = 0;
			// Selecting the whole text lets the user type a new name over the old one.
			m_winName.SelectionLength = m_winName.Text.Length;
		}

		internal static void UpdateJobList(IEnumerable aJobs)
		{
			UIHelper.FillList(s_winInstance.m_winJob, aJobs, false);
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winName.Text = value.GetAttribute("name");
				m_winQueue.Text = value.GetChildText("QueueName");
				m_winDescription.Text = value.GetChildText("Description");

				// Read back from the "1"/"0" value that RetrieveData writes.
				m_winActive.Checked = value.GetAttributeBool("active");

				UIHelper.SelectItem(m_winJob, value.GetAttribute("job"));
			}
		}

		public override void RetrieveData()
		{
			// Returns without writing if no Data has been assigned yet.
			if(m_objData == null)
				return;

			m_objData.SetAttribute("job", UIHelper.GetSelectedId(m_winJob));
			// Stored as "1" or "0", which GetAttributeBool reads back in the Data setter.
			m_objData.SetAttribute("active", m_winActive.Checked ? "1" : "0");

			// Values are trimmed before storing, so surrounding spaces typed in the box are
			// dropped.
			m_objData.SetChildText("QueueName", m_winQueue.Text.Trim());
			m_objData.SetChildText("Description", m_winDescription.Text.Trim());

		}

		/// <summary>
		/// Also fires when the Data setter assigns m_winName.Text. That setter assigns base.Data
		/// first, so the handler updates the newly loaded object, not the previous one.
		/// </summary>
		private void m_winName_TextChanged(object sender, System.EventArgs e)
		{
			m_objData.ObjectName = m_winName.Text.Trim();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winName = new System.Windows.Forms.TextBox();
			this.m_winJob = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.m_winActive = new System.Windows.Forms.CheckBox();
			this.m_winQueue = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winDescription = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Display Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winName
			// 
			this.m_winName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winName.Location = new System.Drawing.Point(18, 60);
			this.m_winName.Name = "m_winName";
			this.m_winName.Size = new System.Drawing.Size(419, 20);
			this.m_winName.TabIndex = 0;
			this.m_winName.TextChanged += new System.EventHandler(this.m_winName_TextChanged);
			// 
			// m_winJob
			// 
			this.m_winJob.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_winJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winJob.FormattingEnabled = true;
			this.m_winJob.Location = new System.Drawing.Point(18, 308);
			this.m_winJob.Name = "m_winJob";
			this.m_winJob.Size = new System.Drawing.Size(419, 21);
			this.m_winJob.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(15, 293);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(59, 13);
			this.label6.TabIndex = 20;
			this.label6.Text = "Job to Run";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winActive
			// 
			this.m_winActive.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_winActive.AutoSize = true;
			this.m_winActive.Location = new System.Drawing.Point(29, 360);
			this.m_winActive.Name = "m_winActive";
			this.m_winActive.Size = new System.Drawing.Size(56, 17);
			this.m_winActive.TabIndex = 3;
			this.m_winActive.Text = "Active";
			this.m_winActive.UseVisualStyleBackColor = true;
			// 
			// m_winQueue
			// 
			this.m_winQueue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_winQueue.Location = new System.Drawing.Point(18, 258);
			this.m_winQueue.Name = "m_winQueue";
			this.m_winQueue.Size = new System.Drawing.Size(419, 20);
			this.m_winQueue.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 243);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 13);
			this.label2.TabIndex = 23;
			this.label2.Text = "Queue Name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winDescription
			// 
			this.m_winDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winDescription.Location = new System.Drawing.Point(18, 107);
			this.m_winDescription.Multiline = true;
			this.m_winDescription.Name = "m_winDescription";
			this.m_winDescription.Size = new System.Drawing.Size(419, 126);
			this.m_winDescription.TabIndex = 25;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 92);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 13);
			this.label3.TabIndex = 24;
			this.label3.Text = "Description";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// MonitorEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.m_winDescription);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winQueue);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winActive);
			this.Controls.Add(this.m_winJob);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Name = "MonitorEditor";
			this.Size = new System.Drawing.Size(453, 569);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
