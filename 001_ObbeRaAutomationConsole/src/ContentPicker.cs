/*
 * Lets a user pick where a piece of content comes from (input, an XPath, a file path, or text
 * typed below) and loads and saves that choice through a DispatchObject's ContentSource,
 * ContentPath and Content children. The source combo drives the layout: the path box and the
 * multiline content box share one spot, and the selection handler shows at most one of them and
 * sets the caption. Data fills the controls, RetrieveData writes them back, and Content resolves
 * the actual text for the chosen source.
 */
using ObbeRa.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
	public class ContentPicker : UserControl
	{
		private IContainer components;
		private ComboBox		m_winSource;
		private TextBox			m_winContent;
		/// <summary>
		/// Caption for the content box when the source is neither file nor xpath; it is read only
		/// when the selection changes.
		/// </summary>
		private string			m_strLabel = "";
		private Label			m_lblContent;
		private bool			m_bAllowInput = true;
		private bool			m_bAllowXPath = true;
		private TextBox			m_winPath;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_winSource = new System.Windows.Forms.ComboBox();
			this.m_winContent = new System.Windows.Forms.TextBox();
			this.m_lblContent = new System.Windows.Forms.Label();
			this.m_winPath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_winSource
			// 
			this.m_winSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winSource.FormattingEnabled = true;
			this.m_winSource.Location = new System.Drawing.Point(0, 0);
			this.m_winSource.Name = "m_winSource";
			this.m_winSource.Size = new System.Drawing.Size(199, 21);
			this.m_winSource.TabIndex = 30;
			this.m_winSource.SelectedIndexChanged += new System.EventHandler(this.m_winSource_SelectedIndexChanged);
			// 
			// m_winContent
			// 
			this.m_winContent.AcceptsReturn = true;
			this.m_winContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winContent.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_winContent.Location = new System.Drawing.Point(0, 45);
			this.m_winContent.Multiline = true;
			this.m_winContent.Name = "m_winContent";
			this.m_winContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_winContent.Size = new System.Drawing.Size(482, 200);
			this.m_winContent.TabIndex = 29;
			// 
			// m_lblContent
			// 
			this.m_lblContent.AutoSize = true;
			this.m_lblContent.Location = new System.Drawing.Point(-3, 30);
			this.m_lblContent.Name = "m_lblContent";
			this.m_lblContent.Size = new System.Drawing.Size(31, 13);
			this.m_lblContent.TabIndex = 31;
			this.m_lblContent.Text = "Body";
			this.m_lblContent.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winPath
			// 
			this.m_winPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winPath.Location = new System.Drawing.Point(0, 45);
			this.m_winPath.Name = "m_winPath";
			this.m_winPath.Size = new System.Drawing.Size(482, 20);
			this.m_winPath.TabIndex = 32;
			this.m_winPath.Visible = false;
			// 
			// ContentPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winPath);
			this.Controls.Add(this.m_winSource);
			this.Controls.Add(this.m_winContent);
			this.Controls.Add(this.m_lblContent);
			this.Name = "ContentPicker";
			this.Size = new System.Drawing.Size(482, 248);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ContentPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public string Label
		{
			get {
				return m_strLabel;
			}
			set {
				m_strLabel = value;
			}
		}
		public bool AllowInput
		{
			get {
				return m_bAllowInput;
			}
			set {
				m_bAllowInput = value;
				UpdateTypeList();
			}
		}
		public bool WordWrap
		{
			get {
				return m_winContent.WordWrap;
			}
			set {
				m_winContent.WordWrap = value;
				// Horizontal scrolling is needed only when lines aren't wrapped.
				m_winContent.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.Both;
			}
		}
		public bool AllowXPath
		{
			get {
				return m_bAllowXPath;
			}
			set {
				m_bAllowXPath = value;
				UpdateTypeList();
			}
		}
		/// <summary>
		/// Rebuilds the source list from the two flags, and file and enter are always offered. Only
		/// the AllowInput and AllowXPath setters call this, so the list stays empty until one of
		/// them is assigned.
		/// </summary>
		private void UpdateTypeList()
		{
			m_winSource.BeginUpdate();
			m_winSource.Items.Clear();
			if (m_bAllowInput) {
				m_winSource.Items.Add(new Choice("input", Properties.Resources.Editor_ContentPicker_Input));
			}
			if (m_bAllowXPath) {
				m_winSource.Items.Add(new Choice("xpath", Properties.Resources.Editor_ContentPicker_InputXPath));
			}
			m_winSource.Items.Add(new Choice("file", Properties.Resources.Editor_ContentPicker_File));
			m_winSource.Items.Add(new Choice("enter", Properties.Resources.Editor_ContentPicker_EnterBelow));
			m_winSource.EndUpdate();
		}
		public DispatchObject Data
		{
			set {
				string	strSource = value.GetChildText("ContentSource");
				// A missing or unknown source value, including an empty one, falls back to typed
				// text.
				if (strSource != "input" && strSource != "file" && strSource != "xpath") {
					strSource = "enter";
				}
				UIHelper.SelectItem(m_winSource, strSource);
				// The handler is run directly so the visibility and caption follow the chosen
				// source whether or not selecting raised the event. It clears the path box, so the
				// path and content must be assigned after it.
				m_winSource_SelectedIndexChanged(null, null);
				m_winPath.Text = value.GetChildText("ContentPath");
				m_winContent.Text = value.GetChildText("Content");
			}
		}
		public string ContentSource
		{
			get {
				return UIHelper.GetSelectedId(m_winSource);
			}
		}
		public string ContentPath
		{
			get {
				return m_winPath.Text.Trim();
			}
		}
		public string Content
		{
			get {
				string	strSource = UIHelper.GetSelectedId(m_winSource);
				switch (strSource) {
					case "enter": {
						return m_winContent.Text.Trim();
					}
					case "file": {
						return DiskFile.LoadFile(m_winPath.Text.Trim());
					}
				}
				// The input and xpath sources have no text to resolve here, so they yield an empty
				// string.
				return "";
			}
		}

		public void RetrieveData(DispatchObject objData)
		{
			objData.SetChildText("ContentSource", UIHelper.GetSelectedId(m_winSource));
			objData.SetChildText("ContentPath", m_winPath.Text.Trim());
			objData.SetChildText("Content", m_winContent.Text.Trim(), true);
		}

		private void m_winSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string	strSource = UIHelper.GetSelectedId(m_winSource);
			m_winPath.Text = "";

			m_winContent.Visible = (strSource == "enter");
			m_winPath.Visible = (strSource == "file" || strSource == "xpath");
			m_lblContent.Visible = (strSource != "input");
			if (strSource == "file") {
				m_lblContent.Text = Properties.Resources.Editor_Source_Path;
			}
			else if (strSource == "xpath") {
				m_lblContent.Text = Properties.Resources.Editor_Source_XPath;
			}
			else {
				m_lblContent.Text = this.Label;
			}
		}
	}
}
