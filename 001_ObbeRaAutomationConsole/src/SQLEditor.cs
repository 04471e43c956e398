/*
 * Edits an SQL step with a database drop-down and a ContentPicker. Setting Data fills the list
 * from DispatchDocument, selects the stored database child text and passes the step to the picker.
 * RetrieveData writes the selected id back and lets the picker store its own part.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for an SQL step: the database it runs on and the SQL, typed in, read from a file or
	/// taken from the input.
	/// </summary>
	public class SQLEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_winDatabase;
		private System.Windows.Forms.Label label2;
		private ContentPicker m_winSource;

		public SQLEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_sql;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				// The list is refilled first so a database added since the last visit can be selected.
				UIHelper.FillList(m_winDatabase, DispatchDocument.Instance.DatabaseChoices, true);
				// A stored id that is no longer listed leaves nothing selected, so RetrieveData
				// would then store an empty id.
				UIHelper.SelectItem(m_winDatabase, value.GetChildText("database"));
				m_winSource.Data = value;
			}
		}

		public override void RetrieveData()
		{
			// Stores the database id, which the server looks up among its Databases.
			m_objData.SetChildText("database", UIHelper.GetSelectedId(m_winDatabase));
			m_winSource.RetrieveData(m_objData);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winDatabase = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winSource = new ObbeRa.AutomationConsole.ContentPicker();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Database";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winDatabase
			// 
			this.m_winDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winDatabase.FormattingEnabled = true;
			this.m_winDatabase.Location = new System.Drawing.Point(18, 60);
			this.m_winDatabase.Name = "m_winDatabase";
			this.m_winDatabase.Size = new System.Drawing.Size(418, 21);
			this.m_winDatabase.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 87);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(252, 19);
			this.label2.TabIndex = 2;
			this.label2.Text = "Load SQL from";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winSource
			// 
			this.m_winSource.AllowInput = true;
			this.m_winSource.AllowXPath = true;
			this.m_winSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winSource.Label = "SQL";
			this.m_winSource.Location = new System.Drawing.Point(18, 109);
			this.m_winSource.Name = "m_winSource";
			this.m_winSource.Size = new System.Drawing.Size(419, 330);
			this.m_winSource.TabIndex = 3;
			this.m_winSource.WordWrap = false;
			// 
			// SQLEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winSource);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winDatabase);
			this.Controls.Add(this.label1);
			this.Name = "SQLEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
		}
	}
}
