/*
 * Builds objects in the opened sample through the tree's context-menu handlers, fills each
 * editor's controls by reflection, saves through File > Save and checks the written XML. It also
 * checks the decrypted secret fields and, for the job editor's Test button, the files a run leaves
 * behind. The constructor opens a sample with one job, Mail, whose email step names global A, and
 * a single global A=1. Create stands in for a right-click plus menu click and returns the
 * container's last child. Get reaches nested editor controls by a dotted field path. Selecting
 * another node is how an editor's edits reach the document before a save or run.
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
	/// The step, globals and FTP server editors and the job editor's Test button, driven as a
	/// user does on a shown MainScreen; modal dialogs are answered by a timer.
	/// </summary>
	[Collection("AutomationConsole")]
	public class StepEditorTests : ConsoleTestBase
	{
		public StepEditorTests() : base("<ObbeRaAutomation><Schedules/><Jobs><Job name=\"Mail\" id=\"0C1E0000-0000-0000-0000-0000000000F1\"><Step action=\"email\"><sender type=\"global\">A</sender></Step></Job></Jobs><Monitors/><Globals><Global id=\"A\">1</Global></Globals></ObbeRaAutomation>")
		{
			OpenSample();
		}

		#region Helpers
		/// <summary>
		/// The control at a dotted path of fields below the editor, e.g. "m_winSender.m_winEnter".
		/// </summary>
		private T Get<T>(string strEditor, string strPath)
		{
			// Starts at the editor field on the screen and applies Field once per dotted segment.
			return (T)strPath.Split('.').Aggregate(Field(m_winScreen, strEditor), Field);
		}

		/// <summary>
		/// A right-click on a container followed by the given menu item; returns the new node.
		/// </summary>
		private DispatchObject Create(TreeNode objParent, string strHandler)
		{
			// Setting CurrentNode is a right-click: the menu handler acts on this node while the
			// tree selection stays where it was.
			Document.CurrentNode = objParent;
			Click(strHandler);
			// New objects are appended, so the last child is the one just created; a handler that
			// inserted elsewhere would make this return the wrong node.
			return (DispatchObject)objParent.Nodes[objParent.Nodes.Count - 1];
		}

		/// <summary>
		/// Saves through File > Save and reads the file back.
		/// </summary>
		private XmlDocument Save()
		{
			Click("m_menuItemFileSave_Click");
			return Saved();
		}

		private static string Decrypt(string strText)
		{
			// A new Crypto is built for each call and disposed before returning, the same way
			// ConsoleTests decrypts its saved passwords.
			using (ObbeRa.Security.Crypto objCrypto = new ObbeRa.Security.Crypto(new byte[32], new byte[16]))
				return objCrypto.Decrypt(strText);
		}
		#endregion

		[Fact]
		public void NewStepOpensEachEditorAndTheSavedFileHoldsWhatTheEngineReads()
		{
			// The FTP server, SMTP server, database and second job are made first so the step
			// editors' combo boxes can offer them; they are picked below by id.
			string idFtp = Create(Node("Configuration/FTP Servers"), "m_menuItemFtpServerCreate_Click").GetAttribute("id");
			Get<TextBox>("m_winFtpServerEditor", "m_winMailServerAddress").Text = "ftp://127.0.0.1:2121";
			string idMail = Create(Node("Configuration/SMTP Servers"), "m_menuItemEmailServerCreate_Click").GetAttribute("id");
			string idDb = Create(Node("Configuration/Databases"), "m_menuItemDatabaseCreate_Click").GetAttribute("id");
			string idOther = ((Job)Create(Node("Jobs"), "m_menuItemJobCreate_Click")).Id;
			Job objJob = (Job)Create(Node("Jobs"), "m_menuItemJobCreate_Click");
			// The CallFunction editor reads this assembly from disk, so the path must name the
			// real file that holds StringList.
			string strDll = typeof(ObbeRa.Common.StringList).Assembly.Location;

			// menu handler, editor shown, what the user does in it, and each XPath (below the step) with
			// the text the saved file must hold there
			var aCases = new[] {
				new { New = "Pickup", Editor = "m_winPickupEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winSource").Text = "/in"; Get<CheckBox>(e, "m_winDelete").Checked = true; UIHelper.SelectItem(Get<ComboBox>(e, "m_winOlderUnits"), "2"); }), Saved = "Source=/in;Filter=*.*;Delete=1;OlderUnits=2" },
				new { New = "Drop", Editor = "m_winDropEditor", Edit = (Action<string>)(e => { }), Saved = "IfExists=overwrite" },
				new { New = "Delete", Editor = "m_winDeleteEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winSource").Text = "/old"; Get<CheckBox>(e, "m_winSubFolders").Checked = true; }), Saved = "Source=/old;@SubFolders=1;@DeleteFolders=0" },
				new { New = "Convert", Editor = "m_winFileConversionEditor", Edit = (Action<string>)(e => { UIHelper.SelectItem(Get<ComboBox>(e, "m_winFrom"), "csv"); UIHelper.SelectItem(Get<ComboBox>(e, "m_winTo"), "xlsx"); }), Saved = "from=csv;to=xlsx" },
				new { New = "FTPPickup", Editor = "m_winFTPPickupEditor", Edit = (Action<string>)(e => { UIHelper.SelectItem(Get<ComboBox>(e, "m_winServer"), idFtp); Get<TextBox>(e, "m_winFolder").Text = "in"; Get<TextBox>(e, "m_winSemaphorePath").Text = "/sem"; }), Saved = "Server=" + idFtp + ";Folder=in;SemaphorePath=/sem" },
				new { New = "FTPDrop", Editor = "m_winFTPDropEditor", Edit = (Action<string>)(e => { UIHelper.SelectItem(Get<ComboBox>(e, "m_winServer"), idFtp); Get<TextBox>(e, "m_winFolder").Text = "out"; }), Saved = "Server=" + idFtp + ";Folder=out;IfExists=overwrite;UseInputFileName=1" },
				new { New = "FTPDelete", Editor = "m_winFTPDeleteEditor", Edit = (Action<string>)(e => { UIHelper.SelectItem(Get<ComboBox>(e, "m_winServer"), idFtp); Get<CheckBox>(e, "m_winDeleteFolders").Checked = true; }), Saved = "Server=" + idFtp + ";@DeleteFolders=1" },
				new { New = "Email", Editor = "m_winEmailEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winSender.m_winEnter").Text = "a@b"; UIHelper.SelectItem(Get<ComboBox>(e, "m_winEmailServer"), idMail); Get<CheckBox>(e, "m_winAttachment").Checked = true; Get<TextBox>(e, "m_winBody.m_winContent").Text = "hi"; }), Saved = "sender=a@b;mailserver=" + idMail + ";attachment=1;ContentSource=enter;Content=hi;count(disposition)=0" },
				new { New = "MultipleEmails", Editor = "m_winMultipleEmailEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winEmailXPath").Text = "//Person"; UIHelper.SelectItem(Get<ComboBox>(e, "m_winEmailServer"), idMail); }), Saved = "email_xpath=//Person;mailserver=" + idMail },
				new { New = "MSMQ", Editor = "m_winMSMQEditor", Edit = (Action<string>)(e => { }), Saved = "" },
				new { New = "EventLog", Editor = "m_winEventLogEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winName.m_winEnter").Text = "Application"; Get<TextBox>(e, "m_winMessage.m_winContent").Text = "done"; }), Saved = "name=Application;ContentSource=enter;Content=done" },
				new { New = "XMLIterator", Editor = "m_winXMLIteratorEditor", Edit = (Action<string>)(e => { }), Saved = "" },
				new { New = "Transform", Editor = "m_winTranslateEditor", Edit = (Action<string>)(e => { }), Saved = "ContentSource=file" },
				new { New = "WebService", Editor = "m_winWebServiceEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winLogin").Text = "ws"; }), Saved = "login=ws" },
				new { New = "PostWebPage", Editor = "m_winPostWebPageEditor", Edit = (Action<string>)(e => { }), Saved = "" },
				new { New = "GetWebPage", Editor = "m_winGetWebPageEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winURL").Text = "http://h/p"; Get<TextBox>(e, "m_winLogin").Text = "u"; Get<TextBox>(e, "m_winPassword").Text = "pw"; }), Saved = "url=http://h/p;login=u" },
				new { New = "Executable", Editor = "m_winApplicationEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winURL").Text = "/bin/echo"; }), Saved = "url=/bin/echo;count(login)=0" },
				new { New = "CallFunction", Editor = "m_winAssemblyEditor", Edit = (Action<string>)(e => {
					// Leave is invoked by hand after the path is typed so the class list gets
					// filled; the class must be chosen before the function list can offer
					// Add-System.String.
					Get<TextBox>(e, "m_winPath").Text = strDll; Click(Field(m_winScreen, e), "m_winPath_Leave");
					UIHelper.SelectItem(Get<ComboBox>(e, "m_winClass"), "ObbeRa.Common.StringList");
					UIHelper.SelectItem(Get<ComboBox>(e, "m_winFunction"), "Add-System.String"); }), Saved = "Path=" + strDll + ";Class=ObbeRa.Common.StringList;Function=Add-System.String;Param/Type=String" },
				new { New = "SQL", Editor = "m_winSQLEditor", Edit = (Action<string>)(e => { UIHelper.SelectItem(Get<ComboBox>(e, "m_winDatabase"), idDb); Get<TextBox>(e, "m_winSource.m_winContent").Text = "SELECT 1"; }), Saved = "database=" + idDb + ";ContentSource=enter;Content=SELECT 1" },
				new { New = "Job", Editor = "m_winJobStepEditor", Edit = (Action<string>)(e => {
					// The job-step editor must not list objJob, the job being edited, so the other
					// job is chosen instead.
					Assert.DoesNotContain(Get<ComboBox>(e, "m_winJob").Items.Cast<object>(), j => j == objJob);
					UIHelper.SelectItem(Get<ComboBox>(e, "m_winJob"), idOther); }), Saved = "@job=" + idOther },
				new { New = "Null", Editor = "m_winNullStepEditor", Edit = (Action<string>)(e => { }), Saved = "" },
				new { New = "ExEmail", Editor = "m_winEmailExceptionEditor", Edit = (Action<string>)(e => { }), Saved = "" },
				new { New = "ExEventLog", Editor = "m_winEventLogExceptionEditor", Edit = (Action<string>)(e => { Get<TextBox>(e, "m_winSource.m_winEnter").Text = "Errors"; }), Saved = "source=Errors;count(Content)=0" },
			};
			// Each Saved string holds semicolon-separated XPath=expected checks, read below the
			// step. An empty string means no checks, and count(x)=0 asserts that no x element was
			// written.
			foreach (var c in aCases)
			{
				Step objStep = (Step)Create(objJob, "m_menuitemNewStep" + c.New + "_Click");
				Assert.True(((Control)Field(m_winScreen, c.Editor)).Visible, c.Editor);
				c.Edit(c.Editor);
			}
			// Selecting the job leaves the last step editor and commits its edits; the count shows
			// one node per case, 23 in all.
			Select(objJob);
			Assert.Equal(aCases.Length, objJob.Nodes.Count);

			XmlDocument xmlSaved = Save();
			// Steps are found by the job's id and come back in creation order, so aSteps[i] pairs
			// with aCases[i].
			XmlNodeList aSteps = xmlSaved.SelectNodes("//Job[@id='" + objJob.Id + "']/Step");
			for (int i = 0; i < aCases.Length; i++)
			{
				foreach (string strCheck in aCases[i].Saved.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					// Splits at the first = only: for Delete=1 from the Pickup case,
					// string(Delete) on the step must give "1". string() turns a missing node into
					// an empty string.
					string[] aPair = strCheck.Split(new[] { '=' }, 2);
					Assert.True(aPair[1] == aSteps[i].CreateNavigator().Evaluate("string(" + aPair[0] + ")").ToString(), aCases[i].New + ": " + strCheck);
				}
			}
			// Index 15 is the GetWebPage case, whose typed password must come back from its saved
			// password element.
			Assert.Equal("pw", Decrypt(aSteps[15].SelectSingleNode("password").InnerText));

			// The engine builds every step of the saved job.
			new ObbeRa.AutomationServer.Dispatcher(xmlSaved);
			// The loader is asked for the job by a Guid parsed from its string id.
			Assert.NotNull(ObbeRa.AutomationServer.DispatchLoader.LoadJob(new Guid(objJob.Id)));
		}

		[Fact]
		public void GlobalsAreAddedEditedAndDeleted()
		{

			TreeNode objGlobals = Node("Configuration/Global Variables");
			const string EDITOR = "m_winGlobalsEditor";
			object winEditor = Field(m_winScreen, EDITOR);
			Select(objGlobals);
			ListView winList = Get<ListView>(EDITOR, "m_winList");
			// Each row shows a global's name and, in its second sub-item, its value; the sample
			// holds only A=1.
			Assert.Equal("A=1", string.Join(",", winList.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text)));

			// Only looking does not change the document.
			Select(Node("Jobs"));
			Assert.False(Document.Modified);

			// A field that names a global keeps that type through the editor's first showing.
			Select(Node("Jobs/Mail").Nodes[0]);
			// When the email editor is first shown, the sender combo must select A, the global id
			// stored in the step.
			Assert.Equal("A", UIHelper.GetSelectedId(Get<ComboBox>("m_winEmailEditor", "m_winSender.m_winGlobal")));

			Select(objGlobals);
			// The steps below add B=2, rename A to A2 with the value one, then delete B, so the
			// saved Globals must hold only A2=one.
			Get<TextBox>(EDITOR, "m_winName").Text = "B";
			Get<TextBox>(EDITOR, "m_winValue").Text = "2";
			Click(winEditor, "m_btnAdd_Click");
			winList.Items[0].Selected = true;
			// Pumping messages lets the selection change of row 0 (A) be handled before its boxes
			// are overwritten for Update.
			Application.DoEvents();
			Get<TextBox>(EDITOR, "m_winName").Text = "A2";
			Get<TextBox>(EDITOR, "m_winValue").Text = "one";
			Click(winEditor, "m_btnUpdate_Click");
			// Row 1 is B, added after A.
			winList.Items[1].Selected = true;
			Click(winEditor, "m_btnDelete_Click");
			// Leaving the globals editor commits the list to the document before the save.
			Select(Node("Jobs"));

			XmlDocument xmlSaved = Save();
			// Only the sender's type attribute is checked; it stays global after A is renamed.
			Assert.Equal("global", ((XmlElement)xmlSaved.SelectSingleNode("//sender")).GetAttribute("type"));
			Assert.Equal("A2=one", string.Join(",", xmlSaved.SelectNodes("//Globals/Global").Cast<XmlElement>().Select(x => x.GetAttribute("id") + "=" + x.InnerText)));
		}

		[Fact]
		public void FtpServerEditorKeepsAddressLoginAndEncryptedPassword()
		{
			const string EDITOR = "m_winFtpServerEditor";
			DispatchObject objServer = Create(Node("Configuration/FTP Servers"), "m_menuItemFtpServerCreate_Click");
			Assert.True(((Control)Field(m_winScreen, EDITOR)).Visible);
			Get<TextBox>(EDITOR, "m_winName").Text = "Local";
			// The FTP editor's address, login and password go into the controls that carry the
			// mail-server names.
			Get<TextBox>(EDITOR, "m_winMailServerAddress").Text = "ftp://127.0.0.1:2121";
			Get<TextBox>(EDITOR, "m_winMailServerLogin").Text = "ftpuser";
			Get<TextBox>(EDITOR, "m_winMailServerPassword").Text = "ftppass";
			// Leaving the editor writes the fields back and renames the tree node to the typed
			// name.
			Select(Node("Jobs"));
			Assert.Equal("Local", objServer.Text);

			XmlElement xmlServer = (XmlElement)Save().SelectSingleNode("//FtpServers/FtpServer");
			Assert.Equal("Local|ftp://127.0.0.1:2121|ftpuser", xmlServer.GetAttribute("name") + "|" + xmlServer["ftpserver_address"].InnerText + "|" + xmlServer["ftpserver_login"].InnerText);
			// The file holds the password in encrypted form; reselecting the server must show the
			// plain text again.
			Assert.Equal("ftppass", Decrypt(xmlServer["ftpserver_password"].InnerText));
			Select(objServer);
			Assert.Equal("ftppass", Get<TextBox>(EDITOR, "m_winMailServerPassword").Text);
		}

		[Fact]
		public void TestButtonRunsAJobBuiltInTheConsoleAndReportsItsError()
		{
			string strIn = Path.Combine(m_strDir, "in"), strOut = Path.Combine(m_strDir, "out");
			Directory.CreateDirectory(strIn);
			Directory.CreateDirectory(strOut);
			// A single input file; the stylesheet below copies its Customer text into a Names
			// element.
			File.WriteAllText(Path.Combine(strIn, "a.xml"), "<Orders><Customer>alice</Customer></Orders>");
			Job objJob = (Job)Create(Node("Jobs"), "m_menuItemJobCreate_Click");

			Create(objJob, "m_menuitemNewStepPickup_Click");
			Get<TextBox>("m_winPickupEditor", "m_winSource").Text = strIn;
			Get<TextBox>("m_winPickupEditor", "m_winFilter").Text = "*.xml";
			Create(objJob, "m_menuitemNewStepTransform_Click");
			// With enter chosen, the transform reads the stylesheet from the content box rather
			// than from a file.
			UIHelper.SelectItem(Get<ComboBox>("m_winTranslateEditor", "m_winSource.m_winSource"), "enter");
			TextBox winXslt = Get<TextBox>("m_winTranslateEditor", "m_winSource.m_winContent");
			winXslt.Text = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'><Names><xsl:value-of select='//Customer'/></Names></xsl:template></xsl:stylesheet>";
			Create(objJob, "m_menuitemNewStepDrop_Click");
			Get<TextBox>("m_winDropEditor", "m_winDestination").Text = strOut;
			// With the extension out.xml, the drop writes a.xml as a.out.xml, the file checked
			// below.
			Get<TextBox>("m_winDropEditor", "m_winExtension").Text = "out.xml";
			// Selecting the job commits the drop editor and shows the job editor whose Test button
			// runs the job.
			Select(objJob);

			List<string> aDialogs = Answer(DialogResult.OK, () => Click(Field(m_winScreen, "m_winJobEditor"), "m_btnTest_Click"));
			Assert.Contains(aDialogs, s => s.Contains("Job was run successfully!"));
			Assert.Equal("<Names>alice</Names>", XmlDocToString(Path.Combine(strOut, "a.out.xml")));

			// The XSLT now comes from a file that is not there.
			Select(objJob.Nodes[1]);
			// Switching the source to file with a path that does not exist makes the next run
			// fail; the error dialog must name the file.
			UIHelper.SelectItem(Get<ComboBox>("m_winTranslateEditor", "m_winSource.m_winSource"), "file");
			Get<TextBox>("m_winTranslateEditor", "m_winSource.m_winPath").Text = Path.Combine(m_strDir, "missing.xsl");
			Select(objJob);
			aDialogs = Answer(DialogResult.OK, () => Click(Field(m_winScreen, "m_winJobEditor"), "m_btnTest_Click"));
			Assert.DoesNotContain(aDialogs, s => s.Contains("Job was run successfully!"));
			Assert.Contains(aDialogs, s => s.Contains("missing.xsl"));
		}

		private static string XmlDocToString(string strFile)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(strFile);
			// Returns only the root element's markup, so any XML declaration in the output does
			// not affect the comparison.
			return xmlDoc.DocumentElement.OuterXml;
		}

		[Fact]
		public void WebServiceEditorReadsTheWsdlAndTheJobCallsTheMethod()
		{
			const string EDITOR = "m_winWebServiceEditor";
			string strOut = Path.Combine(m_strDir, "out");
			Directory.CreateDirectory(strOut);
			Job objJob = (Job)Create(Node("Jobs"), "m_menuItemJobCreate_Click");
			WebServiceStep objStep = (WebServiceStep)Create(objJob, "m_menuitemNewStepWebService_Click");
			Get<TextBox>(EDITOR, "m_winPath").Text = "http://127.0.0.1:18081/Echo.asmx";
			// Load reads the service description from the typed URL, so a service offering Echo
			// and Add must be listening there.
			Click(Field(m_winScreen, EDITOR), "m_btnLoad_Click");
			ComboBox winMethods = Get<ComboBox>(EDITOR, "m_winFunction");
			// UIChoiceId maps each item to its id, and empty ids are dropped, leaving the
			// service's two methods in order.
			Assert.Equal(new[] { "Echo", "Add" }, winMethods.Items.Cast<object>().Select(UIChoiceId).Where(s => s != ""));
			UIHelper.SelectItem(winMethods, "Add");
			// Choosing Add fills the step's Params from the description with two int parameters, a
			// and b.
			Assert.Equal("a:int,b:int", string.Join(",", objStep.Params.Select(p => p.Name + ":" + p.Type)));
			objStep.Params[0].Value = "2";
			objStep.Params[1].Value = "3";
			Create(objJob, "m_menuitemNewStepDrop_Click");
			Get<TextBox>("m_winDropEditor", "m_winDestination").Text = strOut;
			Get<TextBox>("m_winDropEditor", "m_winFileName").Text = "sum.txt";
			// With UseInputFileName off, the drop writes to sum.txt instead of the input's name.
			Get<CheckBox>("m_winDropEditor", "m_winUseInputFileName").Checked = false;
			Select(objJob);

			XmlNode xmlStep = Save().SelectSingleNode("//Step[@action='websvc']");
			// The saved step holds the chosen method, a version of 12 and the service's target
			// namespace.
			Assert.Equal("Add|12|http://tempuri.org/", xmlStep["Function"].InnerText + "|" + xmlStep["Version"].InnerText + "|" + xmlStep["TargetNameSpace"].InnerText);
			List<string> aDialogs = Answer(DialogResult.OK, () => Click(Field(m_winScreen, "m_winJobEditor"), "m_btnTest_Click"));
			Assert.Contains(aDialogs, s => s.Contains("Job was run successfully!"));
			// The run calls Add with 2 and 3, and the drop writes the result, 5.
			Assert.Equal("5", File.ReadAllText(Path.Combine(strOut, "sum.txt")).Trim());
		}

		private static string UIChoiceId(object objItem)
		{
			// Returns the id that Choice gives a combo item, which may be empty.
			return ObbeRa.Common.Choice.GetId(objItem);
		}
	}
}
