/*
 * Runs the automation server as a separate mono-service process and checks it from outside. The
 * test copies the test binaries and the server executable into a new temp folder and moves the
 * remoting port to a free loopback port. It writes an Automation.config with one scheduled job and
 * one job for remote calls, and sends the event log to a folder that LogText reads back. The test
 * then calls RunJob through a TCP remoting proxy, sends SIGTERM to the pid in the lock file and
 * expects the process to exit. The finally block kills the process if it is still running and
 * deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using ObbeRa.AutomationServer;
using Xunit;

namespace ObbeRa.Tests.AutomationService
{
	/// <summary>
	/// Runs ObbeRaAutomationServer.exe under mono-service from a copy of the build output with
	/// its own Automation.config and a free remoting port.
	/// </summary>
	public class AutomationServiceTests
	{
		/// <summary>
		/// Both ids must match the Job id attributes written into Automation.config: the schedule
		/// names JOB_SCHEDULED, and RunJob asks for JOB_REMOTE.
		/// </summary>
		private const string JOB_SCHEDULED = "0B1E0000-0000-0000-0000-000000000001";
		private const string JOB_REMOTE = "0B1E0000-0000-0000-0000-000000000002";

		/// <summary>
		/// strContent is spliced in raw, so it must be well-formed XML, for example a Content
		/// element with literal text or a ContentSource element that takes the job's input.
		/// </summary>
		private static string Step(string strSource, string strContent)
		{
			return "<Step action=\"eventlog\"><name>ObbeRaTest</name><source>" + strSource + "</source>" + strContent + "</Step>";
		}

		/// <summary>
		/// Joins every file under the log folder, subfolders included, with newlines. A missing
		/// folder yields "", so a poll made before the service has written anything just returns
		/// false. A file that cannot be read counts as empty instead of failing the poll.
		/// </summary>
		private static string LogText(string strDir)
		{
			if (!Directory.Exists(strDir))
				return "";
			return string.Join("\n", Directory.GetFiles(strDir, "*", SearchOption.AllDirectories).Select(f =>
			{
				try { return File.ReadAllText(f); } catch (IOException) { return ""; }
			}));
		}

		/// <summary>
		/// Polls every 100 ms until the deadline, then checks once more so that a condition met
		/// during the last sleep still counts; 30 seconds allows about 300 polls.
		/// </summary>
		private static bool WaitFor(Func<bool> fnDone, int iSeconds)
		{
			for (DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds); DateTime.Now < dtEnd; Thread.Sleep(100))
				if (fnDone())
					return true;
			return fnDone();
		}

		[Fact]
		public void ServiceLoadsConfigRunsScheduleAnswersRunJobAndStops()
		{
			string strDir = Path.Combine(Path.GetTempPath(), "obbera002_" + Guid.NewGuid().ToString("N"));
			string strLog = Path.Combine(strDir, "eventlog");
			Directory.CreateDirectory(strDir);
			string strBin = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string strFile in Directory.GetFiles(strBin, "*.dll").Concat(Directory.GetFiles(strBin, "ObbeRaAutomationServer.exe*")))
				File.Copy(strFile, Path.Combine(strDir, Path.GetFileName(strFile)));

			// Port 0 lets the system pick a free loopback port. The listener is stopped at once so
			// the service can bind that port itself.
			TcpListener objFree = new TcpListener(IPAddress.Loopback, 0);
			objFree.Start();
			int iPort = ((IPEndPoint)objFree.LocalEndpoint).Port;
			objFree.Stop();
			string strExeConfig = Path.Combine(strDir, "ObbeRaAutomationServer.exe.config");
			// The copied exe.config is edited as plain text: only the quoted literal "18085" is
			// replaced, so the config must contain that exact value for the service to listen on
			// iPort.
			File.WriteAllText(strExeConfig, File.ReadAllText(strExeConfig).Replace("\"18085\"", "\"" + iPort + "\""));
			File.WriteAllText(Path.Combine(strDir, "Automation.config"),
				"<ObbeRaAutomation><Jobs>"
				+ "<Job id=\"" + JOB_SCHEDULED + "\" name=\"Scheduled\">" + Step("Scheduled", "<Content>scheduled ran</Content>") + "</Job>"
				+ "<Job id=\"" + JOB_REMOTE + "\" name=\"Remote\">" + Step("Remote", "<ContentSource>input</ContentSource>") + "</Job>"
				+ "</Jobs><Schedules><Schedule id=\"1\" active=\"1\" job=\"" + JOB_SCHEDULED + "\" sun=\"1\" mon=\"1\" tue=\"1\" wed=\"1\" thu=\"1\" fri=\"1\" sat=\"1\" interval=\"1\" start=\"0\" maxthreads=\"1\" />"
				+ "</Schedules><Monitors /></ObbeRaAutomation>");

			// --no-daemon keeps the service as the started process, -l names the lock file whose
			// text is later used as the pid for kill, and -d sets the working directory to the
			// temp folder.
			ProcessStartInfo objStart = new ProcessStartInfo("mono-service",
				"--no-daemon -l:" + strDir + "/service.lock -d:" + strDir + " " + strDir + "/ObbeRaAutomationServer.exe");
			objStart.UseShellExecute = false;
			// MONO_EVENTLOG_TYPE with local: makes the runtime's EventLog write entries as files
			// under strLog, which is where LogText looks.
			objStart.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + strLog;
			objStart.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process objService = Process.Start(objStart);
			try
			{
				// start-up: the config is loaded and the schedule's job runs at once
				Assert.True(WaitFor(() => LogText(strLog).Contains("scheduled ran"), 30), LogText(strLog));
				Assert.Contains("1 schedules loaded.", LogText(strLog));
				Assert.Contains("0 MSMQ monitors loaded.", LogText(strLog));

				// remote caller: RunJob returns once the job has run with the given content
				if (ChannelServices.GetChannel("tcp") == null)
					ChannelServices.RegisterChannel(new TcpClientChannel(), false);
				// The proxy is created before the server may be listening, so CheckConnection is
				// retried for up to 30 s, with exceptions counted as not yet connected.
				AutomationServerDispatch objDispatch = (AutomationServerDispatch)Activator.GetObject(
					typeof(AutomationServerDispatch), "tcp://127.0.0.1:" + iPort + "/AutomationServerDispatch");
				Assert.True(WaitFor(() => { try { return objDispatch.CheckConnection(); } catch (Exception) { return false; } }, 30));
				objDispatch.RunJob(new Guid(JOB_REMOTE), "remote content 42");
				Assert.Contains("remote content 42", LogText(strLog));

				// an unknown id is reported in the service's event log
				objDispatch.RunJob(Guid.NewGuid(), "x");
				Assert.Contains("No job with that id was found", LogText(strLog));

				// stop: SIGTERM runs OnStop and the process ends
				Process.Start("kill", File.ReadAllText(Path.Combine(strDir, "service.lock")).Trim()).WaitForExit();
				Assert.True(objService.WaitForExit(60000));
			}
			finally
			{
				// Runs when an assertion fails before the stop, so the folder is not deleted while
				// the service still holds files in it.
				if (!objService.HasExited)
					objService.Kill();
				Directory.Delete(strDir, true);
			}
		}
	}
}
