/*
 * Loads a file step's data object into a set of rows and writes it back, with two switches
 * deciding which rows show and which fields are read and written. Ftp swaps the local source and
 * filter for an FTP server and remote folder. Pickup swaps the semaphore and delete-after settings
 * for the subfolder options. Both switches must be set before Data is assigned, since the Data
 * setter and RetrieveData branch on them. Fields of the mode not shown are neither loaded nor
 * written, so any values the data object already holds for them stay as they were.
 */
using System;
using System.Windows.Forms;

using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Base of the pickup and delete editors: the file selection every file step reads (Source,
	/// Filter, Exclude, KeepNewest, Older, OlderUnits), then either the pickup settings
	/// (SemaphorePath, Delete) or the delete attributes (SubFolders, DeleteFolders). In FTP mode
	/// Source and Filter give way to an FTP server and a remote folder (Server, Folder). All rows
	/// are in this one layout, since the screen's font scaling is applied to it as a whole.
	/// </summary>
	public class FileStepEditor : BaseEditor
	{
		#region Members
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// These defaults match the designer's starting visibility: server, folder and subfolder
		/// options hidden.
		/// </summary>
		private bool m_bFtp = false;
		private bool m_bPickup = true;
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
		private System.Windows.Forms.Label m_lblSemaphorePath;
		private System.Windows.Forms.TextBox m_winSemaphorePath;
		private System.Windows.Forms.CheckBox m_winDelete;
		private System.Windows.Forms.CheckBox m_winSubFolders;
		private System.Windows.Forms.CheckBox m_winDeleteFolders;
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
				// Each swapped pair occupies the same spot and tab index, so hiding one shows the
				// other in its place.
				m_winSource.Visible = !value;
				m_winFilter.Visible = !value;
				m_winServer.Visible = value;
				m_winFolder.Visible = value;
				m_lblSource.Text = value ? "FTP Server" : "Source Folder";
				m_lblFilter.Text = value ? "Remote Folder" : "Include Files (e.g. *.xml;*.txt)";
				m_lblSemaphorePath.Text = value ? "Semaphore Folder (a local folder)" : "Semaphore Folder (blank = the source folder)";
			}
		}

		/// <summary>
		/// Set to false by the delete editors: shows the subfolder options instead of the pickup
		/// settings.
		/// </summary>
		protected bool Pickup
		{
			get { return m_bPickup; }
			set
			{
				m_bPickup = value;
				m_lblSemaphorePath.Visible = value;
				m_winSemaphorePath.Visible = value;
				m_winDelete.Visible = value;
				m_winSubFolders.Visible = !value;
				m_winDeleteFolders.Visible = !value;
			}
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				if (m_bFtp)
				{
					// Refilled on every load so the choices follow the document's current FTP
					// server list.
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
				// NumericUpDown rejects a Value outside its Minimum to Maximum range, so the
				// stored count is clamped to 0..99999 first; 150000 loads as 99999 and -3 as 0.
				m_winKeepNewest.Value = Math.Max(0, Math.Min(m_winKeepNewest.Maximum, value.GetChildTextInt("KeepNewest")));
				m_winOlder.Value = Math.Max(0, Math.Min(m_winOlder.Maximum, value.GetChildTextInt("Older")));
				string strUnits = value.GetChildText("OlderUnits");
				// A step with no units stored opens on Minutes.
				UIHelper.SelectItem(m_winOlderUnits, strUnits == "" ? "0" : strUnits);

				if (m_bPickup)
				{
					m_winSemaphorePath.Text = value.GetChildText("SemaphorePath");
					m_winDelete.Checked = value.GetChildTextBool("Delete");
				}
				else
				{
					// DeleteStep reads these two as attributes of the step, not as child elements.
					m_winSubFolders.Checked = value.GetAttributeBool("SubFolders");
					m_winDeleteFolders.Checked = value.GetAttributeBool("DeleteFolders");
				}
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
			// Stored as whole numbers, since the boxes show no decimal places.
			m_objData.SetChildText("KeepNewest", (int)m_winKeepNewest.Value);
			m_objData.SetChildText("Older", (int)m_winOlder.Value);
			m_objData.SetChildText("OlderUnits", UIHelper.GetSelectedId(m_winOlderUnits));

			if (m_bPickup)
			{
				m_objData.SetChildText("SemaphorePath", m_winSemaphorePath.Text.Trim());
				// Written as "1" or "0", the form the Data setter reads back with
				// GetChildTextBool.
				m_objData.SetChildText("Delete", m_winDelete.Checked ? "1" : "0");
			}
			else
			{
				m_objData.SetAttribute("SubFolders", m_winSubFolders.Checked);
				m_objData.SetAttribute("DeleteFolders", m_winDeleteFolders.Checked);
			}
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

		/// <summary>
		/// Source and Server share (18, 60) and tab index 1, and Filter and Folder share (18, 108)
		/// and tab index 3. The subfolder check boxes sit over the semaphore rows. This is what
		/// lets the Ftp and Pickup setters swap these rows by visibility alone.
		/// </summary>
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
			this.m_lblSemaphorePath = new System.Windows.Forms.Label();
			this.m_winSemaphorePath = new System.Windows.Forms.TextBox();
			this.m_winDelete = new System.Windows.Forms.CheckBox();
			this.m_winSubFolders = new System.Windows.Forms.CheckBox();
			this.m_winDeleteFolders = new System.Windows.Forms.CheckBox();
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
			// m_lblSemaphorePath
			// 
			this.m_lblSemaphorePath.Location = new System.Drawing.Point(15, 231);
			this.m_lblSemaphorePath.Name = "m_lblSemaphorePath";
			this.m_lblSemaphorePath.Size = new System.Drawing.Size(400, 19);
			this.m_lblSemaphorePath.TabIndex = 11;
			this.m_lblSemaphorePath.Text = "Semaphore Folder (blank = the source folder)";
			this.m_lblSemaphorePath.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winSemaphorePath
			// 
			this.m_winSemaphorePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winSemaphorePath.Location = new System.Drawing.Point(18, 252);
			this.m_winSemaphorePath.MaxLength = 512;
			this.m_winSemaphorePath.Name = "m_winSemaphorePath";
			this.m_winSemaphorePath.Size = new System.Drawing.Size(418, 20);
			this.m_winSemaphorePath.TabIndex = 12;
			// 
			// m_winDelete
			// 
			this.m_winDelete.AutoSize = true;
			this.m_winDelete.Location = new System.Drawing.Point(20, 284);
			this.m_winDelete.Name = "m_winDelete";
			this.m_winDelete.Size = new System.Drawing.Size(200, 17);
			this.m_winDelete.TabIndex = 13;
			this.m_winDelete.Text = "Delete the files once they are processed";
			this.m_winDelete.UseVisualStyleBackColor = true;
			// 
			// m_winSubFolders
			// 
			this.m_winSubFolders.AutoSize = true;
			this.m_winSubFolders.Location = new System.Drawing.Point(20, 240);
			this.m_winSubFolders.Name = "m_winSubFolders";
			this.m_winSubFolders.Size = new System.Drawing.Size(200, 17);
			this.m_winSubFolders.TabIndex = 14;
			this.m_winSubFolders.Text = "Also delete matching files in subfolders";
			this.m_winSubFolders.UseVisualStyleBackColor = true;
			this.m_winSubFolders.Visible = false;
			// 
			// m_winDeleteFolders
			// 
			this.m_winDeleteFolders.AutoSize = true;
			this.m_winDeleteFolders.Location = new System.Drawing.Point(20, 265);
			this.m_winDeleteFolders.Name = "m_winDeleteFolders";
			this.m_winDeleteFolders.Size = new System.Drawing.Size(200, 17);
			this.m_winDeleteFolders.TabIndex = 15;
			this.m_winDeleteFolders.Text = "Delete the subfolders";
			this.m_winDeleteFolders.UseVisualStyleBackColor = true;
			this.m_winDeleteFolders.Visible = false;
			// 
			// FileStepEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winDeleteFolders);
			this.Controls.Add(this.m_winSubFolders);
			this.Controls.Add(this.m_winDelete);
			this.Controls.Add(this.m_winSemaphorePath);
			this.Controls.Add(this.m_lblSemaphorePath);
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
