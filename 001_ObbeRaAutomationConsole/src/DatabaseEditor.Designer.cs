namespace ObbeRa.AutomationConsole{
	partial class DatabaseEditor{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing){
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.m_winConnectionString = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_winName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_winConnectionString
			// 
			this.m_winConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winConnectionString.Location = new System.Drawing.Point(18, 113);
			this.m_winConnectionString.Name = "m_winConnectionString";
			this.m_winConnectionString.Size = new System.Drawing.Size(428, 20);
			this.m_winConnectionString.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 92);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 2;
			this.label1.Text = "Connection String";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winName
			// 
			this.m_winName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winName.Location = new System.Drawing.Point(18, 66);
			this.m_winName.Name = "m_winName";
			this.m_winName.Size = new System.Drawing.Size(428, 20);
			this.m_winName.TabIndex = 3;
			this.m_winName.TextChanged += new System.EventHandler(this.m_winName_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(252, 19);
			this.label2.TabIndex = 4;
			this.label2.Text = "Name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winType
			// 
			this.m_winType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winType.FormattingEnabled = true;
			this.m_winType.Location = new System.Drawing.Point(18, 165);
			this.m_winType.Name = "m_winType";
			this.m_winType.Size = new System.Drawing.Size(231, 21);
			this.m_winType.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 150);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Connection Type";
			// 
			// DatabaseEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winType);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winConnectionString);
			this.Controls.Add(this.label1);
			this.Name = "DatabaseEditor";
			this.Size = new System.Drawing.Size(463, 464);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox m_winConnectionString;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox m_winType;
		private System.Windows.Forms.Label label3;
	}
}
