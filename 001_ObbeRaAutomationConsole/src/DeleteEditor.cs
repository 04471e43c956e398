using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a delete step: the file selection of FileStepEditor and the two attributes
	/// SubFolders (search subfolders) and DeleteFolders (remove the subfolders too).
	/// </summary>
	public class DeleteEditor : FileStepEditor
	{
		private System.Windows.Forms.CheckBox m_winSubFolders;
		private System.Windows.Forms.CheckBox m_winDeleteFolders;

		public DeleteEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_delete;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				// DeleteStep reads these two as attributes of the step, not as child elements.
				m_winSubFolders.Checked = value.GetAttributeBool("SubFolders");
				m_winDeleteFolders.Checked = value.GetAttributeBool("DeleteFolders");
			}
		}

		public override void RetrieveData()
		{
			base.RetrieveData();

			m_objData.SetAttribute("SubFolders", m_winSubFolders.Checked);
			m_objData.SetAttribute("DeleteFolders", m_winDeleteFolders.Checked);
		}

		private void InitializeComponent()
		{
			this.m_winSubFolders = new System.Windows.Forms.CheckBox();
			this.m_winDeleteFolders = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// m_winSubFolders
			// 
			this.m_winSubFolders.AutoSize = true;
			this.m_winSubFolders.Location = new System.Drawing.Point(20, 240);
			this.m_winSubFolders.Name = "m_winSubFolders";
			this.m_winSubFolders.Size = new System.Drawing.Size(200, 17);
			this.m_winSubFolders.TabIndex = 20;
			this.m_winSubFolders.Text = "Also delete matching files in subfolders";
			this.m_winSubFolders.UseVisualStyleBackColor = true;
			// 
			// m_winDeleteFolders
			// 
			this.m_winDeleteFolders.AutoSize = true;
			this.m_winDeleteFolders.Location = new System.Drawing.Point(20, 265);
			this.m_winDeleteFolders.Name = "m_winDeleteFolders";
			this.m_winDeleteFolders.Size = new System.Drawing.Size(200, 17);
			this.m_winDeleteFolders.TabIndex = 21;
			this.m_winDeleteFolders.Text = "Delete the subfolders";
			this.m_winDeleteFolders.UseVisualStyleBackColor = true;
			// 
			// DeleteEditor
			// 
			this.Controls.Add(this.m_winDeleteFolders);
			this.Controls.Add(this.m_winSubFolders);
			this.Name = "DeleteEditor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
