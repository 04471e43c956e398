/*
 * Runs each local job step of the engine in process and checks what it leaves on disk or in the
 * event log, with no other hosts needed. Fixture holds the methods that function steps call.
 * ServerTests builds configs as XML strings and loads them, either with Dispatcher(xmlConfig)
 * alone or with a capturing Log followed by DispatchLoader. It runs jobs through Tester, whose
 * Messages gathers every error the runner or its contexts report. Tests share the Dispatcher
 * collection because each load replaces process-wide dispatcher state. Each test instance works
 * under its own temp folder, removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using ObbeRa.AutomationServer;
using ObbeRa.Common;
using Xunit;

namespace ObbeRa.Tests.AutomationServer
{
	/// <summary>
	/// Target of the function steps below (Function "Upper-System.String", "Nap-System.Int32").
	/// </summary>
	public static class Fixture
	{
		/// <summary>
		/// A null argument becomes "", so the step yields an empty string instead of throwing.
		/// </summary>
		public static string Upper(string text) { return (text ?? "").ToUpperInvariant(); }
		/// <summary>
		/// Blocks the step for ms milliseconds; TimeoutStopsTheJobAndReportsIt passes 30000 to
		/// outlast a 1 s timeout.
		/// </summary>
		public static string Nap(int ms) { System.Threading.Thread.Sleep(ms); return "woke"; }

		/// <summary>
		/// Loads "FixtureAlias", which only a resolver of its own knows, as another part of the process would.
		/// </summary>
		public static string Alias(string text)
		{
			// Answers only names that start with FixtureAlias, returning this assembly, and
			// returns null otherwise so other resolvers get their turn. On failure the exception
			// type name is returned, so the drop records what happened. The handler is removed in
			// finally.
			ResolveEventHandler fnResolve = (s, e) => e.Name.StartsWith("FixtureAlias") ? typeof(Fixture).Assembly : null;
			AppDomain.CurrentDomain.AssemblyResolve += fnResolve;
			try { return Assembly.Load("FixtureAlias").GetName().Name; }
			catch (Exception ex) { return ex.GetType().Name; }
			finally { AppDomain.CurrentDomain.AssemblyResolve -= fnResolve; }
		}
	}

	/// <summary>
	/// Each job of the engine, run as the console's Test button runs it (Dispatcher over the
	/// config, DispatchLoader.LoadJob, a JobRunner), then the rules the jobs rest on.
	/// </summary>
	[Collection("Dispatcher")]
	public class ServerTests : IDisposable
	{
		#region Helpers
		private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "obbera003_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			try { Directory.Delete(m_strRoot, true); } catch (Exception) { }
		}

		/// <summary>
		/// Creates the folder on each call; a name such as old/sub makes nested folders.
		/// </summary>
		private string Dir(string strName)
		{
			string strDir = Path.Combine(m_strRoot, strName);
			Directory.CreateDirectory(strDir);
			return strDir;
		}

		/// <summary>
		/// Returns the full path so callers can set timestamps or later check that the file is
		/// gone.
		/// </summary>
		private string Put(string strDir, string strName, string strText)
		{
			string strPath = Path.Combine(Dir(strDir), strName);
			File.WriteAllText(strPath, strText);
			return strPath;
		}

		private string Read(string strDir, string strName)
		{
			string strPath = Path.Combine(m_strRoot, strDir, strName);
			// Returns null for a missing file, so tests can assert that a drop did not happen.
			return File.Exists(strPath) ? File.ReadAllText(strPath) : null;
		}

		private static string Id(int n) { return "00000000-0000-0000-0000-" + n.ToString("D12"); }

		private static string Job(int n, string strSteps, string strAttributes = "")
		{
			return "<Job id=\"" + Id(n) + "\" name=\"J" + n + "\" " + strAttributes + ">" + strSteps + "</Job>";
		}

		/// <summary>
		/// Delete 1 removes each picked file after the job, which the drain and pickup tests check.
		/// </summary>
		private string Pickup(string strDir, string strMore = "")
		{
			return "<Step action=\"pickup\"><Source>" + Dir(strDir) + "</Source><Delete>1</Delete>" + strMore + "</Step>";
		}

		/// <summary>
		/// strMore chooses the naming: FileName or UseInputFileName, Extension, PrependDot and
		/// IfExists.
		/// </summary>
		private string Drop(string strDir, string strMore)
		{
			return "<Step action=\"drop\"><Destination>" + Dir(strDir) + "</Destination>" + strMore + "</Step>";
		}

		/// <summary>
		/// Points the step at this assembly's Fixture. The function name carries its parameter
		/// type, as in Upper-System.String. The parameter name follows the type: int gives ms for
		/// Nap, and anything else gives text.
		/// </summary>
		private static string Function(string strFunction, string strType, string strValue)
		{
			return "<Step action=\"function\"><Path>" + typeof(Fixture).Assembly.Location + "</Path><Class>" + typeof(Fixture).FullName
				+ "</Class><Function>" + strFunction + "</Function><Param><Name>" + (strType == "int" ? "ms" : "text") + "</Name><Type>" + strType
				+ "</Type><Value>" + strValue + "</Value><ValueType>Literal</ValueType></Param></Step>";
		}

		/// <summary>
		/// strRest comes before Jobs and carries Globals, Databases, servers, Schedules or
		/// Monitors.
		/// </summary>
		private static XmlDocument Config(string strJobs, string strRest = "")
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<ObbeRaAutomation>" + strRest + "<Jobs>" + strJobs + "</Jobs></ObbeRaAutomation>");
			return xmlDoc;
		}

		/// <summary>
		/// Polls every 50 ms, 10 s by default, and checks once more after the deadline.
		/// </summary>
		private static bool WaitFor(Func<bool> fnDone, int iSeconds = 10)
		{
			for (DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds); DateTime.Now < dtEnd; System.Threading.Thread.Sleep(50))
				if (fnDone())
					return true;
			return fnDone();
		}

		private class Log : IEventLog
		{
			private readonly List<string> m_aEntries = new List<string>();
			/// <summary>
			/// Entries are stored as type, colon, message, for example "Information: processed",
			/// and the tests match on that form.
			/// </summary>
			public void WriteEntry(string strMessage, EventLogEntryType eType) { lock (m_aEntries) m_aEntries.Add(eType + ": " + strMessage); }
			public string Text { get { lock (m_aEntries) return string.Join("\n", m_aEntries); } }
		}

		/// <summary>
		/// The console's JobTester: errors of the job end up on the runner.
		/// </summary>
		private class Tester : JobRunner
		{
			/// <summary>
			/// Whole exceptions are kept, and Messages uses ToString, so inner-exception text and
			/// stack traces can be searched.
			/// </summary>
			public readonly List<Exception> Errors = new List<Exception>();
			public Tester(Job objJob) : base(objJob, null, 0) { }
			public override void HandleError(Exception ex) { lock (Errors) Errors.Add(ex); }
			protected override JobContext CreateContext(IJob objJob, int iThreadIndex) { return new TestContext(objJob, this, iThreadIndex); }
			public string Messages { get { lock (Errors) return string.Join("\n", Errors.Select(ex => ex.ToString())); } }
		}

		private class TestContext : JobContext
		{
			private readonly JobRunner m_objRunner;
			public TestContext(IJob objJob, JobRunner objRunner, int i) : base(objJob, objRunner, i) { m_objRunner = objRunner; }
			/// <summary>
			/// Forwards context errors to the runner so that they all land in one list.
			/// </summary>
			public override void HandleError(Exception ex) { m_objRunner.HandleError(ex); }
		}

		/// <summary>
		/// Loads the config (with objLog, as the service's dispatcher does) and runs job n to its end.
		/// </summary>
		private static Tester Run(XmlDocument xmlConfig, int n, Log objLog = null)
		{
			// Without a log, Dispatcher(xmlConfig) loads the config by itself. With a log, the
			// Dispatcher is built over it first and then DispatchLoader reads the config, so
			// loader messages reach objLog.
			if (objLog == null)
				new Dispatcher(xmlConfig);
			else
			{
				new Dispatcher(objLog);
				new DispatchLoader(xmlConfig);
			}
			// Loads the job from the freshly loaded config and runs it on the calling thread.
			Tester objRunner = new Tester(DispatchLoader.LoadJob(new Guid(Id(n))));
			objRunner.Do();
			return objRunner;
		}
		#endregion

		#region Jobs
		[Fact]
		public void LoaderReadsEveryPartAndSkipsBadEntries()
		{
			string strSteps = "<Step action=\"null\"/>";
			// The config includes an unknown step action, a duplicate Global id, a connection
			// string that is not base64, and encrypted passwords. It also has three schedules: an
			// active continuous one, an inactive one and one naming an id with no job.
			XmlDocument xmlConfig = Config(Job(1, strSteps) + Job(2, "<Step action=\"bogus\"/>"),
				"<Globals><Global id=\"Who\">alice</Global><Global id=\"Who\">bob</Global></Globals>"
				+ "<Databases><Database id=\"pg\"><ConnectionString>" + Crypto.Encrypt("Driver={X};Pwd=p;") + "</ConnectionString><ConnectionType>ODBC</ConnectionType></Database>"
				+ "<Database id=\"bad\"><ConnectionString>not base64!</ConnectionString></Database></Databases>"
				+ "<EmailServers><EmailServer id=\"smtp\"><mailserver_address>127.0.0.1</mailserver_address><mailserver_login>u</mailserver_login><mailserver_password>" + Crypto.Encrypt("secret") + "</mailserver_password></EmailServer></EmailServers>"
				+ "<FtpServers><FtpServer id=\"ftp\"><ftpserver_address>ftp://127.0.0.1:2121</ftpserver_address><ftpserver_login>u</ftpserver_login><ftpserver_password>4xCHFFQ3IXaK2EjQRjKT7Q==</ftpserver_password></FtpServer></FtpServers>"
				+ "<Schedules><Schedule active=\"1\" job=\"" + Id(1) + "\" interval=\"0\" maxthreads=\"3\"/><Schedule active=\"0\" job=\"" + Id(1) + "\"/>"
				+ "<Schedule active=\"1\" job=\"" + Id(9) + "\"/></Schedules>");
			Log objLog = new Log();
			new Dispatcher(objLog);
			new DispatchLoader(xmlConfig);

			Dispatcher objDispatcher = Dispatcher.Instance;
			// Of the two Globals with the same id, the first is kept.
			Assert.Equal("alice", objDispatcher.Globals["Who"]);
			// The stored connection string comes back decrypted through ToString.
			Assert.Equal("Driver={X};Pwd=p;", objDispatcher.Databases["pg"].ToString());
			Assert.Equal("ODBC", objDispatcher.Databases["pg"].Type);
			// The database whose connection string cannot be decoded is skipped, not stored empty.
			Assert.False(objDispatcher.Databases.ContainsKey("bad"));
			Assert.Equal("secret", objDispatcher.MailServers["smtp"].Password);
			Assert.Equal("ftppass", objDispatcher.FtpServers["ftp"].Password);
			Assert.True(objDispatcher.Jobs.ContainsKey(Id(1)));
			// A job with an invalid step is left out entirely and is reported below.
			Assert.False(objDispatcher.Jobs.ContainsKey(Id(2)));
			Assert.Contains("Invalid action specified for a step [bogus]", objLog.Text);
			Assert.Contains("No job specified for schedule!", objLog.Text);
			// Only the active schedule with a loaded job is counted.
			Assert.Contains("1 schedules loaded.", objLog.Text);
			// the continuous schedule runs as 3 copies
			object objTasks = typeof(Dispatcher).GetField("m_aFirstTierTasks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objDispatcher);
			Assert.Equal(3, ((ObbeRa.Threading.TaskPool) objTasks).Count);
		}

		[Fact]
		public void ContinuousScheduleDrainsItsFolder()
		{
			// interval 0 makes the schedule continuous, every day is enabled, and maxthreads 2
			// runs two copies over the four files.
			XmlDocument xmlConfig = Config(Job(1, Pickup("in") + Drop("out", "<UseInputFileName>1</UseInputFileName><IfExists>overwrite</IfExists>")),
				"<Schedules><Schedule active=\"1\" job=\"" + Id(1) + "\" sun=\"1\" mon=\"1\" tue=\"1\" wed=\"1\" thu=\"1\" fri=\"1\" sat=\"1\" interval=\"0\" maxthreads=\"2\"/></Schedules>");
			for (int i = 0; i < 4; i++)
				Put("in", "f" + i + ".txt", "file " + i);
			new Dispatcher(new Log());
			new DispatchLoader(xmlConfig);
			Dispatcher.Instance.OnStart();
			try
			{
				// Waits until all four outputs have the right content, then until the in folder is
				// empty, since removal can lag.
				Assert.True(WaitFor(() => Enumerable.Range(0, 4).All(i => Read("out", "f" + i + ".txt") == "file " + i)));
				Assert.True(WaitFor(() => Directory.GetFiles(Dir("in")).Length == 0));
			}
			finally
			{
				// Stops the continuous tasks even when an assertion fails.
				Dispatcher.Instance.OnStop();
			}
		}

		[Fact]
		public void ClockScheduleRunsOnGridPointsOfNamedDays()
		{
			Log objLog = new Log();
			// This run only installs a Dispatcher over objLog so that the eventlog steps of the
			// schedules below write there; the null job does nothing.
			Run(Config(Job(1, "<Step action=\"null\"/>")), 1, objLog);
			int iNow = (int) DateTime.Now.TimeOfDay.TotalMinutes;
			// Every day is set to 1 except today, which becomes {0} and is filled in for each
			// case.
			string strDays = string.Join(" ", new[] { "sun", "mon", "tue", "wed", "thu", "fri", "sat" }.Select(
				(d, i) => d + "=\"" + (i == (int) DateTime.Now.DayOfWeek ? "{0}" : "1") + "\""));
			Action<string, int, string> fnRun = (strToday, iStart, strText) =>
			{
				XmlDocument xmlSchedule = Config("", "<Schedule " + string.Format(strDays, strToday) + " interval=\"60\" start=\"" + iStart + "\"/>");
				// The Schedule is built straight from its node and given a job; Do checks the
				// current time once against a 60-minute grid that starts at the start minute.
				Schedule objSchedule = new Schedule(xmlSchedule.SelectSingleNode("//Schedule"), 0);
				objSchedule.Job = new Job(Config(Job(2, "<Step action=\"eventlog\"><Content>" + strText + "</Content></Step>")).SelectSingleNode("//Job"));
				objSchedule.Do();
			};
			// Today is disabled, so nothing runs even though now is a grid point.
			fnRun("0", iNow, "off day");
			// (iNow + 1433) % 1440 is 7 minutes before now, wrapping past midnight. For iNow 600
			// the start is 593, the points are 593, 653 and so on, and 600 is not one of them.
			fnRun("1", (iNow + 1433) % 1440, "between points");
			// A start equal to the current minute makes now a grid point.
			fnRun("1", iNow, "on time");

			// Polled because the job may run after Do returns; only the on-time entry may appear.
			Assert.True(WaitFor(() => objLog.Text.Contains("on time")), objLog.Text);
			Assert.DoesNotContain("off day", objLog.Text);
			Assert.DoesNotContain("between points", objLog.Text);
		}

		[Fact]
		public void PickupTranslateDropAndEventLog()
		{
			// FILENAME receives the picked file's name. AddVariable stores K and GetVariable reads
			// k, and the expected V of v shows that variable names are matched without case.
			string strXslt = "<![CDATA[<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:fx=\"urn:AutomationServerXSLTLibrary\" exclude-result-prefixes=\"fx\">"
				+ "<xsl:param name=\"FILENAME\" select=\"'none'\"/><xsl:template match=\"/\"><Processed file=\"{$FILENAME}\"><xsl:value-of select=\"fx:AddVariable('K', 'v')\"/>"
				+ "<C><xsl:value-of select=\"fx:ToUpper(string(//Customer))\"/></C><V><xsl:value-of select=\"fx:GetVariable('k')\"/></V></Processed></xsl:template></xsl:stylesheet>]]>";
			Log objLog = new Log();
			// order.xml is the only file expected to be picked: skip.tmp matches the filter but is
			// excluded, and .hidden.xml is expected to be left alone.
			string strOrder = Put("in", "order.xml", "<Order><Customer>bob</Customer></Order>");
			Put("in", "skip.tmp", "<x/>");
			Put("in", ".hidden.xml", "<x/>");

			// Filter lists patterns separated by semicolons, and Exclude then removes the .tmp
			// matches.
			Tester objRunner = Run(Config(Job(1, Pickup("in", "<Filter>*.xml;*.tmp</Filter><Exclude>.tmp</Exclude>")
				+ "<Step action=\"translate\"><Content>" + strXslt + "</Content></Step>"
				+ Drop("out", "<UseInputFileName>1</UseInputFileName><Extension>out.xml</Extension><IfExists>overwrite</IfExists>")
				+ "<Step action=\"eventlog\"><Content>processed</Content></Step>")), 1, objLog);

			Assert.Equal("", objRunner.Messages);
			// Extension replaces the input's extension, so order.xml becomes order.out.xml,
			// written with a utf-8 declaration.
			Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><Processed file=\"order.xml\"><C>BOB</C><V>v</V></Processed>", Read("out", "order.out.xml"));
			Assert.Contains("Information: processed", objLog.Text);
			// The picked file and its .tgSemaphore marker both disappear; polled because removal
			// can lag the run.
			Assert.True(WaitFor(() => !File.Exists(strOrder) && !File.Exists(strOrder + ".tgSemaphore")));
			// An ordinal sort puts the dot-named file first.
			Assert.Equal(new[] { ".hidden.xml", "skip.tmp" }, Directory.GetFiles(Dir("in")).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal));
		}

		[Fact]
		public void PickupKeepsTheNewestAndTakesOnlyOldFiles()
		{
			// k1 to k3 are 9, 8 and 7 minutes old. With KeepNewest only k3 stays behind, so k1 and
			// k2 are dropped.
			for (int i = 1; i <= 3; i++)
				File.SetLastWriteTime(Put("keep", "k" + i + ".txt", "k"), DateTime.Now.AddMinutes(i - 10));
			// old.txt is 30 minutes old and new.txt is fresh. With Older 10 and OlderUnits 0 only
			// old.txt is expected to be taken.
			File.SetLastWriteTime(Put("age", "old.txt", "o"), DateTime.Now.AddMinutes(-30));
			Put("age", "new.txt", "n");
			string strDrop = Drop("out", "<UseInputFileName>1</UseInputFileName><IfExists>overwrite</IfExists>");

			XmlDocument xmlConfig = Config(Job(1, Pickup("keep", "<KeepNewest>1</KeepNewest>") + strDrop) + Job(2, Pickup("age", "<Older>10</Older><OlderUnits>0</OlderUnits>") + strDrop));

			Run(xmlConfig, 1);
			Run(xmlConfig, 2);

			Assert.Equal(new[] { "k1.txt", "k2.txt", "old.txt" }, Directory.GetFiles(Dir("out")).Select(Path.GetFileName).OrderBy(s => s));
		}

		[Fact]
		public void DropResolvesNameClashesByIfExists()
		{
			Put("in", "a.xml", "<A/>");
			Put("out", "a.xml", "old");
			string strSteps = Pickup("in");
			// The six drops of a.xml into a folder that already has a.xml: ignore leaves "old",
			// overwrite writes <A/>, and the two insert_index drops give a.1.xml and a.2.xml.
			// insert_guid adds a dotted GUID, and insert_datetime with PrependDot 0 appends 17
			// digits directly.
			foreach (string strRule in new[] { "ignore", "overwrite", "insert_index", "insert_index", "insert_guid", "insert_datetime" })
				strSteps += Drop("out", "<UseInputFileName>1</UseInputFileName><PrependDot>" + (strRule == "insert_datetime" ? 0 : 1) + "</PrependDot><IfExists>" + strRule + "</IfExists>");
			// After the translate step, t.xml gets the new content. With DropPickup 1, p.xml gets
			// the picked file's own text instead.
			strSteps += "<Step action=\"translate\"><Content><![CDATA[<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output omit-xml-declaration=\"yes\"/><xsl:template match=\"/\"><T/></xsl:template></xsl:stylesheet>]]></Content></Step>"
				+ Drop("out", "<FileName>t.xml</FileName>") + Drop("out", "<FileName>p.xml</FileName><DropPickup>1</DropPickup>");

			// Job 2 drops onto the existing a.xml with IfExists keep, a rule the drop step does
			// not handle.
			Tester objRunner = Run(Config(Job(1, strSteps) + Job(2, Function("Upper-System.String", "string", "x") + Drop("out", "<FileName>a.xml</FileName><IfExists>keep</IfExists>"))), 1);
			// a rule it does not know cannot resolve a clash: the drop fails rather than retrying the name
			Tester objUnknown = new Tester(DispatchLoader.LoadJob(new Guid(Id(2)))) { Timeout = 10 };
			objUnknown.Start();
			objUnknown.Wait();

			Assert.Equal("", objRunner.Messages);
			Assert.Contains("Unable to drop file at", objUnknown.Messages);
			string[] aNames = Directory.GetFiles(Dir("out")).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray();
			// Names shorter than 10 characters leave out the GUID and datetime names, which the
			// two patterns below check.
			Assert.Equal(new[] { "a.1.xml", "a.2.xml", "a.xml", "p.xml", "t.xml" }, aNames.Where(s => s.Length < 10));
			Assert.Single(aNames, s => System.Text.RegularExpressions.Regex.IsMatch(s, @"^a\.[0-9a-f-]{36}\.xml$"));
			Assert.Single(aNames, s => System.Text.RegularExpressions.Regex.IsMatch(s, @"^a\d{17}\.xml$"));
			// a.xml holds <A/> from the overwrite drop and is unchanged by job 2.
			Assert.Equal("<A/>", Read("out", "a.xml"));
			// The translated output is written out again, so the empty element gains a space.
			Assert.Equal("<T />", Read("out", "t.xml"));
			Assert.Equal("<A/>", Read("out", "p.xml"));
		}

		[Fact]
		public void DeleteRemovesMatchesInSubFoldersThenTheFolders()
		{
			Put("old", "a.tmp", "");
			Put("old/sub", "b.tmp", "");
			Put("old", "keep.txt", "");

			// SubFolders 1 searches sub as well, and DeleteFolders 1 removes it once emptied;
			// keep.txt does not match the filter, and the old folder itself stays.
			Tester objRunner = Run(Config(Job(1, "<Step action=\"delete\" SubFolders=\"1\" DeleteFolders=\"1\"><Source>" + Dir("old") + "</Source><Filter>*.tmp</Filter></Step>")), 1);

			Assert.Equal("", objRunner.Messages);
			Assert.True(WaitFor(() => !Directory.Exists(Path.Combine(m_strRoot, "old", "sub"))));
			Assert.Equal(new[] { "keep.txt" }, Directory.GetFileSystemEntries(Dir("old")).Select(Path.GetFileName));
		}

		[Fact]
		public void XmlIteratorRunsTheRestOncePerNode()
		{
			Put("in", "people.xml", "<People><Person>A</Person><Person>B</Person></People>");

			// The iterator runs the following drop once per matched node. insert_index with
			// PrependDot names the drops p.xml then p.1.xml.
			Run(Config(Job(1, Pickup("in") + "<Step action=\"xmliterator\"><XPath>//Person</XPath></Step>"
				+ Drop("out", "<FileName>p.xml</FileName><IfExists>insert_index</IfExists><PrependDot>1</PrependDot>"))), 1);

			Assert.Equal("<Person>A</Person>", Read("out", "p.xml"));
			Assert.Equal("<Person>B</Person>", Read("out", "p.1.xml"));
			// No p.2.xml shows the drop ran only once per Person node.
			Assert.Null(Read("out", "p.2.xml"));
		}

		[Fact]
		public void ConvertFileTurnsTextHtmlAndImagesIntoOtherFormats()
		{
			// The CSV has a quoted field with a comma and mixed CRLF and LF endings. The tab file
			// has an empty field between two tabs. The HTML is not well-formed.
			Put("in", "d.csv", "a,b,\"c,d\"\r\n1,2,3\n");
			Put("in", "t.tab", "x\t\ty\n");
			Put("in", "p.htm", "<html><body><p>Hi<br>there</body></html>");
			using (Bitmap objImage = new Bitmap(4, 3))
				objImage.Save(Path.Combine(Dir("in"), "i.png"), ImageFormat.Png);
			// Each row gives the pickup filter, the from type and the to format. The files are not
			// deleted, so each job finds only its own pattern.
			string[][] aJobs = {
				new[] { "*.csv", "csv", "xml" }, new[] { "*.csv", "csv", "xlsxml" }, new[] { "*.tab", "tab", "xlsx" }, new[] { "*.tab", "tab", "xml" }, new[] { "*.htm", "htm", "xml" }, new[] { "*.png", "img", "jpg" } };
			string strJobs = "";
			// Each output is named input name plus from and to types, for example d.csv.xml.
			for (int i = 0; i < aJobs.Length; i++)
				strJobs += Job(i, "<Step action=\"pickup\"><Source>" + Dir("in") + "</Source><Filter>" + aJobs[i][0] + "</Filter></Step>"
					+ "<Step action=\"convertfile\"><from>" + aJobs[i][1] + "</from><to>" + aJobs[i][2] + "</to></Step>"
					+ Drop("out", "<UseInputFileName>1</UseInputFileName><Extension>" + aJobs[i][1] + "." + aJobs[i][2] + "</Extension>")
					// the image job goes on from each converted image to the next format
					+ (aJobs[i][1] != "img" ? "" : string.Concat(new[] { "tif", "bmp", "gif" }.Select(strTo => "<Step action=\"convertfile\"><from>img</from><to>" + strTo + "</to></Step>"
						+ Drop("out", "<UseInputFileName>1</UseInputFileName><Extension>img." + strTo + "</Extension>")))));
			XmlDocument xmlConfig = Config(strJobs);
			// Each Run reloads the config before running job i, and every job must report no
			// error.
			for (int i = 0; i < aJobs.Length; i++)
				Assert.Equal("", Run(xmlConfig, i).Messages);

			// The quoted c,d stays one Item, and the trailing newline adds no empty Line.
			Assert.Equal("<Document><Line><Item>a</Item><Item>b</Item><Item>c,d</Item></Line><Line><Item>1</Item><Item>2</Item><Item>3</Item></Line></Document>", Read("out", "d.csv.xml"));
			Assert.Contains("<Data ss:Type=\"String\">c,d</Data>", Read("out", "d.csv.xlsxml"));
			Assert.Contains("<t>y</t>", Read("out", "t.tab.xlsx"));
			// The empty tab field is kept as an empty Item.
			Assert.Equal("<Document><Line><Item>x</Item><Item></Item><Item>y</Item></Line></Document>", Read("out", "t.tab.xml"));
			XmlDocument xmlHtml = new XmlDocument();
			xmlHtml.LoadXml(Read("out", "p.htm.xml"));
			// The HTML is turned into parseable XML, and the p element's first text node is the
			// text before the br.
			Assert.Equal("Hi", xmlHtml.SelectSingleNode("//p").FirstChild.Value);
			// Checks each image's real format by its RawFormat GUID, not by its file extension.
			foreach (var objFormat in new[] { new { Ext = "jpg", Format = ImageFormat.Jpeg }, new { Ext = "gif", Format = ImageFormat.Gif }, new { Ext = "bmp", Format = ImageFormat.Bmp }, new { Ext = "tif", Format = ImageFormat.Tiff } })
				using (Image objImage = Image.FromFile(Path.Combine(Dir("out"), "i.img." + objFormat.Ext)))
					Assert.Equal(objFormat.Format.Guid, objImage.RawFormat.Guid);
		}

		[Fact]
		public void FunctionExeNullAndNestedJob()
		{
			string strExe = Path.Combine(Dir("out"), "exe.txt");
			// The Input parameter becomes $0 of sh -c, and cp copying $0 to exe.txt yields ABC, so
			// the current content reaches the program as a file path. function.txt also holds ABC,
			// so the exe steps leave the content unchanged. After the null step the drop writes
			// nothing, and the job step runs job 2 nested.
			Tester objRunner = Run(Config(Job(1, Function("Upper-System.String", "string", "abc")
				+ "<Step action=\"exe\"><url>/bin/sh</url><Param><Name>-c</Name><Value>cp \"$0\" " + strExe + "</Value></Param><Param><ValueType>Input</ValueType></Param></Step>"
				// a quoted argument that ends in a backslash keeps it
				+ "<Step action=\"exe\"><url>/bin/sh</url><Param><Name>-c</Name><Value>printf %s \"$0\" &gt; " + strExe + ".2</Value></Param><Param><Value>my dir\\</Value></Param></Step>"
				+ Drop("out", "<FileName>function.txt</FileName>") + "<Step action=\"null\"/>" + Drop("out", "<FileName>null.txt</FileName>")
				+ "<Step action=\"job\" job=\"" + Id(2) + "\"/>")
				+ Job(2, Function("Upper-System.String", "string", "nested") + Drop("out", "<FileName>nested.txt</FileName>"))), 1);

			Assert.Equal("", objRunner.Messages);
			Assert.Equal("ABC", Read("out", "function.txt"));
			Assert.Equal("ABC", Read("out", "exe.txt"));
			// The argument that ends in a backslash arrives with the backslash intact.
			Assert.Equal("my dir\\", Read("out", "exe.txt.2"));
			Assert.Null(Read("out", "null.txt"));
			Assert.Equal("NESTED", Read("out", "nested.txt"));
		}

		[Fact]
		public void FunctionStepLeavesOtherAssemblyLoadsAlone()
		{
			Func<int> fnHandlers = () =>
			{
				// Counts handlers through the AppDomain's private AssemblyResolve field, read by
				// name, so this depends on the runtime's field name.
				Delegate fn = (Delegate) typeof(AppDomain).GetField("AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
				return fn == null ? 0 : fn.GetInvocationList().Length;
			};
			int iHandlers = fnHandlers();

			Tester objRunner = Run(Config(Job(1, Function("Alias-System.String", "string", "x") + Drop("out", "<FileName>alias.txt</FileName>"))), 1);

			Assert.Equal("", objRunner.Messages);
			// while the step runs another resolver still resolves its own name, and afterwards the step's resolver is gone
			Assert.Equal("ObbeRa.Tests", Read("out", "alias.txt"));
			// The count of handlers after the run equals the count before it.
			Assert.Equal(iHandlers, fnHandlers());
		}
		#endregion

		#region Rules
		[Fact]
		public void FailingStepRunsTheErrorJobOnce()
		{
			Log objLog = new Log();
			// Job 1 fails at exe on a path that does not exist, so its drop never runs. Its error
			// job is job 2, which names itself as error job and also fails at exe.
			Tester objRunner = Run(Config(Job(1, "<Step action=\"exe\"><url>/no/such.exe</url></Step>" + Drop("out", "<FileName>never.txt</FileName>"), "errorjob=\"" + Id(2) + "\"")
				+ Job(2, "<Step action=\"exceptioneventlog\"/><Step action=\"exe\"><url>/no/such.exe</url></Step>"
				+ Drop("err", "<FileName>err.txt</FileName><IfExists>insert_index</IfExists>"), "errorjob=\"" + Id(2) + "\"")), 1, objLog);

			Assert.Contains("Executable file not found!", objRunner.Messages);
			Assert.Null(Read("out", "never.txt"));
			// The dropped report shows the step error wrapped inside a job-failed exception for
			// J1.
			Assert.Contains("J1 job failed! ---> System.Exception: Executable file not found!", Read("err", "err.txt"));
			// A single file shows the error job ran once, although it fails too and names itself;
			// insert_index would have added a second name.
			Assert.Single(Directory.GetFiles(Dir("err")));
			// The report written to the log is a formatted block with a separator line and a
			// Message field.
			Assert.Contains("Error: \r\n----", objLog.Text);
			Assert.Contains("Message:          J1 job failed!", objLog.Text);
		}

		[Fact]
		public void NoWorkIsLoggedOnlyWhenAsked()
		{
			Log objLog = new Log();
			string strPickup = Pickup("empty");
			// Both jobs pick up from the same empty folder; only nowork 1 should log that nothing
			// was found.
			XmlDocument xmlConfig = Config(Job(1, strPickup, "nowork=\"1\"") + Job(2, strPickup, "nowork=\"0\""));

			Run(xmlConfig, 1, objLog);
			Run(xmlConfig, 2, objLog);

			// Single fails on zero or two such lines, so the nowork 0 job must log nothing.
			Assert.Equal("Information: J1 job was started with no work to be done.", objLog.Text.Split('\n').Single(s => s.Contains("no work")));
		}

		[Fact]
		public void ContentMarkerDropsAndDisposesWhatWasAddedInItsScope()
		{
			// A context with no job or runner is enough here. Content added inside the MarkContent
			// scope is removed when the scope ends and disposed, so the stream can no longer be
			// read and Inputs holds only the outer string again.
			JobContext objContext = new JobContext(null, null, 0);
			MemoryStream objInner = new MemoryStream();
			objContext.AddNewContent("outer");
			using (objContext.MarkContent)
			{
				Assert.Equal("outer", objContext.Content);
				objContext.AddNewContent(objInner);
				Assert.Same(objInner, objContext.Content);
			}
			Assert.Equal("outer", objContext.Content);
			Assert.False(objInner.CanRead);
			Assert.Single(objContext.Inputs);
		}

		[Fact]
		public void DisposingTheContextDisposesItsPostProcessData()
		{
			JobContext objContext = new JobContext(null, null, 0);
			MemoryStream objData = new MemoryStream();
			// Data stored under any key is owned by the context and is disposed along with it.
			objContext.SetPostProcessData(Guid.NewGuid(), objData);

			objContext.Dispose();

			Assert.False(objData.CanRead);
		}

		[Fact]
		public void TimeoutStopsTheJobAndReportsIt()
		{
			// Nap is asked to sleep 30 s while Timeout is 1, so the drop after it should never
			// run.
			new Dispatcher(Config(Job(1, Function("Nap-System.Int32", "int", "30000") + Drop("out", "<FileName>late.txt</FileName>"))));
			Tester objRunner = new Tester(DispatchLoader.LoadJob(new Guid(Id(1))));
			objRunner.Timeout = 1;
			DateTime dtStart = DateTime.Now;

			objRunner.Start();
			objRunner.Wait();

			// Wait returns within 10 s, long before the 30 s nap would end.
			Assert.True(DateTime.Now - dtStart < TimeSpan.FromSeconds(10));
			// Polled because the timeout error may be recorded after Wait returns.
			Assert.True(WaitFor(() => objRunner.Messages.Contains("TimeoutException")), objRunner.Messages);
			Assert.Null(Read("out", "late.txt"));
		}
		#endregion
	}
}
