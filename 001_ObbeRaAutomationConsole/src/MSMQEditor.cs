/*
 * Edits a queue step that has a single setting, the queue name. The Data setter copies the
 * QueueName child of the step's XML into the text box, and RetrieveData writes the text box back
 * into m_objData under the same name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.AutomationConsole.Properties;
using ObbeRa.Threading;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Summary description for MSMQEditor.
	/// </summary>
	public class MSMQEditor : BaseEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MSMQEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Text = Resources.StepName_msmq;
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_winName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_winName
			// 
			this.m_winName.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.m_winName.Location = new System.Drawing.Point(18, 60);
			this.m_winName.MaxLength = 512;
			this.m_winName.Name = "m_winName";
			this.m_winName.Size = new System.Drawing.Size(418, 20);
			this.m_winName.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 2;
			this.label1.Text = "Queue Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// MSMQEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Name = "MSMQEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.Label label1;

		#region User event Handlers

		public override DispatchObject Data
		{
			set
			{
				try
				{
					base.Data = value;

					// Reads through cXmlElement on value.Xml, unlike RetrieveData, which writes
					// through m_objData; any exception here is swallowed and leaves the box
					// unchanged.
					m_winName.Text = cXmlElement.GetChildText(value.Xml, "QueueName");
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Expects Data to have been set first, since it writes into the inherited m_objData.
		/// </summary>
		public override void RetrieveData()
		{
			m_objData.SetChildText("QueueName", m_winName.Text);
		}
		#endregion
	}
}
