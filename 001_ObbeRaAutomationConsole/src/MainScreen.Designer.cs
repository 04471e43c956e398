namespace ObbeRa.AutomationConsole
{
    partial class MainScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripMenuItem m_menuItemFileExit;
            System.Windows.Forms.ToolStripMenuItem m_menuItemHelpAbout;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainScreen));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.m_menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemHelpTopics = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.m_winStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.m_btnNew = new System.Windows.Forms.ToolStripButton();
            this.m_btnOpen = new System.Windows.Forms.ToolStripButton();
            this.m_btnSave = new System.Windows.Forms.ToolStripButton();
            this.m_winTreeView = new System.Windows.Forms.TreeView();
            this.m_aTreeViewImages = new System.Windows.Forms.ImageList(this.components);
            this.m_winEditContainer = new System.Windows.Forms.Panel();
            this.m_winGlobalsEditor = new ObbeRa.AutomationConsole.GlobalsEditor();
            this.m_winDatabaseEditor = new ObbeRa.AutomationConsole.DatabaseEditor();
            this.m_winEmailServerEditor = new ObbeRa.AutomationConsole.MailServerEditor();
            this.m_winMultipleEmailEditor = new ObbeRa.AutomationConsole.MultipleEmailEditor();
            this.m_winFTPDeleteEditor = new ObbeRa.AutomationConsole.FtpDeleteEditor();
            this.m_winEventLogEditor = new ObbeRa.AutomationConsole.EventLogEditor();
            this.m_winFileConversionEditor = new ObbeRa.AutomationConsole.FileConversionEditor();
            this.m_winEventLogExceptionEditor = new ObbeRa.AutomationConsole.EventLogExceptionEditor();
            this.m_winEmailExceptionEditor = new ObbeRa.AutomationConsole.EmailExceptionEditor();
            this.m_winJobStepEditor = new ObbeRa.AutomationConsole.JobStepEditor();
            this.m_winNullStepEditor = new ObbeRa.AutomationConsole.NullStepEditor();
            this.m_winAssemblyEditor = new ObbeRa.AutomationConsole.AssemblyEditor();
            this.m_winPostWebPageEditor = new ObbeRa.AutomationConsole.PostWebPageEditor();
            this.m_winApplicationEditor = new ObbeRa.AutomationConsole.ApplicationEditor();
            this.m_winMSMQEditor = new ObbeRa.AutomationConsole.MSMQEditor();
            this.m_winDeleteEditor = new ObbeRa.AutomationConsole.DeleteEditor();
            this.m_winTranslateEditor = new ObbeRa.AutomationConsole.TranslateEditor();
            this.m_winPickupEditor = new ObbeRa.AutomationConsole.PickupEditor();
            this.m_winDropEditor = new ObbeRa.AutomationConsole.DropEditor();
            this.m_winSQLEditor = new ObbeRa.AutomationConsole.SQLEditor();
            this.m_winScheduleEditor = new ObbeRa.AutomationConsole.ScheduleEditor();
            this.m_winJobEditor = new ObbeRa.AutomationConsole.JobEditor();
            this.m_winEmailEditor = new ObbeRa.AutomationConsole.EmailEditor();
            this.m_winFTPPickupEditor = new ObbeRa.AutomationConsole.FtpPickupEditor();
            this.m_winFTPDropEditor = new ObbeRa.AutomationConsole.FtpDropEditor();
            this.m_winGetWebPageEditor = new ObbeRa.AutomationConsole.GetWebPageEditor();
            this.m_winWebServiceEditor = new ObbeRa.AutomationConsole.WebServiceEditor();
            this.m_winMonitorEditor = new ObbeRa.AutomationConsole.MonitorEditor();
            this.m_winXMLIteratorEditor = new ObbeRa.AutomationConsole.XMLIteratorEditor();
            this.m_winFtpServerEditor = new ObbeRa.AutomationConsole.FtpServerEditor();
            this.m_menuTreeSchedules = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuitemScheduleNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemSchedulesPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemScheduleCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemScheduleDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuTreeJobs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemJobCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemJobsPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemJobExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemJobCollpase = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuJob = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newStepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepPickup = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepFTPPickup = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepFTPDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepFTPDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepMultipleEmails = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepMSMQ = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepXMLIterator = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepTransform = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepWebService = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepPostWebPage = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepGetWebPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepExecutable = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepCallFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepSQL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepJob = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepNull = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuitemNewStepExEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuitemNewStepExEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemJobCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemJobPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemJobDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuStep = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemStepMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemStepMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemStepCut = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemStepCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemStepDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuTreeMonitors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemMonitorCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemMonitorsPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemMonitorCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemMonitorDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuMonitor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuTreeEmailServers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemEmailServerCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemEmailServerPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuEmailServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuEmailServerCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuEmailServerDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuDatabase = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuDatabaseCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuDatabaseDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuTreeDatabases = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemDatabaseCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemDatabasePaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuTreeFtpServers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemFtpServerCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemFtpServerPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuFtpServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuFtpServerCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuFtpServerDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_winDashboard = new ObbeRa.AutomationConsole.Dashboard();
            m_menuItemFileExit = new System.Windows.Forms.ToolStripMenuItem();
            m_menuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.m_winEditContainer.SuspendLayout();
            this.m_menuTreeSchedules.SuspendLayout();
            this.m_menuSchedule.SuspendLayout();
            this.m_menuTreeJobs.SuspendLayout();
            this.m_menuJob.SuspendLayout();
            this.m_menuStep.SuspendLayout();
            this.m_menuTreeMonitors.SuspendLayout();
            this.m_menuMonitor.SuspendLayout();
            this.m_menuTreeEmailServers.SuspendLayout();
            this.m_menuEmailServer.SuspendLayout();
            this.m_menuDatabase.SuspendLayout();
            this.m_menuTreeDatabases.SuspendLayout();
            this.m_menuTreeFtpServers.SuspendLayout();
            this.m_menuFtpServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_menuItemFileExit
            // 
            m_menuItemFileExit.Name = "m_menuItemFileExit";
            m_menuItemFileExit.Size = new System.Drawing.Size(114, 22);
            m_menuItemFileExit.Text = "Exit";
            m_menuItemFileExit.Click += new System.EventHandler(this.m_menuItemFileExit_Click);
            // 
            // m_menuItemHelpAbout
            // 
            m_menuItemHelpAbout.Name = "m_menuItemHelpAbout";
            m_menuItemHelpAbout.Size = new System.Drawing.Size(137, 22);
            m_menuItemHelpAbout.Text = "About...";
            m_menuItemHelpAbout.Click += new System.EventHandler(this.m_menuItemHelpAbout_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuFile,
            this.m_menuEdit,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(894, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // m_menuFile
            // 
            this.m_menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemFileNew,
            this.m_menuItemFileOpen,
            this.toolStripMenuItem1,
            this.m_menuItemFileClose,
            this.toolStripMenuItem2,
            this.m_menuItemFileSave,
            this.m_menuItemFileSaveAs,
            this.toolStripMenuItem3,
            m_menuItemFileExit});
            this.m_menuFile.Name = "m_menuFile";
            this.m_menuFile.Size = new System.Drawing.Size(37, 20);
            this.m_menuFile.Text = "&File";
            // 
            // m_menuItemFileNew
            // 
            this.m_menuItemFileNew.Name = "m_menuItemFileNew";
            this.m_menuItemFileNew.Size = new System.Drawing.Size(114, 22);
            this.m_menuItemFileNew.Text = "New";
            this.m_menuItemFileNew.Click += new System.EventHandler(this.m_menuItemFileNew_Click);
            // 
            // m_menuItemFileOpen
            // 
            this.m_menuItemFileOpen.Name = "m_menuItemFileOpen";
            this.m_menuItemFileOpen.Size = new System.Drawing.Size(114, 22);
            this.m_menuItemFileOpen.Text = "Open...";
            this.m_menuItemFileOpen.Click += new System.EventHandler(this.m_menuItemFileOpen_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(111, 6);
            // 
            // m_menuItemFileClose
            // 
            this.m_menuItemFileClose.Enabled = false;
            this.m_menuItemFileClose.Name = "m_menuItemFileClose";
            this.m_menuItemFileClose.Size = new System.Drawing.Size(114, 22);
            this.m_menuItemFileClose.Text = "Close";
            this.m_menuItemFileClose.Click += new System.EventHandler(this.m_menuItemFileClose_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(111, 6);
            // 
            // m_menuItemFileSave
            // 
            this.m_menuItemFileSave.Enabled = false;
            this.m_menuItemFileSave.Name = "m_menuItemFileSave";
            this.m_menuItemFileSave.Size = new System.Drawing.Size(114, 22);
            this.m_menuItemFileSave.Text = "Save";
            this.m_menuItemFileSave.Click += new System.EventHandler(this.m_menuItemFileSave_Click);
            // 
            // m_menuItemFileSaveAs
            // 
            this.m_menuItemFileSaveAs.Enabled = false;
            this.m_menuItemFileSaveAs.Name = "m_menuItemFileSaveAs";
            this.m_menuItemFileSaveAs.Size = new System.Drawing.Size(114, 22);
            this.m_menuItemFileSaveAs.Text = "Save As";
            this.m_menuItemFileSaveAs.Click += new System.EventHandler(this.m_menuItemFileSaveAs_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(111, 6);
            // 
            // m_menuEdit
            // 
            this.m_menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemEditCut,
            this.m_menuItemEditCopy,
            this.m_menuItemEditPaste});
            this.m_menuEdit.Name = "m_menuEdit";
            this.m_menuEdit.Size = new System.Drawing.Size(39, 20);
            this.m_menuEdit.Text = "&Edit";
            this.m_menuEdit.DropDownOpening += new System.EventHandler(this.m_menuEdit_DropDownOpening);
            // 
            // m_menuItemEditCut
            // 
            this.m_menuItemEditCut.Name = "m_menuItemEditCut";
            this.m_menuItemEditCut.ShortcutKeyDisplayString = "Ctrl+X";
            this.m_menuItemEditCut.Size = new System.Drawing.Size(144, 22);
            this.m_menuItemEditCut.Text = "Cut";
            this.m_menuItemEditCut.Click += new System.EventHandler(this.m_menuItemEditCut_Click);
            // 
            // m_menuItemEditCopy
            // 
            this.m_menuItemEditCopy.Name = "m_menuItemEditCopy";
            this.m_menuItemEditCopy.ShortcutKeyDisplayString = "Ctrl+C";
            this.m_menuItemEditCopy.Size = new System.Drawing.Size(144, 22);
            this.m_menuItemEditCopy.Text = "Copy";
            this.m_menuItemEditCopy.Click += new System.EventHandler(this.m_menuItemEditCopy_Click);
            // 
            // m_menuItemEditPaste
            // 
            this.m_menuItemEditPaste.Name = "m_menuItemEditPaste";
            this.m_menuItemEditPaste.ShortcutKeyDisplayString = "Ctrl+V";
            this.m_menuItemEditPaste.Size = new System.Drawing.Size(144, 22);
            this.m_menuItemEditPaste.Text = "Paste";
            this.m_menuItemEditPaste.Click += new System.EventHandler(this.m_menuItemEditPaste_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemHelpTopics,
            m_menuItemHelpAbout});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // m_menuItemHelpTopics
            // 
            this.m_menuItemHelpTopics.Name = "m_menuItemHelpTopics";
            this.m_menuItemHelpTopics.Size = new System.Drawing.Size(137, 22);
            this.m_menuItemHelpTopics.Text = "Help Topics";
            this.m_menuItemHelpTopics.Click += new System.EventHandler(this.m_menuItemHelpTopics_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_winStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 670);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(894, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // m_winStatus
            // 
            this.m_winStatus.Name = "m_winStatus";
            this.m_winStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnNew,
            this.m_btnOpen,
            this.m_btnSave});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(894, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // m_btnNew
            // 
            this.m_btnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnNew.Image = ((System.Drawing.Image)(resources.GetObject("m_btnNew.Image")));
            this.m_btnNew.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.Size = new System.Drawing.Size(23, 22);
            this.m_btnNew.Text = "New";
            this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
            // 
            // m_btnOpen
            // 
            this.m_btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnOpen.Image")));
            this.m_btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnOpen.Name = "m_btnOpen";
            this.m_btnOpen.Size = new System.Drawing.Size(23, 22);
            this.m_btnOpen.Text = "Open";
            this.m_btnOpen.Click += new System.EventHandler(this.m_btnOpen_Click);
            // 
            // m_btnSave
            // 
            this.m_btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnSave.Enabled = false;
            this.m_btnSave.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSave.Image")));
            this.m_btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.Size = new System.Drawing.Size(23, 22);
            this.m_btnSave.Text = "Save";
            this.m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
            // 
            // m_winTreeView
            // 
            this.m_winTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winTreeView.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_winTreeView.ImageIndex = 0;
            this.m_winTreeView.ImageList = this.m_aTreeViewImages;
            this.m_winTreeView.Location = new System.Drawing.Point(0, 49);
            this.m_winTreeView.Name = "m_winTreeView";
            this.m_winTreeView.SelectedImageIndex = 0;
            this.m_winTreeView.Size = new System.Drawing.Size(441, 621);
            this.m_winTreeView.TabIndex = 0;
            this.m_winTreeView.Visible = false;
            this.m_winTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_winTreeView_BeforeSelect);
            this.m_winTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_winTreeView_AfterSelect);
            this.m_winTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_winTreeView_KeyDown);
            this.m_winTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_winTreeView_KeyUp);
            this.m_winTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_winTreeView_MouseDown);
            // 
            // m_aTreeViewImages
            // 
            this.m_aTreeViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_aTreeViewImages.ImageStream")));
            this.m_aTreeViewImages.TransparentColor = System.Drawing.Color.Lime;
            this.m_aTreeViewImages.Images.SetKeyName(0, "ModernClock.bmp");
            this.m_aTreeViewImages.Images.SetKeyName(1, "Job.bmp");
            this.m_aTreeViewImages.Images.SetKeyName(2, "Jobs.bmp");
            this.m_aTreeViewImages.Images.SetKeyName(3, "MSMQ.bmp");
            this.m_aTreeViewImages.Images.SetKeyName(4, "Email.bmp");
            this.m_aTreeViewImages.Images.SetKeyName(5, "Database.bmp");
            this.m_aTreeViewImages.Images.SetKeyName(6, "FTP_small.png");
            this.m_aTreeViewImages.Images.SetKeyName(7, "global_small.png");
            this.m_aTreeViewImages.Images.SetKeyName(8, "config_small.png");
            // 
            // m_winEditContainer
            // 
            this.m_winEditContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winEditContainer.BackColor = System.Drawing.SystemColors.Control;
            this.m_winEditContainer.Controls.Add(this.m_winGlobalsEditor);
            this.m_winEditContainer.Controls.Add(this.m_winDatabaseEditor);
            this.m_winEditContainer.Controls.Add(this.m_winEmailServerEditor);
            this.m_winEditContainer.Controls.Add(this.m_winMultipleEmailEditor);
            this.m_winEditContainer.Controls.Add(this.m_winFTPDeleteEditor);
            this.m_winEditContainer.Controls.Add(this.m_winEventLogEditor);
            this.m_winEditContainer.Controls.Add(this.m_winFileConversionEditor);
            this.m_winEditContainer.Controls.Add(this.m_winEventLogExceptionEditor);
            this.m_winEditContainer.Controls.Add(this.m_winEmailExceptionEditor);
            this.m_winEditContainer.Controls.Add(this.m_winJobStepEditor);
            this.m_winEditContainer.Controls.Add(this.m_winNullStepEditor);
            this.m_winEditContainer.Controls.Add(this.m_winAssemblyEditor);
            this.m_winEditContainer.Controls.Add(this.m_winPostWebPageEditor);
            this.m_winEditContainer.Controls.Add(this.m_winApplicationEditor);
            this.m_winEditContainer.Controls.Add(this.m_winMSMQEditor);
            this.m_winEditContainer.Controls.Add(this.m_winDeleteEditor);
            this.m_winEditContainer.Controls.Add(this.m_winTranslateEditor);
            this.m_winEditContainer.Controls.Add(this.m_winPickupEditor);
            this.m_winEditContainer.Controls.Add(this.m_winDropEditor);
            this.m_winEditContainer.Controls.Add(this.m_winSQLEditor);
            this.m_winEditContainer.Controls.Add(this.m_winScheduleEditor);
            this.m_winEditContainer.Controls.Add(this.m_winJobEditor);
            this.m_winEditContainer.Controls.Add(this.m_winEmailEditor);
            this.m_winEditContainer.Controls.Add(this.m_winFTPPickupEditor);
            this.m_winEditContainer.Controls.Add(this.m_winFTPDropEditor);
            this.m_winEditContainer.Controls.Add(this.m_winGetWebPageEditor);
            this.m_winEditContainer.Controls.Add(this.m_winWebServiceEditor);
            this.m_winEditContainer.Controls.Add(this.m_winMonitorEditor);
            this.m_winEditContainer.Controls.Add(this.m_winXMLIteratorEditor);
            this.m_winEditContainer.Controls.Add(this.m_winFtpServerEditor);
            this.m_winEditContainer.Location = new System.Drawing.Point(441, 49);
            this.m_winEditContainer.Name = "m_winEditContainer";
            this.m_winEditContainer.Size = new System.Drawing.Size(453, 621);
            this.m_winEditContainer.TabIndex = 6;
            this.m_winEditContainer.Visible = false;
            // 
            // m_winGlobalsEditor
            // 
            this.m_winGlobalsEditor.AutoScroll = true;
            this.m_winGlobalsEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winGlobalsEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winGlobalsEditor.Name = "m_winGlobalsEditor";
            this.m_winGlobalsEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winGlobalsEditor.TabIndex = 29;
            this.m_winGlobalsEditor.Visible = false;
            // 
            // m_winDatabaseEditor
            // 
            this.m_winDatabaseEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winDatabaseEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winDatabaseEditor.Name = "m_winDatabaseEditor";
            this.m_winDatabaseEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winDatabaseEditor.TabIndex = 28;
            this.m_winDatabaseEditor.Visible = false;
            // 
            // m_winEmailServerEditor
            // 
            this.m_winEmailServerEditor.AutoScroll = true;
            this.m_winEmailServerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winEmailServerEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winEmailServerEditor.Name = "m_winEmailServerEditor";
            this.m_winEmailServerEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winEmailServerEditor.TabIndex = 8;
            this.m_winEmailServerEditor.Visible = false;
            // 
            // m_winMultipleEmailEditor
            // 
            this.m_winMultipleEmailEditor.AutoScroll = true;
            this.m_winMultipleEmailEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winMultipleEmailEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winMultipleEmailEditor.Name = "m_winMultipleEmailEditor";
            this.m_winMultipleEmailEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winMultipleEmailEditor.TabIndex = 27;
            this.m_winMultipleEmailEditor.Visible = false;
            // 
            // m_winFTPDeleteEditor
            // 
            this.m_winFTPDeleteEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winFTPDeleteEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winFTPDeleteEditor.Name = "m_winFTPDeleteEditor";
            this.m_winFTPDeleteEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winFTPDeleteEditor.TabIndex = 26;
            this.m_winFTPDeleteEditor.Visible = false;
            // 
            // m_winEventLogEditor
            // 
            this.m_winEventLogEditor.AutoScroll = true;
            this.m_winEventLogEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winEventLogEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winEventLogEditor.Name = "m_winEventLogEditor";
            this.m_winEventLogEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winEventLogEditor.TabIndex = 25;
            this.m_winEventLogEditor.Visible = false;
            // 
            // m_winFileConversionEditor
            // 
            this.m_winFileConversionEditor.AutoScroll = true;
            this.m_winFileConversionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winFileConversionEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winFileConversionEditor.Name = "m_winFileConversionEditor";
            this.m_winFileConversionEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winFileConversionEditor.TabIndex = 24;
            this.m_winFileConversionEditor.Visible = false;
            // 
            // m_winEventLogExceptionEditor
            // 
            this.m_winEventLogExceptionEditor.AutoScroll = true;
            this.m_winEventLogExceptionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winEventLogExceptionEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winEventLogExceptionEditor.Name = "m_winEventLogExceptionEditor";
            this.m_winEventLogExceptionEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winEventLogExceptionEditor.TabIndex = 23;
            this.m_winEventLogExceptionEditor.Visible = false;
            // 
            // m_winEmailExceptionEditor
            // 
            this.m_winEmailExceptionEditor.AutoScroll = true;
            this.m_winEmailExceptionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winEmailExceptionEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winEmailExceptionEditor.Name = "m_winEmailExceptionEditor";
            this.m_winEmailExceptionEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winEmailExceptionEditor.TabIndex = 22;
            this.m_winEmailExceptionEditor.Visible = false;
            // 
            // m_winJobStepEditor
            // 
            this.m_winJobStepEditor.AutoScroll = true;
            this.m_winJobStepEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winJobStepEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winJobStepEditor.Name = "m_winJobStepEditor";
            this.m_winJobStepEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winJobStepEditor.TabIndex = 21;
            this.m_winJobStepEditor.Visible = false;
            // 
            // m_winNullStepEditor
            // 
            this.m_winNullStepEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winNullStepEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winNullStepEditor.Name = "m_winNullStepEditor";
            this.m_winNullStepEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winNullStepEditor.TabIndex = 20;
            this.m_winNullStepEditor.Visible = false;
            // 
            // m_winAssemblyEditor
            // 
            this.m_winAssemblyEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winAssemblyEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winAssemblyEditor.Name = "m_winAssemblyEditor";
            this.m_winAssemblyEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winAssemblyEditor.TabIndex = 14;
            this.m_winAssemblyEditor.Visible = false;
            // 
            // m_winPostWebPageEditor
            // 
            this.m_winPostWebPageEditor.AutoScroll = true;
            this.m_winPostWebPageEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winPostWebPageEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winPostWebPageEditor.Name = "m_winPostWebPageEditor";
            this.m_winPostWebPageEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winPostWebPageEditor.TabIndex = 13;
            this.m_winPostWebPageEditor.Visible = false;
            // 
            // m_winApplicationEditor
            // 
            this.m_winApplicationEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winApplicationEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winApplicationEditor.Name = "m_winApplicationEditor";
            this.m_winApplicationEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winApplicationEditor.TabIndex = 12;
            this.m_winApplicationEditor.Visible = false;
            // 
            // m_winMSMQEditor
            // 
            this.m_winMSMQEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winMSMQEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winMSMQEditor.Name = "m_winMSMQEditor";
            this.m_winMSMQEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winMSMQEditor.TabIndex = 11;
            this.m_winMSMQEditor.Visible = false;
            // 
            // m_winDeleteEditor
            // 
            this.m_winDeleteEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winDeleteEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winDeleteEditor.Name = "m_winDeleteEditor";
            this.m_winDeleteEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winDeleteEditor.TabIndex = 10;
            this.m_winDeleteEditor.Visible = false;
            // 
            // m_winTranslateEditor
            // 
            this.m_winTranslateEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winTranslateEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winTranslateEditor.Name = "m_winTranslateEditor";
            this.m_winTranslateEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winTranslateEditor.TabIndex = 9;
            this.m_winTranslateEditor.Visible = false;
            // 
            // m_winPickupEditor
            // 
            this.m_winPickupEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winPickupEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winPickupEditor.Name = "m_winPickupEditor";
            this.m_winPickupEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winPickupEditor.TabIndex = 8;
            this.m_winPickupEditor.Visible = false;
            // 
            // m_winDropEditor
            // 
            this.m_winDropEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winDropEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winDropEditor.Name = "m_winDropEditor";
            this.m_winDropEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winDropEditor.TabIndex = 7;
            this.m_winDropEditor.Visible = false;
            // 
            // m_winSQLEditor
            // 
            this.m_winSQLEditor.AutoScroll = true;
            this.m_winSQLEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winSQLEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winSQLEditor.Name = "m_winSQLEditor";
            this.m_winSQLEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winSQLEditor.TabIndex = 5;
            this.m_winSQLEditor.Visible = false;
            // 
            // m_winScheduleEditor
            // 
            this.m_winScheduleEditor.AutoScroll = true;
            this.m_winScheduleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winScheduleEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winScheduleEditor.Name = "m_winScheduleEditor";
            this.m_winScheduleEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winScheduleEditor.TabIndex = 3;
            this.m_winScheduleEditor.Visible = false;
            // 
            // m_winJobEditor
            // 
            this.m_winJobEditor.AutoScroll = true;
            this.m_winJobEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winJobEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winJobEditor.Name = "m_winJobEditor";
            this.m_winJobEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winJobEditor.TabIndex = 4;
            this.m_winJobEditor.Visible = false;
            // 
            // m_winEmailEditor
            // 
            this.m_winEmailEditor.AutoScroll = true;
            this.m_winEmailEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winEmailEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winEmailEditor.Name = "m_winEmailEditor";
            this.m_winEmailEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winEmailEditor.TabIndex = 6;
            this.m_winEmailEditor.Visible = false;
            // 
            // m_winFTPPickupEditor
            // 
            this.m_winFTPPickupEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winFTPPickupEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winFTPPickupEditor.Name = "m_winFTPPickupEditor";
            this.m_winFTPPickupEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winFTPPickupEditor.TabIndex = 17;
            this.m_winFTPPickupEditor.Visible = false;
            // 
            // m_winFTPDropEditor
            // 
            this.m_winFTPDropEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winFTPDropEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winFTPDropEditor.Name = "m_winFTPDropEditor";
            this.m_winFTPDropEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winFTPDropEditor.TabIndex = 18;
            this.m_winFTPDropEditor.Visible = false;
            // 
            // m_winGetWebPageEditor
            // 
            this.m_winGetWebPageEditor.AutoScroll = true;
            this.m_winGetWebPageEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winGetWebPageEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winGetWebPageEditor.Name = "m_winGetWebPageEditor";
            this.m_winGetWebPageEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winGetWebPageEditor.TabIndex = 19;
            this.m_winGetWebPageEditor.Visible = false;
            // 
            // m_winWebServiceEditor
            // 
            this.m_winWebServiceEditor.AutoScroll = true;
            this.m_winWebServiceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winWebServiceEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winWebServiceEditor.Name = "m_winWebServiceEditor";
            this.m_winWebServiceEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winWebServiceEditor.TabIndex = 16;
            this.m_winWebServiceEditor.Visible = false;
            // 
            // m_winMonitorEditor
            // 
            this.m_winMonitorEditor.AutoScroll = true;
            this.m_winMonitorEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winMonitorEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winMonitorEditor.Name = "m_winMonitorEditor";
            this.m_winMonitorEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winMonitorEditor.TabIndex = 15;
            this.m_winMonitorEditor.Visible = false;
            // 
            // m_winXMLIteratorEditor
            // 
            this.m_winXMLIteratorEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winXMLIteratorEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winXMLIteratorEditor.Name = "m_winXMLIteratorEditor";
            this.m_winXMLIteratorEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winXMLIteratorEditor.TabIndex = 30;
            this.m_winXMLIteratorEditor.Visible = false;
            // 
            // m_winFtpServerEditor
            // 
            this.m_winFtpServerEditor.AutoScroll = true;
            this.m_winFtpServerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winFtpServerEditor.Location = new System.Drawing.Point(0, 0);
            this.m_winFtpServerEditor.Name = "m_winFtpServerEditor";
            this.m_winFtpServerEditor.Size = new System.Drawing.Size(453, 621);
            this.m_winFtpServerEditor.TabIndex = 13;
            this.m_winFtpServerEditor.Visible = false;
            // 
            // m_menuTreeSchedules
            // 
            this.m_menuTreeSchedules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuitemScheduleNew,
            this.m_menuItemSchedulesPaste});
            this.m_menuTreeSchedules.Name = "m_menuTreeSchedules";
            this.m_menuTreeSchedules.Size = new System.Drawing.Size(150, 48);
            this.m_menuTreeSchedules.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuTreeSchedules_Opening);
            // 
            // m_menuitemScheduleNew
            // 
            this.m_menuitemScheduleNew.Name = "m_menuitemScheduleNew";
            this.m_menuitemScheduleNew.Size = new System.Drawing.Size(149, 22);
            this.m_menuitemScheduleNew.Text = "New Schedule";
            this.m_menuitemScheduleNew.Click += new System.EventHandler(this.m_menuitemScheduleNew_Click);
            // 
            // m_menuItemSchedulesPaste
            // 
            this.m_menuItemSchedulesPaste.Name = "m_menuItemSchedulesPaste";
            this.m_menuItemSchedulesPaste.Size = new System.Drawing.Size(149, 22);
            this.m_menuItemSchedulesPaste.Text = "Paste";
            this.m_menuItemSchedulesPaste.Visible = false;
            this.m_menuItemSchedulesPaste.Click += new System.EventHandler(this.m_menuItemSchedulesPaste_Click);
            // 
            // m_menuSchedule
            // 
            this.m_menuSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemScheduleCopy,
            this.toolStripMenuItem16,
            this.m_menuItemScheduleDelete});
            this.m_menuSchedule.Name = "m_menuSchedule";
            this.m_menuSchedule.Size = new System.Drawing.Size(108, 54);
            // 
            // m_menuItemScheduleCopy
            // 
            this.m_menuItemScheduleCopy.Name = "m_menuItemScheduleCopy";
            this.m_menuItemScheduleCopy.Size = new System.Drawing.Size(107, 22);
            this.m_menuItemScheduleCopy.Text = "Copy";
            this.m_menuItemScheduleCopy.Click += new System.EventHandler(this.m_menuItemScheduleCopy_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(104, 6);
            // 
            // m_menuItemScheduleDelete
            // 
            this.m_menuItemScheduleDelete.Name = "m_menuItemScheduleDelete";
            this.m_menuItemScheduleDelete.Size = new System.Drawing.Size(107, 22);
            this.m_menuItemScheduleDelete.Text = "Delete";
            this.m_menuItemScheduleDelete.Click += new System.EventHandler(this.m_menuItemScheduleDelete_Click);
            // 
            // m_menuTreeJobs
            // 
            this.m_menuTreeJobs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemJobCreate,
            this.m_menuItemJobsPaste,
            this.toolStripMenuItem4,
            this.m_menuItemJobExpand,
            this.m_menuItemJobCollpase});
            this.m_menuTreeJobs.Name = "m_menuTreeSchedules";
            this.m_menuTreeJobs.Size = new System.Drawing.Size(137, 98);
            this.m_menuTreeJobs.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuTreeJobs_Opening);
            // 
            // m_menuItemJobCreate
            // 
            this.m_menuItemJobCreate.Name = "m_menuItemJobCreate";
            this.m_menuItemJobCreate.Size = new System.Drawing.Size(136, 22);
            this.m_menuItemJobCreate.Text = "New Job";
            this.m_menuItemJobCreate.Click += new System.EventHandler(this.m_menuItemJobCreate_Click);
            // 
            // m_menuItemJobsPaste
            // 
            this.m_menuItemJobsPaste.Name = "m_menuItemJobsPaste";
            this.m_menuItemJobsPaste.Size = new System.Drawing.Size(136, 22);
            this.m_menuItemJobsPaste.Text = "Paste";
            this.m_menuItemJobsPaste.Visible = false;
            this.m_menuItemJobsPaste.Click += new System.EventHandler(this.m_menuItemJobsPaste_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(133, 6);
            // 
            // m_menuItemJobExpand
            // 
            this.m_menuItemJobExpand.Name = "m_menuItemJobExpand";
            this.m_menuItemJobExpand.Size = new System.Drawing.Size(136, 22);
            this.m_menuItemJobExpand.Text = "Expand All";
            this.m_menuItemJobExpand.Click += new System.EventHandler(this.m_menuItemJobExpand_Click);
            // 
            // m_menuItemJobCollpase
            // 
            this.m_menuItemJobCollpase.Name = "m_menuItemJobCollpase";
            this.m_menuItemJobCollpase.Size = new System.Drawing.Size(136, 22);
            this.m_menuItemJobCollpase.Text = "Collapse All";
            this.m_menuItemJobCollpase.Click += new System.EventHandler(this.m_menuItemJobCollpase_Click);
            // 
            // m_menuJob
            // 
            this.m_menuJob.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newStepToolStripMenuItem,
            this.toolStripMenuItem5,
            this.m_menuItemJobCopy,
            this.m_menuItemJobPaste,
            this.toolStripMenuItem15,
            this.m_menuItemJobDelete});
            this.m_menuJob.Name = "m_menuSchedule";
            this.m_menuJob.Size = new System.Drawing.Size(125, 104);
            this.m_menuJob.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuJob_Opening);
            // 
            // newStepToolStripMenuItem
            // 
            this.newStepToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuitemNewStepPickup,
            this.m_menuitemNewStepDrop,
            this.m_menuitemNewStepDelete,
            this.m_menuitemNewStepConvert,
            this.toolStripMenuItem12,
            this.m_menuitemNewStepFTPPickup,
            this.m_menuitemNewStepFTPDrop,
            this.m_menuitemNewStepFTPDelete,
            this.toolStripMenuItem6,
            this.m_menuitemNewStepEmail,
            this.m_menuitemNewStepMultipleEmails,
            this.m_menuitemNewStepMSMQ,
            this.m_menuitemNewStepEventLog,
            this.toolStripMenuItem7,
            this.m_menuitemNewStepXMLIterator,
            this.m_menuitemNewStepTransform,
            this.toolStripMenuItem8,
            this.m_menuitemNewStepWebService,
            this.m_menuitemNewStepPostWebPage,
            this.m_menuitemNewStepGetWebPage,
            this.toolStripMenuItem9,
            this.m_menuitemNewStepExecutable,
            this.m_menuitemNewStepCallFunction,
            this.toolStripMenuItem10,
            this.m_menuitemNewStepSQL,
            this.toolStripMenuItem13,
            this.m_menuitemNewStepJob,
            this.m_menuitemNewStepNull,
            this.toolStripMenuItem18,
            this.m_menuitemNewStepExEmail,
            this.m_menuitemNewStepExEventLog});
            this.newStepToolStripMenuItem.Name = "newStepToolStripMenuItem";
            this.newStepToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.newStepToolStripMenuItem.Text = "New Step";
            // 
            // m_menuitemNewStepPickup
            // 
            this.m_menuitemNewStepPickup.Name = "m_menuitemNewStepPickup";
            this.m_menuitemNewStepPickup.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepPickup.Text = "Pickup File";
            this.m_menuitemNewStepPickup.Click += new System.EventHandler(this.m_menuitemNewStepPickup_Click);
            // 
            // m_menuitemNewStepDrop
            // 
            this.m_menuitemNewStepDrop.Name = "m_menuitemNewStepDrop";
            this.m_menuitemNewStepDrop.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepDrop.Text = "Drop File";
            this.m_menuitemNewStepDrop.Click += new System.EventHandler(this.m_menuitemNewStepDrop_Click);
            // 
            // m_menuitemNewStepDelete
            // 
            this.m_menuitemNewStepDelete.Name = "m_menuitemNewStepDelete";
            this.m_menuitemNewStepDelete.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepDelete.Text = "Delete File";
            this.m_menuitemNewStepDelete.Click += new System.EventHandler(this.m_menuitemNewStepDelete_Click);
            // 
            // m_menuitemNewStepConvert
            // 
            this.m_menuitemNewStepConvert.Name = "m_menuitemNewStepConvert";
            this.m_menuitemNewStepConvert.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepConvert.Text = "Convert File";
            this.m_menuitemNewStepConvert.Click += new System.EventHandler(this.m_menuitemNewStepConvert_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepFTPPickup
            // 
            this.m_menuitemNewStepFTPPickup.Name = "m_menuitemNewStepFTPPickup";
            this.m_menuitemNewStepFTPPickup.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepFTPPickup.Text = "FTP Pickup";
            this.m_menuitemNewStepFTPPickup.Click += new System.EventHandler(this.m_menuitemNewStepFTPPickup_Click);
            // 
            // m_menuitemNewStepFTPDrop
            // 
            this.m_menuitemNewStepFTPDrop.Name = "m_menuitemNewStepFTPDrop";
            this.m_menuitemNewStepFTPDrop.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepFTPDrop.Text = "FTP Drop";
            this.m_menuitemNewStepFTPDrop.Click += new System.EventHandler(this.m_menuitemNewStepFTPDrop_Click);
            // 
            // m_menuitemNewStepFTPDelete
            // 
            this.m_menuitemNewStepFTPDelete.Name = "m_menuitemNewStepFTPDelete";
            this.m_menuitemNewStepFTPDelete.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepFTPDelete.Text = "FTP Delete";
            this.m_menuitemNewStepFTPDelete.Click += new System.EventHandler(this.m_menuitemNewStepFTPDelete_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepEmail
            // 
            this.m_menuitemNewStepEmail.Name = "m_menuitemNewStepEmail";
            this.m_menuitemNewStepEmail.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepEmail.Text = "Send Email";
            this.m_menuitemNewStepEmail.Click += new System.EventHandler(this.m_menuitemNewStepEmail_Click);
            // 
            // m_menuitemNewStepMultipleEmails
            // 
            this.m_menuitemNewStepMultipleEmails.Name = "m_menuitemNewStepMultipleEmails";
            this.m_menuitemNewStepMultipleEmails.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepMultipleEmails.Text = "Send Multiple Emails";
            this.m_menuitemNewStepMultipleEmails.Click += new System.EventHandler(this.m_menuitemNewStepMultipleEmails_Click);
            // 
            // m_menuitemNewStepMSMQ
            // 
            this.m_menuitemNewStepMSMQ.Name = "m_menuitemNewStepMSMQ";
            this.m_menuitemNewStepMSMQ.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepMSMQ.Text = "Send MSMQ Message";
            this.m_menuitemNewStepMSMQ.Click += new System.EventHandler(this.m_menuitemNewStepMSMQ_Click);
            // 
            // m_menuitemNewStepEventLog
            // 
            this.m_menuitemNewStepEventLog.Name = "m_menuitemNewStepEventLog";
            this.m_menuitemNewStepEventLog.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepEventLog.Text = "Write to Event Log";
            this.m_menuitemNewStepEventLog.Click += new System.EventHandler(this.m_menuitemNewStepEventLog_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepXMLIterator
            // 
            this.m_menuitemNewStepXMLIterator.Name = "m_menuitemNewStepXMLIterator";
            this.m_menuitemNewStepXMLIterator.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepXMLIterator.Text = "XML Iterator";
            this.m_menuitemNewStepXMLIterator.Click += new System.EventHandler(this.m_menuitemNewStepXMLIterator_Click);
            // 
            // m_menuitemNewStepTransform
            // 
            this.m_menuitemNewStepTransform.Name = "m_menuitemNewStepTransform";
            this.m_menuitemNewStepTransform.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepTransform.Text = "XSLT Transform";
            this.m_menuitemNewStepTransform.Click += new System.EventHandler(this.m_menuitemNewStepTransform_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepWebService
            // 
            this.m_menuitemNewStepWebService.Name = "m_menuitemNewStepWebService";
            this.m_menuitemNewStepWebService.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepWebService.Text = "Call Web Service";
            this.m_menuitemNewStepWebService.Click += new System.EventHandler(this.m_menuitemNewStepWebService_Click);
            // 
            // m_menuitemNewStepPostWebPage
            // 
            this.m_menuitemNewStepPostWebPage.Name = "m_menuitemNewStepPostWebPage";
            this.m_menuitemNewStepPostWebPage.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepPostWebPage.Text = "POST Web Page";
            this.m_menuitemNewStepPostWebPage.Click += new System.EventHandler(this.m_menuitemNewStepPostWebPage_Click);
            // 
            // m_menuitemNewStepGetWebPage
            // 
            this.m_menuitemNewStepGetWebPage.Name = "m_menuitemNewStepGetWebPage";
            this.m_menuitemNewStepGetWebPage.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepGetWebPage.Text = "GET Web Page";
            this.m_menuitemNewStepGetWebPage.Click += new System.EventHandler(this.m_menuitemNewStepGetWebPage_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepExecutable
            // 
            this.m_menuitemNewStepExecutable.Name = "m_menuitemNewStepExecutable";
            this.m_menuitemNewStepExecutable.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepExecutable.Text = "Run Executable";
            this.m_menuitemNewStepExecutable.Click += new System.EventHandler(this.m_menuitemNewStepExecutable_Click);
            // 
            // m_menuitemNewStepCallFunction
            // 
            this.m_menuitemNewStepCallFunction.Name = "m_menuitemNewStepCallFunction";
            this.m_menuitemNewStepCallFunction.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepCallFunction.Text = "Call Function in Assembly";
            this.m_menuitemNewStepCallFunction.Click += new System.EventHandler(this.m_menuitemNewStepCallFunction_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepSQL
            // 
            this.m_menuitemNewStepSQL.Name = "m_menuitemNewStepSQL";
            this.m_menuitemNewStepSQL.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepSQL.Text = "Run SQL";
            this.m_menuitemNewStepSQL.Click += new System.EventHandler(this.m_menuitemNewStepSQL_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepJob
            // 
            this.m_menuitemNewStepJob.Name = "m_menuitemNewStepJob";
            this.m_menuitemNewStepJob.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepJob.Text = "Run a Job as a Step";
            this.m_menuitemNewStepJob.Click += new System.EventHandler(this.m_menuitemNewStepJob_Click);
            // 
            // m_menuitemNewStepNull
            // 
            this.m_menuitemNewStepNull.Name = "m_menuitemNewStepNull";
            this.m_menuitemNewStepNull.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepNull.Text = "Null Step";
            this.m_menuitemNewStepNull.Click += new System.EventHandler(this.m_menuitemNewStepNull_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(222, 6);
            // 
            // m_menuitemNewStepExEmail
            // 
            this.m_menuitemNewStepExEmail.Name = "m_menuitemNewStepExEmail";
            this.m_menuitemNewStepExEmail.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepExEmail.Text = "Send Exception Email";
            this.m_menuitemNewStepExEmail.Click += new System.EventHandler(this.m_menuitemNewStepExEmail_Click);
            // 
            // m_menuitemNewStepExEventLog
            // 
            this.m_menuitemNewStepExEventLog.Name = "m_menuitemNewStepExEventLog";
            this.m_menuitemNewStepExEventLog.Size = new System.Drawing.Size(225, 22);
            this.m_menuitemNewStepExEventLog.Text = "Write Exception to Event Log";
            this.m_menuitemNewStepExEventLog.Click += new System.EventHandler(this.m_menuitemNewStepExEventLog_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(121, 6);
            // 
            // m_menuItemJobCopy
            // 
            this.m_menuItemJobCopy.Name = "m_menuItemJobCopy";
            this.m_menuItemJobCopy.Size = new System.Drawing.Size(124, 22);
            this.m_menuItemJobCopy.Text = "Copy";
            this.m_menuItemJobCopy.Click += new System.EventHandler(this.m_menuItemJobCopy_Click);
            // 
            // m_menuItemJobPaste
            // 
            this.m_menuItemJobPaste.Name = "m_menuItemJobPaste";
            this.m_menuItemJobPaste.Size = new System.Drawing.Size(124, 22);
            this.m_menuItemJobPaste.Text = "Paste";
            this.m_menuItemJobPaste.Click += new System.EventHandler(this.m_menuItemJobPaste_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(121, 6);
            // 
            // m_menuItemJobDelete
            // 
            this.m_menuItemJobDelete.Name = "m_menuItemJobDelete";
            this.m_menuItemJobDelete.Size = new System.Drawing.Size(124, 22);
            this.m_menuItemJobDelete.Text = "Delete";
            this.m_menuItemJobDelete.Click += new System.EventHandler(this.m_menuItemJobDelete_Click);
            // 
            // m_menuStep
            // 
            this.m_menuStep.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemStepMoveUp,
            this.m_menuItemStepMoveDown,
            this.toolStripMenuItem11,
            this.m_menuItemStepCut,
            this.m_menuItemStepCopy,
            this.toolStripMenuItem14,
            this.m_menuItemStepDelete});
            this.m_menuStep.Name = "m_menuSchedule";
            this.m_menuStep.Size = new System.Drawing.Size(139, 126);
            this.m_menuStep.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuStep_Opening);
            // 
            // m_menuItemStepMoveUp
            // 
            this.m_menuItemStepMoveUp.Enabled = false;
            this.m_menuItemStepMoveUp.Name = "m_menuItemStepMoveUp";
            this.m_menuItemStepMoveUp.Size = new System.Drawing.Size(138, 22);
            this.m_menuItemStepMoveUp.Text = "Move Up";
            this.m_menuItemStepMoveUp.Click += new System.EventHandler(this.m_menuItemStepMoveUp_Click);
            // 
            // m_menuItemStepMoveDown
            // 
            this.m_menuItemStepMoveDown.Enabled = false;
            this.m_menuItemStepMoveDown.Name = "m_menuItemStepMoveDown";
            this.m_menuItemStepMoveDown.Size = new System.Drawing.Size(138, 22);
            this.m_menuItemStepMoveDown.Text = "Move Down";
            this.m_menuItemStepMoveDown.Click += new System.EventHandler(this.m_menuItemStepMoveDown_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(135, 6);
            // 
            // m_menuItemStepCut
            // 
            this.m_menuItemStepCut.Name = "m_menuItemStepCut";
            this.m_menuItemStepCut.Size = new System.Drawing.Size(138, 22);
            this.m_menuItemStepCut.Text = "Cut";
            this.m_menuItemStepCut.Click += new System.EventHandler(this.m_menuItemStepCut_Click);
            // 
            // m_menuItemStepCopy
            // 
            this.m_menuItemStepCopy.Name = "m_menuItemStepCopy";
            this.m_menuItemStepCopy.Size = new System.Drawing.Size(138, 22);
            this.m_menuItemStepCopy.Text = "Copy";
            this.m_menuItemStepCopy.Click += new System.EventHandler(this.m_menuItemStepCopy_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(135, 6);
            // 
            // m_menuItemStepDelete
            // 
            this.m_menuItemStepDelete.Name = "m_menuItemStepDelete";
            this.m_menuItemStepDelete.Size = new System.Drawing.Size(138, 22);
            this.m_menuItemStepDelete.Text = "Delete";
            this.m_menuItemStepDelete.Click += new System.EventHandler(this.m_menuItemStepDelete_Click);
            // 
            // m_menuTreeMonitors
            // 
            this.m_menuTreeMonitors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemMonitorCreate,
            this.m_menuItemMonitorsPaste});
            this.m_menuTreeMonitors.Name = "m_menuTreeSchedules";
            this.m_menuTreeMonitors.Size = new System.Drawing.Size(185, 48);
            this.m_menuTreeMonitors.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuTreeMonitors_Opening);
            // 
            // m_menuItemMonitorCreate
            // 
            this.m_menuItemMonitorCreate.Name = "m_menuItemMonitorCreate";
            this.m_menuItemMonitorCreate.Size = new System.Drawing.Size(184, 22);
            this.m_menuItemMonitorCreate.Text = "New MSMQ Monitor";
            this.m_menuItemMonitorCreate.Click += new System.EventHandler(this.m_menuItemMonitorCreate_Click);
            // 
            // m_menuItemMonitorsPaste
            // 
            this.m_menuItemMonitorsPaste.Name = "m_menuItemMonitorsPaste";
            this.m_menuItemMonitorsPaste.Size = new System.Drawing.Size(184, 22);
            this.m_menuItemMonitorsPaste.Text = "Paste";
            this.m_menuItemMonitorsPaste.Visible = false;
            this.m_menuItemMonitorsPaste.Click += new System.EventHandler(this.m_menuItemMonitorsPaste_Click);
            // 
            // m_menuItemMonitorCopy
            // 
            this.m_menuItemMonitorCopy.Name = "m_menuItemMonitorCopy";
            this.m_menuItemMonitorCopy.Size = new System.Drawing.Size(107, 22);
            this.m_menuItemMonitorCopy.Text = "Copy";
            this.m_menuItemMonitorCopy.Click += new System.EventHandler(this.m_menuItemMonitorCopy_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(104, 6);
            // 
            // m_menuItemMonitorDelete
            // 
            this.m_menuItemMonitorDelete.Name = "m_menuItemMonitorDelete";
            this.m_menuItemMonitorDelete.Size = new System.Drawing.Size(107, 22);
            this.m_menuItemMonitorDelete.Text = "Delete";
            this.m_menuItemMonitorDelete.Click += new System.EventHandler(this.m_menuItemMonitorDelete_Click);
            // 
            // m_menuMonitor
            // 
            this.m_menuMonitor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemMonitorCopy,
            this.toolStripMenuItem17,
            this.m_menuItemMonitorDelete});
            this.m_menuMonitor.Name = "m_menuSchedule";
            this.m_menuMonitor.Size = new System.Drawing.Size(108, 54);
            // 
            // m_menuTreeEmailServers
            // 
            this.m_menuTreeEmailServers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemEmailServerCreate,
            this.m_menuItemEmailServerPaste});
            this.m_menuTreeEmailServers.Name = "m_menuTreeSchedules";
            this.m_menuTreeEmailServers.Size = new System.Drawing.Size(166, 48);
            this.m_menuTreeEmailServers.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuTreeEmailServers_Opening);
            // 
            // m_menuItemEmailServerCreate
            // 
            this.m_menuItemEmailServerCreate.Name = "m_menuItemEmailServerCreate";
            this.m_menuItemEmailServerCreate.Size = new System.Drawing.Size(165, 22);
            this.m_menuItemEmailServerCreate.Text = "New Email Server";
            this.m_menuItemEmailServerCreate.Click += new System.EventHandler(this.m_menuItemEmailServerCreate_Click);
            // 
            // m_menuItemEmailServerPaste
            // 
            this.m_menuItemEmailServerPaste.Name = "m_menuItemEmailServerPaste";
            this.m_menuItemEmailServerPaste.Size = new System.Drawing.Size(165, 22);
            this.m_menuItemEmailServerPaste.Text = "Paste";
            this.m_menuItemEmailServerPaste.Visible = false;
            this.m_menuItemEmailServerPaste.Click += new System.EventHandler(this.m_menuItemEmailServerPaste_Click);
            // 
            // m_menuEmailServer
            // 
            this.m_menuEmailServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuEmailServerCopy,
            this.toolStripSeparator1,
            this.m_menuEmailServerDelete});
            this.m_menuEmailServer.Name = "m_menuSchedule";
            this.m_menuEmailServer.Size = new System.Drawing.Size(108, 54);
            // 
            // m_menuEmailServerCopy
            // 
            this.m_menuEmailServerCopy.Name = "m_menuEmailServerCopy";
            this.m_menuEmailServerCopy.Size = new System.Drawing.Size(107, 22);
            this.m_menuEmailServerCopy.Text = "Copy";
            this.m_menuEmailServerCopy.Click += new System.EventHandler(this.m_menuEmailServerCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(104, 6);
            // 
            // m_menuEmailServerDelete
            // 
            this.m_menuEmailServerDelete.Name = "m_menuEmailServerDelete";
            this.m_menuEmailServerDelete.Size = new System.Drawing.Size(107, 22);
            this.m_menuEmailServerDelete.Text = "Delete";
            this.m_menuEmailServerDelete.Click += new System.EventHandler(this.m_menuEmailServerDelete_Click);
            // 
            // m_menuDatabase
            // 
            this.m_menuDatabase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuDatabaseCopy,
            this.toolStripSeparator2,
            this.m_menuDatabaseDelete});
            this.m_menuDatabase.Name = "m_menuSchedule";
            this.m_menuDatabase.Size = new System.Drawing.Size(108, 54);
            // 
            // m_menuDatabaseCopy
            // 
            this.m_menuDatabaseCopy.Name = "m_menuDatabaseCopy";
            this.m_menuDatabaseCopy.Size = new System.Drawing.Size(107, 22);
            this.m_menuDatabaseCopy.Text = "Copy";
            this.m_menuDatabaseCopy.Click += new System.EventHandler(this.m_menuDatabaseCopy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(104, 6);
            // 
            // m_menuDatabaseDelete
            // 
            this.m_menuDatabaseDelete.Name = "m_menuDatabaseDelete";
            this.m_menuDatabaseDelete.Size = new System.Drawing.Size(107, 22);
            this.m_menuDatabaseDelete.Text = "Delete";
            this.m_menuDatabaseDelete.Click += new System.EventHandler(this.m_menuDatabaseDelete_Click);
            // 
            // m_menuTreeDatabases
            // 
            this.m_menuTreeDatabases.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemDatabaseCreate,
            this.m_menuItemDatabasePaste});
            this.m_menuTreeDatabases.Name = "m_menuTreeSchedules";
            this.m_menuTreeDatabases.Size = new System.Drawing.Size(150, 48);
            this.m_menuTreeDatabases.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuTreeDatabases_Opening);
            // 
            // m_menuItemDatabaseCreate
            // 
            this.m_menuItemDatabaseCreate.Name = "m_menuItemDatabaseCreate";
            this.m_menuItemDatabaseCreate.Size = new System.Drawing.Size(149, 22);
            this.m_menuItemDatabaseCreate.Text = "New Database";
            this.m_menuItemDatabaseCreate.Click += new System.EventHandler(this.m_menuItemDatabaseCreate_Click);
            // 
            // m_menuItemDatabasePaste
            // 
            this.m_menuItemDatabasePaste.Name = "m_menuItemDatabasePaste";
            this.m_menuItemDatabasePaste.Size = new System.Drawing.Size(149, 22);
            this.m_menuItemDatabasePaste.Text = "Paste";
            this.m_menuItemDatabasePaste.Visible = false;
            this.m_menuItemDatabasePaste.Click += new System.EventHandler(this.m_menuItemDatabasePaste_Click);
            // 
            // m_menuTreeFtpServers
            // 
            this.m_menuTreeFtpServers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemFtpServerCreate,
            this.m_menuItemFtpServerPaste});
            this.m_menuTreeFtpServers.Name = "m_menuTreeSchedules";
            this.m_menuTreeFtpServers.Size = new System.Drawing.Size(157, 48);
            this.m_menuTreeFtpServers.Opening += new System.ComponentModel.CancelEventHandler(this.m_menuTreeFtpServers_Opening);
            // 
            // m_menuItemFtpServerCreate
            // 
            this.m_menuItemFtpServerCreate.Name = "m_menuItemFtpServerCreate";
            this.m_menuItemFtpServerCreate.Size = new System.Drawing.Size(156, 22);
            this.m_menuItemFtpServerCreate.Text = "New FTP Server";
            this.m_menuItemFtpServerCreate.Click += new System.EventHandler(this.m_menuItemFtpServerCreate_Click);
            // 
            // m_menuItemFtpServerPaste
            // 
            this.m_menuItemFtpServerPaste.Name = "m_menuItemFtpServerPaste";
            this.m_menuItemFtpServerPaste.Size = new System.Drawing.Size(156, 22);
            this.m_menuItemFtpServerPaste.Text = "Paste";
            this.m_menuItemFtpServerPaste.Visible = false;
            this.m_menuItemFtpServerPaste.Click += new System.EventHandler(this.m_menuItemFtpServerPaste_Click);
            // 
            // m_menuFtpServer
            // 
            this.m_menuFtpServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuFtpServerCopy,
            this.toolStripSeparator3,
            this.m_menuFtpServerDelete});
            this.m_menuFtpServer.Name = "m_menuSchedule";
            this.m_menuFtpServer.Size = new System.Drawing.Size(108, 54);
            // 
            // m_menuFtpServerCopy
            // 
            this.m_menuFtpServerCopy.Name = "m_menuFtpServerCopy";
            this.m_menuFtpServerCopy.Size = new System.Drawing.Size(107, 22);
            this.m_menuFtpServerCopy.Text = "Copy";
            this.m_menuFtpServerCopy.Click += new System.EventHandler(this.m_menuFtpServerCopy_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(104, 6);
            // 
            // m_menuFtpServerDelete
            // 
            this.m_menuFtpServerDelete.Name = "m_menuFtpServerDelete";
            this.m_menuFtpServerDelete.Size = new System.Drawing.Size(107, 22);
            this.m_menuFtpServerDelete.Text = "Delete";
            this.m_menuFtpServerDelete.Click += new System.EventHandler(this.m_menuFtpServerDelete_Click);
            // 
            // m_winDashboard
            // 
            this.m_winDashboard.BackColor = System.Drawing.SystemColors.Window;
            this.m_winDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_winDashboard.Location = new System.Drawing.Point(0, 0);
            this.m_winDashboard.Name = "m_winDashboard";
            this.m_winDashboard.Size = new System.Drawing.Size(894, 692);
            this.m_winDashboard.TabIndex = 7;
            // 
            // MainScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 692);
            this.Controls.Add(this.m_winEditContainer);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.m_winTreeView);
            this.Controls.Add(this.m_winDashboard);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainScreen";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ObbeRa Automation Console";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.m_winEditContainer.ResumeLayout(false);
            this.m_menuTreeSchedules.ResumeLayout(false);
            this.m_menuSchedule.ResumeLayout(false);
            this.m_menuTreeJobs.ResumeLayout(false);
            this.m_menuJob.ResumeLayout(false);
            this.m_menuStep.ResumeLayout(false);
            this.m_menuTreeMonitors.ResumeLayout(false);
            this.m_menuMonitor.ResumeLayout(false);
            this.m_menuTreeEmailServers.ResumeLayout(false);
            this.m_menuEmailServer.ResumeLayout(false);
            this.m_menuDatabase.ResumeLayout(false);
            this.m_menuTreeDatabases.ResumeLayout(false);
            this.m_menuTreeFtpServers.ResumeLayout(false);
            this.m_menuFtpServer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TreeView m_winTreeView;
        private System.Windows.Forms.ToolStripMenuItem m_menuFile;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileNew;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileClose;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileSave;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem m_menuEdit;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private ScheduleEditor m_winScheduleEditor;
        private JobEditor m_winJobEditor;
        private System.Windows.Forms.ImageList m_aTreeViewImages;
        private System.Windows.Forms.Panel m_winEditContainer;
        private SQLEditor m_winSQLEditor;
        private EmailEditor m_winEmailEditor;
        private TranslateEditor m_winTranslateEditor;
        private PickupEditor m_winPickupEditor;
        private DropEditor m_winDropEditor;
        private System.Windows.Forms.ContextMenuStrip m_menuTreeSchedules;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemScheduleNew;
        private System.Windows.Forms.ContextMenuStrip m_menuSchedule;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemScheduleDelete;
        private System.Windows.Forms.ContextMenuStrip m_menuTreeJobs;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobCreate;
        private System.Windows.Forms.ContextMenuStrip m_menuJob;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobDelete;
        private System.Windows.Forms.ToolStripMenuItem newStepToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepPickup;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepDrop;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepEmail;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepMSMQ;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepTransform;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepWebService;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepPostWebPage;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepGetWebPage;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepCallFunction;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepSQL;
        private System.Windows.Forms.ContextMenuStrip m_menuStep;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStepDelete;
        private DeleteEditor m_winDeleteEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStepMoveUp;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStepMoveDown;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private MSMQEditor m_winMSMQEditor;
        private ApplicationEditor m_winApplicationEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepExecutable;
        private PostWebPageEditor m_winPostWebPageEditor;
        private AssemblyEditor m_winAssemblyEditor;
        private MonitorEditor m_winMonitorEditor;
        private System.Windows.Forms.ContextMenuStrip m_menuTreeMonitors;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemMonitorCreate;
        private Dashboard m_winDashboard;
        private System.Windows.Forms.ToolStripButton m_btnNew;
        private System.Windows.Forms.ToolStripButton m_btnOpen;
        private System.Windows.Forms.ToolStripButton m_btnSave;
        private WebServiceEditor m_winWebServiceEditor;
        private FtpPickupEditor m_winFTPPickupEditor;
        private FtpDropEditor m_winFTPDropEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepFTPPickup;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepFTPDrop;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepFTPDelete;
        private GetWebPageEditor m_winGetWebPageEditor;
        private NullStepEditor m_winNullStepEditor;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepNull;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStepCut;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStepCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobPaste;
        private JobStepEditor m_winJobStepEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepJob;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobsPaste;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemSchedulesPaste;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemScheduleCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemMonitorsPaste;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemMonitorCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemMonitorDelete;
        private System.Windows.Forms.ContextMenuStrip m_menuMonitor;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditCut;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditCopy;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditPaste;
        private EventLogExceptionEditor m_winEventLogExceptionEditor;
        private EmailExceptionEditor m_winEmailExceptionEditor;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepExEmail;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepExEventLog;
        private FileConversionEditor m_winFileConversionEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepConvert;
        private EventLogEditor m_winEventLogEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepEventLog;
        private FtpDeleteEditor m_winFTPDeleteEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemHelpTopics;
        private MultipleEmailEditor m_winMultipleEmailEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepMultipleEmails;
        private MailServerEditor m_winEmailServerEditor;
        private System.Windows.Forms.ContextMenuStrip m_menuTreeEmailServers;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEmailServerCreate;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEmailServerPaste;
        private System.Windows.Forms.ContextMenuStrip m_menuEmailServer;
        private System.Windows.Forms.ToolStripMenuItem m_menuEmailServerCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_menuEmailServerDelete;
        private System.Windows.Forms.ContextMenuStrip m_menuDatabase;
        private System.Windows.Forms.ToolStripMenuItem m_menuDatabaseCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_menuDatabaseDelete;
        private System.Windows.Forms.ContextMenuStrip m_menuTreeDatabases;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDatabaseCreate;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDatabasePaste;
        private DatabaseEditor m_winDatabaseEditor;
        private GlobalsEditor m_winGlobalsEditor;
        private System.Windows.Forms.ContextMenuStrip m_menuTreeFtpServers;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFtpServerCreate;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFtpServerPaste;
        private System.Windows.Forms.ContextMenuStrip m_menuFtpServer;
        private System.Windows.Forms.ToolStripMenuItem m_menuFtpServerCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_menuFtpServerDelete;
        private FtpServerEditor m_winFtpServerEditor;
        private XMLIteratorEditor m_winXMLIteratorEditor;
        private System.Windows.Forms.ToolStripMenuItem m_menuitemNewStepXMLIterator;
        private System.Windows.Forms.ToolStripStatusLabel m_winStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobExpand;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemJobCollpase;
    }
}
