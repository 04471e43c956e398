/*
 * Edits the settings of a drop step: two radio buttons choose between dropping the input or the
 * original pickup file, and other controls hold the destination path, the file name, a replacement
 * extension and what to do when the file already exists. The Data setter loads each setting from a
 * named child of the DispatchObject into the controls. RetrieveData writes the controls back into
 * m_objData under the same names, with flags stored as "1" or "0". Two handlers keep optional
 * controls hidden until the option they depend on is chosen.
 */
using System;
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
	/// Summary description for DropEditor.
	/// </summary>
	public class DropEditor : BaseEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DropEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Text = Resources.StepName_drop;
			// Runs after InitializeComponent because m_winIfExists is only created by the designer
			// code.
			InitDropDown();
		}

		/// <summary>
		/// Fills the if-exists list; the first argument of each Choice is the identifier that the
		/// IfExists setting is selected by and read back as, and the three beginning with "insert_"
		/// are the ones that reveal the prepend-dot option.
		/// </summary>
		private void InitDropDown()
		{
			// EndUpdate sits in the finally block so the combo box resumes drawing even if adding
			// an item throws.
			m_winIfExists.BeginUpdate();

			try
			{
				m_winIfExists.Items.Clear();
				m_winIfExists.Items.Add(new Choice("overwrite", Resources.Editor_Exists_Overwrite));
				m_winIfExists.Items.Add(new Choice("ignore", Resources.Editor_Exists_Ignore));
				m_winIfExists.Items.Add(new Choice("insert_datetime", Resources.Editor_Exists_DateTime));
				m_winIfExists.Items.Add(new Choice("insert_index", Resources.Editor_Exists_Index));
				m_winIfExists.Items.Add(new Choice("insert_guid", Resources.Editor_Exists_Guid));
			}
			finally
			{
				m_winIfExists.EndUpdate();
			}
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
            this.m_winDestination = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_winIfExists = new System.Windows.Forms.ComboBox();
            this.m_winFileName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_winUseInputFileName = new System.Windows.Forms.CheckBox();
            this.m_winPrepend = new System.Windows.Forms.CheckBox();
            this.m_winExtension = new System.Windows.Forms.TextBox();
            this.m_lblExtension = new System.Windows.Forms.Label();
            this.m_winDropInput = new System.Windows.Forms.RadioButton();
            this.m_winDropPickup = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_winDestination
            // 
            this.m_winDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winDestination.Location = new System.Drawing.Point(18, 102);
            this.m_winDestination.MaxLength = 512;
            this.m_winDestination.Name = "m_winDestination";
            this.m_winDestination.Size = new System.Drawing.Size(418, 20);
            this.m_winDestination.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(252, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "Destination Path";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 221);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(252, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "If the File to Drop Already Exists";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winIfExists
            // 
            this.m_winIfExists.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winIfExists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_winIfExists.FormattingEnabled = true;
            this.m_winIfExists.Location = new System.Drawing.Point(18, 243);
            this.m_winIfExists.Name = "m_winIfExists";
            this.m_winIfExists.Size = new System.Drawing.Size(418, 21);
            this.m_winIfExists.TabIndex = 1;
            this.m_winIfExists.SelectedIndexChanged += new System.EventHandler(this.m_winIfExists_SelectedIndexChanged);
            // 
            // m_winFileName
            // 
            this.m_winFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winFileName.Location = new System.Drawing.Point(18, 151);
            this.m_winFileName.MaxLength = 512;
            this.m_winFileName.Name = "m_winFileName";
            this.m_winFileName.Size = new System.Drawing.Size(418, 20);
            this.m_winFileName.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(15, 129);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(252, 19);
            this.label3.TabIndex = 6;
            this.label3.Text = "Destination Filename";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winUseInputFileName
            // 
            this.m_winUseInputFileName.AutoSize = true;
            this.m_winUseInputFileName.Location = new System.Drawing.Point(27, 195);
            this.m_winUseInputFileName.Name = "m_winUseInputFileName";
            this.m_winUseInputFileName.Size = new System.Drawing.Size(179, 17);
            this.m_winUseInputFileName.TabIndex = 7;
            this.m_winUseInputFileName.Text = "Use input filename if there is one";
            this.m_winUseInputFileName.UseVisualStyleBackColor = true;
            this.m_winUseInputFileName.CheckedChanged += new System.EventHandler(this.m_winUseInputFileName_CheckedChanged);
            // 
            // m_winPrepend
            // 
            this.m_winPrepend.AutoSize = true;
            this.m_winPrepend.Location = new System.Drawing.Point(27, 284);
            this.m_winPrepend.Name = "m_winPrepend";
            this.m_winPrepend.Size = new System.Drawing.Size(135, 17);
            this.m_winPrepend.TabIndex = 8;
            this.m_winPrepend.Text = "Prepend dot (.) to suffix";
            this.m_winPrepend.UseVisualStyleBackColor = true;
            // 
            // m_winExtension
            // 
            this.m_winExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winExtension.Location = new System.Drawing.Point(260, 194);
            this.m_winExtension.MaxLength = 512;
            this.m_winExtension.Name = "m_winExtension";
            this.m_winExtension.Size = new System.Drawing.Size(116, 20);
            this.m_winExtension.TabIndex = 9;
            // 
            // m_lblExtension
            // 
            this.m_lblExtension.AutoSize = true;
            this.m_lblExtension.Location = new System.Drawing.Point(257, 178);
            this.m_lblExtension.Name = "m_lblExtension";
            this.m_lblExtension.Size = new System.Drawing.Size(109, 13);
            this.m_lblExtension.TabIndex = 10;
            this.m_lblExtension.Text = "Change Extension To";
            this.m_lblExtension.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winDropInput
            // 
            this.m_winDropInput.AutoSize = true;
            this.m_winDropInput.Checked = true;
            this.m_winDropInput.Location = new System.Drawing.Point(20, 45);
            this.m_winDropInput.Name = "m_winDropInput";
            this.m_winDropInput.Size = new System.Drawing.Size(75, 17);
            this.m_winDropInput.TabIndex = 11;
            this.m_winDropInput.TabStop = true;
            this.m_winDropInput.Text = "Drop Input";
            this.m_winDropInput.UseVisualStyleBackColor = true;
            // 
            // m_winDropPickup
            // 
            this.m_winDropPickup.AutoSize = true;
            this.m_winDropPickup.Location = new System.Drawing.Point(116, 45);
            this.m_winDropPickup.Name = "m_winDropPickup";
            this.m_winDropPickup.Size = new System.Drawing.Size(141, 17);
            this.m_winDropPickup.TabIndex = 12;
            this.m_winDropPickup.Text = "Drop Original Pickup File";
            this.m_winDropPickup.UseVisualStyleBackColor = true;
            // 
            // DropEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_winDropPickup);
            this.Controls.Add(this.m_winDropInput);
            this.Controls.Add(this.m_winExtension);
            this.Controls.Add(this.m_lblExtension);
            this.Controls.Add(this.m_winPrepend);
            this.Controls.Add(this.m_winUseInputFileName);
            this.Controls.Add(this.m_winFileName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_winIfExists);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_winDestination);
            this.Controls.Add(this.label1);
            this.Name = "DropEditor";
            this.Size = new System.Drawing.Size(453, 464);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.TextBox m_winDestination;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox m_winIfExists;
		private System.Windows.Forms.TextBox m_winFileName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox m_winUseInputFileName;
		private System.Windows.Forms.CheckBox m_winPrepend;
		private System.Windows.Forms.TextBox m_winExtension;
		private System.Windows.Forms.Label m_lblExtension;
        private System.Windows.Forms.RadioButton m_winDropInput;
        private System.Windows.Forms.RadioButton m_winDropPickup;

		#region User event Handlers

		public override DispatchObject Data
		{
			set
			{
				// An exception from any step stops the remaining assignments without being
				// reported, so later controls keep their previous contents.
				try
				{
					base.Data = value;

                    // Both radio buttons come from the one DropPickup flag, so exactly one is
                    // checked; RetrieveData stores only m_winDropPickup.
                    m_winDropInput.Checked = !Utility.ToBool(value.GetChildText("DropPickup"));
                    m_winDropPickup.Checked = Utility.ToBool(value.GetChildText("DropPickup"));
                    m_winDestination.Text = value.GetChildText("Destination");
					m_winFileName.Text = value.GetChildText("FileName");
					m_winUseInputFileName.Checked = Utility.ToBool(value.GetChildText("UseInputFileName"));
					m_winPrepend.Checked = Utility.ToBool(value.GetChildText("PrependDot"));
					m_winExtension.Text = value.GetChildText("Extension");
					UIHelper.SelectItem(m_winIfExists, value.GetChildText("IfExists"));
					// Called directly because setting Checked raises CheckedChanged only when the
					// value changes, and the extension controls must match the loaded flag either
					// way.
					m_winUseInputFileName_CheckedChanged(null, null);
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Call after Data has been set, because the values are written into the inherited
		/// m_objData.
		/// </summary>
		public override void RetrieveData()
		{
			m_objData.SetChildText("Destination", m_winDestination.Text);
			m_objData.SetChildText("FileName", m_winFileName.Text);
			m_objData.SetChildText("IfExists", UIHelper.GetSelectedId(m_winIfExists));
			m_objData.SetChildText("PrependDot", m_winPrepend.Checked ? "1" : "0");
			m_objData.SetChildText("UseInputFileName", m_winUseInputFileName.Checked ? "1" : "0");
			m_objData.SetChildText("Extension", m_winExtension.Text);
            m_objData.SetChildText("DropPickup", m_winDropPickup.Checked ? "1" : "0");
        }
		#endregion

		#region UI event handlers
		private void m_winIfExists_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strItem = UIHelper.GetSelectedId(m_winIfExists);

			// Only the identifiers beginning with "insert_" (date-time, index and guid) show the
			// prepend-dot check box; "overwrite" and "ignore" hide it.
			m_winPrepend.Visible = strItem.StartsWith("insert_");
		}

		
		private void m_winUseInputFileName_CheckedChanged(object sender, System.EventArgs e)
		{
			// The replacement extension is offered only while the input file name is used.
			m_lblExtension.Visible = m_winUseInputFileName.Checked;
			m_winExtension.Visible = m_winUseInputFileName.Checked;
		}
		#endregion

	}
}
