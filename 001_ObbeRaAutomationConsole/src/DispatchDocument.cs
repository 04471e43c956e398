/*
 * Keeps an automation configuration as an XmlDocument and mirrors it into a WinForms TreeView.
 * Schedules, jobs with their steps, monitors and server entries each appear as a tree node that
 * wraps its own XML element. A new document starts from a fixed XML skeleton and an opened one
 * from a file; FillTree must then build the container nodes before the counts, choice lists or the
 * New, Delete and Move methods are used, since those read fields it sets. Edits change both the
 * XML and the tree, and several set Modified, which CheckSave and SaveFile use to decide when to
 * write OuterXml back to disk. Clipboard holds one tree node and builds its copy on paste through
 * the static Instance that FillTree sets.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ObbeRa.AutomationConsole.Properties;
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
    public class DispatchDocument : ObbeRa.WinForms.Document
    {
        /// <summary>
        /// Null until the first FillTree call, so Instance is null before any tree has been built.
        /// </summary>
        private static DispatchDocument s_objInstance = null;

        /// <summary>
        /// Each constant indexes s_aContainers, so the array order must match; for example Globals
        /// = 7 selects the eighth entry, built from Resources.Tree_Globals.
        /// </summary>
        internal class ContainerInitializer
        {
            public const Int32 Schedules = 0;
            public const Int32 Jobs = 1;
            public const Int32 Monitors = 2;
            public const Int32 Configuration = 3;
            public const Int32 Databases = 4;
            public const Int32 EmailServers = 5;
            public const Int32 FtpServers = 6;
            public const Int32 Globals = 7;
        }

        /// <summary>
        /// Holds the six values a ContainerNode is built from in FillTree: caption, XML section
        /// name, child element name, tag, new-object text and image index.
        /// </summary>
        public struct Container
        {
            public string DisplayName;
            public string ContainerNode;
            public string ElementName;
            public string Tag;
            public string NewObjectName;
            public int ImageIndex;

            public Container(string strDisplayName, string strContainerNode, string strElementName, string strTag
                , string strNewObjectName, Int32 iImageIndex)
            {
                this.DisplayName = strDisplayName;
                this.ContainerNode = strContainerNode;
                this.ElementName = strElementName;
                this.Tag = strTag;
                this.NewObjectName = strNewObjectName;
                this.ImageIndex = iImageIndex;
            }
        }

        /// <summary>
        /// Entries follow ContainerInitializer order. The Configuration entry has empty names and
        /// in FillTree only groups the four configuration containers; the Globals entry has an
        /// empty new-object text.
        /// </summary>
        private static Container[] s_aContainers = new Container[] {
     new Container(Resources.Tree_Schedules,    "Schedules",        "Schedule",     "schedule",     "New Schedule", 0)
    ,new Container(Resources.Tree_Jobs,         "Jobs",             "Job",          "job",          "New Job",      2)
    ,new Container(Resources.Tree_Monitors,     "Monitors",         "Monitor",      "monitor",      "New Monitor",  3)
    ,new Container(Resources.Tree_Configuration,"",                 "",             "",             "",             8)
    ,new Container(Resources.Tree_Databases,    "Databases",        "Database",     "databases",    "New Database", 5)
    ,new Container(Resources.Tree_SMTPServers,  "EmailServers",     "EmailServer",  "mailservers",  "New Email Server", 4)
    ,new Container(Resources.Tree_FTPServers,   "FtpServers",       "FtpServer",    "ftpservers",   "New FTP Server", 6)
    ,new Container(Resources.Tree_Globals,      "Globals",          "Global",       "globals",      string.Empty, 7)
                    };

        /// <summary>
        /// The constructor leaves m_xmlConfig unset; CreateNew or OnOpenFile supplies the XML, and
        /// the container fields stay null until FillTree runs.
        /// </summary>
        public DispatchDocument(TreeView winTreeView)
        {
            m_winTreeView = winTreeView;

            this.Filter = Resources.Document_FileFilter;

            m_objClipboard = new Clipboard();
        }

        /// <summary>
        /// Rebuilt on every FillTree call; the count, choice and node properties read them, so they
        /// fail with a null reference if used before FillTree.
        /// </summary>
        private ContainerNode m_objSchedules;
        private ContainerNode m_objJobs;
        private ContainerNode m_objMonitors;
        private ContainerNode m_objConfiguration;
        private ContainerNode m_objEmailServers;
        private ContainerNode m_objFtpServers;
        private ContainerNode m_objDatabases;
        private ContainerNode m_objGlobals;

        public static DispatchDocument CreateNew(TreeView winTreeView)
        {
            DispatchDocument objRet = new DispatchDocument(winTreeView);

            // The skeleton holds only the Schedules, Jobs and Monitors sections; GetRootNode
            // appends any other section, such as Databases, when asked for it.
            objRet.m_xmlConfig = XmlDoc.LoadXml(
                "<ObbeRaAutomation>"
              + "<Schedules />"
              + "<Jobs />"
              + "<Monitors />"
              + "</ObbeRaAutomation>"
              );

            return objRet;
        }

        private XmlDocument m_xmlConfig;
        private bool m_bModified;
        /// <summary>
        /// Filled by CreateJob in load order and reset by FillTree; UpdateJobDropDowns passes this
        /// same list object to every editor, so removing a job here is enough for the next refresh
        /// to drop it.
        /// </summary>
        private List<Job> m_aJobChoices;
        private readonly TreeView m_winTreeView;
        private readonly Clipboard m_objClipboard;
        /// <summary>
        /// Set from outside through CurrentNode; NewStep, the Delete and Move methods and the
        /// clipboard methods act on it rather than on the tree view's own selection.
        /// </summary>
        private TreeNode m_objCurrentNode;

        /// <summary>
        /// Counts the tree nodes under the container, so it is zero for an empty section.
        /// </summary>
        public int NumSchedules
        {
            get { return m_objSchedules.Nodes.Count; }
        }

        public int NumMonitors
        {
            get { return m_objMonitors.Nodes.Count; }
        }

        public int NumJobs
        {
            get { return m_objJobs.Nodes.Count; }
        }

        public XmlDocument Xml
        {
            get { return m_xmlConfig; }
        }

        public static DispatchDocument Instance
        {
            get { return s_objInstance; }
        }

        public List<Job> JobChoices
        {
            get { return m_aJobChoices; }
        }

        public ChoiceList EmailServerChoices
        {
            get { return m_objEmailServers.Choices; }
        }

        public ChoiceList FtpServerChoices
        {
            get { return m_objFtpServers.Choices; }
        }

        /// <summary>
        /// Built afresh on each get from the Globals section's child elements, pairing each id
        /// attribute with the element's text; editing the returned list changes nothing until it is
        /// assigned back.
        /// </summary>
        public ChoiceList GlobalChoices
        {
            get
            {
                ChoiceList aList = new ChoiceList();

                XmlNodeList objNodes = m_objGlobals.ChildNodes;

                foreach (XmlNode objNode in objNodes)
                {
                    aList.Add(cXmlElement.GetAttribute(objNode, "id")
                        , cXmlElement.GetInnerText(objNode));
                }

                return aList;
            }
            // Replaces the whole section: RemoveAll drops every child and attribute of the Globals
            // element, then one Global element is written per choice, caption as text and Id as
            // the id attribute. Two choices give two Global children in list order.
            set
            {
                XmlNode xmlNode = m_objGlobals.Xml;
                xmlNode.RemoveAll();

                foreach (Choice objChoice in value)
                {
                    XmlElement xmlChild = cXmlElement.AddChild(xmlNode, "Global", objChoice.Caption);

                    cXmlElement.SetAttribute(xmlChild, "id", objChoice.Id);
                }

                this.Modified = true;
            }
        }

        public ChoiceList DatabaseChoices
        {
            get { return m_objDatabases.Choices; }
        }

        public bool Modified
        {
            get { return m_bModified; }
            set { m_bModified = value; }
        }

        public TreeNode CurrentNode
        {
            get { return m_objCurrentNode; }
            set { m_objCurrentNode = value; }
        }

        /// <summary>
        /// Opens the dialog in the folder recorded by OnOpenFile; an empty registry value leaves
        /// the dialog's own starting folder.
        /// </summary>
        protected override bool ShowDialog(FileDialog dlgOpen)
        {
            string strLastPath = UIHelper.GetRegistryValue("Last Document Path");

            if (strLastPath != "")
            {
                dlgOpen.InitialDirectory = strLastPath;
            }

            return base.ShowDialog(dlgOpen);
        }

        /// <summary>
        /// m_xmlConfig is reassigned only when LoadFile returns, so any failure leaves the previous
        /// XML in place, shows a message and returns false. On success Modified is cleared and the
        /// path is remembered for the next dialog.
        /// </summary>
        protected override Boolean OnOpenFile()
        {
            try
            {
                m_xmlConfig = XmlDoc.LoadFile(this.FileName);

                this.Modified = false;

                // Registry failures are swallowed so a document that loaded is still reported as
                // opened.
                try
                {
                    UIHelper.SetRegistryValue("Last Document Opened", this.FileName);
                    UIHelper.SetRegistryValue("Last Document Path", System.IO.Path.GetDirectoryName(this.FileName));
                }
                catch
                { }

                return true;
            }
            catch (UnauthorizedAccessException)
            {
                MainScreen.ShowError(Resources.Error_LoadAccess);
            }
            catch (DirectoryNotFoundException)
            {
                MainScreen.ShowError(Resources.Error_FileNotFound);
            }
            catch (FileLoadException)
            {
                MainScreen.ShowError(Resources.Error_FileNotFound);
            }
            catch (Exception)
            {
                MainScreen.ShowError(Resources.Error_LoadFile);
            }

            return false;
        }

        /// <summary>
        /// An unnamed document first goes through QuerySaveAs, and cancelling it returns false
        /// without writing. Modified is cleared only after the write succeeds, so a failed save
        /// keeps CheckSave prompting.
        /// </summary>
        public override Boolean SaveFile()
        {
            if (this.FileName == "" && !this.QuerySaveAs())
            {
                return false;
            }

            try
            {
                DiskFile.ToFile(m_xmlConfig.OuterXml, FileName, true);

                this.Modified = false;

                return true;
            }
            catch (UnauthorizedAccessException)
            {
                MainScreen.ShowError(Resources.Error_SaveAccess);
            }
            catch (Exception)
            {
                MainScreen.ShowError(Resources.Error_SaveFile);
            }

            return false;
        }

        /// <summary>
        /// Proposes Automation.config when the document has no name. If the dialog is cancelled the
        /// name goes back to empty, so SaveFile still sees an unnamed document: a new document's
        /// FileName goes from empty to Automation.config and back to empty.
        /// </summary>
        public override bool QuerySaveAs()
        {
            bool bDefaultFilename = false;

            if (this.FileName == "")
            {
                this.FileName = "Automation.config";
                bDefaultFilename = true;
            }

            if (!base.QuerySaveAs())
            {
                if (bDefaultFilename)
                {
                    this.FileName = "";
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether the caller may go on: true when unmodified or when the user picks No,
        /// false on Cancel, and for Yes the result of SaveFile, so a failed or cancelled save also
        /// stops the caller.
        /// </summary>
        public override Boolean CheckSave()
        {
            if (this.Modified == false) return true;

            DialogResult dlgRet = MessageBox.Show(Resources.Prompt_CheckSave, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            switch (dlgRet)
            {
                case DialogResult.Yes: break;
                case DialogResult.No: return true;
                case DialogResult.Cancel: return false;
            }

            return this.SaveFile();
        }

        /// <summary>
        /// Seeds a schedule active on all seven days with interval 60, start 0 and maxthreads 8,
        /// then adds its tree node, selects it and calls the schedule editor's SelectName.
        /// </summary>
        public void NewSchedule()
        {
            XmlNode xmlSchedule = m_objSchedules.CreateChildNode();

            cXmlElement.SetAttribute(xmlSchedule, "name", "New Schedule");
            cXmlElement.SetAttribute(xmlSchedule, "sun", "1");
            cXmlElement.SetAttribute(xmlSchedule, "mon", "1");
            cXmlElement.SetAttribute(xmlSchedule, "tue", "1");
            cXmlElement.SetAttribute(xmlSchedule, "wed", "1");
            cXmlElement.SetAttribute(xmlSchedule, "thu", "1");
            cXmlElement.SetAttribute(xmlSchedule, "fri", "1");
            cXmlElement.SetAttribute(xmlSchedule, "sat", "1");
            cXmlElement.SetAttribute(xmlSchedule, "interval", "60");
            cXmlElement.SetAttribute(xmlSchedule, "start", "0");
            cXmlElement.SetAttribute(xmlSchedule, "maxthreads", "8");
            cXmlElement.SetAttribute(xmlSchedule, "active", "1");

            m_winTreeView.SelectedNode = CreateSchedule(xmlSchedule);

            ScheduleEditor.Instance.SelectName();
        }

        /// <summary>
        /// Passes true so the job drop-downs list the new job at once; unlike NewSchedule, no
        /// attributes are seeded here.
        /// </summary>
        public void NewJob()
        {
            XmlNode xmlJob = m_objJobs.CreateChildNode();

            m_winTreeView.SelectedNode = CreateJob(xmlJob, true);

            JobEditor.Instance.SelectName();
        }

        /// <summary>
        /// Yields null whenever the current node is not a Job, including when nothing is current.
        /// </summary>
        public Job CurrentJob
        {
            get
            {
                if (m_objCurrentNode != null && m_objCurrentNode is Job)
                {
                    return m_objCurrentNode as Job;
                }

                return null;
            }
        }

        /// <summary>
        /// Does nothing unless the current node is a Job. The XML overload runs first and appends
        /// the Step element to the job's XML, then the tree overload wraps that element and appends
        /// it under the job, so both end in the same order.
        /// </summary>
        public void NewStep(string strAction)
        {
            if (m_objCurrentNode != null && m_objCurrentNode is Job)
            {
                Job objJob = m_objCurrentNode as Job;

                XmlNode xmlStep = CreateStep(objJob.Xml, strAction);

                m_winTreeView.SelectedNode = CreateStep(objJob, xmlStep, strAction);
            }
        }

        /// <summary>
        /// A new monitor starts active and with a QueueName child, then its node is selected for
        /// naming.
        /// </summary>
        public void NewMonitor()
        {
            XmlNode xmlMonitor = m_objMonitors.CreateChildNode();

            cXmlElement.SetAttribute(xmlMonitor, "active", "1");
            cXmlElement.SetChildText(xmlMonitor, "QueueName", ".\\private$\\Queue Name");

            m_winTreeView.SelectedNode = CreateMonitor(xmlMonitor);

            MonitorEditor.Instance.SelectName();
        }

        public void NewEmailServer()
        {
            XmlNode xmlEmailServer = m_objEmailServers.CreateChildNode();

            m_winTreeView.SelectedNode = CreateEmailServer(xmlEmailServer);

            MailServerEditor.Instance.SelectName();
        }

        public void NewFtpServer()
        {
            XmlNode xmlFtpServer = m_objFtpServers.CreateChildNode();

            m_winTreeView.SelectedNode = CreateFtpServer(xmlFtpServer);

            FtpServerEditor.Instance.SelectName();
        }

        public void NewDatabase()
        {
            XmlNode xmlDatabase = m_objDatabases.CreateChildNode();

            m_winTreeView.SelectedNode = CreateDatabase(xmlDatabase);

            DatabaseEditor.Instance.SelectName();
        }

        /// <summary>
        /// When the current node is not a DispatchObject nothing is removed, yet the Schedules
        /// container is still selected.
        /// </summary>
        public void DeleteSchedule()
        {
            DeleteSelectedNode();

            m_winTreeView.SelectedNode = SchedulesNode;
        }

        public void DeleteJob()
        {
            // Captured first, while m_objCurrentNode still refers to the job.
            Job objJob = m_objCurrentNode as Job;

            // Delete the job from the main document...
            DeleteSelectedNode();

            // Select the jobs node as we can no longer select the job
            // we've just deleted...
            m_winTreeView.SelectedNode = JobsNode;

            // Without this the editors would still offer the deleted job after the refresh.
            m_aJobChoices.Remove(objJob);

            this.UpdateJobDropDowns();
        }

        public void DeleteMonitor()
        {
            DeleteSelectedNode();

            m_winTreeView.SelectedNode = MonitorsNode;
        }

        public void DeleteStep()
        {
            // Read before removal because TreeNode.Remove detaches the node and its Parent becomes
            // null; the owning job is then selected.
            TreeNode objParent = m_objCurrentNode.Parent;

            DeleteSelectedNode();

            m_winTreeView.SelectedNode = objParent;
        }

        /// <summary>
        /// After a cut this node is already detached from the tree.
        /// </summary>
        public TreeNode ClipboardValue
        {
            get { return m_objClipboard.Value; }
        }

        public bool OnCopy()
        {
            if (m_objCurrentNode == null) return false;

            return m_objClipboard.Copy(m_objCurrentNode);
        }

        /// <summary>
        /// Cut only records the node; OnDelete then removes it from XML and tree, while the
        /// clipboard keeps the reference so Paste can rebuild it later.
        /// </summary>
        public bool OnCut()
        {
            if (m_objCurrentNode == null) return false;

            if (m_objClipboard.Cut(m_objCurrentNode))
            {
                this.OnDelete();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Paste picks its action from the held node's type; the current node only has to be
        /// non-null, and for a step it is the target job.
        /// </summary>
        public bool OnPaste()
        {
            if (m_objCurrentNode == null) return false;

            return m_objClipboard.Paste(m_objCurrentNode);
        }

        public void OnDelete()
        {
            if (m_objCurrentNode != null)
            {
                // Read before removal because TreeNode.Remove clears Parent. The parent is
                // selected even when DeleteSelectedNode removed nothing because the current node
                // is a container.
                TreeNode objParent = m_objCurrentNode.Parent;
                Job objJob = m_objCurrentNode as Job;

                DeleteSelectedNode();

                m_winTreeView.SelectedNode = objParent;

                // A deleted or cut job also leaves the job choices and drop-downs, as in DeleteJob.
                if (objJob != null && m_aJobChoices.Remove(objJob))
                {
                    this.UpdateJobDropDowns();
                }
            }
        }

        /// <summary>
        /// Shared by NewSchedule and FillTree: wraps the element in a Schedule node, gives it the
        /// schedule menu and appends it under the Schedules container. The monitor and server
        /// Create methods follow the same three steps.
        /// </summary>
        private Schedule CreateSchedule(XmlNode xmlSchedule)
        {
            Schedule objRet = new Schedule(xmlSchedule);

            objRet.ContextMenuStrip = MainScreen.MenuSchedule;

            m_objSchedules.Nodes.Add(objRet);

            return objRet;
        }

        /// <summary>
        /// Also registers the job in m_aJobChoices. bUpdateUI is false during bulk loads so
        /// FillTree and Paste refresh the drop-downs once after all jobs are in.
        /// </summary>
        private Job CreateJob(XmlNode xmlJob, bool bUpdateUI)
        {
            Job objRet = new Job(xmlJob);

            objRet.ContextMenuStrip = MainScreen.MenuJob;

            m_objJobs.Nodes.Add(objRet);

            m_aJobChoices.Add(objRet);

            if (bUpdateUI)
            {
                this.UpdateJobDropDowns();
            }

            return objRet;
        }

        /// <summary>
        /// Chooses the node class from the action text, with a plain Step for any action no case
        /// matches; the node is appended under the job, so tree order follows call order.
        /// </summary>
        private Step CreateStep(Job objJob, XmlNode xmlStep, string strAction)
        {
            Step objRet = null;

            switch (strAction)
            {
                case "websvc": objRet = new WebServiceStep(xmlStep); break;
                case "exe":
                case "getweb": objRet = new GetWebStep(xmlStep); break;
                case "postweb": objRet = new PostWebStep(xmlStep); break;
                case "function": objRet = new FunctionCallStep(xmlStep); break;
                default: objRet = new Step(xmlStep); break;
            }

            objRet.ContextMenuStrip = MainScreen.MenuStep;

            objJob.Nodes.Add(objRet);

            return objRet;
        }

        /// <summary>
        /// Creates the Step element in m_xmlConfig, appends it as the job's last child and sets
        /// defaults by action; multiemail and any action without a case get only the action
        /// attribute. Always marks the document modified.
        /// </summary>
        private XmlNode CreateStep(XmlNode xmlJob, string strAction)
        {
            XmlElement xmlStep = m_xmlConfig.CreateElement("Step");

            xmlJob.AppendChild(xmlStep);

            cXmlElement.SetAttribute(xmlStep, "action", strAction);

            switch (strAction)
            {
                // For example a pickup step gets a Filter child of *.*, and a drop step gets
                // IfExists, UseInputFileName and PrependDot children.
                case "pickup":
                case "delete":
                    cXmlElement.SetChildText(xmlStep, "Filter", "*.*");
                    break;

                case "drop":
                case "ftpdrop":
                    cXmlElement.SetChildText(xmlStep, "IfExists", "overwrite");
                    cXmlElement.SetChildText(xmlStep, "UseInputFileName", "1");
                    cXmlElement.SetChildText(xmlStep, "PrependDot", "1");
                    break;

                case "eventlog":
                case "sql":
                    cXmlElement.SetChildText(xmlStep, "ContentSource", "enter");
                    break;

                case "translate":
                    cXmlElement.SetChildText(xmlStep, "ContentSource", "file");
                    break;

                case "multiemail":
                    break;

                case "email":
                    cXmlElement.SetChildText(xmlStep, "attachment", "0");
                    break;
            }

            this.Modified = true;

            return xmlStep;
        }

        private Monitor CreateMonitor(XmlNode xmlMonitor)
        {
            Monitor objRet = new Monitor(xmlMonitor);

            objRet.ContextMenuStrip = MainScreen.MenuMonitor;

            m_objMonitors.Nodes.Add(objRet);

            return objRet;
        }

        private EmailServer CreateEmailServer(XmlNode xmlEmailServer)
        {
            EmailServer objRet = new EmailServer(xmlEmailServer);

            objRet.ContextMenuStrip = MainScreen.MenuEmailServer;

            m_objEmailServers.Nodes.Add(objRet);

            return objRet;
        }

        private FtpServer CreateFtpServer(XmlNode xmlFtpServer)
        {
            FtpServer objRet = new FtpServer(xmlFtpServer);

            objRet.ContextMenuStrip = MainScreen.MenuFtpServer;

            m_objFtpServers.Nodes.Add(objRet);

            return objRet;
        }

        private DatabaseServer CreateDatabase(XmlNode xmlDatabase)
        {
            DatabaseServer objRet = new DatabaseServer(xmlDatabase);

            objRet.ContextMenuStrip = MainScreen.MenuDatabase;

            m_objDatabases.Nodes.Add(objRet);

            return objRet;
        }

        /// <summary>
        /// Moves the current node one place up in the tree and, when an earlier Step element
        /// exists, its XML before it. With steps A, B, C and C current, the tree becomes A, C, B at
        /// index 1, and preceding-sibling::Step[1] finds B, the nearest earlier Step, so the XML
        /// also becomes A, C, B.
        /// </summary>
        public void MoveStepUp()
        {
            if (m_objCurrentNode != null && m_objCurrentNode is DispatchObject)
            {
                DispatchObject objDispatchObject = m_objCurrentNode as DispatchObject;

                TreeNode objParent = objDispatchObject.Parent;

                int iIndex = objParent.Nodes.IndexOf(objDispatchObject);

                objParent.Nodes.Remove(objDispatchObject);
                objParent.Nodes.Insert(iIndex - 1, objDispatchObject);

                XmlNode xmlNode = objDispatchObject.Xml;

                if (xmlNode != null)
                {
                    XmlNode xmlParent = objDispatchObject.Xml.ParentNode;

                    if (xmlParent != null)
                    {
                        // Found before RemoveChild, since a detached element has no siblings to
                        // search; only Step elements count, so other element children are passed
                        // over.
                        XmlNode xmlSibling = xmlNode.SelectSingleNode("preceding-sibling::Step[1]");

                        // The first step has no previous step, so the XML is left unchanged in
                        // that case.
                        if (xmlSibling != null)
                        {
                            xmlParent.RemoveChild(xmlNode);
                            xmlParent.InsertBefore(xmlNode, xmlSibling);
                        }
                    }
                }

                // Re-selects the moved node so the selection follows it to its new place.
                m_winTreeView.SelectedNode = objDispatchObject;
            }
        }

        /// <summary>
        /// Mirror of MoveStepUp: with A current among A, B, C the tree becomes B, A, C at index 1,
        /// and following-sibling::Step[1] finds B, after which A is inserted, giving B, A, C in the
        /// XML too.
        /// </summary>
        public void MoveStepDown()
        {
            if (m_objCurrentNode != null && m_objCurrentNode is DispatchObject)
            {
                DispatchObject objDispatchObject = m_objCurrentNode as DispatchObject;

                TreeNode objParent = objDispatchObject.Parent;

                int iIndex = objParent.Nodes.IndexOf(objDispatchObject);

                objParent.Nodes.Remove(objDispatchObject);
                objParent.Nodes.Insert(iIndex + 1, objDispatchObject);

                XmlNode xmlNode = objDispatchObject.Xml;

                if (xmlNode != null)
                {
                    XmlNode xmlParent = objDispatchObject.Xml.ParentNode;

                    if (xmlParent != null)
                    {
                        XmlNode xmlSibling = xmlNode.SelectSingleNode("following-sibling::Step[1]");

                        // The last step has no next step, so the XML is left unchanged in that
                        // case.
                        if (xmlSibling != null)
                        {
                            xmlParent.RemoveChild(xmlNode);
                            xmlParent.InsertAfter(xmlNode, xmlSibling);
                        }
                    }
                }

                m_winTreeView.SelectedNode = objDispatchObject;
            }
        }

        /// <summary>
        /// Only DispatchObject nodes are removed; container nodes and a null current node are
        /// ignored.
        /// </summary>
        private void DeleteSelectedNode()
        {
            if (m_objCurrentNode != null && m_objCurrentNode is DispatchObject)
            {
                this.RemoveObject(m_objCurrentNode as DispatchObject);
            }
        }

        public XmlNode GetRootNode(string strName)
        {
            // The // search matches the first element of that name at any depth in document order,
            // not just a child of the root.
            XmlNode xmlRet = m_xmlConfig.SelectSingleNode("//" + strName);

            if (xmlRet == null)
            {
                // A missing section is appended under ObbeRaAutomation, so asking for a section
                // also adds it to the XML.
                XmlNode xmlDispatch = m_xmlConfig.SelectSingleNode("//ObbeRaAutomation");

                xmlRet = m_xmlConfig.CreateElement(strName);
                xmlDispatch.AppendChild(xmlRet);
            }

            return xmlRet;
        }

        /// <summary>
        /// Passes the XPath unchanged to the loaded XmlDocument.
        /// </summary>
        public XmlNodeList SelectNodes(string xPath)
        {
            return m_xmlConfig.SelectNodes(xPath);
        }

        public ContainerNode SchedulesNode
        {
            get { return m_objSchedules; }
        }

        public ContainerNode JobsNode
        {
            get { return m_objJobs; }
        }

        public ContainerNode MonitorsNode
        {
            get { return m_objMonitors; }
        }

        public ContainerNode DatabaseServersNode
        {
            get { return m_objDatabases; }
        }

        public ContainerNode EmailServersNode
        {
            get { return m_objEmailServers; }
        }

        public ContainerNode FtpServersNode
        {
            get { return m_objFtpServers; }
        }

        /// <summary>
        /// The element is taken out of its XML parent before the node leaves the tree, and the
        /// document is marked modified; the element must have an XML parent.
        /// </summary>
        public void RemoveObject(DispatchObject objDispatch)
        {
            XmlNode xmlParent = objDispatch.Xml.ParentNode;

            xmlParent.RemoveChild(objDispatch.Xml);
            objDispatch.Remove();

            this.Modified = true;
        }

        /// <summary>
        /// Rebuilds the whole tree from m_xmlConfig and must run after the XML is set. Schedules,
        /// Jobs, Monitors and Configuration are the top-level nodes, with Databases, EmailServers,
        /// FtpServers and Globals under Configuration.
        /// </summary>
        public void FillTree()
        {
            // Instance points at the document shown in the tree, set when it becomes current, so a
            // cancelled open leaves it on the open document. Clipboard.Paste reaches it only so.
            s_objInstance = this;

            // Redraw is paused for the rebuild; EndUpdate sits in finally so it resumes even if
            // loading fails.
            m_winTreeView.BeginUpdate();

            try
            {
                // Old nodes are dropped and fresh containers built, so container references kept
                // from an earlier call no longer belong to the tree.
                m_winTreeView.Nodes.Clear();

                m_objSchedules = new ContainerNode(s_aContainers[ContainerInitializer.Schedules]);
                m_objJobs = new ContainerNode(s_aContainers[ContainerInitializer.Jobs]);
                m_objMonitors = new ContainerNode(s_aContainers[ContainerInitializer.Monitors]);
                m_objConfiguration = new ContainerNode(s_aContainers[ContainerInitializer.Configuration]);

                m_winTreeView.Nodes.Add(m_objSchedules);
                m_winTreeView.Nodes.Add(m_objJobs);
                m_winTreeView.Nodes.Add(m_objMonitors);
                m_winTreeView.Nodes.Add(m_objConfiguration);

                m_objDatabases = new ContainerNode(s_aContainers[ContainerInitializer.Databases]);
                m_objEmailServers = new ContainerNode(s_aContainers[ContainerInitializer.EmailServers]);
                m_objFtpServers = new ContainerNode(s_aContainers[ContainerInitializer.FtpServers]);
                m_objGlobals = new ContainerNode(s_aContainers[ContainerInitializer.Globals]);

                m_objConfiguration.Nodes.Add(m_objDatabases);
                m_objConfiguration.Nodes.Add(m_objEmailServers);
                m_objConfiguration.Nodes.Add(m_objFtpServers);
                m_objConfiguration.Nodes.Add(m_objGlobals);

                // Configuration and Globals get no context menu.
                m_objSchedules.ContextMenuStrip = MainScreen.MenuTreeSchedules;
                m_objJobs.ContextMenuStrip = MainScreen.MenuTreeJobs;
                m_objMonitors.ContextMenuStrip = MainScreen.MenuTreeMonitors;
                m_objEmailServers.ContextMenuStrip = MainScreen.MenuTreeEmailServers;
                m_objFtpServers.ContextMenuStrip = MainScreen.MenuTreeFtpServers;
                m_objDatabases.ContextMenuStrip = MainScreen.MenuTreeDatabases;
                
                // Each section's child elements become nodes in document order; Globals children
                // are not added to the tree and are reached only through GlobalChoices.
                XmlNodeList objSchedules = m_objSchedules.ChildNodes;

                foreach (XmlNode xmlSchedule in objSchedules)
                {
                    this.CreateSchedule(xmlSchedule);
                }

                XmlNodeList objJobs = m_objJobs.ChildNodes;

                // Reset before the job loop because CreateJob appends each loaded job to it.
                m_aJobChoices = new List<Job>();

                foreach (XmlNode xmlJob in objJobs)
                {
                    this.LoadJob(xmlJob);
                }

                XmlNodeList objMonitors = m_objMonitors.ChildNodes;

                foreach (XmlNode xmlMonitor in objMonitors)
                {
                    this.CreateMonitor(xmlMonitor);
                }

                XmlNodeList objEmailServers = m_objEmailServers.ChildNodes;

                foreach (XmlNode xmlEmailServer in objEmailServers)
                {
                    this.CreateEmailServer(xmlEmailServer);
                }

                XmlNodeList objFtpServers = m_objFtpServers.ChildNodes;

                foreach (XmlNode xmlFtpServer in objFtpServers)
                {
                    this.CreateFtpServer(xmlFtpServer);
                }

                XmlNodeList objDatabases = m_objDatabases.ChildNodes;

                foreach (XmlNode xmDatabase in objDatabases)
                {
                    this.CreateDatabase(xmDatabase);
                }

                m_objSchedules.ExpandAll();
                m_objJobs.ExpandAll();
                m_objMonitors.ExpandAll();
                m_objConfiguration.ExpandAll();

                // One refresh after every job is loaded, since LoadJob does not refresh.
                this.UpdateJobDropDowns();
            }
            catch (Exception)
            {
                // The tree is shown only in part, so the user is told.
                MainScreen.ShowError(Resources.Error_LoadFile);
            }
            finally
            {
                m_winTreeView.EndUpdate();
            }

            // Cleared outside the try, so it is false even after a failed load.
            this.Modified = false;
        }

        /// <summary>
        /// Builds the Job node without a drop-down refresh, then one Step node per direct Step
        /// child, in order, typed by its action attribute; callers refresh the drop-downs
        /// themselves.
        /// </summary>
        public Job LoadJob(XmlNode xmlJob)
        {
            Job objRet = this.CreateJob(xmlJob, false);

            XmlNodeList nlSteps = xmlJob.SelectNodes("Step");

            foreach (XmlNode xmlStep in nlSteps)
            {
                CreateStep(objRet, xmlStep, cXmlElement.GetAttribute(xmlStep, "action"));
            }

            return objRet;
        }

        /// <summary>
        /// Sends the same list object to four editors.
        /// </summary>
        public void UpdateJobDropDowns()
        {
            ScheduleEditor.UpdateJobList(m_aJobChoices);
            MonitorEditor.UpdateJobList(m_aJobChoices);
            JobStepEditor.UpdateJobList(m_aJobChoices);
            JobEditor.UpdateJobList(m_aJobChoices);
        }
    }

    /// <summary>
    /// Keeps one tree node by reference and a cut flag; the copy is built only at Paste, from the
    /// node's state at that time.
    /// </summary>
    public class Clipboard
    {
        private TreeNode m_objClipboard;
        private bool m_bCutting;

        public Clipboard()
        {
        }

        /// <summary>
        /// Always succeeds; the flag makes the next paste keep the name and, for a job, the id.
        /// </summary>
        public bool Cut(TreeNode objCurrent)
        {
            m_objClipboard = objCurrent;

            m_bCutting = true;

            return true;
        }

        public bool Copy(TreeNode objCurrent)
        {
            m_objClipboard = objCurrent;

            m_bCutting = false;

            return true;
        }

        /// <summary>
        /// Returns false with nothing held or for a node type it does not handle. Copies get a name
        /// formatted from Resources.Document_Clipboard_Copy and the source's name; cuts and steps
        /// keep theirs.
        /// </summary>
        public bool Paste(TreeNode objCurrent)
        {
            if (m_objClipboard != null)
            {
                DispatchObject objNew = null;

                bool bUpdateName = !m_bCutting;

                // Cleared on the first paste, so pasting a cut item again behaves as a copy: it is
                // renamed and a job does not get the original id back.
                m_bCutting = false;

                if (m_objClipboard is Job)
                {
                    objNew = 
                        DispatchDocument.Instance.LoadJob(
                            (m_objClipboard as Job).CloneJob()
                        );

                    // A cut job keeps its id, so the schedules, monitors and steps that run it
                    // still find it; a copy keeps the fresh id CloneJob gave it.
                    if (!bUpdateName)
                    {
                        objNew.SetAttribute("id", (m_objClipboard as Job).Id);
                    }

                    // LoadJob skips the refresh, so it is done here for the pasted job.
                    DispatchDocument.Instance.UpdateJobDropDowns();
                }
                else if (m_objClipboard is Schedule)
                {
                    objNew = new Schedule(m_objClipboard as Schedule);
                }
                else if (m_objClipboard is Monitor)
                {
                    objNew = new Monitor(m_objClipboard as Monitor);
                }
                else if (m_objClipboard is Step)
                {
                    // The step is cloned into the current node taken as a Job.
                    Job objJob = DispatchDocument.Instance.CurrentNode as Job;

                    objNew = (m_objClipboard as Step).CloneStep(objJob);

                    bUpdateName = false;
                }
                else if (m_objClipboard is DatabaseServer)
                {
                    objNew = new DatabaseServer(m_objClipboard as DatabaseServer);
                }
                else if (m_objClipboard is EmailServer)
                {
                    objNew = new EmailServer(m_objClipboard as EmailServer);
                }
                else if (m_objClipboard is FtpServer)
                {
                    objNew = new FtpServer(m_objClipboard as FtpServer);
                }
                else
                {
                    return false;
                }

                if (bUpdateName)
                {
                    objNew.ObjectName = string.Format(
                        Resources.Document_Clipboard_Copy
                        , (m_objClipboard as DispatchObject).ObjectName
                        );
                }

                // Selects and expands the new node in the main tree, then marks the shown document
                // modified through Instance.
                MainScreen.TreeView.SelectedNode = objNew;

                objNew.ExpandAll();

                DispatchDocument.Instance.Modified = true;

                return true;
            }

            return false;
        }

        public TreeNode Value
        {
            get { return m_objClipboard; }
        }
    }
}
