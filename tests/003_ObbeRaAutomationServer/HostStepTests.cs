/*
 * Exercises the job steps that reach other servers: SMTP, FTP, an ODBC database, a message queue
 * host and a web host, each expected on a fixed loopback port. Load builds a config, constructs a
 * Dispatcher over a capturing log and then a DispatchLoader over the XML. Run gives each input to
 * a fresh Tester and returns the collected error text. Results are read from the hosts' shared
 * folders under HOSTS, from local drop folders, or from the log. The Dispatcher collection keeps
 * these tests from running in parallel with others that replace the same dispatcher state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using ObbeRa.AutomationServer;
using ObbeRa.Common;
using Xunit;

namespace ObbeRa.Tests.AutomationServer
{
	/// <summary>
	/// The steps that talk to other servers, against the hosts tests/hosts starts on 127.0.0.1
	/// (tests/run starts them first): each job run as the console's Test button runs it, on two
	/// items and once with a mistake its code checks for, its result read from the host.
	/// </summary>
	[Collection("Dispatcher")]
	public class HostStepTests : IDisposable
	{
		#region Helpers
		/// <summary>
		/// Folder shared with the hosts: the FTP root is ftproot under it, and delivered mail lands
		/// in maildir/new. The tests read both directly from disk.
		/// </summary>
		private const string HOSTS = "/tmp/obbera-hosts/";
		private const string WEB = "http://127.0.0.1:18081/";
		/// <summary>
		/// A new value for each test instance. It goes into mail subjects and names this test's FTP
		/// folder, so files left by other runs are ignored.
		/// </summary>
		private readonly string m_strTag = Guid.NewGuid().ToString("N");
		private readonly string m_strLocal = Path.Combine(Path.GetTempPath(), "obbera004_" + Guid.NewGuid().ToString("N"));
		private readonly Log m_objLog = new Log();

		/// <summary>
		/// Removes the local drop folders and this test's FTP folder; failures are swallowed so
		/// cleanup cannot mask the result. Mails stay in the maildir, and Mails filters them by tag
		/// instead.
		/// </summary>
		public void Dispose()
		{
			foreach (string strDir in new string[] { m_strLocal, HOSTS + "ftproot/" + m_strTag })
				try { Directory.Delete(strDir, true); } catch (Exception) { }
		}

		/// <summary>
		/// Fails at once, naming the missing host, when nothing accepts a TCP connection on the
		/// port, rather than letting a step fail later with an unrelated error.
		/// </summary>
		private static void Need(int iPort, string strHost)
		{
			try { using (TcpClient objClient = new TcpClient()) objClient.Connect("127.0.0.1", iPort); }
			catch (SocketException) { throw new Exception(strHost + " is not running on 127.0.0.1:" + iPort + "; start it with tests/hosts (tests/run does)"); }
		}

		/// <summary>
		/// Creates the folder on every call and ends the path with a slash, because callers append
		/// file names straight onto it.
		/// </summary>
		private string Local(string strName)
		{
			string strDir = Path.Combine(m_strLocal, strName) + "/";
			Directory.CreateDirectory(strDir);
			return strDir;
		}

		/// <summary>
		/// n becomes the last GUID group, zero-padded to 12 digits (7 gives 000000000007), so Job
		/// and Run must be given the same n.
		/// </summary>
		private static string Id(int n) { return "00000000-0000-0000-0000-" + n.ToString("D12"); }

		/// <summary>
		/// strAttributes goes unescaped into the start tag, for example an errorjob attribute.
		/// </summary>
		private static string Job(int n, string strSteps, string strAttributes = "")
		{
			return "<Job id=\"" + Id(n) + "\" name=\"J" + n + "\" " + strAttributes + ">" + strSteps + "</Job>";
		}

		/// <summary>
		/// With insert_index, a second drop of get.xml is written as get1.xml;
		/// WebJobGetsPostsAndCallsSoap11And12 reads both names.
		/// </summary>
		private string Drop(string strDir, string strName)
		{
			return "<Step action=\"drop\"><Destination>" + Local(strDir) + "</Destination><FileName>" + strName + "</FileName><IfExists>insert_index</IfExists></Step>";
		}

		/// <summary>
		/// Every mail step uses the EmailServer id smtp, which Load declares.
		/// </summary>
		private static string Mail(string strAction, string strMore)
		{
			return "<Step action=\"" + strAction + "\"><mailserver>smtp</mailserver>" + strMore + "</Step>";
		}

		/// <summary>
		/// Loads the config with an event log, as the service's dispatcher does.
		/// </summary>
		private void Load(string strJobs, string strRest = "")
		{
			// The connection string and FTP password are passed through Crypto.Encrypt because the
			// loader reads them in that form.
			XmlDocument xmlConfig = new XmlDocument();
			xmlConfig.LoadXml("<ObbeRaAutomation><Databases><Database id=\"pg\"><ConnectionString>"
				+ Crypto.Encrypt("Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=15432;Database=obbera;Uid=obbera;Pwd=obbera;")
				+ "</ConnectionString><ConnectionType>ODBC</ConnectionType></Database></Databases>"
				+ "<EmailServers><EmailServer id=\"smtp\"><mailserver_address>127.0.0.1</mailserver_address><mailserver_login>obbera</mailserver_login></EmailServer></EmailServers>"
				+ "<FtpServers><FtpServer id=\"ftp1\"><ftpserver_address>ftp://127.0.0.1:2121</ftpserver_address><ftpserver_login>ftpuser</ftpserver_login><ftpserver_password>"
				+ Crypto.Encrypt("ftppass") + "</ftpserver_password></FtpServer></FtpServers>" + strRest + "<Jobs>" + strJobs + "</Jobs></ObbeRaAutomation>");
			// Order matters. The Dispatcher is built over the capturing log first, then
			// DispatchLoader fills it from the XML. Both objects are discarded, since the later
			// steps reach them through static state such as DispatchLoader.LoadJob.
			new Dispatcher(m_objLog);
			new DispatchLoader(xmlConfig);
		}

		/// <summary>
		/// Runs job n once per input (the input is its first content); the error chain of each run,
		/// "" when it succeeded.
		/// </summary>
		private static List<string> Run(int n, params object[] aInputs)
		{
			// The job is loaded once and shared. Each input gets its own Tester, run in turn, so
			// each list entry is "" for a success or that run's error chain.
			Job objJob = DispatchLoader.LoadJob(new Guid(Id(n)));
			return aInputs.Select(objInput =>
			{
				Tester objRunner = new Tester(objJob, objInput);
				objRunner.Do();
				return objRunner.Errors.ToString();
			}).ToList();
		}

		/// <summary>
		/// A runner that records error messages as text. Its contexts forward their errors here
		/// too, so an error raised inside a step is still collected.
		/// </summary>
		private class Tester : JobRunner
		{
			public readonly StringBuilder Errors = new StringBuilder();
			public Tester(Job objJob, object objInput) : base(objJob, objInput, 0) { }
			/// <summary>
			/// Walks to the innermost exception so that a wrapping job-failure message does not
			/// hide the root message the tests look for. Each message is followed by a newline,
			/// outermost first.
			/// </summary>
			public override void HandleError(Exception ex) { for (; ex != null; ex = ex.InnerException) Errors.Append(ex.Message + "\n"); }
			protected override JobContext CreateContext(IJob objJob, int i) { return new TestContext(objJob, this, i); }
		}

		private class TestContext : JobContext
		{
			private readonly JobRunner m_objRunner;
			public TestContext(IJob objJob, JobRunner objRunner, int i) : base(objJob, objRunner, i) { m_objRunner = objRunner; }
			public override void HandleError(Exception ex) { m_objRunner.HandleError(ex); }
		}

		private class Log : IEventLog
		{
			public readonly StringBuilder Text = new StringBuilder();
			/// <summary>
			/// Locked because monitors and steps may log from other threads; the entry type is
			/// dropped and only the text is kept.
			/// </summary>
			public void WriteEntry(string strMessage, EventLogEntryType eType) { lock (Text) Text.Append(strMessage + "\n"); }
		}

		/// <summary>
		/// Polls every 100 ms, with 15 s by default, and checks once more after the deadline.
		/// </summary>
		private static bool WaitFor(Func<bool> fnDone, int iSeconds = 15)
		{
			for (DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds); DateTime.Now < dtEnd; System.Threading.Thread.Sleep(100))
				if (fnDone())
					return true;
			return fnDone();
		}

		/// <summary>
		/// The mails in the maildir that hold this test's tag, with their base64 parts decoded.
		/// </summary>
		private List<string> Mails(int iCount)
		{
			// The tag is matched against the raw mail before decoding, so it must appear in a
			// plain header such as the subject, not only in a base64 body.
			Func<List<string>> fnFind = () => Directory.GetFiles(HOSTS + "maildir/new").Select(File.ReadAllText).Where(s => s.Contains(m_strTag)).Select(Decode).ToList();
			// Waits until at least iCount tagged mails exist; Mails(0) returns at once with
			// whatever is there.
			Assert.True(WaitFor(() => fnFind().Count >= iCount), "Mail not delivered. Event log:\n" + m_objLog.Text);
			return fnFind();
		}

		private static string Decode(string strMail)
		{
			// For each base64 transfer-encoding header, the method skips to the blank line that
			// ends the part headers. It joins the following lines up to the next blank line and
			// appends their UTF-8 decoding to the full original text. Assertions can then search
			// headers and decoded bodies together.
			string[] aLines = strMail.Replace("\r", "").Split('\n');
			StringBuilder sb = new StringBuilder(strMail);
			for (int i = 0; i < aLines.Length; i++)
			{
				if (!aLines[i].ToLower().StartsWith("content-transfer-encoding: base64"))
					continue;
				while (i < aLines.Length && aLines[i] != "") i++;
				// The skip loop above stops on the blank line, and the pre-increment in the next
				// loop starts at the first body line.
				StringBuilder sbPart = new StringBuilder();
				while (++i < aLines.Length && aLines[i] != "") sbPart.Append(aLines[i]);
				sb.Append("\n" + Encoding.UTF8.GetString(Convert.FromBase64String(sbPart.ToString())));
			}
			return sb.ToString();
		}
		#endregion

		#region Jobs
		[Fact]
		public void EmailJobMailsEachItemWithItsAttachment()
		{
			Need(25, "SMTP");
			// Jobs 1 and 2 share recipients, subject, attachment flag and input content; they
			// differ only in the empty sender of job 2, which is expected to be rejected.
			string strMore = "<recipients>a@obbera.test;b@obbera.test</recipients><subject>Report " + m_strTag + "</subject><attachment>1</attachment><ContentSource>input</ContentSource>";
			Load(Job(1, Mail("email", "<sender>robot@obbera.test</sender>" + strMore)) + Job(2, Mail("email", "<sender></sender>" + strMore)));

			// The plain-text input and the HTML input each give one successful run; later
			// assertions expect the mail's content type to follow the input.
			Assert.Equal(new[] { "", "" }, Run(1, "first item", "<html><body>second item</body></html>"));
			Assert.Contains("Invalid sender address", Run(2, "no sender")[0]);

			List<string> aMails = Mails(2);
			// Exactly two tagged mails show that the run with no sender sent nothing.
			Assert.Equal(2, aMails.Count);
			Assert.All(aMails, s => Assert.Contains("To: a@obbera.test, b@obbera.test", s));
			Assert.All(aMails, s => Assert.Contains("filename=Attachment.file", s));
			Assert.Single(aMails, s => s.Contains("text/plain") && s.Contains("first item"));
			Assert.Single(aMails, s => s.Contains("text/html") && s.Contains("<body>second item</body>"));
		}

		[Fact]
		public void MultiEmailJobMailsEachNodeThatHasAnAddress()
		{
			Need(25, "SMTP");
			Load(Job(1, Mail("multiemail", "<email_xpath>//Person</email_xpath><sender type=\"xpath\">From</sender><recipients type=\"xpath\">To</recipients>"
				+ "<subject type=\"xpath\">Subject</subject><ContentSource>xpath</ContentSource><ContentPath>Body</ContentPath>")));
			XmlDocument xmlPeople = new XmlDocument();
			xmlPeople.LoadXml("<People><Person><From>a@obbera.test</From><To>b@obbera.test</To><Subject>B " + m_strTag + "</Subject><Body>Hello B</Body></Person>"
				+ "<Person><From>a@obbera.test</From><To>c@obbera.test</To><Subject>C " + m_strTag + "</Subject><Body>Hello C</Body></Person>"
				+ "<Person><From>a@obbera.test</From><Subject>none " + m_strTag + "</Subject><Body>no address</Body></Person></People>");

			// The third Person has no To node; the run still succeeds, and no mail is expected for
			// it.
			Assert.Equal("", Run(1, xmlPeople)[0]);

			Mails(2);
			// After two mails arrive, the pause gives a late third mail time to land, so the count
			// of two below can catch it.
			System.Threading.Thread.Sleep(500);
			List<string> aMails = Mails(0);
			Assert.Equal(2, aMails.Count);
			Assert.Single(aMails, s => s.Contains("To: b@obbera.test") && s.Contains("Subject: B ") && s.Contains("Hello B"));
			Assert.Single(aMails, s => s.Contains("To: c@obbera.test") && s.Contains("Subject: C ") && s.Contains("Hello C"));
		}

		[Fact]
		public void ErrorJobMailsTheExceptionReport()
		{
			Need(25, "SMTP");
			// Job 1 names job 2 as its error job, and its sql step refers to a database id that is
			// not configured, so it fails.
			Load(Job(1, "<Step action=\"sql\"><database>nosuchdb</database><Content>SELECT 1</Content></Step>", "errorjob=\"" + Id(2) + "\"")
				+ Job(2, Mail("exceptionemail", "<sender>robot@obbera.test</sender><recipients>ops@obbera.test</recipients><subject>Failed " + m_strTag + "</subject>")));

			// Run directly with a plain string, the exceptionemail job reports no error. The
			// Single below then requires that only the error-job run produced a tagged mail.
			Assert.Equal("", Run(2, "no exception in the content")[0]);
			// An object array holding one null passes a single null input instead of a null params
			// array.
			Assert.Contains("nosuchdb", Run(1, new object[] { null })[0]);

			string strMail = Mails(1).Single();
			Assert.Contains("text/html", strMail);
			Assert.Contains("Exception thrown in job \"J1\"", strMail);
			Assert.Contains("J1 job failed!", strMail);
		}

		[Fact]
		public void FtpJobsMoveAndDeleteFilesOnTheServer()
		{
			Need(2121, "FTP");
			// Files are written straight into the FTP root on disk, under this test's tag folder.
			string strRoot = HOSTS + "ftproot/" + m_strTag + "/";
			foreach (string strFile in new[] { "in/one.xml", "in/two.xml", "trash/a.tmp", "trash/b.log", "trash/sub/c.txt" })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(strRoot + strFile));
				File.WriteAllText(strRoot + strFile, "<" + Path.GetFileNameWithoutExtension(strFile) + "/>");
			}
			// {0} is the server id and {1} the subfolder. Delete 1 removes picked files from the
			// server, and the semaphore folder is local.
			string strPickup = "<Step action=\"ftppickup\"><Server>{0}</Server><Folder>" + m_strTag + "/{1}</Folder><SemaphorePath>" + Local("sem") + "</SemaphorePath><Delete>1</Delete></Step>";
			// Job 1 moves in to out and keeps the names. Job 2 deletes trash with its subfolders.
			// Job 3 names a server id that Load does not declare.
			Load(Job(1, string.Format(strPickup, "ftp1", "in") + "<Step action=\"ftpdrop\"><Server>ftp1</Server><Folder>" + m_strTag + "/out</Folder><UseInputFileName>1</UseInputFileName><IfExists>overwrite</IfExists></Step>")
				+ Job(2, "<Step action=\"ftpdelete\" SubFolders=\"1\" DeleteFolders=\"1\"><Server>ftp1</Server><Folder>" + m_strTag + "/trash</Folder></Step>")
				+ Job(3, string.Format(strPickup, "nosuch", "out") + Drop("got", "x.xml")));
			// The out folder must exist before job 1 drops into it.
			Directory.CreateDirectory(strRoot + "out");

			Assert.Equal("", Run(1, new object[] { null })[0]);
			Assert.Equal("", Run(2, new object[] { null })[0]);
			// Job 3, with the undeclared server, still reports no error; the empty got folder
			// below shows it dropped nothing.
			Assert.Equal("", Run(3, new object[] { null })[0]);

			Assert.Equal("<one/>", File.ReadAllText(strRoot + "out/one.xml"));
			Assert.Equal("<two/>", File.ReadAllText(strRoot + "out/two.xml"));
			// Removals on the server and of the semaphores can lag behind the run, so the test
			// polls until in, the top of trash and the semaphore folder are all empty.
			Assert.True(WaitFor(() => Directory.GetFiles(strRoot + "in").Length + Directory.GetFiles(strRoot + "trash").Length + Directory.GetFiles(Local("sem")).Length == 0));
			Assert.True(WaitFor(() => !Directory.Exists(strRoot + "trash/sub")), "Event log:\n" + m_objLog.Text);
			Assert.Empty(Directory.GetFiles(Local("got")));
		}

		[Fact]
		public void StepsAfterFtpPickupReadEachFileFromTheServer()
		{
			Need(2121, "FTP");
			Need(25, "SMTP");
			string strRoot = HOSTS + "ftproot/" + m_strTag + "/";
			Directory.CreateDirectory(strRoot + "in");
			Directory.CreateDirectory(strRoot + "mail");
			File.WriteAllText(strRoot + "in/a.xml", "<r v=\"A\"/>");
			File.WriteAllText(strRoot + "in/b.xml", "<r v=\"B\"/>");
			File.WriteAllText(strRoot + "mail/c.txt", "attached " + m_strTag);
			string strPickup = "<Step action=\"ftppickup\"><Server>ftp1</Server><Folder>" + m_strTag + "/{0}</Folder><SemaphorePath>" + Local("sem") + "</SemaphorePath><Delete>1</Delete></Step>";
			Load(Job(1, string.Format(strPickup, "in") + "<Step action=\"translate\"><Content><![CDATA[<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">"
				+ "<xsl:output omit-xml-declaration=\"yes\"/><xsl:template match=\"/\"><T><xsl:value-of select=\"/*/@v\"/></T></xsl:template></xsl:stylesheet>]]></Content></Step>" + Drop("out", "t.xml"))
				+ Job(2, string.Format(strPickup, "mail") + Mail("email", "<sender>robot@obbera.test</sender><recipients>a@obbera.test</recipients><subject>Ftp " + m_strTag + "</subject><attachment>1</attachment><ContentSource>enter</ContentSource><Content>see attached</Content>")));

			// Both jobs run once with a null input; their pickup step supplies the files.
			Assert.Equal(new[] { "", "" }, new[] { Run(1, new object[] { null })[0], Run(2, new object[] { null })[0] });

			// Each picked file is translated on its own, and insert_index names the outputs t.xml
			// and t1.xml. Sorting by text removes any dependence on pickup order.
			Assert.Equal(new[] { "<T>A</T>", "<T>B</T>" }, Directory.GetFiles(Local("out")).Select(File.ReadAllText).OrderBy(s => s));
			string strMail = Mails(1).Single();
			// The attachment is the picked FTP file under its own name, while the body is the
			// entered content.
			Assert.Contains("filename=c.txt", strMail);
			Assert.Contains("attached " + m_strTag, strMail);
		}

		[Fact]
		public void SqlJobReadsRowsOverOdbc()
		{
			Need(15432, "PostgreSQL");
			// Content holds the query; job 2 passes an empty query, which is expected to fail with
			// "Invalid SQL".
			string strSql = "<Step action=\"sql\"><database>pg</database><ContentSource>enter</ContentSource><Content>{0}</Content></Step>";
			Load(Job(1, string.Format(strSql, "SELECT id, customer FROM orders WHERE id IN (1, 2) ORDER BY id") + Drop("out", "orders.xml"))
				+ Job(2, string.Format(strSql, "")));

			Assert.Equal("", Run(1, new object[] { null })[0]);
			Assert.Contains("Invalid SQL", Run(2, new object[] { null })[0]);

			XmlDocument xmlRows = new XmlDocument();
			xmlRows.Load(Local("out") + "orders.xml");
			// Rows appear as Record1 elements under Document, and the customer column becomes a
			// child element; ORDER BY id fixes their order.
			Assert.Equal(new[] { "Alice", "Bob" }, xmlRows.SelectNodes("/Document/Record1/customer").Cast<XmlNode>().Select(x => x.InnerText));
		}

		[Fact]
		public void QueueMonitorRunsTheJobOncePerMessage()
		{
			Need(5672, "RabbitMQ");
			// A private-queue style name made unique by the tag, shared by the sending step and
			// the monitor.
			string strQueue = @".\private$\obbera_" + m_strTag;
			Load(Job(1, "<Step action=\"msmq\"><QueueName>" + strQueue + "</QueueName></Step>") + Job(2, Drop("mq", "order.xml")),
				"<Monitors><Monitor active=\"1\" job=\"" + Id(2) + "\"><QueueName>" + strQueue + "</QueueName></Monitor></Monitors>");

			// All four sends succeed, including the non-XML and the empty message. Only the two
			// Order messages are expected to reach job 2, and the non-XML one is expected to be
			// logged as an error.
			Assert.Equal(new[] { "", "", "", "" }, Run(1, "not xml", "<Order id=\"1\"/>", "", "<Order id=\"2\"/>"));
			// OnStart starts the monitors. OnStop sits in finally so they stop even when the wait
			// fails.
			Dispatcher.Instance.OnStart();
			try
			{
				Assert.True(WaitFor(() => Directory.GetFiles(Local("mq")).Length >= 2), m_objLog.Text.ToString());
			}
			finally
			{
				Dispatcher.Instance.OnStop();
			}

			string[] aFiles = Directory.GetFiles(Local("mq")).OrderBy(s => s).Select(File.ReadAllText).ToArray();
			// After an ordinal sort, order.xml comes before order1.xml, so the first message sent
			// is the first dropped. The space before /> shows the XML was written out again.
			Assert.Equal(new[] { "<Order id=\"1\" />", "<Order id=\"2\" />" }, aFiles);
			Assert.Contains("Error loading message as xml", m_objLog.Text.ToString());
		}

		[Fact]
		public void WebJobGetsPostsAndCallsSoap11And12()
		{
			Need(18081, "nginx");
			// {0} is the SOAP version, 11 or 12. The value's & and < > are escaped for the config,
			// and the echo returns them entity-encoded.
			string strSoap = "<Step action=\"websvc\"><Path>" + WEB + "Echo.asmx</Path><Function>Echo</Function><TargetNameSpace>http://tempuri.org/</TargetNameSpace><Version>{0}</Version>"
				+ "<Param><Name>text</Name><Value>v{0} &amp;&lt;w&gt;</Value></Param></Step>";
			// Job 1 runs a GET with who taken from the input and q holding reserved and non-ASCII
			// characters, a form POST, and SOAP 1.1 and 1.2 calls, each followed by a drop. Job 2
			// requests a page the host does not have.
			Load(Job(1, "<Step action=\"getweb\"><url>" + WEB + "Page.ashx</url><Param><Name>who</Name><ValueType>Input</ValueType></Param><Param><Name>q</Name><Value>A &amp; B=1+\u00fc%</Value></Param></Step>" + Drop("web", "get.xml")
				+ "<Step action=\"postweb\"><url>" + WEB + "Page.ashx</url><PostForm>1</PostForm><Param><Name>customer</Name><Value>Alice</Value></Param><Param><Name>note</Name><Value>A &amp; B=1+\u00fc%</Value></Param></Step>" + Drop("web", "post.xml")
				+ string.Format(strSoap, "11") + Drop("web", "soap11.txt") + string.Format(strSoap, "12") + Drop("web", "soap12.txt"))
				+ Job(2, "<Step action=\"getweb\"><url>" + WEB + "Missing.ashx</url></Step>"));

			// The first input's drops keep their plain names; the second input's drops get index
			// 1, for example get1.xml and soap111.txt.
			Assert.Equal(new[] { "", "" }, Run(1, "one", "two"));
			Assert.Contains("404", Run(2, new object[] { null })[0]);

			Func<string, string> fnRead = s => File.ReadAllText(Local("web") + s);
			// values are sent encoded, so reserved characters stay in their value
			Assert.Contains("method=\"GET\" query=\"?who=one&amp;q=A%20%26%20B%3D1%2B%C3%BC%25\"", fnRead("get.xml"));
			Assert.Contains("method=\"GET\" query=\"?who=two&amp;q=A%20%26%20B%3D1%2B%C3%BC%25\"", fnRead("get1.xml"));
			// The form body uses + for spaces, as form encoding does, while the value's own & = +
			// % stay percent-encoded.
			Assert.Contains("<Body>customer=Alice&amp;note=A+%26+B%3D1%2B%C3%BC%25</Body>", fnRead("post1.xml"));
			// The file keeps the echoed text entity-encoded, so it is decoded before comparing.
			Assert.Equal("echo:v11 &<w>", System.Net.WebUtility.HtmlDecode(fnRead("soap111.txt")));
			Assert.Equal("echo:v12 &<w>", System.Net.WebUtility.HtmlDecode(fnRead("soap121.txt")));
		}
		#endregion

		#region Rules
		/// <summary>
		/// Mono keeps two connections a host: a reply left open stalls the third call until timeout.
		/// </summary>
		[Fact]
		public void WebStepsCloseEveryReplySoCallsToOneHostGoOn()
		{
			Need(18081, "nginx");
			// A 202 status makes the GET and POST steps fail with that status named. The SOAP job
			// ignores its return value and so succeeds.
			Load(Job(1, "<Step action=\"getweb\"><url>" + WEB + "Page.ashx?status=202</url></Step>")
				+ Job(2, "<Step action=\"postweb\"><url>" + WEB + "Page.ashx?status=202</url><PostForm>1</PostForm></Step>")
				+ Job(3, "<Step action=\"websvc\"><Path>" + WEB + "Echo.asmx</Path><Function>Echo</Function><TargetNameSpace>http://tempuri.org/</TargetNameSpace><IgnoreReturnValue>1</IgnoreReturnValue></Step>"));

			// Each job runs three times against the same host. The whole sequence must finish
			// within 30 s, which a reply left open would exceed by stalling the third call.
			Stopwatch objWatch = Stopwatch.StartNew();
			Assert.All(Run(1, null, null, null), s => Assert.Contains("GET failed. Received HTTP Accepted", s));
			Assert.All(Run(2, null, null, null), s => Assert.Contains("POST failed. Received HTTP Accepted", s));
			// Three null inputs: the params array holds three nulls here, unlike a single null
			// argument.
			Assert.Equal(new[] { "", "", "" }, Run(3, null, null, null));
			Assert.InRange(objWatch.Elapsed.TotalSeconds, 0, 30);
		}

		[Fact]
		public void PostwebSendsXmlContentAsItsMarkup()
		{
			Need(18081, "nginx");
			Load(Job(1, "<Step action=\"postweb\"><url>" + WEB + "Page.ashx</url></Step>" + Drop("web", "reply.xml")));
			XmlDocument xmlOrder = new XmlDocument();
			xmlOrder.LoadXml("<Order id=\"7\"/>");

			// An XmlDocument input is posted as its markup. The reply's Body shows it escaped and
			// written out again, with a space before />.
			Assert.Equal("", Run(1, xmlOrder)[0]);

			Assert.Contains("<Body>&lt;Order id=&quot;7&quot; /&gt;</Body>", File.ReadAllText(Local("web") + "reply.xml"));
		}
		#endregion
	}
}
