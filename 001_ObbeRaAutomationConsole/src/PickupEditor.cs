using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a pickup step: the file selection of FileStepEditor, the semaphore folder and
	/// whether picked-up files are deleted.
	/// </summary>
	public class PickupEditor : FileStepEditor
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winSemaphorePath;
		private System.Windows.Forms.CheckBox m_winDelete;

		public PickupEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_pickup;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winSemaphorePath.Text = value.GetChildText("SemaphorePath");
				m_winDelete.Checked = value.GetChildTextBool("Delete");
			}
		}

		public override void RetrieveData()
		{
			base.RetrieveData();

			m_objData.SetChildText("SemaphorePath", m_winSemaphorePath.Text.Trim());
			m_objData.SetChildText("Delete", m_winDelete.Checked ? "1" : "0");
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winSemaphorePath = new System.Windows.Forms.TextBox();
			this.m_winDelete = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 231);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 19);
			this.label1.TabIndex = 20;
			this.label1.Text = "Semaphore Folder (blank = the source folder)";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winSemaphorePath
			// 
			this.m_winSemaphorePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winSemaphorePath.Location = new System.Drawing.Point(18, 252);
			this.m_winSemaphorePath.MaxLength = 512;
			this.m_winSemaphorePath.Name = "m_winSemaphorePath";
			this.m_winSemaphorePath.Size = new System.Drawing.Size(418, 20);
			this.m_winSemaphorePath.TabIndex = 21;
			// 
			// m_winDelete
			// 
			this.m_winDelete.AutoSize = true;
			this.m_winDelete.Location = new System.Drawing.Point(20, 284);
			this.m_winDelete.Name = "m_winDelete";
			this.m_winDelete.Size = new System.Drawing.Size(200, 17);
			this.m_winDelete.TabIndex = 22;
			this.m_winDelete.Text = "Delete the files once they are processed";
			this.m_winDelete.UseVisualStyleBackColor = true;
			// 
			// PickupEditor
			// 
			this.Controls.Add(this.m_winDelete);
			this.Controls.Add(this.m_winSemaphorePath);
			this.Controls.Add(this.label1);
			this.Name = "PickupEditor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
