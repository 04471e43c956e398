/*
 * Shows a fixed-size About dialog whose title and text come from the Application product name,
 * version and company. Its single OK button closes it on Enter or Esc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Help &gt; About: product, version and copyright of the console.
	/// </summary>
	public class AboutBox : Form
	{
		private Label	m_lblText;
		private Button	m_btnOK;

		public AboutBox()
		{
			InitializeComponent();
			Text = "About " + Application.ProductName;
			m_lblText.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion
				+ "\r\n" + Application.CompanyName;
		}

		private void InitializeComponent()
		{
			this.m_lblText = new Label();
			this.m_btnOK = new Button();
			this.SuspendLayout();
			this.m_lblText.Location = new Point(16, 16);
			this.m_lblText.Name = "m_lblText";
			this.m_lblText.Size = new Size(280, 60);
			this.m_btnOK.DialogResult = DialogResult.OK;
			this.m_btnOK.Location = new Point(221, 84);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new Size(75, 23);
			this.m_btnOK.Text = "OK";
			this.AcceptButton = this.m_btnOK;
			this.CancelButton = this.m_btnOK;
			this.ClientSize = new Size(312, 120);
			this.Controls.Add(this.m_lblText);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
