/*
 * Edits a job's settings and can run the job once as a test. Data copies the job's attributes and
 * children into the controls, and RetrieveData writes them back. Some handlers update the object
 * immediately: the name on each keystroke and the error job on selection. The Test button
 * validates the job, builds a Dispatcher over the owning document, loads the job by its Guid and
 * runs it through JobTester. JobTester's contexts forward errors back to it, and the outcome is
 * shown through FinishTest on the main screen's thread.
 */
using ObbeRa.AutomationServer;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Threading;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
	public class JobEditor : BaseEditor
	{
		/// <summary>
		/// Each constructor sets this to the newest editor. The static UpdateJobList works through
		/// it, so an editor must exist before that is called.
		/// </summary>
		private static JobEditor s_winInstance;
		private IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown m_winTimeout;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_winId;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox m_winErrorJob;
		private System.Windows.Forms.Label label6;
		private TextBox m_winEventLogSource;
		private Label m_lblEventLogSource;
		private TextBox m_winEventLogName;
		private Label m_lblEventLogName;
		private CheckBox m_winLogNoWork;
		private TextBox m_winDescription;
		private Label label5;
		private string	m_strStartName = "";
		private Button m_btnTest;

		/// <summary>
		/// Runs a job once for the Test button and keeps the reported error as text rather than
		/// passing it on.
		/// </summary>
		private class JobTester : JobRunner
		{
			private string	m_strError = "";

			internal JobTester(AutomationServer.Job objJob)
				: base(objJob, null, 0)
			{
			}

			internal string	ErrorMessage
			{
				get {
					return m_strError;
				}
			}
			/// <summary>
			/// Flattens the exception chain into its messages separated by blank lines. For
			/// example, an outer "A" with an inner "B" gives "A\r\n\r\nB". Each call replaces any
			/// earlier message.
			/// </summary>
			public override void HandleError(Exception ex)
			{
				StringList	aErrors = new StringList();
				while (ex != null) {
					aErrors.Add(ex.Message);
					ex = ex.InnerException;
				}
				m_strError = aErrors.Pack("\r\n\r\n");
			}
			/// <summary>
			/// Hands out test contexts so that errors raised inside a job context reach this
			/// runner's HandleError.
			/// </summary>
			protected override JobContext CreateContext(IJob objJob, int iThreadIndex)
			{
				return new JobTestContext(objJob, this, iThreadIndex);
			}
		}

		private class JobTestContext : JobContext
		{
			private JobRunner	m_objRunner;
			internal JobTestContext(IJob objJob, JobRunner objThread, int iThreadIndex)
				: base(objJob, objThread, iThreadIndex)
			{
				m_objRunner = objThread;
			}
			public override void HandleError(Exception ex)
			{
				m_objRunner.HandleError(ex);
			}
		}


		public JobEditor()
		{
			s_winInstance = this;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Text = Properties.Resources.EditorName_Job;
		}

		internal static JobEditor Instance
		{
			get {
				return s_winInstance;
			}
		}

		internal static void UpdateJobList(IEnumerable aJobs)
		{
			string	strOld = null;
			// Passes the edited job's id, or null before any job is loaded.
			if (s_winInstance.m_objData != null) {
				strOld = (s_winInstance.m_objData as Job).Id;
			}
			UIHelper.FillList(s_winInstance.m_winErrorJob, aJobs, strOld, false, false);
		}

		/// <summary>
		/// Set the current object in the editor.
		/// </summary>
		public override DispatchObject Data
		{
			set {
				int		iTimeout = value.GetChildTextInt("Timeout");

				// base.Data must come before the name is filled in, because assigning the name
				// raises TextChanged and its handler writes to m_objData.
				base.Data = value;
				m_winId.Text = value.GetAttribute("id").ToUpper();
				// Kept so RetrieveData can tell whether the name was edited.
				m_strStartName = value.GetAttribute("name");
				m_winName.Text = m_strStartName;
				// The spinner accepts 0 to 30, and setting a value outside its range throws, so
				// the stored timeout is clamped. For example, 45 becomes 30 and -5 becomes 0.
				m_winTimeout.Value = Math.Max(0, Math.Min(30, iTimeout));
				m_winLogNoWork.Checked = value.GetAttributeBool("nowork");
				m_winEventLogName.Text = value.GetChildText("eventlogname");
				m_winEventLogSource.Text = value.GetChildText("eventlogsource");
				m_winDescription.Text = value.GetChildText("Description");
				// The list is refilled before the error job is selected so the stored id can be
				// found among the choices.
				UpdateJobList(DispatchDocument.Instance.JobChoices);
				UIHelper.SelectItem(m_winErrorJob, value.GetAttribute("errorjob"));
			}
		}

		public void SelectName()
		{
			m_winName.Focus();
			m_winName.SelectionStart = 0;
			m_winName.SelectionLength = m_winName.Text.Length;
		}

		public override void RetrieveData()
		{
			string	strName = m_winName.Text.Trim();
			// Only a changed name refreshes the job drop-downs elsewhere in the document.
			if (strName != m_strStartName) {
				m_objData.ObjectName = strName;
				DispatchDocument.Instance.UpdateJobDropDowns();
			}
			m_objData.SetChildText("Timeout", m_winTimeout.Value.ToString());
			m_objData.SetAttribute("errorjob", UIHelper.GetSelectedId(m_winErrorJob));
			m_objData.SetAttribute("nowork", (m_winLogNoWork.Checked ? "1" : "0"));
			m_objData.SetChildText("eventlogname", m_winEventLogName.Text.Trim());
			m_objData.SetChildText("eventlogsource", m_winEventLogSource.Text.Trim());
			m_objData.SetChildText("Description", m_winDescription.Text.Trim());
		}

		private void m_winName_TextChanged(object sender, System.EventArgs e)
		{
			// Keeps the object's name in step with every keystroke.
			m_objData.ObjectName = m_winName.Text.Trim();
		}

		private void m_winErrorJob_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both ids are compared uppercased, so ids differing only in case count as the same
			// job.
			string	strErrorJob = UIHelper.GetSelectedId(m_winErrorJob).ToUpper();
			string	strMyJob = m_objData.GetAttribute("id").ToUpper();
			if (strErrorJob == strMyJob) {
				// we can't have an error job that runs this job
				MainScreen.ShowError(Properties.Resources.Error_ErrorJob);
				// Puts back the previously stored error job instead of keeping the rejected
				// choice.
				UIHelper.SelectItem(m_winErrorJob, m_objData.GetAttribute("errorjob"));
				return;
			}
			m_objData.SetAttribute("errorjob", strErrorJob);
		}

		private void m_winLogNoWork_CheckedChanged(object sender, EventArgs e)
		{
			// The four event-log controls start disabled and follow the checkbox together.
			m_winEventLogName.Enabled = m_winLogNoWork.Checked;
			m_winEventLogSource.Enabled = m_winLogNoWork.Checked;
			m_lblEventLogName.Enabled = m_winLogNoWork.Checked;
			m_lblEventLogSource.Enabled = m_winLogNoWork.Checked;
		}

		private void m_btnTest_Click(object sender, EventArgs e)
		{
			try {
				(m_objData as Job).Validate(); //invalid jobs that can still work enough to initialize (e.g. a bad hook connector) will cause the dispatcher to crash on null pointer
				// The Dispatcher is built over the owning document before the job is loaded, and
				// the instance itself isn't kept.
				new AutomationServer.Dispatcher(m_objData.Xml.OwnerDocument);
				string strJobId = m_objData.GetAttribute("id").ToUpper();
				// The id must parse as a Guid. A bad id throws and is reported through the catch
				// below.
				AutomationServer.Job	objJob = DispatchLoader.LoadJob(new Guid(strJobId));
				JobTester	objRunner = new JobTester(objJob);
				m_btnTest.Enabled = false;
				Cursor = Cursors.WaitCursor;
				// Do runs here on the UI thread, and the completion call follows directly after
				// it. The button stays disabled and the wait cursor shows until FinishTest resets
				// them.
				objRunner.Do();
				objRunner_Completed(objRunner);
			}
			catch (Exception ex) {
				// A failure from validation, loading or running is shown as an error, and
				// FinishTest restores the button and cursor.
				FinishTest(ex.Message, true);
			}
		}

		protected void objRunner_Completed(ObbeRa.Threading.Thread objThread)
		{
			// An empty ErrorMessage means no error was reported during the run.
			JobTester	objRunner = objThread as JobTester;
			if (objRunner.ErrorMessage == "") {
				// Invoke marshals to the main screen's thread. When already on that thread, as
				// after the Test button, the delegate runs at once.
				MainScreen.Instance.Invoke(new MethodInvoker(delegate() { FinishTest("Job was run successfully!", false);}));
			}
			else {
				MainScreen.Instance.Invoke(new MethodInvoker(
					delegate() { FinishTest(objRunner.ErrorMessage, true);}
					));
			}
		}

		private void FinishTest(string strMessage, bool bError)
		{
			if (bError) {
				MainScreen.ShowError(strMessage);
			}
			else {
				MainScreen.ShowInfo(strMessage);
			}
			// This runs on every outcome, so it is what re-enables the Test button and restores
			// the cursor.
			m_btnTest.Enabled = true;
			Cursor = Cursors.Default;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winTimeout = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.m_winId = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.m_winErrorJob = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.m_winEventLogSource = new System.Windows.Forms.TextBox();
			this.m_lblEventLogSource = new System.Windows.Forms.Label();
			this.m_winEventLogName = new System.Windows.Forms.TextBox();
			this.m_lblEventLogName = new System.Windows.Forms.Label();
			this.m_winLogNoWork = new System.Windows.Forms.CheckBox();
			this.m_winDescription = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.m_btnTest = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_winTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 84);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winName
			// 
			this.m_winName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winName.Location = new System.Drawing.Point(18, 105);
			this.m_winName.Name = "m_winName";
			this.m_winName.Size = new System.Drawing.Size(418, 20);
			this.m_winName.TabIndex = 0;
			this.m_winName.TextChanged += new System.EventHandler(this.m_winName_TextChanged);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(15, 260);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(252, 19);
			this.label2.TabIndex = 2;
			this.label2.Text = "Timeout after";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winTimeout
			// 
			this.m_winTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winTimeout.Location = new System.Drawing.Point(18, 282);
			this.m_winTimeout.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.m_winTimeout.Name = "m_winTimeout";
			this.m_winTimeout.Size = new System.Drawing.Size(94, 20);
			this.m_winTimeout.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(114, 286);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "minutes";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winId
			// 
			this.m_winId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winId.Location = new System.Drawing.Point(18, 60);
			this.m_winId.Name = "m_winId";
			this.m_winId.ReadOnly = true;
			this.m_winId.Size = new System.Drawing.Size(418, 20);
			this.m_winId.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(15, 39);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(252, 19);
			this.label4.TabIndex = 5;
			this.label4.Text = "Id";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winErrorJob
			// 
			this.m_winErrorJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winErrorJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winErrorJob.FormattingEnabled = true;
			this.m_winErrorJob.Location = new System.Drawing.Point(18, 328);
			this.m_winErrorJob.Name = "m_winErrorJob";
			this.m_winErrorJob.Size = new System.Drawing.Size(418, 21);
			this.m_winErrorJob.TabIndex = 21;
			this.m_winErrorJob.SelectedIndexChanged += new System.EventHandler(this.m_winErrorJob_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(15, 313);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 13);
			this.label6.TabIndex = 22;
			this.label6.Text = "On Error Run This Job";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winEventLogSource
			// 
			this.m_winEventLogSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEventLogSource.Enabled = false;
			this.m_winEventLogSource.Location = new System.Drawing.Point(250, 425);
			this.m_winEventLogSource.Name = "m_winEventLogSource";
			this.m_winEventLogSource.Size = new System.Drawing.Size(186, 20);
			this.m_winEventLogSource.TabIndex = 27;
			// 
			// m_lblEventLogSource
			// 
			this.m_lblEventLogSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblEventLogSource.AutoSize = true;
			this.m_lblEventLogSource.Enabled = false;
			this.m_lblEventLogSource.Location = new System.Drawing.Point(247, 410);
			this.m_lblEventLogSource.Name = "m_lblEventLogSource";
			this.m_lblEventLogSource.Size = new System.Drawing.Size(93, 13);
			this.m_lblEventLogSource.TabIndex = 28;
			this.m_lblEventLogSource.Text = "Event Log Source";
			this.m_lblEventLogSource.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winEventLogName
			// 
			this.m_winEventLogName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winEventLogName.Enabled = false;
			this.m_winEventLogName.Location = new System.Drawing.Point(53, 425);
			this.m_winEventLogName.MaxLength = 512;
			this.m_winEventLogName.Name = "m_winEventLogName";
			this.m_winEventLogName.Size = new System.Drawing.Size(186, 20);
			this.m_winEventLogName.TabIndex = 25;
			// 
			// m_lblEventLogName
			// 
			this.m_lblEventLogName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblEventLogName.AutoSize = true;
			this.m_lblEventLogName.Enabled = false;
			this.m_lblEventLogName.Location = new System.Drawing.Point(50, 410);
			this.m_lblEventLogName.Name = "m_lblEventLogName";
			this.m_lblEventLogName.Size = new System.Drawing.Size(87, 13);
			this.m_lblEventLogName.TabIndex = 26;
			this.m_lblEventLogName.Text = "Event Log Name";
			this.m_lblEventLogName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winLogNoWork
			// 
			this.m_winLogNoWork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winLogNoWork.AutoSize = true;
			this.m_winLogNoWork.Location = new System.Drawing.Point(18, 377);
			this.m_winLogNoWork.Name = "m_winLogNoWork";
			this.m_winLogNoWork.Size = new System.Drawing.Size(286, 17);
			this.m_winLogNoWork.TabIndex = 29;
			this.m_winLogNoWork.Text = "Write to the event log when there\'s no work to be done";
			this.m_winLogNoWork.UseVisualStyleBackColor = true;
			this.m_winLogNoWork.CheckedChanged += new System.EventHandler(this.m_winLogNoWork_CheckedChanged);
			// 
			// m_winDescription
			// 
			this.m_winDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_winDescription.Location = new System.Drawing.Point(18, 149);
			this.m_winDescription.Multiline = true;
			this.m_winDescription.Name = "m_winDescription";
			this.m_winDescription.Size = new System.Drawing.Size(418, 103);
			this.m_winDescription.TabIndex = 31;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(15, 128);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(252, 19);
			this.label5.TabIndex = 30;
			this.label5.Text = "Description";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_btnTest
			// 
			this.m_btnTest.Location = new System.Drawing.Point(361, 523);
			this.m_btnTest.Name = "m_btnTest";
			this.m_btnTest.Size = new System.Drawing.Size(75, 23);
			this.m_btnTest.TabIndex = 32;
			this.m_btnTest.Text = "Test";
			this.m_btnTest.UseVisualStyleBackColor = true;
			this.m_btnTest.Click += new System.EventHandler(this.m_btnTest_Click);
			// 
			// JobEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnTest);
			this.Controls.Add(this.m_winDescription);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.m_winLogNoWork);
			this.Controls.Add(this.m_winEventLogSource);
			this.Controls.Add(this.m_lblEventLogSource);
			this.Controls.Add(this.m_winEventLogName);
			this.Controls.Add(this.m_lblEventLogName);
			this.Controls.Add(this.m_winErrorJob);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.m_winId);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_winTimeout);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winName);
			this.Controls.Add(this.label1);
			this.Name = "JobEditor";
			this.Size = new System.Drawing.Size(453, 564);
			((System.ComponentModel.ISupportInitialize)(this.m_winTimeout)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
