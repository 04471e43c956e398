/*
 * Editor for an XML iterator step that holds a single XPath value, read from and written to the
 * step's XPath child.
 */
using ObbeRa.AutomationServer;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
	public class XMLIteratorEditor : BaseEditor
	{
		private IContainer components;
		private TextBox m_winXpath;
		private Label label1;

		public XMLIteratorEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Text = Properties.Resources.StepName_xmliterator;
		}

		/// <summary>
		/// Set the current object in the editor.
		/// </summary>
		public override DispatchObject Data
		{
			set {
				// Any exception from loading the object or reading XPath is swallowed, leaving the
				// text box as it was.
				try {
					base.Data = value;
					m_winXpath.Text = cXmlElement.GetChildText(value.Xml, "XPath");
				}
				catch (Exception) {}
			}
		}

		public override void RetrieveData()
		{
			// The text is stored as typed, without trimming, and the box limits it to 512
			// characters.
			m_objData.SetChildText("XPath", m_winXpath.Text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_winXpath = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_winXpath
			// 
			this.m_winXpath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winXpath.Location = new System.Drawing.Point(18, 60);
			this.m_winXpath.MaxLength = 512;
			this.m_winXpath.Name = "m_winXpath";
			this.m_winXpath.Size = new System.Drawing.Size(418, 20);
			this.m_winXpath.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 2;
			this.label1.Text = "XPath";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// XMLIteratorEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winXpath);
			this.Controls.Add(this.label1);
			this.Name = "XMLIteratorEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
