/*
 * Edits a FunctionCallStep through a chain of three choices. The assembly path fills the class
 * list from step.Classes, the chosen class fills the function list from step.Functions, and the
 * chosen function rebinds the parameter grid to step.Params. The m_bLoading flag is raised
 * whenever lists are refilled from code, so the SelectedIndexChanged handlers, which write Class
 * and Function into the step, act only on a user's pick. RetrieveData first commits a path still
 * being typed, then the checkbox and the parameters.
 */
using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a step that calls a function in an assembly: the assembly file, the class, the
	/// function and its parameters. Choosing one of them clears those below it (MethodCallStep).
	/// </summary>
	public class AssemblyEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while the lists are filled from code, so the combo handlers return early and a
		/// refill doesn't write its selection back into the step.
		/// </summary>
		private bool m_bLoading = false;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winPath;
		private System.Windows.Forms.Button m_btnBrowse;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox m_winClass;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox m_winFunction;
		private System.Windows.Forms.CheckBox m_winIgnoreReturnValue;
		private ParamsEditor m_winParams;

		public AssemblyEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_function;
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;
				FunctionCallStep step = value as FunctionCallStep;

				// Raised so that selecting the stored class and function doesn't fire the handlers
				// and overwrite them; finally clears it even if filling throws.
				m_bLoading = true;
				try
				{
					m_winPath.Text = step.Path;
					FillClasses();
					m_winIgnoreReturnValue.Checked = step.IgnoreReturnValue;
				}
				finally
				{
					m_bLoading = false;
				}
			}
		}

		public override void RetrieveData()
		{
			FunctionCallStep step = m_objData as FunctionCallStep;
			// Commits a path typed without leaving the box. An unchanged path does nothing, so the
			// chosen class and function stay.
			m_winPath_Leave(null, null);
			step.IgnoreReturnValue = m_winIgnoreReturnValue.Checked;
			m_winParams.SetDataSource(step.Params);
		}

		#region Lists
		private void FillClasses()
		{
			FunctionCallStep step = m_objData as FunctionCallStep;
			UIHelper.FillList(m_winClass, step.Classes, true);
			UIHelper.SelectItem(m_winClass, step.Class);
			FillFunctions();
		}

		private void FillFunctions()
		{
			FunctionCallStep step = m_objData as FunctionCallStep;
			UIHelper.FillList(m_winFunction, step.Functions, true);
			UIHelper.SelectItem(m_winFunction, step.Function);
			// The Function setter replaces the parameter list, so the grid is bound again.
			m_winParams.SetDataSource(step.Params);
		}
		#endregion

		#region UI event handlers
		/// <summary>
		/// A changed path clears the class and function and lists the classes of the new file.
		/// </summary>
		private void m_winPath_Leave(object sender, EventArgs e)
		{
			FunctionCallStep step = m_objData as FunctionCallStep;
			// An unchanged path returns here, so tabbing through the box keeps the chosen class
			// and function; step is null while no object is shown.
			if (step == null || m_winPath.Text.Trim() == step.Path)
				return;

			step.Path = m_winPath.Text.Trim();
			m_bLoading = true;
			try
			{
				FillClasses();
			}
			finally
			{
				m_bLoading = false;
			}
		}

		private void m_btnBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog winDialog = new OpenFileDialog())
			{
				winDialog.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe|All files (*.*)|*.*";
				winDialog.FileName = m_winPath.Text;
				if (winDialog.ShowDialog(this) == DialogResult.OK)
				{
					m_winPath.Text = winDialog.FileName;
					// Runs the Leave logic at once, since setting Text from code doesn't move
					// focus out of the box.
					m_winPath_Leave(null, null);
				}
			}
		}

		private void m_winClass_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoading)
				return;

			(m_objData as FunctionCallStep).Class = UIHelper.GetSelectedId(m_winClass);
			m_bLoading = true;
			try
			{
				FillFunctions();
			}
			finally
			{
				m_bLoading = false;
			}
		}

		private void m_winFunction_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoading)
				return;

			FunctionCallStep step = m_objData as FunctionCallStep;
			step.Function = UIHelper.GetSelectedId(m_winFunction);
			m_winParams.SetDataSource(step.Params);
		}
		#endregion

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
			this.m_winPath = new System.Windows.Forms.TextBox();
			this.m_btnBrowse = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winClass = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winFunction = new System.Windows.Forms.ComboBox();
			this.m_winIgnoreReturnValue = new System.Windows.Forms.CheckBox();
			this.m_winParams = new ObbeRa.AutomationConsole.ParamsEditor();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Assembly File";
			// 
			// m_winPath
			// 
			this.m_winPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winPath.Location = new System.Drawing.Point(18, 60);
			this.m_winPath.MaxLength = 512;
			this.m_winPath.Name = "m_winPath";
			this.m_winPath.Size = new System.Drawing.Size(387, 20);
			this.m_winPath.TabIndex = 1;
			this.m_winPath.Leave += new System.EventHandler(this.m_winPath_Leave);
			// 
			// m_btnBrowse
			// 
			this.m_btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnBrowse.Location = new System.Drawing.Point(410, 58);
			this.m_btnBrowse.Name = "m_btnBrowse";
			this.m_btnBrowse.Size = new System.Drawing.Size(27, 23);
			this.m_btnBrowse.TabIndex = 2;
			this.m_btnBrowse.Text = "...";
			this.m_btnBrowse.UseVisualStyleBackColor = true;
			this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Class";
			// 
			// m_winClass
			// 
			this.m_winClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winClass.Location = new System.Drawing.Point(18, 105);
			this.m_winClass.Name = "m_winClass";
			this.m_winClass.Size = new System.Drawing.Size(419, 21);
			this.m_winClass.TabIndex = 4;
			this.m_winClass.SelectedIndexChanged += new System.EventHandler(this.m_winClass_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 135);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Function";
			// 
			// m_winFunction
			// 
			this.m_winFunction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winFunction.Location = new System.Drawing.Point(18, 150);
			this.m_winFunction.Name = "m_winFunction";
			this.m_winFunction.Size = new System.Drawing.Size(419, 21);
			this.m_winFunction.TabIndex = 6;
			this.m_winFunction.SelectedIndexChanged += new System.EventHandler(this.m_winFunction_SelectedIndexChanged);
			// 
			// m_winIgnoreReturnValue
			// 
			this.m_winIgnoreReturnValue.AutoSize = true;
			this.m_winIgnoreReturnValue.Location = new System.Drawing.Point(20, 180);
			this.m_winIgnoreReturnValue.Name = "m_winIgnoreReturnValue";
			this.m_winIgnoreReturnValue.Size = new System.Drawing.Size(200, 17);
			this.m_winIgnoreReturnValue.TabIndex = 7;
			this.m_winIgnoreReturnValue.Text = "Ignore the return value";
			this.m_winIgnoreReturnValue.UseVisualStyleBackColor = true;
			// 
			// m_winParams
			// 
			this.m_winParams.AllowInputXml = true;
			this.m_winParams.AllowNew = false;
			this.m_winParams.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winParams.AutoScroll = true;
			this.m_winParams.AutoScrollMinSize = new System.Drawing.Size(417, 0);
			this.m_winParams.BackColor = System.Drawing.Color.Transparent;
			this.m_winParams.Caption = "Parameters";
			this.m_winParams.EditName = false;
			this.m_winParams.Location = new System.Drawing.Point(18, 205);
			this.m_winParams.Name = "m_winParams";
			this.m_winParams.ShowTypeColumn = true;
			this.m_winParams.Size = new System.Drawing.Size(419, 247);
			this.m_winParams.TabIndex = 8;
			this.m_winParams.TabStop = false;
			// 
			// AssemblyEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winParams);
			this.Controls.Add(this.m_winIgnoreReturnValue);
			this.Controls.Add(this.m_winFunction);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winClass);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_btnBrowse);
			this.Controls.Add(this.m_winPath);
			this.Controls.Add(this.label1);
			this.Name = "AssemblyEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
