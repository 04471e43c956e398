namespace ObbeRa.AutomationConsole{
	partial class TextField{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing){
			if(disposing && (components != null)){
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.m_winType = new System.Windows.Forms.ComboBox();
			this.m_winEnter = new System.Windows.Forms.TextBox();
			this.m_winGlobal = new System.Windows.Forms.ComboBox();
			this.m_winXPath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_winType
			// 
			this.m_winType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winType.FormattingEnabled = true;
			this.m_winType.Location = new System.Drawing.Point(0, 0);
			this.m_winType.Name = "m_winType";
			this.m_winType.Size = new System.Drawing.Size(121, 21);
			this.m_winType.TabIndex = 39;
			this.m_winType.SelectedIndexChanged += new System.EventHandler(this.m_winType_SelectedIndexChanged);
			// 
			// m_winEnter
			// 
			this.m_winEnter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEnter.Location = new System.Drawing.Point(129, 0);
			this.m_winEnter.MaxLength = 512;
			this.m_winEnter.Name = "m_winEnter";
			this.m_winEnter.Size = new System.Drawing.Size(312, 20);
			this.m_winEnter.TabIndex = 38;
			//
			// m_winGlobal
			//
			this.m_winGlobal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.m_winGlobal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winGlobal.FormattingEnabled = true;
			this.m_winGlobal.Location = new System.Drawing.Point(129, 0);
			this.m_winGlobal.Name = "m_winGlobal";
			this.m_winGlobal.Size = new System.Drawing.Size(312, 21);
			this.m_winGlobal.TabIndex = 40;
			this.m_winGlobal.Visible = false;
			this.m_winGlobal.SizeChanged += new System.EventHandler(this.m_winGlobal_SizeChanged);
			// 
			// m_winXPath
			// 
			this.m_winXPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winXPath.Location = new System.Drawing.Point(129, 0);
			this.m_winXPath.MaxLength = 512;
			this.m_winXPath.Name = "m_winXPath";
			this.m_winXPath.Size = new System.Drawing.Size(312, 20);
			this.m_winXPath.TabIndex = 41;
			this.m_winXPath.Visible = false;
			// 
			// TextField
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winXPath);
			this.Controls.Add(this.m_winGlobal);
			this.Controls.Add(this.m_winType);
			this.Controls.Add(this.m_winEnter);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "TextField";
			this.Size = new System.Drawing.Size(441, 24);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox m_winType;
		private System.Windows.Forms.TextBox m_winEnter;
		private System.Windows.Forms.ComboBox m_winGlobal;
		private System.Windows.Forms.TextBox m_winXPath;

	}
}
