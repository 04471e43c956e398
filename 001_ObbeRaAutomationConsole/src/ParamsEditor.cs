/*
 * Lists a FunctionParamList and edits one parameter at a time: its name, declared type, value type
 * and value. SetDataSource binds the list, and from then on every change of selection passes
 * through the CurrentParam setter, which first writes the controls back into the parameter being
 * left and then loads the new one. Which value types are offered depends on AllowInputXml,
 * ShowTypeColumn and the parameter's Type, and CheckVisibility shows either the typed editor or
 * the global-name combo to match. The option properties are read in OnLoad, so they take effect
 * only when set before the control loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Threading;

namespace ObbeRa.AutomationConsole
{
	public class ParamsEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// When false, OnLoad hides the type row and SetValueTypeChoices offers every date and
		/// file-name choice whatever the parameter's Type.
		/// </summary>
		private bool m_bShowTypeColumn = true;
		/// <summary>
		/// Read only in OnLoad to show or hide the Add and Delete buttons.
		/// </summary>
		private bool m_bAllowNew = false;

		private bool m_bAllowInputXml = true;
		/// <summary>
		/// Parameter whose values are currently in the detail controls; it receives any edits when
		/// the selection moves away from it.
		/// </summary>
		private FunctionParam m_objCurrentParam;
		/// <summary>
		/// Held by m_winName_TextChanged while it replaces a list item, so the SelectedIndexChanged
		/// that this raises does not run the save-and-reload in CurrentParam.
		/// </summary>
		private readonly UIEnterOnce m_objEnterOnce = new UIEnterOnce();
		private FunctionParamList m_aParams;
		///<summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox m_winList;
		private System.Windows.Forms.Label m_lblParameters;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.Label m_lblType;
		private System.Windows.Forms.TextBox m_winType;
		private System.Windows.Forms.ComboBox m_winValueType;
		private System.Windows.Forms.Label m_lblValueType;
		private System.Windows.Forms.Label m_lblValue;
		private System.Windows.Forms.ComboBox m_winValueCombo;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.Button m_btnDelete;
		private MultiTypeEdit m_winValue;

		#region Constructor
		public ParamsEditor()
		{
			InitializeComponent();
		}
		#endregion
		#region Public Properties
		public string Caption
		{
			get { return m_lblParameters.Text; }
			set { m_lblParameters.Text = value; }
		}

		public bool ShowTypeColumn
		{
			get { return m_bShowTypeColumn; }
			set { m_bShowTypeColumn = value; }
		}

		/// <summary>
		/// Maps onto the name box's ReadOnly flag, which the designer sets, so names are read-only
		/// unless this is set to true.
		/// </summary>
		public bool EditName
		{
			get { return !m_winName.ReadOnly; }
			set { m_winName.ReadOnly = !value; }
		}
		public bool AllowInputXml
		{
			get { return m_bAllowInputXml; }
			set { m_bAllowInputXml = value; }
		}

		public bool AllowNew
		{
			get { return m_bAllowNew; }
			set { m_bAllowNew = value; }
		}
		#endregion
		#region User event handlers
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			SetValueTypeChoices();

			if (!ShowTypeColumn)
			{
				m_lblType.Visible = false;
				m_winType.Visible = false;

				// With the designer positions this is 105 - 64 = 41, so the value-type row moves
				// up from 105 to 64 into the hidden type row's place and the value row follows.
				int iChange = m_winValueType.Top - m_winType.Top;

				m_lblValueType.Top -= iChange;
				m_winValueType.Top -= iChange;
				m_lblValue.Top -= iChange;
				m_winValue.Top -= iChange;
				m_winValueCombo.Top -= iChange;
			}

			m_btnAdd.Visible = AllowNew;
			m_btnDelete.Visible = AllowNew;
		}

		#region Editing Current Param
		private FunctionParam CurrentParam
		{
			get { return m_objCurrentParam; }
			set
			{
				// Saving happens before the new value is assigned; otherwise edits made to the
				// parameter being left would be lost.
				if (m_objCurrentParam != null)
				{
					// Save it first!

					if (EditName)
						m_objCurrentParam.Name = m_winName.Text.Trim();

					m_objCurrentParam.ValueType = UIHelper.GetSelectedId(m_winValueType);

					switch (m_objCurrentParam.ValueType)
					{
						// An Input parameter stores no value, so its existing Value is left
						// untouched.
						case "Input":
							break;
						case "Global":
							m_objCurrentParam.Value = UIHelper.GetSelectedId(m_winValueCombo);
							break;
						// Literal, Input XPath and the date and file-name choices take the typed
						// editor's value; if reading or converting it throws, the parameter keeps
						// its old Value.
						default:
							try
							{
								m_objCurrentParam.Value = m_winValue.Value.ToString();

							}
							catch
							{
							}
							break;
					}

					m_objCurrentParam = null;
				}


				// Assigned before the controls are filled, so that SetValueTypeChoices sees the
				// new parameter's Type and the name box's TextChanged writes to the new parameter,
				// not the old one.
				m_objCurrentParam = value;

				if (value != null)
				{
					m_winName.Text = value.Name;
					m_winType.Text = value.Type;

					SetValueTypeChoices();
					UIHelper.SelectItem(m_winValueType, value.ValueType);

					if (value.ValueType == "Global")
						UIHelper.SelectItem(m_winValueCombo, value.Value);

					// CheckVisibility clears m_winValue, so the stored value has to be assigned
					// after it.
					CheckVisibility();

					if (m_winValue.Visible)
					{
						// Only Literal values get an editor of the declared type; an XPath is
						// always edited as a string.
						if (value.ValueType == "Literal")
							m_winValue.Type = GetParamType(value.Type);
						else
							m_winValue.Type = typeof(string);


						m_winValue.Value = value.Value;
					}
				}
				else
				{
					m_winName.Text = "";
					m_winType.Text = "";
					m_winValueType.SelectedIndex = -1;
					m_winValue.Text = "";
					m_winValue.Visible = true;
					m_winValueCombo.Visible = false;
				}

				// With no parameter selected every detail control is disabled.
				m_winName.Enabled = (value != null);
				m_winType.Enabled = (value != null);
				m_winValueType.Enabled = (value != null);
				m_winValue.Enabled = (value != null);
				m_winValueCombo.Enabled = (value != null);
			}
		}

		/// <summary>
		/// Case-insensitive mapping of a declared type name to a CLR type, for example "Int32" or
		/// "int" to int; any unrecognised name falls back to string.
		/// </summary>
		private Type GetParamType(string strType)
		{
			switch (strType.ToLower())
			{
				case "bool":
				case "boolean":
					return typeof(bool);

				case "byte":
					return typeof(byte);

				case "int16":
				case "short":
					return typeof(short);

				case "uint16":
				case "ushort":
					return typeof(ushort);

				case "int":
				case "int32":
					return typeof(int);

				case "uint":
				case "uint32":
					return typeof(uint);

				case "long":
				case "int64":
					return typeof(long);

				case "ulong":
				case "uint64":
					return typeof(ulong);

				case "float":
				case "single":
					return typeof(float);

				case "double":
					return typeof(double);

				case "decimal":
					return typeof(decimal);

				case "char":
					return typeof(char);

				case "datetime":
					return typeof(DateTime);

				default:
					return typeof(string);
			}
		}
		#endregion
		#region Fill Controls
		/// <summary>
		/// Setting CurrentParam to null saves pending edits into the previously selected parameter
		/// before the form starts showing the new list.
		/// </summary>
		public void SetDataSource(FunctionParamList aParams)
		{
			m_aParams = aParams;

			FillList(aParams);
			CurrentParam = null;
			FillGlobalsList();

		}
		

		/// <summary>
		/// Loads the global names from the document's GlobalChoices by Id and sorts them; if there
		/// are none, the combo stays empty.
		/// </summary>
		private void FillGlobalsList()
		{
			m_winValueCombo.BeginUpdate();

			try
			{
				m_winValueCombo.Items.Clear();

				ChoiceList aChoices = DispatchDocument.Instance.GlobalChoices;

				if (aChoices != null)
				{
					foreach (IChoice objChoice in aChoices)
						m_winValueCombo.Items.Add(objChoice.Id);
				}

				m_winValueCombo.Sorted = true;
			}
			finally
			{
				m_winValueCombo.EndUpdate();
			}
		}

		/// <summary>
		/// The list holds the FunctionParam objects themselves, so the ListBox shows each one's
		/// ToString text and SelectedItem returns the parameter.
		/// </summary>
		private void FillList(FunctionParamList aParams)
		{
			m_winList.BeginUpdate();
			m_winList.Items.Clear();

			if (aParams != null)
			{
				foreach (FunctionParam objParam in aParams)
					m_winList.Items.Add(objParam);
			}
			m_winList.EndUpdate();
		}
		#endregion
		#region Script Changed handlers
		private void m_winList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_objEnterOnce.CanEnter)
				CurrentParam = m_winList.SelectedItem as FunctionParam;
		}
		#endregion
		#region Value Type changing
		/// <summary>
		/// Literal and Input XPath use the typed editor, Global uses the combo, and the other value
		/// types (Input and the date and file-name ones) show no value field at all.
		/// </summary>
		private void CheckVisibility()
		{
			string strType = UIHelper.GetSelectedId(m_winValueType);

			m_winValue.Visible = (strType == "Literal" || strType == "Input XPath");
			m_winValueCombo.Visible = (strType == "Global");

			m_lblValue.Visible = (strType == "Literal" || strType == "Input XPath" || strType == "Global");

			m_winValue.Value = "";
		}

		private void m_winValueType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckVisibility();
		}
		#endregion

		/// <summary>
		/// Rebuilds the value-type choices for the current parameter and restores the previous
		/// selection by position; for example, index 5 is kept only if at least six items remain.
		/// </summary>
		private void SetValueTypeChoices()
		{
			int iSelected = m_winValueType.SelectedIndex;
			m_winValueType.BeginUpdate();

			try
			{
				m_winValueType.Items.Clear();
				m_winValueType.Items.Add(new Choice("Literal", "Literal"));
				m_winValueType.Items.Add(new Choice("Global", "Global"));
				m_winValueType.Items.Add(new Choice("Input XPath", "Input XPath"));
				if (AllowInputXml)
					m_winValueType.Items.Add(new Choice("Input", "Input"));

				if (CurrentParam != null)
				{
					string strType = CurrentParam.Type.ToLower();

					// With the type column hidden, the parameter's Type is not consulted and all
					// the extra choices are added.
					if (!ShowTypeColumn || strType == "datetime" || strType == "string")
					{
						m_winValueType.Items.Add(new Choice("currentdate", "Current Date"));
						m_winValueType.Items.Add(new Choice("currentutcdate", "Current UTC Date"));
						m_winValueType.Items.Add(new Choice("filedate", "Input File Date"));
					}

					if (!ShowTypeColumn || strType == "string")
					{
						m_winValueType.Items.Add(new Choice("filename", "Input File Name"));
					}
				}
			}
			catch
			{
			}

			m_winValueType.EndUpdate();

			if (iSelected >= 0 && iSelected < m_winValueType.Items.Count)
				m_winValueType.SelectedIndex = iSelected;
		}

		#endregion

		#region User control event handlers

		
		
		/// <summary>
		/// The setter still saves the pending edits into the removed parameter before clearing the
		/// detail controls.
		/// </summary>
		private void m_btnDelete_Click(object sender, System.EventArgs e)
		{
			if (m_aParams != null && m_objCurrentParam != null)
			{
				m_aParams.Remove(m_objCurrentParam);
				DispatchDocument.Instance.Modified = true;
				FillList(m_aParams);
				CurrentParam = null;
			}
		}

		/// <summary>
		/// Selecting the last row raises SelectedIndexChanged, which loads that row into the detail
		/// controls through CurrentParam.
		/// </summary>
		private void m_btnAdd_Click(object sender, System.EventArgs e)
		{
			FunctionParam objNewParam = m_aParams.AddNew();
			objNewParam.Name = "New parameter";

			DispatchDocument.Instance.Modified = true;

			FillList(m_aParams);

			m_winList.SelectedIndex = m_winList.Items.Count - 1;
		}

		/// <summary>
		/// Also fires when the CurrentParam setter fills the name box; by then m_objCurrentParam is
		/// already the new parameter, so its own name is written back trimmed.
		/// </summary>
		private void m_winName_TextChanged(object sender, System.EventArgs e)
		{
			if (m_objCurrentParam != null)
			{
				using (new Acquire(m_objEnterOnce))
				{
					m_objCurrentParam.Name = m_winName.Text.Trim();
					// Re-assigning the item makes the list redraw its text.
					m_winList.Items[m_winList.SelectedIndex] = m_objCurrentParam;
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer's component container, if one was created, before the base
			// control cleans up.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_winList = new System.Windows.Forms.ListBox();
			this.m_lblParameters = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_winName = new System.Windows.Forms.TextBox();
			this.m_lblType = new System.Windows.Forms.Label();
			this.m_winType = new System.Windows.Forms.TextBox();
			this.m_winValueType = new System.Windows.Forms.ComboBox();
			this.m_lblValueType = new System.Windows.Forms.Label();
			this.m_lblValue = new System.Windows.Forms.Label();
			this.m_winValueCombo = new System.Windows.Forms.ComboBox();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.m_winValue = new ObbeRa.AutomationConsole.MultiTypeEdit();
			this.SuspendLayout();
			// 
			// m_winList
			// 
			this.m_winList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
			this.m_winList.FormattingEnabled = true;
			this.m_winList.Location = new System.Drawing.Point(0, 23);
			this.m_winList.Name = "m_winList";
			this.m_winList.Size = new System.Drawing.Size(249, 459);
			this.m_winList.TabIndex = 0;
			this.m_winList.SelectedIndexChanged += new System.EventHandler(this.m_winList_SelectedIndexChanged);
			// 
			// m_lblParameters
			// 
			this.m_lblParameters.AutoSize = true;
			this.m_lblParameters.Location = new System.Drawing.Point(-3, 7);
			this.m_lblParameters.Name = "m_lblParameters";
			this.m_lblParameters.Size = new System.Drawing.Size(60, 13);
			this.m_lblParameters.TabIndex = 1;
			this.m_lblParameters.Text = "Parameters";
			// 
			// label1
			// 
			this.label1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(252, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Name";
			// 
			// m_winName
			// 
			this.m_winName.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_winName.Location = new System.Drawing.Point(255, 23);
			this.m_winName.Name = "m_winName";
			this.m_winName.ReadOnly = true;
			this.m_winName.Size = new System.Drawing.Size(144, 20);
			this.m_winName.TabIndex = 3;
			this.m_winName.TextChanged += new System.EventHandler(this.m_winName_TextChanged);
			// 
			// m_lblType
			// 
			this.m_lblType.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblType.AutoSize = true;
			this.m_lblType.Location = new System.Drawing.Point(252, 48);
			this.m_lblType.Name = "m_lblType";
			this.m_lblType.Size = new System.Drawing.Size(31, 13);
			this.m_lblType.TabIndex = 4;
			this.m_lblType.Text = "Type";
			// 
			// m_winType
			// 
			this.m_winType.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_winType.Location = new System.Drawing.Point(255, 64);
			this.m_winType.Name = "m_winType";
			this.m_winType.ReadOnly = true;
			this.m_winType.Size = new System.Drawing.Size(144, 20);
			this.m_winType.TabIndex = 5;
			// 
			// m_winValueType
			// 
			this.m_winValueType.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_winValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winValueType.FormattingEnabled = true;
			this.m_winValueType.Location = new System.Drawing.Point(255, 105);
			this.m_winValueType.Name = "m_winValueType";
			this.m_winValueType.Size = new System.Drawing.Size(144, 21);
			this.m_winValueType.TabIndex = 6;
			this.m_winValueType.SelectedIndexChanged += new System.EventHandler(this.m_winValueType_SelectedIndexChanged);
			// 
			// m_lblValueType
			// 
			this.m_lblValueType.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblValueType.AutoSize = true;
			this.m_lblValueType.Location = new System.Drawing.Point(253, 89);
			this.m_lblValueType.Name = "m_lblValueType";
			this.m_lblValueType.Size = new System.Drawing.Size(61, 13);
			this.m_lblValueType.TabIndex = 7;
			this.m_lblValueType.Text = "Value Type";
			// 
			// m_lblValue
			// 
			this.m_lblValue.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblValue.AutoSize = true;
			this.m_lblValue.Location = new System.Drawing.Point(253, 130);
			this.m_lblValue.Name = "m_lblValue";
			this.m_lblValue.Size = new System.Drawing.Size(34, 13);
			this.m_lblValue.TabIndex = 9;
			this.m_lblValue.Text = "Value";
			// 
			// m_winValueCombo
			// 
			this.m_winValueCombo.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_winValueCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winValueCombo.FormattingEnabled = true;
			this.m_winValueCombo.Location = new System.Drawing.Point(255, 146);
			this.m_winValueCombo.Name = "m_winValueCombo";
			this.m_winValueCombo.Size = new System.Drawing.Size(144, 21);
			this.m_winValueCombo.TabIndex = 8;
			this.m_winValueCombo.Visible = false;
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.m_btnAdd.Location = new System.Drawing.Point(257, 463);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size(68, 23);
			this.m_btnAdd.TabIndex = 11;
			this.m_btnAdd.Text = "Add";
			this.m_btnAdd.UseVisualStyleBackColor = true;
			this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.m_btnDelete.Location = new System.Drawing.Point(330, 463);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(68, 23);
			this.m_btnDelete.TabIndex = 12;
			this.m_btnDelete.Text = "Delete";
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// m_winValue
			// 
			this.m_winValue.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_winValue.Location = new System.Drawing.Point(255, 146);
			this.m_winValue.Name = "m_winValue";
			this.m_winValue.Size = new System.Drawing.Size(144, 21);
			this.m_winValue.TabIndex = 13;
			this.m_winValue.Type = typeof(string);
			this.m_winValue.Value = "";
			this.m_winValue.Visible = false;
			// 
			// ParamsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnDelete);
			this.Controls.Add(this.m_btnAdd);
			this.Controls.Add(this.m_lblValue);
			this.Controls.Add(this.m_lblValueType);
			this.Controls.Add(this.m_winValueType);
			this.Controls.Add(this.m_winType);
			this.Controls.Add(this.m_lblType);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_lblParameters);
			this.Controls.Add(this.m_winList);
			this.Controls.Add(this.m_winValueCombo);
			this.Controls.Add(this.m_winValue);
			this.Name = "ParamsEditor";
			this.Size = new System.Drawing.Size(399, 489);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
