/*
 * Shows a fixed notice for a step kind that has no settings; it overrides neither Data nor
 * RetrieveData, so BaseEditor's handling of the step is left unchanged.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a null step, which has no settings: it hands the input on unchanged.
	/// </summary>
	public class NullStepEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;

		public NullStepEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_null;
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
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(420, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "This step has no settings. It does nothing and passes its input on to the next step.";
			// 
			// NullStepEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Name = "NullStepEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
		}
	}
}
