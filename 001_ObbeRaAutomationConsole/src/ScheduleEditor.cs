/*
 * A WinForms editor for a schedule record held in a DispatchObject. The Data setter copies the
 * record's attributes into the controls, and RetrieveData writes the controls back into the same
 * object. Start times are stored as minutes past midnight, whole hours only. Intervals are stored
 * as minute counts, and an interval of zero unlocks the thread limit. A static reference to the
 * most recently constructed editor lets UpdateJobList refill the job list from elsewhere, so an
 * editor must exist before that call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ObbeRa.Common;
using ObbeRa.AutomationConsole.Properties;

namespace ObbeRa.AutomationConsole
{
    public class ScheduleEditor : BaseEditor
    {
        // System editor fields
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_winName;
		private System.Windows.Forms.CheckBox m_winSunday;
		private System.Windows.Forms.CheckBox m_winMonday;
		private System.Windows.Forms.CheckBox m_winWednesday;
		private System.Windows.Forms.CheckBox m_winTuesday;
		private System.Windows.Forms.CheckBox m_winSaturday;
		private System.Windows.Forms.CheckBox m_winFriday;
		private System.Windows.Forms.CheckBox m_winThursday;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox m_winInterval;
		private System.Windows.Forms.ComboBox m_winStart;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox m_winJob;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox m_winActive;
        private System.Windows.Forms.NumericUpDown m_winMaxThreads;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_winDescription;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// The last editor constructed. Instance and UpdateJobList read it, and UpdateJobList
        /// dereferences it, so it needs a prior constructor call.
        /// </summary>
        private static ScheduleEditor s_winInstance;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.m_winName = new System.Windows.Forms.TextBox();
            this.m_winSunday = new System.Windows.Forms.CheckBox();
            this.m_winMonday = new System.Windows.Forms.CheckBox();
            this.m_winWednesday = new System.Windows.Forms.CheckBox();
            this.m_winTuesday = new System.Windows.Forms.CheckBox();
            this.m_winSaturday = new System.Windows.Forms.CheckBox();
            this.m_winFriday = new System.Windows.Forms.CheckBox();
            this.m_winThursday = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_winInterval = new System.Windows.Forms.ComboBox();
            this.m_winStart = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_winJob = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_winActive = new System.Windows.Forms.CheckBox();
            this.m_winMaxThreads = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.m_winDescription = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_winMaxThreads)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winName
            // 
            this.m_winName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winName.Location = new System.Drawing.Point(18, 60);
            this.m_winName.Name = "m_winName";
            this.m_winName.Size = new System.Drawing.Size(419, 20);
            this.m_winName.TabIndex = 0;
            this.m_winName.TextChanged += new System.EventHandler(this.m_winName_TextChanged);
            // 
            // m_winSunday
            // 
            this.m_winSunday.AutoSize = true;
            this.m_winSunday.Checked = true;
            this.m_winSunday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winSunday.Location = new System.Drawing.Point(94, 66);
            this.m_winSunday.Name = "m_winSunday";
            this.m_winSunday.Size = new System.Drawing.Size(62, 17);
            this.m_winSunday.TabIndex = 6;
            this.m_winSunday.Text = "Sunday";
            this.m_winSunday.UseVisualStyleBackColor = true;
            // 
            // m_winMonday
            // 
            this.m_winMonday.AutoSize = true;
            this.m_winMonday.Checked = true;
            this.m_winMonday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winMonday.Location = new System.Drawing.Point(24, 30);
            this.m_winMonday.Name = "m_winMonday";
            this.m_winMonday.Size = new System.Drawing.Size(64, 17);
            this.m_winMonday.TabIndex = 0;
            this.m_winMonday.Text = "Monday";
            this.m_winMonday.UseVisualStyleBackColor = true;
            // 
            // m_winWednesday
            // 
            this.m_winWednesday.AutoSize = true;
            this.m_winWednesday.Checked = true;
            this.m_winWednesday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winWednesday.Location = new System.Drawing.Point(167, 30);
            this.m_winWednesday.Name = "m_winWednesday";
            this.m_winWednesday.Size = new System.Drawing.Size(83, 17);
            this.m_winWednesday.TabIndex = 2;
            this.m_winWednesday.Text = "Wednesday";
            this.m_winWednesday.UseVisualStyleBackColor = true;
            // 
            // m_winTuesday
            // 
            this.m_winTuesday.AutoSize = true;
            this.m_winTuesday.Checked = true;
            this.m_winTuesday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winTuesday.Location = new System.Drawing.Point(94, 30);
            this.m_winTuesday.Name = "m_winTuesday";
            this.m_winTuesday.Size = new System.Drawing.Size(67, 17);
            this.m_winTuesday.TabIndex = 1;
            this.m_winTuesday.Text = "Tuesday";
            this.m_winTuesday.UseVisualStyleBackColor = true;
            // 
            // m_winSaturday
            // 
            this.m_winSaturday.AutoSize = true;
            this.m_winSaturday.Checked = true;
            this.m_winSaturday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winSaturday.Location = new System.Drawing.Point(24, 66);
            this.m_winSaturday.Name = "m_winSaturday";
            this.m_winSaturday.Size = new System.Drawing.Size(68, 17);
            this.m_winSaturday.TabIndex = 5;
            this.m_winSaturday.Text = "Saturday";
            this.m_winSaturday.UseVisualStyleBackColor = true;
            // 
            // m_winFriday
            // 
            this.m_winFriday.AutoSize = true;
            this.m_winFriday.Checked = true;
            this.m_winFriday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winFriday.Location = new System.Drawing.Point(332, 30);
            this.m_winFriday.Name = "m_winFriday";
            this.m_winFriday.Size = new System.Drawing.Size(54, 17);
            this.m_winFriday.TabIndex = 4;
            this.m_winFriday.Text = "Friday";
            this.m_winFriday.UseVisualStyleBackColor = true;
            // 
            // m_winThursday
            // 
            this.m_winThursday.AutoSize = true;
            this.m_winThursday.Checked = true;
            this.m_winThursday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_winThursday.Location = new System.Drawing.Point(256, 30);
            this.m_winThursday.Name = "m_winThursday";
            this.m_winThursday.Size = new System.Drawing.Size(70, 17);
            this.m_winThursday.TabIndex = 3;
            this.m_winThursday.Text = "Thursday";
            this.m_winThursday.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 330);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Interval";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winInterval
            // 
            this.m_winInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_winInterval.FormattingEnabled = true;
            this.m_winInterval.Location = new System.Drawing.Point(19, 345);
            this.m_winInterval.Name = "m_winInterval";
            this.m_winInterval.Size = new System.Drawing.Size(200, 21);
            this.m_winInterval.TabIndex = 2;
            this.m_winInterval.SelectedIndexChanged += new System.EventHandler(this.m_winInterval_SelectedIndexChanged);
            // 
            // m_winStart
            // 
            this.m_winStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_winStart.FormattingEnabled = true;
            this.m_winStart.Location = new System.Drawing.Point(238, 345);
            this.m_winStart.Name = "m_winStart";
            this.m_winStart.Size = new System.Drawing.Size(200, 21);
            this.m_winStart.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(235, 330);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Starting at";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winJob
            // 
            this.m_winJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_winJob.FormattingEnabled = true;
            this.m_winJob.Location = new System.Drawing.Point(19, 441);
            this.m_winJob.Name = "m_winJob";
            this.m_winJob.Size = new System.Drawing.Size(419, 21);
            this.m_winJob.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 426);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Job to Run";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_winMonday);
            this.groupBox1.Controls.Add(this.m_winTuesday);
            this.groupBox1.Controls.Add(this.m_winWednesday);
            this.groupBox1.Controls.Add(this.m_winThursday);
            this.groupBox1.Controls.Add(this.m_winFriday);
            this.groupBox1.Controls.Add(this.m_winSunday);
            this.groupBox1.Controls.Add(this.m_winSaturday);
            this.groupBox1.Location = new System.Drawing.Point(18, 212);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 101);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Run On";
            // 
            // m_winActive
            // 
            this.m_winActive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winActive.AutoSize = true;
            this.m_winActive.Location = new System.Drawing.Point(31, 500);
            this.m_winActive.Name = "m_winActive";
            this.m_winActive.Size = new System.Drawing.Size(56, 17);
            this.m_winActive.TabIndex = 6;
            this.m_winActive.Text = "Active";
            this.m_winActive.UseVisualStyleBackColor = true;
            // 
            // m_winMaxThreads
            // 
            this.m_winMaxThreads.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winMaxThreads.Location = new System.Drawing.Point(19, 393);
            this.m_winMaxThreads.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_winMaxThreads.Name = "m_winMaxThreads";
            this.m_winMaxThreads.Size = new System.Drawing.Size(104, 20);
            this.m_winMaxThreads.TabIndex = 4;
            this.m_winMaxThreads.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 377);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Maximum Threads";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_winDescription
            // 
            this.m_winDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            	| System.Windows.Forms.AnchorStyles.Left)
            	| System.Windows.Forms.AnchorStyles.Right)));
            this.m_winDescription.Location = new System.Drawing.Point(18, 104);
            this.m_winDescription.Multiline = true;
            this.m_winDescription.Name = "m_winDescription";
            this.m_winDescription.Size = new System.Drawing.Size(419, 90);
            this.m_winDescription.TabIndex = 27;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 89);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Description";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // ScheduleEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_winDescription);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_winMaxThreads);
            this.Controls.Add(this.m_winActive);
            this.Controls.Add(this.m_winJob);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.m_winStart);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_winInterval);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_winName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "ScheduleEditor";
            this.Size = new System.Drawing.Size(453, 535);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_winMaxThreads)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        public ScheduleEditor()
        {
            s_winInstance = this;
            InitializeComponent();
            this.Text = Resources.EditorName_Schedule;
            // Both lists must be filled before Data is assigned, because the setter selects start
            // by index and interval by id.
            InitStartTimes();
            InitInterval();
        }

        internal static ScheduleEditor Instance
        {
            get { return s_winInstance; }
        }

        /// <summary>
        /// Focuses the name box and selects all of its text, so typing replaces the whole name.
        /// </summary>
        public void SelectName()
        {
            m_winName.Focus();
            m_winName.SelectionStart = 0;
            m_winName.SelectionLength = m_winName.Text.Length;
        }

        /// <summary>
        /// Replaces the items in the job drop-down of the editor held in s_winInstance, not of any
        /// particular instance the caller holds.
        /// </summary>
        internal static void UpdateJobList(System.Collections.IEnumerable aJobs)
        {
            UIHelper.FillList(s_winInstance.m_winJob, aJobs, false);
        }

        #region Initialization

        /// <summary>
        /// Builds 24 hourly entries whose list index i pairs with the id i*60. The Data setter and
        /// RetrieveData depend on this, converting between index and minutes by a factor of 60. For
        /// example, i = 13 gives id "780" and a lowercased short time for today's date plus 13
        /// hours.
        /// </summary>
        private void InitStartTimes()
        {
            m_winStart.BeginUpdate();
            try
            {
                m_winStart.Items.Clear();
                DateTime objStart = DateTime.Now.Date;
                for (int i = 0; i < 24; i++)
                {
                    int iMin = i * 60;
                    string strText = objStart.AddHours(i).ToShortTimeString().ToLower();
                    // Hours 0 and 12 pass their time text into the midnight and noon resource
                    // format strings, which can add a label around it.
                    if (i == 0)
                        strText = String.Format(Resources.Time_Midnight, strText);
                    else if (i == 12)
                        strText = String.Format(Resources.Time_Noon, strText);

                    m_winStart.Items.Add(new ObbeRa.Common.Choice(iMin.ToString(), strText));
                }
            }
            finally
            {
                m_winStart.EndUpdate();
            }
        }

        /// <summary>
        /// Ids are interval lengths in minutes, listed from once a day (1440) down to "0". The "0"
        /// entry is the continuous choice, and it is the only one that enables the thread limit.
        /// </summary>
        private void InitInterval()
        {
            m_winInterval.BeginUpdate();
            try
            {
                m_winInterval.Items.Clear();
                m_winInterval.Items.Add(new Choice("1440", Resources.Duration_OnceDay));
                m_winInterval.Items.Add(new Choice("720", Resources.Duration_TwiceDay));
                m_winInterval.Items.Add(new Choice("480", Resources.Duration_8Hours));
                m_winInterval.Items.Add(new Choice("360", Resources.Duration_6Hours));
                m_winInterval.Items.Add(new Choice("240", Resources.Duration_4Hours));
                m_winInterval.Items.Add(new Choice("180", Resources.Duration_3Hours));
                m_winInterval.Items.Add(new Choice("120", Resources.Duration_2Hours));
                m_winInterval.Items.Add(new Choice("60", Resources.Duration_1Hour));
                m_winInterval.Items.Add(new Choice("30", Resources.Duration_30Minutes));
                m_winInterval.Items.Add(new Choice("20", Resources.Duration_20Minutes));
                m_winInterval.Items.Add(new Choice("15", Resources.Duration_15Minutes));
                m_winInterval.Items.Add(new Choice("10", Resources.Duration_10Minutes));
                m_winInterval.Items.Add(new Choice("5", Resources.Duration_5Minutes));
                m_winInterval.Items.Add(new Choice("3", Resources.Duration_3Minutes));
                m_winInterval.Items.Add(new Choice("2", Resources.Duration_2Minutes));
                m_winInterval.Items.Add(new Choice("1", Resources.Duration_1Minute));
                m_winInterval.Items.Add(new Choice("0", Resources.Duration_Continous));
            }
            finally
            {
                m_winInterval.EndUpdate();
            }
        }

        #endregion // Initialization


        #region Basic Object Handling

        /// <summary>
        /// Fills every control from the record's attributes. The start index is start / 60, so 570
        /// selects index 9 (the 9:00 entry) and the 30 minutes are dropped. A start outside 0 to
        /// 1439 gives an index the 24-entry list does not have.
        /// </summary>
        public override DispatchObject Data
        {
            set
            {
                base.Data = value;
                int iStart = value.GetAttributeInt("start");
                m_winActive.Checked = value.GetAttributeBool("active");
                m_winName.Text = value.GetAttribute("name");
                m_winStart.SelectedIndex = iStart / 60;
                m_winSunday.Checked = value.GetAttributeBool("sun");
                m_winMonday.Checked = value.GetAttributeBool("mon");
                m_winTuesday.Checked = value.GetAttributeBool("tue");
                m_winWednesday.Checked = value.GetAttributeBool("wed");
                m_winThursday.Checked = value.GetAttributeBool("thu");
                m_winFriday.Checked = value.GetAttributeBool("fri");
                m_winSaturday.Checked = value.GetAttributeBool("sat");
                UIHelper.SelectItem(m_winJob, value.GetAttribute("job"));
                string strInterval = value.GetAttribute("interval");
                UIHelper.SelectItem(m_winInterval, strInterval);
                // The thread limit can only be edited when the interval converts to 0, which is
                // the continuous entry. The interval handler applies the same rule.
                m_winMaxThreads.Enabled = Utility.ToInt(strInterval) == 0;
                // Clamped to 1 through 100 so the NumericUpDown accepts it, since its Minimum is 1
                // and its default Maximum is 100. For example, 0 becomes 1 and 250 becomes 100.
                m_winMaxThreads.Value = Math.Min(Math.Max(value.GetAttributeInt("maxthreads"), 1), 100);
                m_winDescription.Text = value.GetChildText("Description");
            }
        }

        /// <summary>
        /// Writes each control back into the held record. It returns without changes when no record
        /// has been assigned.
        /// </summary>
        public override void RetrieveData()
        {
            if (m_objData == null)
                return;
            m_objData.SetAttribute("sun", m_winSunday.Checked);
            m_objData.SetAttribute("mon", m_winMonday.Checked);
            m_objData.SetAttribute("tue", m_winTuesday.Checked);
            m_objData.SetAttribute("wed", m_winWednesday.Checked);
            m_objData.SetAttribute("thu", m_winThursday.Checked);
            m_objData.SetAttribute("fri", m_winFriday.Checked);
            m_objData.SetAttribute("sat", m_winSaturday.Checked);
            m_objData.SetAttribute("job", UIHelper.GetSelectedId(m_winJob));
            m_objData.SetAttribute("interval", UIHelper.GetSelectedId(m_winInterval));
            // With no start selected, 60 (1:00) is stored. Otherwise the index is multiplied by
            // 60, so index 9 stores 540.
            m_objData.SetAttribute("start", m_winStart.SelectedIndex == -1 ? 60 : m_winStart.SelectedIndex * 60);
            // The active flag is written as the text "1" or "0", while the day flags are passed as
            // bools.
            m_objData.SetAttribute("active", m_winActive.Checked ? "1" : "0");
            m_objData.SetAttribute("maxthreads", ((int)m_winMaxThreads.Value).ToString());
            // The description is trimmed before storing, but the name is trimmed separately
            // through the TextChanged handler.
            m_objData.SetChildText("Description", m_winDescription.Text.Trim());
        }

        #endregion // Basic Object Handling
        
        #region Control Event Handlers

        /// <summary>
        /// Keeps the object's name in step with every keystroke, trimmed. It also runs when the
        /// Data setter assigns the name text.
        /// </summary>
        private void m_winName_TextChanged(object sender, EventArgs e)
        {
            m_objData.ObjectName = m_winName.Text.Trim();
        }

        /// <summary>
        /// Applies the rule from the Data setter again, so choosing the continuous entry enables
        /// the thread limit and any other choice disables it.
        /// </summary>
        private void m_winInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_winMaxThreads.Enabled = Utility.ToInt(UIHelper.GetSelectedId(m_winInterval)) == 0;
        }

        #endregion // Control Event Handlers

    }
}
