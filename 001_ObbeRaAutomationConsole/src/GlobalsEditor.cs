/*
 * Edits the global variables as rows of a list view and writes them back to the document as one
 * list. Loading copies GlobalChoices into the list and clears the name and value boxes. The Add,
 * Update and Delete buttons change only the list view and set a changed flag. RetrieveData
 * rebuilds a ChoiceList from the rows, in their shown order, only when that flag is set. Add and
 * Update keep the ids in the list unique.
 */
using System;
using System.Windows.Forms;

using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for the global variables (id and value). It has no data object: the list is read
	/// from and written back to DispatchDocument.GlobalChoices.
	/// </summary>
	public class GlobalsEditor : BaseEditor
	{
		#region Members
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set by each list edit, and cleared on load and after a write back.
		/// </summary>
		private bool m_bChanged = false;
		#endregion

		#region UI Members
		private System.Windows.Forms.ListView m_winList;
		private System.Windows.Forms.ColumnHeader m_colName;
		private System.Windows.Forms.ColumnHeader m_colValue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_winValue;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.Button m_btnUpdate;
		private System.Windows.Forms.Button m_btnDelete;
		#endregion

		public GlobalsEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.EditorName_globals;
		}

		#region Properties
		/// <summary>
		/// Always set to null; the list is reloaded from the document each time.
		/// </summary>
		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				m_winList.BeginUpdate();
				m_winList.Items.Clear();
				foreach (IChoice objGlobal in DispatchDocument.Instance.GlobalChoices)
				{
					m_winList.Items.Add(new ListViewItem(new string[] { objGlobal.Id, objGlobal.Caption }));
				}
				m_winList.EndUpdate();

				m_winName.Text = "";
				m_winValue.Text = "";
				m_bChanged = false;
			}
		}

		/// <summary>
		/// Writes the list back only when it was changed, because the GlobalChoices setter always
		/// marks the document modified.
		/// </summary>
		public override void RetrieveData()
		{
			if (!m_bChanged || DispatchDocument.Instance == null)
				return;

			ChoiceList aGlobals = new ChoiceList();
			foreach (ListViewItem itmGlobal in m_winList.Items)
			{
				aGlobals.Add(itmGlobal.Text, itmGlobal.SubItems[1].Text);
			}
			DispatchDocument.Instance.GlobalChoices = aGlobals;
			m_bChanged = false;
		}
		#endregion

		#region UI Events
		private ListViewItem FindItem(string strName)
		{
			foreach (ListViewItem itmGlobal in m_winList.Items)
			{
				// Exact, case-sensitive match on the id column.
				if (itmGlobal.Text == strName)
					return itmGlobal;
			}
			return null;
		}

		private void m_winList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The event also fires when the selection is cleared, which leaves nothing to copy.
			if (m_winList.SelectedItems.Count == 0)
				return;

			m_winName.Text = m_winList.SelectedItems[0].Text;
			m_winValue.Text = m_winList.SelectedItems[0].SubItems[1].Text;
		}

		/// <summary>
		/// Adds the typed id and value; an id already in the list gets the new value instead, since
		/// the server keeps one value per id.
		/// </summary>
		private void m_btnAdd_Click(object sender, EventArgs e)
		{
			// The name is trimmed, but the value is kept exactly as typed.
			string strName = m_winName.Text.Trim();
			if (strName == "")
			{
				MainScreen.ShowError("Please enter a name.");
				return;
			}

			ListViewItem itmGlobal = FindItem(strName);
			if (itmGlobal == null)
				itmGlobal = m_winList.Items.Add(new ListViewItem(new string[] { strName, "" }));

			itmGlobal.SubItems[1].Text = m_winValue.Text;
			// Selecting the row shows which global was added or changed.
			itmGlobal.Selected = true;
			m_bChanged = true;
		}

		/// <summary>
		/// Renames and revalues the selected global.
		/// </summary>
		private void m_btnUpdate_Click(object sender, EventArgs e)
		{
			string strName = m_winName.Text.Trim();
			if (m_winList.SelectedItems.Count == 0 || strName == "")
				return;

			ListViewItem itmGlobal = m_winList.SelectedItems[0];
			ListViewItem itmOther = FindItem(strName);
			// The selected row may keep its own name, which only changes its value; taking another
			// row's name is refused so ids stay unique.
			if (itmOther != null && itmOther != itmGlobal)
			{
				MainScreen.ShowError("A global with this name already exists.");
				return;
			}

			itmGlobal.Text = strName;
			itmGlobal.SubItems[1].Text = m_winValue.Text;
			m_bChanged = true;
		}

		private void m_btnDelete_Click(object sender, EventArgs e)
		{
			if (m_winList.SelectedItems.Count == 0)
				return;

			// MultiSelect is off, so this is the only selected row.
			m_winList.Items.Remove(m_winList.SelectedItems[0]);
			m_winName.Text = "";
			m_winValue.Text = "";
			m_bChanged = true;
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
		/// With MultiSelect off and HideSelection off, a single row stays visibly selected for
		/// Update and Delete while the text boxes have focus.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_winList = new System.Windows.Forms.ListView();
			this.m_colName = new System.Windows.Forms.ColumnHeader();
			this.m_colValue = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.m_winName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winValue = new System.Windows.Forms.TextBox();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.m_btnUpdate = new System.Windows.Forms.Button();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_winList
			// 
			this.m_winList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.m_colName, this.m_colValue });
			this.m_winList.FullRowSelect = true;
			this.m_winList.HideSelection = false;
			this.m_winList.Location = new System.Drawing.Point(18, 45);
			this.m_winList.MultiSelect = false;
			this.m_winList.Name = "m_winList";
			this.m_winList.Size = new System.Drawing.Size(419, 270);
			this.m_winList.TabIndex = 0;
			this.m_winList.View = System.Windows.Forms.View.Details;
			this.m_winList.SelectedIndexChanged += new System.EventHandler(this.m_winList_SelectedIndexChanged);
			// 
			// m_colName
			// 
			this.m_colName.Text = "Name";
			this.m_colName.Width = 150;
			// 
			// m_colValue
			// 
			this.m_colValue.Text = "Value";
			this.m_colValue.Width = 260;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 323);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name";
			// 
			// m_winName
			// 
			this.m_winName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_winName.Location = new System.Drawing.Point(18, 339);
			this.m_winName.MaxLength = 128;
			this.m_winName.Name = "m_winName";
			this.m_winName.Size = new System.Drawing.Size(150, 20);
			this.m_winName.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(175, 323);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(34, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Value";
			// 
			// m_winValue
			// 
			this.m_winValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winValue.Location = new System.Drawing.Point(178, 339);
			this.m_winValue.MaxLength = 1024;
			this.m_winValue.Name = "m_winValue";
			this.m_winValue.Size = new System.Drawing.Size(259, 20);
			this.m_winValue.TabIndex = 4;
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnAdd.Location = new System.Drawing.Point(200, 370);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size(75, 23);
			this.m_btnAdd.TabIndex = 5;
			this.m_btnAdd.Text = "Add";
			this.m_btnAdd.UseVisualStyleBackColor = true;
			this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			// 
			// m_btnUpdate
			// 
			this.m_btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnUpdate.Location = new System.Drawing.Point(281, 370);
			this.m_btnUpdate.Name = "m_btnUpdate";
			this.m_btnUpdate.Size = new System.Drawing.Size(75, 23);
			this.m_btnUpdate.TabIndex = 6;
			this.m_btnUpdate.Text = "Update";
			this.m_btnUpdate.UseVisualStyleBackColor = true;
			this.m_btnUpdate.Click += new System.EventHandler(this.m_btnUpdate_Click);
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnDelete.Location = new System.Drawing.Point(362, 370);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(75, 23);
			this.m_btnDelete.TabIndex = 7;
			this.m_btnDelete.Text = "Delete";
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// GlobalsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnDelete);
			this.Controls.Add(this.m_btnUpdate);
			this.Controls.Add(this.m_btnAdd);
			this.Controls.Add(this.m_winValue);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_winList);
			this.Name = "GlobalsEditor";
			this.Size = new System.Drawing.Size(453, 410);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
