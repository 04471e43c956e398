using System;
using System.Windows.Forms;

using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Base of the pickup and delete editors: the file selection every file step reads (Source,
	/// Filter, Exclude, KeepNewest, Older, OlderUnits). In FTP mode Source and Filter give way to
	/// an FTP server and a remote folder (Server, Folder).
	/// </summary>
	public class FileStepEditor : BaseEditor
	{
		#region Members
		private System.ComponentModel.IContainer components = null;
		private bool m_bFtp = false;
		#endregion

		#region UI Members
		private System.Windows.Forms.Label m_lblSource;
		private System.Windows.Forms.TextBox m_winSource;
		private System.Windows.Forms.ComboBox m_winServer;
		private System.Windows.Forms.Label m_lblFilter;
		private System.Windows.Forms.TextBox m_winFilter;
		private System.Windows.Forms.TextBox m_winFolder;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_winExclude;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown m_winKeepNewest;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown m_winOlder;
		private System.Windows.Forms.ComboBox m_winOlderUnits;
		#endregion

		public FileStepEditor()
		{
			InitializeComponent();

			// The unit ids are the numbers FileStep reads from OlderUnits.
			m_winOlderUnits.Items.Add(new Choice("0", "Minutes"));
			m_winOlderUnits.Items.Add(new Choice("1", "Hours"));
			m_winOlderUnits.Items.Add(new Choice("2", "Days"));
			m_winOlderUnits.Items.Add(new Choice("3", "Weeks"));
			m_winOlderUnits.Items.Add(new Choice("4", "Months"));
		}

		#region Properties
		/// <summary>
		/// Set by the FTP editors: shows the server and remote folder instead of source and filter.
		/// </summary>
		protected bool Ftp
		{
			get { return m_bFtp; }
			set
			{
				m_bFtp = value;
				m_winSource.Visible = !value;
				m_winFilter.Visible = !value;
				m_winServer.Visible = value;
				m_winFolder.Visible = value;
				m_lblSource.Text = value ? "FTP Server" : "Source Folder";
				m_lblFilter.Text = value ? "Remote Folder" : "Include Files (e.g. *.xml;*.txt)";
			}
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				if (m_bFtp)
				{
					UIHelper.FillList(m_winServer, DispatchDocument.Instance.FtpServerChoices, true);
					UIHelper.SelectItem(m_winServer, value.GetChildText("Server"));
					m_winFolder.Text = value.GetChildText("Folder");
				}
				else
				{
					m_winSource.Text = value.GetChildText("Source");
					m_winFilter.Text = value.GetChildText("Filter");
				}
				m_winExclude.Text = value.GetChildText("Exclude");
				m_winKeepNewest.Value = Math.Max(0, Math.Min(m_winKeepNewest.Maximum, value.GetChildTextInt("KeepNewest")));
				m_winOlder.Value = Math.Max(0, Math.Min(m_winOlder.Maximum, value.GetChildTextInt("Older")));
				string strUnits = value.GetChildText("OlderUnits");
				UIHelper.SelectItem(m_winOlderUnits, strUnits == "" ? "0" : strUnits);
			}
		}

		public override void RetrieveData()
		{
			if (m_bFtp)
			{
				m_objData.SetChildText("Server", UIHelper.GetSelectedId(m_winServer));
				m_objData.SetChildText("Folder", m_winFolder.Text.Trim());
			}
			else
			{
				m_objData.SetChildText("Source", m_winSource.Text.Trim());
				m_objData.SetChildText("Filter", m_winFilter.Text.Trim());
			}
			m_objData.SetChildText("Exclude", m_winExclude.Text.Trim());
			m_objData.SetChildText("KeepNewest", (int)m_winKeepNewest.Value);
			m_objData.SetChildText("Older", (int)m_winOlder.Value);
			m_objData.SetChildText("OlderUnits", UIHelper.GetSelectedId(m_winOlderUnits));
		}
		#endregion

		#region [ Designer ]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_lblSource = new System.Windows.Forms.Label();
			this.m_winSource = new System.Windows.Forms.TextBox();
			this.m_winServer = new System.Windows.Forms.ComboBox();
			this.m_lblFilter = new System.Windows.Forms.Label();
			this.m_winFilter = new System.Windows.Forms.TextBox();
			this.m_winFolder = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winExclude = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.m_winKeepNewest = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.m_winOlder = new System.Windows.Forms.NumericUpDown();
			this.m_winOlderUnits = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.m_winKeepNewest)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_winOlder)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblSource
			// 
			this.m_lblSource.Location = new System.Drawing.Point(15, 39);
			this.m_lblSource.Name = "m_lblSource";
			this.m_lblSource.Size = new System.Drawing.Size(252, 19);
			this.m_lblSource.TabIndex = 0;
			this.m_lblSource.Text = "Source Folder";
			this.m_lblSource.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winSource
			// 
			this.m_winSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winSource.Location = new System.Drawing.Point(18, 60);
			this.m_winSource.MaxLength = 512;
			this.m_winSource.Name = "m_winSource";
			this.m_winSource.Size = new System.Drawing.Size(418, 20);
			this.m_winSource.TabIndex = 1;
			// 
			// m_winServer
			// 
			this.m_winServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winServer.Location = new System.Drawing.Point(18, 60);
			this.m_winServer.Name = "m_winServer";
			this.m_winServer.Size = new System.Drawing.Size(418, 21);
			this.m_winServer.TabIndex = 1;
			this.m_winServer.Visible = false;
			// 
			// m_lblFilter
			// 
			this.m_lblFilter.Location = new System.Drawing.Point(15, 87);
			this.m_lblFilter.Name = "m_lblFilter";
			this.m_lblFilter.Size = new System.Drawing.Size(252, 19);
			this.m_lblFilter.TabIndex = 2;
			this.m_lblFilter.Text = "Include Files (e.g. *.xml;*.txt)";
			this.m_lblFilter.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winFilter
			// 
			this.m_winFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winFilter.Location = new System.Drawing.Point(18, 108);
			this.m_winFilter.MaxLength = 512;
			this.m_winFilter.Name = "m_winFilter";
			this.m_winFilter.Size = new System.Drawing.Size(418, 20);
			this.m_winFilter.TabIndex = 3;
			// 
			// m_winFolder
			// 
			this.m_winFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winFolder.Location = new System.Drawing.Point(18, 108);
			this.m_winFolder.MaxLength = 512;
			this.m_winFolder.Name = "m_winFolder";
			this.m_winFolder.Size = new System.Drawing.Size(418, 20);
			this.m_winFolder.TabIndex = 3;
			this.m_winFolder.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(15, 135);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(300, 19);
			this.label3.TabIndex = 4;
			this.label3.Text = "Exclude Extensions (e.g. .tmp;.bak)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winExclude
			// 
			this.m_winExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winExclude.Location = new System.Drawing.Point(18, 156);
			this.m_winExclude.MaxLength = 512;
			this.m_winExclude.Name = "m_winExclude";
			this.m_winExclude.Size = new System.Drawing.Size(418, 20);
			this.m_winExclude.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(15, 183);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 19);
			this.label4.TabIndex = 6;
			this.label4.Text = "Leave Newest";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winKeepNewest
			// 
			this.m_winKeepNewest.Location = new System.Drawing.Point(18, 204);
			this.m_winKeepNewest.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.m_winKeepNewest.Name = "m_winKeepNewest";
			this.m_winKeepNewest.Size = new System.Drawing.Size(80, 20);
			this.m_winKeepNewest.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(147, 183);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(200, 19);
			this.label5.TabIndex = 8;
			this.label5.Text = "Only Files Older Than (0 = any age)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winOlder
			// 
			this.m_winOlder.Location = new System.Drawing.Point(150, 204);
			this.m_winOlder.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.m_winOlder.Name = "m_winOlder";
			this.m_winOlder.Size = new System.Drawing.Size(80, 20);
			this.m_winOlder.TabIndex = 9;
			// 
			// m_winOlderUnits
			// 
			this.m_winOlderUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winOlderUnits.Location = new System.Drawing.Point(240, 203);
			this.m_winOlderUnits.Name = "m_winOlderUnits";
			this.m_winOlderUnits.Size = new System.Drawing.Size(120, 21);
			this.m_winOlderUnits.TabIndex = 10;
			// 
			// FileStepEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winOlderUnits);
			this.Controls.Add(this.m_winOlder);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.m_winKeepNewest);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_winExclude);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winFolder);
			this.Controls.Add(this.m_winFilter);
			this.Controls.Add(this.m_lblFilter);
			this.Controls.Add(this.m_winServer);
			this.Controls.Add(this.m_winSource);
			this.Controls.Add(this.m_lblSource);
			this.Name = "FileStepEditor";
			this.Size = new System.Drawing.Size(453, 464);
			((System.ComponentModel.ISupportInitialize)(this.m_winKeepNewest)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_winOlder)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
