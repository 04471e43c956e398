/*
 * Drives the console through its file menu, toolbar, tree context menus and editors against the
 * sample config, then checks both the screen state and the XML saved to disk. Each test starts
 * from a fresh MainScreen with the dashboard showing, then opens the sample or builds a new
 * document. RightClick only moves the document's current node, which the context-menu handlers act
 * on. Select changes the tree selection, which swaps the visible editor and takes the previous
 * editor's typed values into the document. Answer dismisses modal prompts and returns their texts
 * so a test can assert what a dialog said.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ObbeRa.AutomationConsole;
using Xunit;

namespace ObbeRa.Tests.AutomationConsole
{
	/// <summary>
	/// The console's file menu, tree and editors on a sample config. The console keeps its screen
	/// and document in statics, so every console test class joins one collection (run in turn).
	/// </summary>
	[Collection("AutomationConsole")]
	public class ConsoleTests : ConsoleTestBase
	{
		/// <summary>
		/// J1 runs on schedule S1 and names JOB2 as its error job; JOB2 is the empty J2 that
		/// listener M1 feeds, so renaming J1 tests those cross-references.
		/// </summary>
		private const string JOB1 = "0C1E0000-0000-0000-0000-000000000001";
		private const string JOB2 = "0C1E0000-0000-0000-0000-000000000002";
		/// <summary>
		/// J1 holds six Step elements and a Description, and each step opens a different step
		/// editor.
		/// </summary>
		private const string CONFIG = "<ObbeRaAutomation>"
			+ "<Schedules><Schedule name='S1' id='0C1E0000-0000-0000-0000-0000000000A1' sun='1' mon='1' tue='1' wed='1' thu='1' fri='1' sat='1' interval='60' start='0' maxthreads='8' active='1' job='" + JOB1 + "'><Description>sd</Description></Schedule></Schedules>"
			+ "<Jobs><Job name='J1' id='" + JOB1 + "' errorjob='" + JOB2 + "'>"
			+ "<Step action='drop' name='Drop'><Destination>/tmp/out</Destination><IfExists>overwrite</IfExists></Step>"
			+ "<Step action='msmq' name='Queue'><QueueName>.\\private$\\q</QueueName></Step>"
			+ "<Step action='translate' name='Xslt'><ContentSource>enter</ContentSource><Content>x</Content></Step>"
			+ "<Step action='xmliterator' name='Iter'><XPath>//a</XPath></Step>"
			+ "<Step action='postweb' name='Post'><url>http://127.0.0.1/p</url><login>u</login><PostForm>1</PostForm></Step>"
			+ "<Step action='exceptionemail' name='ExMail'><sender type='enter'>a@b</sender><mailserver>0C1E0000-0000-0000-0000-0000000000E1</mailserver></Step>"
			+ "<Description>jd</Description></Job><Job name='J2' id='" + JOB2 + "'/></Jobs>"
			+ "<Monitors><Monitor name='M1' id='0C1E0000-0000-0000-0000-0000000000B1' active='1' job='" + JOB2 + "'><QueueName>.\\private$\\in</QueueName></Monitor></Monitors>"
			+ "<EmailServers><EmailServer name='Mail' id='0C1E0000-0000-0000-0000-0000000000E1'><mailserver_address>127.0.0.1</mailserver_address></EmailServer></EmailServers>"
			+ "<Databases><Database name='Db' id='0C1E0000-0000-0000-0000-0000000000D1'><ConnectionType>ODBC</ConnectionType></Database></Databases>"
			+ "</ObbeRaAutomation>";

		/// <summary>
		/// Every single quote becomes a double quote before the base writes Automation.config, so
		/// no value in CONFIG may contain an apostrophe.
		/// </summary>
		public ConsoleTests() : base(CONFIG.Replace('\'', '"'))
		{
		}

		/// <summary>
		/// A right-click: the node becomes the current node, the selection stays.
		/// </summary>
		private void RightClick(TreeNode objNode) { Document.CurrentNode = objNode; }

		[Fact]
		public void StartShowsDashboardWhoseLastFileLinkOpensIt()
		{
			// The dashboard is a private field on the screen, reached through Field's walk up the
			// type hierarchy.
			Control winDashboard = (Control)Field(m_winScreen, "m_winDashboard");
			Assert.True(winDashboard.Visible);

			OpenSample();
			Assert.False(winDashboard.Visible);
			// Closing the only document must bring the dashboard back and leave Document null.
			Click("m_menuItemFileClose_Click");
			Assert.True(winDashboard.Visible);
			Assert.Null(Document);

			// The link shows the path last opened, held in the registry values the base class
			// restores on Dispose.
			LinkLabel winLink = (LinkLabel)Field(winDashboard, "m_winLastFile");
			Assert.Equal(m_strFile, winLink.Text);
			// Call matches the handler by the runtime types of its arguments, so the sender is the
			// link itself: a null argument would fail in GetType.
			Call(winDashboard, "m_winLastFile_LinkClicked", winLink, new LinkLabelLinkClickedEventArgs(null));
			Assert.Equal(m_strFile, Document.FileName);
			// Six children means each Step became a tree node while the Description did not.
			Assert.True(Node("Jobs/J1").Nodes.Count == 6);

			// A file that fails to open by name leaves no file open, so the start screen returns.
			string strBad = Path.Combine(m_strDir, "Bad.config");
			File.WriteAllText(strBad, "not xml");
			// The failed open shows an error box, and OK lets the call return.
			Answer(DialogResult.OK, () => Call(m_winScreen, "OpenFile", strBad));
			Assert.Null(Document);
			Assert.True(winDashboard.Visible);
			Assert.False(Tree.Visible);
		}

		[Fact]
		public void NewBuildsTheSectionsAndStillWorksAfterACancelledOpen()
		{
			Click("m_btnNew_Click");
			// A new document gets the four top-level sections in this order without any file being
			// read.
			Assert.Equal(new[] { "Scheduled Executions", "Jobs", "MSMQ Listeners", "Configuration" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Equal(4, Node("Configuration").Nodes.Count);

			// Cancelling the open dialog must keep the same document: the screen field and the
			// static DispatchDocument.Instance still match.
			Answer(DialogResult.Cancel, () => Click("m_menuItemFileOpen_Click"));
			Assert.Same(Document, DispatchDocument.Instance);
			// Adding a schedule proves the context menu still acts on that document, and it sets
			// Modified.
			RightClick(Node("Scheduled Executions"));
			Click("m_menuitemScheduleNew_Click");
			Assert.True(Document.Modified);

			// The unsaved schedule makes File > New ask to save; No discards it, so the fresh
			// document has zero schedules.
			Answer(DialogResult.No, () => Click("m_menuItemFileNew_Click"));
			Assert.Equal(0, Document.NumSchedules);
		}

		[Fact]
		public void SaveTakesTheOpenEditorsEdits()
		{
			OpenSample();
			// The description is typed but the editor is never left, so the toolbar save must pull
			// the pending text itself.
			Select(Node("Jobs/J1"));
			((TextBox)Field(Field(m_winScreen, "m_winJobEditor"), "m_winDescription")).Text = "by toolbar";
			Click("m_btnSave_Click");
			Assert.Equal("by toolbar", Saved().SelectSingleNode("//Job[@name='J1']/Description").InnerText);

			((TextBox)Field(Field(m_winScreen, "m_winJobEditor"), "m_winDescription")).Text = "by save as";
			// The Save As dialog is cancelled, yet the typed text must already be in the document
			// XML, and Modified stays true because nothing was written.
			Answer(DialogResult.Cancel, () => Click("m_menuItemFileSaveAs_Click"));
			Assert.Equal("by save as", Document.Xml.SelectSingleNode("//Job[@name='J1']/Description").InnerText);
			Assert.True(Document.Modified);
		}

		[Fact]
		public void ExitAsksToSaveAndSaves()
		{
			OpenSample();
			RightClick(Node("Jobs"));
			// J1, J2 and this new job make the three Job elements checked after the save.
			Click("m_menuItemJobCreate_Click");
			List<string> aDialogs = Answer(DialogResult.Yes, () => Click("m_menuItemFileExit_Click"));
			Assert.Contains(aDialogs, s => s.Contains("Save file?"));
			Assert.Equal(3, Saved().SelectNodes("//Job").Count);
			// Exit may dispose the screen or only hide it, so either state passes.
			Assert.True(m_winScreen.IsDisposed || !m_winScreen.Visible);
		}

		[Fact]
		public void TreeAddsCopiesPastesAndDeletesEachKind()
		{
			// An empty new document means every container starts with no children, so the counts
			// below are exact.
			Click("m_btnNew_Click");
			var aKinds = new[] {
				new { Path = "Scheduled Executions", New = "m_menuitemScheduleNew_Click", Copy = "m_menuItemScheduleCopy_Click", Paste = "m_menuItemSchedulesPaste_Click", Delete = "m_menuItemScheduleDelete_Click" },
				new { Path = "Jobs", New = "m_menuItemJobCreate_Click", Copy = "m_menuItemJobCopy_Click", Paste = "m_menuItemJobsPaste_Click", Delete = "m_menuItemJobDelete_Click" },
				new { Path = "MSMQ Listeners", New = "m_menuItemMonitorCreate_Click", Copy = "m_menuItemMonitorCopy_Click", Paste = "m_menuItemMonitorsPaste_Click", Delete = "m_menuItemMonitorDelete_Click" },
				new { Path = "Configuration/SMTP Servers", New = "m_menuItemEmailServerCreate_Click", Copy = "m_menuEmailServerCopy_Click", Paste = "m_menuItemEmailServerPaste_Click", Delete = "m_menuEmailServerDelete_Click" },
				new { Path = "Configuration/Databases", New = "m_menuItemDatabaseCreate_Click", Copy = "m_menuDatabaseCopy_Click", Paste = "m_menuItemDatabasePaste_Click", Delete = "m_menuDatabaseDelete_Click" },
			};
			foreach (var k in aKinds)
			{
				TreeNode objContainer = Node(k.Path);
				RightClick(objContainer);
				Click(k.New);
				RightClick(objContainer.Nodes[0]);
				Click(k.Copy);
				RightClick(objContainer);
				Click(k.Paste);
				Assert.Equal(2, objContainer.Nodes.Count);
				// The tree count must match the element count under the object's XML parent, so
				// the paste added exactly one element and the delete removed one.
				Assert.Equal(2, ((DispatchObject)objContainer.Nodes[0]).Xml.ParentNode.ChildNodes.Count);
				RightClick(objContainer.Nodes[1]);
				Click(k.Delete);
				Assert.Equal(1, objContainer.Nodes.Count);
				Assert.Equal(1, ((DispatchObject)objContainer.Nodes[0]).Xml.ParentNode.ChildNodes.Count);
			}

			// A job deleted by a right-click while another job is selected leaves the job choices.
			TreeNode objJobs = Node("Jobs");
			RightClick(objJobs);
			Click("m_menuItemJobCreate_Click");
			Job objKeep = (Job)objJobs.Nodes[0], objGone = (Job)objJobs.Nodes[1];
			Select(objKeep);
			// objGone becomes current while objKeep stays selected, so the delete must act on the
			// current node, not the selection.
			RightClick(objGone);
			Click("m_menuItemJobDelete_Click");
			Assert.Equal(new[] { objKeep }, Document.JobChoices);

			// A cut job leaves the job choices too, and is pasted with its id; a cut schedule is
			// pasted under its own name.
			RightClick(objKeep);
			Click("m_menuItemJobCut_Click");
			Assert.Empty(Document.JobChoices);
			RightClick(objJobs);
			// The pasted job must keep the cut job's id.
			Click("m_menuItemJobsPaste_Click");
			Assert.Equal(objKeep.Id, ((Job)objJobs.Nodes[0]).Id);
			TreeNode objSchedules = Node("Scheduled Executions");
			// Here the schedule is chosen by selecting it, not by RightClick, before the cut.
			Select(objSchedules.Nodes[0]);
			Click("m_menuItemScheduleCut_Click");
			RightClick(objSchedules);
			Click("m_menuItemSchedulesPaste_Click");
			// New Schedule is the name the New handler gave it in the loop, and cut and paste
			// keeps it.
			Assert.Equal("New Schedule", objSchedules.Nodes[0].Text);
			// The listener that survived copy, paste and delete still holds the queue name it was
			// created with.
			Assert.Equal(".\\private$\\Queue Name", ((DispatchObject)Node("MSMQ Listeners").Nodes[0]).GetChildText("QueueName"));
		}

		[Fact]
		public void MoveStepUpAndDownKeepsTheSavedOrderAsTheTree()
		{
			Click("m_btnNew_Click");
			RightClick(Node("Jobs"));
			Click("m_menuItemJobCreate_Click");
			Job objJob = (Job)Node("Jobs").Nodes[0];
			((TextBox)Field(Field(m_winScreen, "m_winJobEditor"), "m_winDescription")).Text = "job text";
			foreach (string strHandler in new[] { "m_menuitemNewStepNull_Click", "m_menuitemNewStepXMLIterator_Click", "m_menuitemNewStepMSMQ_Click" })
			{
				RightClick(objJob);
				Click(strHandler);
			}
			// fnTree reads each step node's action and fnXml each Step element's, so a move that
			// updates only one side shows as a mismatch; SelectNodes("Step") skips any non-step
			// child.
			Func<string> fnTree = () => string.Join(",", objJob.Nodes.Cast<DispatchObject>().Select(s => s.GetAttribute("action")));
			Func<string> fnXml = () => string.Join(",", objJob.Xml.SelectNodes("Step").Cast<XmlNode>().Select(s => s.Attributes["action"].Value));

			RightClick(objJob.Nodes[1]);
			// Moving index 1 up swaps it with index 0: null,xmliterator,msmq becomes
			// xmliterator,null,msmq.
			Click("m_menuItemStepMoveUp_Click");
			Assert.Equal("xmliterator,null,msmq", fnTree());
			Assert.Equal(fnTree(), fnXml());
			RightClick(objJob.Nodes[1]);
			// Index 1 now holds null; moving it down swaps it with msmq, giving
			// xmliterator,msmq,null.
			Click("m_menuItemStepMoveDown_Click");
			Assert.Equal("xmliterator,msmq,null", fnTree());
			Assert.Equal(fnTree(), fnXml());
		}

		[Fact]
		public void EditorsLoadTheirObjectAndWriteEditsIntoTheSavedFile()
		{
			OpenSample();
			// node, editor, control, value loaded, value typed, where the saved file holds it
			var aCases = new[] {
				new { Node = "Scheduled Executions/S1", Editor = "m_winScheduleEditor", Control = "m_winDescription", Was = "sd", Now = "s2", XPath = "//Schedule/Description" },
				new { Node = "Jobs/J1", Editor = "m_winJobEditor", Control = "m_winName", Was = "J1", Now = "J1b", XPath = "//Job[1]/@name" },
				new { Node = "MSMQ Listeners/M1", Editor = "m_winMonitorEditor", Control = "m_winQueue", Was = ".\\private$\\in", Now = ".\\private$\\in2", XPath = "//Monitor/QueueName" },
				new { Node = "Configuration/SMTP Servers/Mail", Editor = "m_winEmailServerEditor", Control = "m_winMailServerAddress", Was = "127.0.0.1", Now = "localhost", XPath = "//EmailServer/mailserver_address" },
				new { Node = "Configuration/Databases/Db", Editor = "m_winDatabaseEditor", Control = "m_winName", Was = "Db", Now = "Db2", XPath = "//Database/@name" },
				new { Node = "Jobs/J1b/Drop", Editor = "m_winDropEditor", Control = "m_winDestination", Was = "/tmp/out", Now = "/tmp/out2", XPath = "//Step[@action='drop']/Destination" },
				new { Node = "Jobs/J1b/Queue", Editor = "m_winMSMQEditor", Control = "m_winName", Was = ".\\private$\\q", Now = ".\\private$\\q2", XPath = "//Step[@action='msmq']/QueueName" },
				new { Node = "Jobs/J1b/Xslt", Editor = "m_winTranslateEditor", Control = "m_winSource.m_winContent", Was = "x", Now = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'/>", XPath = "//Step[@action='translate']/Content" },
				new { Node = "Jobs/J1b/Iter", Editor = "m_winXMLIteratorEditor", Control = "m_winXpath", Was = "//a", Now = "//b", XPath = "//Step[@action='xmliterator']/XPath" },
				new { Node = "Jobs/J1b/Post", Editor = "m_winPostWebPageEditor", Control = "m_winURL", Was = "http://127.0.0.1/p", Now = "http://127.0.0.1/q", XPath = "//Step[@action='postweb']/url" },
				new { Node = "Jobs/J1b/ExMail", Editor = "m_winEmailExceptionEditor", Control = "m_winSender.m_winEnter", Was = "a@b", Now = "c@d", XPath = "//Step[@action='exceptionemail']/sender" },
			};
			// Each Select also commits the previous editor's edit, so the J1 to J1b rename in the
			// second case is why later paths go through Jobs/J1b.
			foreach (var c in aCases)
			{
				Select(Node(c.Node));
				object winEditor = Field(m_winScreen, c.Editor);
				Assert.True(((Control)winEditor).Visible, c.Editor);
				// The dotted path is followed one field at a time, e.g. m_winSource.m_winContent
				// becomes Field(Field(editor, "m_winSource"), "m_winContent").
				Control winControl = (Control)c.Control.Split('.').Aggregate(winEditor, Field);
				Assert.Equal(c.Was, winControl.Text);
				winControl.Text = c.Now;
			}
			// Passwords and connection strings are stored as the server decrypts them.
			Select(Node("Configuration/SMTP Servers/Mail"));
			((TextBox)Field(Field(m_winScreen, "m_winEmailServerEditor"), "m_winMailServerPassword")).Text = "secret";
			Select(Node("Jobs/J1b/Post"));
			((TextBox)Field(Field(m_winScreen, "m_winPostWebPageEditor"), "m_winPassword")).Text = "pw";

			// The test instance is the sender only because Call needs non-null arguments to find
			// the handler; the XSLT typed in the loop makes validation pass.
			List<string> aDialogs = Answer(DialogResult.OK, () => Call(Field(m_winScreen, "m_winTranslateEditor"), "m_btnValidate_Click", this, EventArgs.Empty));
			Assert.Contains(aDialogs, s => s.Contains("XSLT source is valid."));

			// Post was the last node shown, so the save must also take that editor's pending
			// password.
			Click("m_menuItemFileSave_Click");
			XmlDocument xmlSaved = Saved();
			foreach (var c in aCases)
				Assert.Equal(c.Now, xmlSaved.SelectSingleNode(c.XPath).InnerText);
			// The renamed job keeps its error job through the refilled job lists.
			Assert.Equal(JOB2, xmlSaved.SelectSingleNode("//Job[1]/@errorjob").Value);
			using (ObbeRa.Security.Crypto objCrypto = new ObbeRa.Security.Crypto(new byte[32], new byte[16]))
			{
				Assert.Equal("secret", objCrypto.Decrypt(xmlSaved.SelectSingleNode("//mailserver_password").InnerText));
				Assert.Equal("pw", objCrypto.Decrypt(xmlSaved.SelectSingleNode("//Step[@action='postweb']/password").InnerText));
			}
		}

		[Fact]
		public void HelpAboutShowsTheProduct()
		{
			List<string> aDialogs = Answer(DialogResult.OK, () => Click("m_menuItemHelpAbout_Click"));
			// Answer records each dialog as type name, title and texts joined by bars, so the
			// About box is found by its AboutBox prefix.
			Assert.Contains(aDialogs, s => s.StartsWith("AboutBox|") && s.Contains("ObbeRa Automation Console"));
		}
	}
}
