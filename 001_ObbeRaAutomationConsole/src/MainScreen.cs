/*
 * Runs the main editing window: a tree of the configuration document on the left and, on the
 * right, one editor control at a time. The editor is chosen from the selected node's XML element
 * name and, for steps, from its action attribute. File, tree and clipboard work is passed to a
 * single DispatchDocument held in m_objDocument, which is null while no file is open and the
 * dashboard is shown instead. Before an editor is swapped out, or a file is saved or closed, the
 * current editor's RetrieveData is called so its edits reach the document. Mouse and key handlers
 * set the document's current node first, and the context-menu Opening handlers then show Paste or
 * the move items from the clipboard content and the node's position.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
    public partial class MainScreen : Form
    {
        /// <summary>
        /// The open configuration, or null when no file is open. Handlers reached from the tree and
        /// its context menus use it without a null check. The tree starts hidden and is made
        /// visible only through FillTree, which runs after this field is set.
        /// </summary>
        private DispatchDocument m_objDocument;
        /// <summary>
        /// Editor currently shown in the edit panel, or null. ShowEditor keeps this in step with
        /// the visible control, and every path that saves, closes or switches editors calls its
        /// RetrieveData first.
        /// </summary>
        private BaseEditor m_winCurrentEditor;

        /// <summary>
        /// Last MainScreen constructed. It backs Instance and every static accessor below, which
        /// fail with a null reference if used before any MainScreen exists.
        /// </summary>
        private static MainScreen s_winInstance;

        public MainScreen()
        {
            // Set before InitializeComponent so the instance is already reachable while the
            // designer code builds the child editors and menus.
            s_winInstance = this;

            InitializeComponent();

            Cursor = Cursors.Default;
            Application.EnableVisualStyles();
        }
        /// <summary>
        /// Owner window for the message boxes and help calls, and the object behind the static menu
        /// and tree accessors.
        /// </summary>
        internal static MainScreen Instance
        {
            get { return s_winInstance; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Context menu for the schedules tree node, exposed statically so code outside the form
        /// can attach it to nodes it builds.
        /// </summary>
        internal static ContextMenuStrip MenuTreeSchedules
        {
            get { return s_winInstance.m_menuTreeSchedules; }
        }
        internal static ContextMenuStrip MenuTreeJobs
        {
            get { return s_winInstance.m_menuTreeJobs; }
        }
        internal static ContextMenuStrip MenuTreeMonitors
        {
            get { return s_winInstance.m_menuTreeMonitors; }
        }
        internal static ContextMenuStrip MenuTreeEmailServers
        {
            get { return s_winInstance.m_menuTreeEmailServers; }
        }
        internal static ContextMenuStrip MenuTreeFtpServers
        {
            get { return s_winInstance.m_menuTreeFtpServers; }
        }
        internal static ContextMenuStrip MenuTreeDatabases
        {
            get { return s_winInstance.m_menuTreeDatabases; }
        }
        internal static ContextMenuStrip MenuSchedule
        {
            get { return s_winInstance.m_menuSchedule; }
        }
        internal static ContextMenuStrip MenuJob
        {
            get { return s_winInstance.m_menuJob; }
        }
        /// <summary>
        /// The step menu; its Opening handler in this class enables Move Up and Move Down from the
        /// current node's position.
        /// </summary>
        internal static ContextMenuStrip MenuStep
        {
            get { return s_winInstance.m_menuStep; }
        }
        internal static ContextMenuStrip MenuMonitor
        {
            get { return s_winInstance.m_menuMonitor; }
        }
        internal static ContextMenuStrip MenuEmailServer
        {
            get { return s_winInstance.m_menuEmailServer; }
        }
        internal static ContextMenuStrip MenuFtpServer
        {
            get { return s_winInstance.m_menuFtpServer; }
        }
        internal static ContextMenuStrip MenuDatabase
        {
            get { return s_winInstance.m_menuDatabase; }
        }
        /// <summary>
        /// The form's document tree, shared statically in the same way as the menus above.
        /// </summary>
        internal static TreeView TreeView
        {
            get { return s_winInstance.m_winTreeView; }
        }

        /// <summary>
        /// Closing the application needs the same check as closing the file. False means the
        /// document refused to close and the caller must stop.
        /// </summary>
        private
        Boolean CloseApp()
        {
            return (CloseFile());
        }

        /// <summary>
        /// Returns true when there is nothing to close or the document agreed to close, and only
        /// then drops the document, clears the status text and hides the editor. The editor's data
        /// is pulled first so the document sees unsaved edits when it decides. Tree and dashboard
        /// visibility are not changed here; callers that need that call EnableFileUI.
        /// </summary>
        private
        Boolean CloseFile()
        {
            if (m_objDocument != null)
            {
                if (m_winCurrentEditor != null)
                    m_winCurrentEditor.RetrieveData();

                if (m_objDocument.CloseFile())
                {
                    m_objDocument = null;
                    m_winStatus.Text = "";

                    // Leaves no editor shown and clears m_winCurrentEditor. ShowEditor calls
                    // RetrieveData again on the editor already read above.
                    ShowEditor(null, null);

                    return (true);
                }

                return (false);
            }
            else
                return (true);
        }

        private
        void m_menuItemStepMoveUp_Click(object sender, EventArgs e)
        {
            m_objDocument.MoveStepUp();
        }

        private
        void m_menuItemStepMoveDown_Click(object sender, EventArgs e)
        {
            m_objDocument.MoveStepDown();
        }

        /// <summary>
        /// Runs as the step context menu opens and enables Move Up and Move Down from the step's
        /// index among its siblings. With three siblings, index 0 enables only Move Down, index 2
        /// only Move Up, and index 1 both. A lone step leaves both disabled, and when the current
        /// node has no parent neither item is touched.
        /// </summary>
        private
        void m_menuStep_Opening(object sender, CancelEventArgs e)
        {
            // Works on the document's current node, which MouseDown sets to the node under the
            // pointer before the menu opens.
            if (m_objDocument.CurrentNode.Parent != null)
            {
                int iIndex = m_objDocument.CurrentNode.Parent.Nodes.IndexOf(m_objDocument.CurrentNode);
                int iCount = m_objDocument.CurrentNode.Parent.Nodes.Count;

                // Both are reset first so that only the position checks below can enable them.
                m_menuItemStepMoveUp.Enabled = false;
                m_menuItemStepMoveDown.Enabled = false;

                if (iCount > 1)
                {
                    // not at top 
                    if (iIndex > 0)
                    {
                        m_menuItemStepMoveUp.Enabled = true;
                    }

                    // not at bottom
                    if (iIndex < iCount - 1)
                    {
                        m_menuItemStepMoveDown.Enabled = true;
                    }
                }
            }
        }
        private
        void m_winTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Ensure the current node is set as SelectedNode is valid BEFORE any changes to (say) a textbox
            // This way events such as scintilla textchanged will have a valid CurrentNode
            m_objDocument.CurrentNode = e.Node;
        }

        private
        void m_menuItemFileNew_Click(object sender, EventArgs e)
        {
            NewFile();
        }

        /// <summary>
        /// Replaces the open file with an empty document, but only if the current one closes. A
        /// refused close leaves everything as it was. FillTree then shows the tree and hides the
        /// dashboard.
        /// </summary>
        internal
        void NewFile()
        {
            if (CloseFile())
            {
                m_objDocument = DispatchDocument.CreateNew(m_winTreeView);
                FillTree();
            }
        }

        /// <summary>
        /// Loads into a separate document first, so a cancelled or failed open leaves the current
        /// file in place. The current document is closed and replaced only after OpenFile on the
        /// new one returns true.
        /// </summary>
        internal
        void OpenFile()
        {
            // Save unsaved change?
            if (m_objDocument != null)
            {
                // False means the user cancelled at the unsaved-changes prompt, so nothing is
                // opened.
                if (!m_objDocument.CheckSave())
                    return;
            }

            DispatchDocument objTemp = new DispatchDocument(m_winTreeView);

            try
            {
                if (objTemp.OpenFile())
                {
                    CloseFile();
                    m_objDocument = objTemp;

                    m_winStatus.Text = m_objDocument.FileName;

                    FillTree();
                }
            }
            catch (Exception)
            {
                // Any exception from opening or loading, including one raised while the tree is
                // filled, is reported as an invalid configuration file.
                ShowError("The specified file is not a valid Automation Server configuration file.");
            }
        }

        internal
        void OpenFile(String strFileName)
        {
            // Opening by name closes the current file before loading the new one. If the load then
            // fails, the user is left with no file open, and the start screen shows again.
            if (!File.Exists(strFileName))
            {
                // A missing file is reported before anything is closed, so the current document
                // stays open.
                ShowError(String.Format(Properties.Resources.Error_CantFindFile, strFileName));
                return;
            }

            if (CloseFile())
            {
                DispatchDocument objTemp = new DispatchDocument(m_winTreeView);

                if (objTemp.OpenFile(strFileName))
                {
                    m_objDocument = objTemp;

                    m_winStatus.Text = m_objDocument.FileName;

                    FillTree();
                }
                else
                    EnableFileUI(false);
            }
        }

        /// <summary>
        /// Order matters here. The document builds the nodes first, then EnableFileUI reveals the
        /// tree and edit panel and hides the dashboard.
        /// </summary>
        private
        void FillTree()
        {
            m_objDocument.FillTree();
            EnableFileUI(true);
        }

        private
        void m_menuItemFileOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// CloseApp runs first so a refused close keeps the window open. Close then raises
        /// OnClosing, which calls CloseApp again; by then m_objDocument is null, so the second
        /// check returns true at once. Exceptions from either step are swallowed.
        /// </summary>
        private
        void m_menuItemFileExit_Click(object sender, EventArgs e)
        {
            try
            {
                if (CloseApp())
                    Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Covers both the title-bar close and the Exit item. Cancelling the event keeps the form
        /// open when the document refuses to close.
        /// </summary>
        protected
        override void OnClosing(CancelEventArgs e)
        {
            if (CloseApp())
                base.OnClosing(e);
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Swaps the visible editor. The outgoing editor's RetrieveData runs before the new one is
        /// given its data, so edits are written back even when the same editor type is reused for
        /// another node. The old editor is hidden only when it differs from the new one, which
        /// keeps a reused editor visible. Passing null hides the current editor and leaves none
        /// shown.
        /// </summary>
        private
        void ShowEditor(BaseEditor winControl, DispatchObject objData)
        {
            if (m_winCurrentEditor != null)
                m_winCurrentEditor.RetrieveData();

            if (winControl != null)
            {
                winControl.Data = objData;
                winControl.Visible = true;
                // Overrides the designer's AutoScroll setting each time an editor is shown.
                winControl.AutoScroll = false;
            }

            if ((m_winCurrentEditor != null) && (m_winCurrentEditor != winControl))
                m_winCurrentEditor.Visible = false;

            m_winCurrentEditor = winControl;
        }

        /// <summary>
        /// Picks the editor for the newly selected node. A node whose Tag normalizes to "globals"
        /// gets the globals editor with no data object. DispatchObject nodes are matched on their
        /// lower-cased XML element name, and step elements then on their action attribute as
        /// stored. An element or action that matches no case calls nothing, so the previous editor
        /// stays on screen. Any other kind of node hides the editor.
        /// </summary>
        private
        void m_winTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode objNode = e.Node;

            m_objDocument.CurrentNode = objNode;

            if (cString.Normalize(objNode.Tag) == "globals")
            {
                ShowEditor(m_winGlobalsEditor, null);
                return;
            }
            if (objNode is DispatchObject)
            {
                DispatchObject objData = objNode as DispatchObject;

                string strType = objData.Xml.LocalName.ToLower();

                switch (strType)
                {
                    case "schedule":
                        {
                            ShowEditor(m_winScheduleEditor, objData);
                            break;
                        }
                    case "job":
                        {
                            ShowEditor(m_winJobEditor, objData);
                            break;
                        }
                    case "monitor":
                        {
                            ShowEditor(m_winMonitorEditor, objData);
                            break;
                        }
                    case "emailserver":
                        {
                            ShowEditor(m_winEmailServerEditor, objData);
                            break;
                        }
                    case "ftpserver":
                        {
                            ShowEditor(m_winFtpServerEditor, objData);
                            break;
                        }
                    case "database":
                        {
                            ShowEditor(m_winDatabaseEditor, objData);
                            break;
                        }
                    case "step":
                        {
                            // Each action string here matches a value passed to NewStep below. For
                            // example, the XSLT Transform menu item creates action "translate",
                            // which this switch opens in the translate editor. Unlike the element
                            // name, the action is not lower-cased before matching.
                            String strAction = cXmlElement.GetAttribute(objData.Xml, "action");

                            switch (strAction)
                            {
                                case "sql":
                                    {
                                        ShowEditor(m_winSQLEditor, objData);
                                        break;
                                    }
                                case "email":
                                    {
                                        ShowEditor(m_winEmailEditor, objData);
                                        break;
                                    }
                                case "multiemail":
                                    {
                                        ShowEditor(m_winMultipleEmailEditor, objData);
                                        break;
                                    }
                                case "pickup":
                                    {
                                        ShowEditor(m_winPickupEditor, objData);
                                        break;
                                    }
                                case "ftppickup":
                                    {
                                        ShowEditor(m_winFTPPickupEditor, objData);
                                        break;
                                    }
                                case "ftpdrop":
                                    {
                                        ShowEditor(m_winFTPDropEditor, objData);
                                        break;
                                    }
                                case "ftpdelete":
                                    {
                                        ShowEditor(m_winFTPDeleteEditor, objData);
                                        break;
                                    }
                                case "translate":
                                    {
                                        ShowEditor(m_winTranslateEditor, objData);
                                        break;
                                    }
                                case "xmliterator":
                                    {
                                        ShowEditor(m_winXMLIteratorEditor, objData);
                                        break;
                                    }
                                case "drop":
                                    {
                                        ShowEditor(m_winDropEditor, objData);
                                        break;
                                    }
                                case "delete":
                                    {
                                        ShowEditor(m_winDeleteEditor, objData);
                                        break;
                                    }
                                case "msmq":
                                    {
                                        ShowEditor(m_winMSMQEditor, objData);
                                        break;
                                    }
                                case "exe":
                                    {
                                        ShowEditor(m_winApplicationEditor, objData);
                                        break;
                                    }
                                case "postweb":
                                    {
                                        ShowEditor(m_winPostWebPageEditor, objData);
                                        break;
                                    }
                                case "getweb":
                                    {
                                        ShowEditor(m_winGetWebPageEditor, objData);
                                        break;
                                    }
                                case "function":
                                    {
                                        ShowEditor(m_winAssemblyEditor, objData);
                                        break;
                                    }
                                case "websvc":
                                    {
                                        ShowEditor(m_winWebServiceEditor, objData);
                                        break;
                                    }
                                case "null":
                                    {
                                        ShowEditor(m_winNullStepEditor, objData);
                                        break;
                                    }
                                case "job":
                                    {
                                        ShowEditor(m_winJobStepEditor, objData);
                                        break;
                                    }
                                case "convertfile":
                                    {
                                        ShowEditor(m_winFileConversionEditor, objData);
                                        break;
                                    }
                                case "exceptionemail":
                                    {
                                        ShowEditor(m_winEmailExceptionEditor, objData);
                                        break;
                                    }
                                case "exceptioneventlog":
                                    {
                                        ShowEditor(m_winEventLogExceptionEditor, objData);
                                        break;
                                    }
                                case "eventlog":
                                    {
                                        ShowEditor(m_winEventLogEditor, objData);
                                        break;
                                    }
                            }
                            break;
                        }
                }
            }
            else
            {
                ShowEditor(null, null);
            }
        }

        private
        void m_menuitemScheduleNew_Click(object sender, EventArgs e)
        {
            m_objDocument.NewSchedule();
        }

        private
        void m_menuItemScheduleDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.DeleteSchedule();
        }

        private
        void m_menuItemJobDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.DeleteJob();
        }

        private
        void m_menuItemMonitorDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.DeleteMonitor();
        }

        private
        void m_menuItemStepDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.DeleteStep();
        }

        private
        void m_menuItemJobCreate_Click(object sender, EventArgs e)
        {
            m_objDocument.NewJob();
        }

        /// <summary>
        /// Expands the node the job menu was opened on, together with all its descendants.
        /// </summary>
        private
        void m_menuItemJobExpand_Click(object sender, EventArgs e)
        {
            TreeNode objParent = m_objDocument.CurrentNode;
            objParent.ExpandAll();
        }

        /// <summary>
        /// Collapses only the direct children, so the node itself stays expanded and its children
        /// stay listed. For example, a node with two expanded jobs still shows both jobs, but their
        /// steps are hidden.
        /// </summary>
        private
        void m_menuItemJobCollpase_Click(object sender, EventArgs e)
        {
            TreeNode objParent = m_objDocument.CurrentNode;
            foreach (TreeNode node in objParent.Nodes)
            {
                node.Collapse();
            }
        }

        /// <summary>
        /// Hides the tree and edit panel and shows the dashboard only after the document agreed to
        /// close.
        /// </summary>
        private
        void m_menuItemFileClose_Click(object sender, EventArgs e)
        {
            if (CloseFile())
            {
                EnableFileUI(false);
            }
        }

        /// <summary>
        /// Pulls pending edits from the current editor before saving. The status bar shows the file
        /// name only when the save reports success, so a cancelled save keeps the old text.
        /// </summary>
        private
        void m_menuItemFileSave_Click(object sender, EventArgs e)
        {
            if (m_objDocument != null)
            {
                if (m_winCurrentEditor != null)
                    m_winCurrentEditor.RetrieveData();

                if (m_objDocument.SaveFile())
                {
                    m_winStatus.Text = m_objDocument.FileName;
                }
            }
        }

        /// <summary>
        /// Same sequence as Save, so a new file name chosen here appears in the status bar.
        /// </summary>
        private
        void m_menuItemFileSaveAs_Click(object sender, EventArgs e)
        {
            if (m_objDocument != null)
            {
                if (m_winCurrentEditor != null)
                    m_winCurrentEditor.RetrieveData();

                if (m_objDocument.SaveFileAs())
                {
                    m_winStatus.Text = m_objDocument.FileName;
                }
            }
        }

        /// <summary>
        /// Adds a step of the given action only when the document reports a current job; otherwise
        /// the click does nothing.
        /// </summary>
        private
        void NewStep(String strAction)
        {
            Job objJob = m_objDocument.CurrentJob;

            if (objJob != null)
            {
                m_objDocument.NewStep(strAction);
            }
        }

        /// <summary>
        /// The handlers below map each New Step menu item to the action string that AfterSelect
        /// later uses to choose the step's editor.
        /// </summary>
        private
        void m_menuitemNewStepPickup_Click(object sender, EventArgs e)
        {
            NewStep("pickup");
        }
        private
        void m_menuitemNewStepDrop_Click(object sender, EventArgs e)
        {
            NewStep("drop");
        }
        private
        void m_menuitemNewStepDelete_Click(object sender, EventArgs e)
        {
            NewStep("delete");
        }
        private
        void m_menuitemNewStepEmail_Click(object sender, EventArgs e)
        {
            NewStep("email");
        }
        private
        void m_menuitemNewStepMultipleEmails_Click(object sender, EventArgs e)
        {
            NewStep("multiemail");
        }
        private
        void m_menuitemNewStepMSMQ_Click(object sender, EventArgs e)
        {
            NewStep("msmq");
        }
        private
        void m_menuitemNewStepTransform_Click(object sender, EventArgs e)
        {
            NewStep("translate");
        }
        private
        void m_menuitemNewStepXMLIterator_Click(object sender, EventArgs e)
        {
            NewStep("xmliterator");
        }
        private
        void m_menuitemNewStepWebService_Click(object sender, EventArgs e)
        {
            NewStep("websvc");
        }
        private
        void m_menuitemNewStepPostWebPage_Click(object sender, EventArgs e)
        {
            NewStep("postweb");
        }
        private
        void m_menuitemNewStepGetWebPage_Click(object sender, EventArgs e)
        {
            NewStep("getweb");
        }
        private
        void m_menuitemNewStepCallFunction_Click(object sender, EventArgs e)
        {
            NewStep("function");
        }
        private
        void m_menuitemNewStepSQL_Click(object sender, EventArgs e)
        {
            NewStep("sql");
        }

        private
        void m_menuitemNewStepNull_Click(object sender, EventArgs e)
        {
            NewStep("null");
        }

        private
        void m_menuitemNewStepExecutable_Click(object sender, EventArgs e)
        {
            NewStep("exe");
        }

        private
        void m_menuitemNewStepConvert_Click(object sender, EventArgs e)
        {
            NewStep("convertfile");
        }

        private
        void m_menuitemNewStepFTPPickup_Click(object sender, EventArgs e)
        {
            NewStep("ftppickup");
        }

        private
        void m_menuitemNewStepFTPDrop_Click(object sender, EventArgs e)
        {
            NewStep("ftpdrop");
        }

        private
        void m_menuitemNewStepFTPDelete_Click(object sender, EventArgs e)
        {
            NewStep("ftpdelete");
        }

        private
        void m_menuitemNewStepExEmail_Click(object sender, EventArgs e)
        {
            NewStep("exceptionemail");
        }

        private
        void m_menuitemNewStepExEventLog_Click(object sender, EventArgs e)
        {
            NewStep("exceptioneventlog");
        }

        private
        void m_menuitemNewStepEventLog_Click(object sender, EventArgs e)
        {
            NewStep("eventlog");
        }

        private
        void m_menuitemNewStepJob_Click(object sender, EventArgs e)
        {
            NewStep("job");
        }

        /// <summary>
        /// Runs before any selection change, so a right-click makes the node under the pointer
        /// current for the context-menu handlers, even though the tree's selected node may stay
        /// elsewhere. Over empty space GetNodeAt returns null, and the current node becomes null.
        /// </summary>
        private
        void m_winTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Is there a current selection?
            if (m_objDocument != null)
            {
                m_objDocument.CurrentNode = m_winTreeView.GetNodeAt(e.X, e.Y);
            }
        }

        /// <summary>
        /// Ctrl+Up and Ctrl+Down move the current step within its parent; holding Shift or Alt
        /// cancels the shortcut, and nodes that are not steps are ignored. Up goes through the menu
        /// handler and Down calls the document directly. The enable checks in m_menuStep_Opening do
        /// not run on this path.
        /// </summary>
        private
        void m_winTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            if ((m_objDocument.CurrentNode != null) && (m_objDocument.CurrentNode is Step) && e.Control && !e.Shift && !e.Alt)
            {
                if (e.KeyCode == Keys.Up)
                {
                    m_menuItemStepMoveUp_Click(null, null);
                }
                else
                {
                    if (e.KeyCode == Keys.Down)
                    {
                        m_objDocument.MoveStepDown();
                    }
                }
            }
        }

        /// <summary>
        /// Clipboard shortcuts on the tree: Ctrl+C, Ctrl+X and Ctrl+V map to the document's copy,
        /// cut and paste, and Delete with no modifier maps to its delete. Holding Shift or Alt
        /// disables all four, and nothing happens when there is no current node.
        /// </summary>
        private
        void m_winTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if ((m_objDocument.CurrentNode != null) && !e.Shift && !e.Alt)
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.C)
                    {
                        m_objDocument.OnCopy();
                    }
                    else if (e.KeyCode == Keys.X)
                    {
                        m_objDocument.OnCut();
                    }
                    else if (e.KeyCode == Keys.V)
                    {
                        m_objDocument.OnPaste();
                    }
                }
                else
                {
                    if (e.KeyCode == Keys.Delete)
                    {
                        m_objDocument.OnDelete();
                    }
                }
            }
        }

        private
        void m_menuItemMonitorCreate_Click(object sender, EventArgs e)
        {
            m_objDocument.NewMonitor();
        }

        /// <summary>
        /// Every Paste item in this class calls the same OnPaste; the menus differ only in when
        /// that item is shown.
        /// </summary>
        private void m_menuItemEmailServerCreate_Click(object sender, EventArgs e)
        {
            m_objDocument.NewEmailServer();
        }

        private void m_menuItemEmailServerPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private void m_menuItemFtpServerCreate_Click(object sender, EventArgs e)
        {
            m_objDocument.NewFtpServer();
        }

        private void m_menuItemFtpServerPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private void m_menuItemDatabaseCreate_Click(object sender, EventArgs e)
        {
            m_objDocument.NewDatabase();
        }

        private void m_menuItemDatabasePaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private
        void m_menuItemHelpAbout_Click(object sender, System.EventArgs e)
        {
            AboutBox objAbout = new AboutBox();
            objAbout.ShowDialog();
        }

        /// <summary>
        /// Toolbar buttons reuse the menu paths, so they share the retrieve-then-save sequence and
        /// the close check.
        /// </summary>
        private
        void m_btnSave_Click(object sender, EventArgs e)
        {
            m_menuItemFileSave_Click(sender, e);
        }

        private
        void m_btnNew_Click(object sender, EventArgs e)
        {
            NewFile();
        }

        private
        void m_btnOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Cut, copy and delete items on the context menus call the same document methods as the
        /// keyboard shortcuts.
        /// </summary>
        private void m_menuItemStepCut_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCut();
        }

        private void m_menuItemStepCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }

        private void m_menuItemJobCut_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCut();
        }
        private void m_menuItemMonitorCut_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCut();
        }
        private void m_menuItemMonitorCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }
        private void m_menuItemJobCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }

        private void m_menuItemScheduleCut_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCut();
        }
        private void m_menuItemScheduleCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }

        private void m_menuEmailServerCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }

        private void m_menuEmailServerDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.OnDelete();
        }

        private void m_menuFtpServerCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }
        private void m_menuFtpServerDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.OnDelete();
        }

        private void m_menuDatabaseCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }
        private void m_menuDatabaseDelete_Click(object sender, EventArgs e)
        {
            m_objDocument.OnDelete();
        }


        private void m_menuItemJobPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private void m_menuItemJobsPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private void m_menuItemSchedulesPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private void m_menuItemMonitorsPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        private void m_menuItemEditCut_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCut();
        }

        private void m_menuItemEditCopy_Click(object sender, EventArgs e)
        {
            m_objDocument.OnCopy();
        }

        private void m_menuItemEditPaste_Click(object sender, EventArgs e)
        {
            m_objDocument.OnPaste();
        }

        /// <summary>
        /// Delete runs only if focus moves to the tree view.
        /// </summary>
        private void m_menuItemEditDelete_Click(object sender, EventArgs e)
        {
            if (m_winTreeView.Focus())
            {
                m_objDocument.OnDelete();
            }
        }

        /// <summary>
        /// Shows Paste on a job's menu only when the clipboard holds a Step. The check is repeated
        /// each time the menu opens.
        /// </summary>
        private void m_menuJob_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is Step)
            {
                m_menuItemJobPaste.Visible = true;
            }
            else
            {
                m_menuItemJobPaste.Visible = false;
            }
        }

        /// <summary>
        /// The tree-node menus from here on follow one pattern: Paste is visible only when the
        /// clipboard holds the type that menu's node takes, checked each time the menu opens.
        /// </summary>
        private void m_menuTreeJobs_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is Job)
            {
                m_menuItemJobsPaste.Visible = true;
            }
            else
            {
                m_menuItemJobsPaste.Visible = false;
            }
        }

        private void m_menuTreeSchedules_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is Schedule)
            {
                m_menuItemSchedulesPaste.Visible = true;
            }
            else
            {
                m_menuItemSchedulesPaste.Visible = false;
            }
        }

        private void m_menuTreeMonitors_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is Monitor)
            {
                m_menuItemMonitorsPaste.Visible = true;
            }
            else
            {
                m_menuItemMonitorsPaste.Visible = false;
            }
        }

        private void m_menuTreeEmailServers_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is EmailServer)
            {
                m_menuItemEmailServerPaste.Visible = true;
            }
            else
            {
                m_menuItemEmailServerPaste.Visible = false;
            }
        }

        private void m_menuTreeFtpServers_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is FtpServer)
            {
                m_menuItemFtpServerPaste.Visible = true;
            }
            else
            {
                m_menuItemFtpServerPaste.Visible = false;
            }
        }

        private void m_menuTreeDatabases_Opening(object sender, CancelEventArgs e)
        {
            if (m_objDocument.ClipboardValue is DatabaseServer)
            {
                m_menuItemDatabasePaste.Visible = true;
            }
            else
            {
                m_menuItemDatabasePaste.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the Edit menu state each time it opens. All three items start disabled, and Cut
        /// and Copy are enabled for any DispatchObject node. Paste is enabled only for four
        /// pairings: a Step onto a Job, or a Job, Schedule or Monitor onto a node whose Tag
        /// normalizes to "job", "schedule" or "monitor" respectively. With no file open, all three
        /// stay disabled.
        /// </summary>
        private void m_menuEdit_DropDownOpening(object sender, EventArgs e)
        {
            m_menuItemEditCut.Enabled = false;
            m_menuItemEditCopy.Enabled = false;
            m_menuItemEditPaste.Enabled = false;

            if ((m_objDocument != null) && (m_objDocument.CurrentNode != null))
            {
                if (m_objDocument.CurrentNode is DispatchObject)
                {
                    m_menuItemEditCut.Enabled = true;
                    m_menuItemEditCopy.Enabled = true;
                }

                if ((m_objDocument.ClipboardValue is Step) && (m_objDocument.CurrentNode is Job))
                {
                    m_menuItemEditPaste.Enabled = true;
                }
                else if ((m_objDocument.ClipboardValue is Job) && (cString.Normalize(m_objDocument.CurrentNode.Tag) == "job"))
                {
                    m_menuItemEditPaste.Enabled = true;
                }
                else if ((m_objDocument.ClipboardValue is Schedule) && (cString.Normalize(m_objDocument.CurrentNode.Tag) == "schedule"))
                {
                    m_menuItemEditPaste.Enabled = true;
                }
                else if ((m_objDocument.ClipboardValue is Monitor) && (cString.Normalize(m_objDocument.CurrentNode.Tag) == "monitor"))
                {
                    m_menuItemEditPaste.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Switches between the document view and the dashboard. True shows the tree and edit panel
        /// and enables Save, the Save button, Save As and Close; false reverses all of them and
        /// shows the dashboard.
        /// </summary>
        private void EnableFileUI(Boolean bEnable)
        {
            m_winTreeView.Visible = bEnable;
            m_winEditContainer.Visible = bEnable;
            m_menuItemFileSave.Enabled = bEnable;
            m_btnSave.Enabled = bEnable;
            m_menuItemFileSaveAs.Enabled = bEnable;
            m_menuItemFileClose.Enabled = bEnable;

            // The dashboard's last-opened link is refreshed before the dashboard becomes visible
            // again.
            if (!bEnable)
                Dashboard.UpdateLastOpenedLink();
            
            m_winDashboard.Visible = !bEnable;
        }

        /// <summary>
        /// Calls to this method take effect only in builds that define DEBUG. In other builds they
        /// are dropped along with their argument expressions.
        /// </summary>
        [
        System.Diagnostics.Conditional("DEBUG")
        ]
        public static void DebugShowError(string strMessage)
        {
            MainScreen.ShowError(strMessage);
        }

        /// <summary>
        /// Modal error box owned by the main form and titled with the product name; callers block
        /// until it is dismissed.
        /// </summary>
        public static
        void ShowError(string strMessage)
        {
            MessageBox.Show(Instance, strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static
        void ShowInfo(string strMessage)
        {
            MessageBox.Show(Instance, strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private
        void m_menuItemHelpTopics_Click(object sender, EventArgs e)
        {
 	        ShowHelp("");
        }

        public static
        void ShowHelp(string idTopic)
        {
            string strExecutable = Application.ExecutablePath;
            int iPos = strExecutable.LastIndexOf(@"\");
            if (iPos != -1)
                strExecutable = strExecutable.Substring(0, iPos);

            // An empty topic id opens the help file at its default page; any other value navigates
            // by topic id.
            if (idTopic == "")
            {
                Help.ShowHelp(Instance, "file://" + strExecutable + @"\AutomationServer.chm");
            }
            else
            {
                Help.ShowHelp(Instance, "file://" + strExecutable + @"\AutomationServer.chm", HelpNavigator.TopicId, idTopic);
            }
        }
    }
}
