/*
 * Editor for a translate step whose XSLT comes from a ContentPicker, either typed in or read from
 * a file path. Data and RetrieveData pass the DispatchObject through to the picker. The Validate
 * button gathers the XSLT text from the chosen source, rejects an empty path, a missing file or
 * empty text, and compiles it with Transform.FromString. The outcome is reported through
 * MainScreen.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Common.Xsl;
using ObbeRa.Threading;

namespace ObbeRa.AutomationConsole
{
	public class TranslateEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private ContentPicker m_winSource;
		private System.Windows.Forms.Button m_btnValidate;

		public TranslateEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_translate;
		}

		public override DispatchObject Data
		{
			set
			{
				// Any exception while loading the data is swallowed, so the editor still opens
				// with whatever was set before the failure.
				try 
				{
					base.Data = value;
					m_winSource.Data = value;
				}
				catch(Exception) {}
			}
		}

		public override void RetrieveData()
		{
			m_winSource.RetrieveData(m_objData);
		}

		private void m_btnValidate_Click(object sender, System.EventArgs e)
		{
			try 
			{
				string f_strSource = m_winSource.ContentSource;
				string f_strXslt = "";
			
				// "enter" means the XSLT is typed into the picker; any other source value is
				// treated as a file path.
				if(f_strSource == "enter")
				{
					f_strXslt = m_winSource.Content;
				}
				else
				{
					string f_strFilename = m_winSource.ContentPath;
					if(f_strFilename == "")
					{
						MainScreen.ShowError("Please enter a valid path name.");
						return;
					}
					
					if(!File.Exists(f_strFilename))
					{
						MainScreen.ShowError("File not found.");
						return;
					}
					
					f_strXslt = DiskFile.LoadFile(f_strFilename);
				}
				
				// This covers both empty typed text and an empty file.
				if(f_strXslt == "")
				{
					MainScreen.ShowError("XSLT source is empty.");
					return;
				}
				
				// The compiled result is not kept. The call only matters for whether it throws,
				// and the catch below shows that exception's message.
				Transform.FromString(f_strXslt);
				MainScreen.ShowInfo("XSLT source is valid.");
			}
			catch(Exception ex)
			{
				MainScreen.ShowError(ex.Message);
			}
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

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winSource = new ObbeRa.AutomationConsole.ContentPicker();
			this.m_btnValidate = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 2;
			this.label1.Text = "Load XSLT from";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winSource
			// 
			this.m_winSource.AllowInput = false;
			this.m_winSource.AllowXPath = false;
			this.m_winSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winSource.Label = "XSLT";
			this.m_winSource.Location = new System.Drawing.Point(18, 61);
			this.m_winSource.Name = "m_winSource";
			this.m_winSource.Size = new System.Drawing.Size(432, 371);
			this.m_winSource.TabIndex = 3;
			this.m_winSource.WordWrap = false;
			// 
			// m_btnValidate
			// 
			this.m_btnValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnValidate.Location = new System.Drawing.Point(375, 439);
			this.m_btnValidate.Name = "m_btnValidate";
			this.m_btnValidate.Size = new System.Drawing.Size(75, 23);
			this.m_btnValidate.TabIndex = 4;
			this.m_btnValidate.Text = "Validate";
			this.m_btnValidate.UseVisualStyleBackColor = true;
			this.m_btnValidate.Click += new System.EventHandler(this.m_btnValidate_Click);
			// 
			// TranslateEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnValidate);
			this.Controls.Add(this.m_winSource);
			this.Controls.Add(this.label1);
			this.Name = "TranslateEditor";
			this.Size = new System.Drawing.Size(465, 474);
			this.ResumeLayout(false);

		}
	}
}
