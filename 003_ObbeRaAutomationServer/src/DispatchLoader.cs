/*
 * Fills the shared Dispatcher.Instance from Automation.config. It loads globals, database
 * connections, mail and FTP servers and jobs, then active schedules and monitors, and binds each
 * of those to a job by id before registering it as a first-tier task. Jobs must load first,
 * because schedules and monitors look them up in Dispatcher.Instance.Jobs. Bad globals, databases
 * and servers are skipped silently, while bad jobs, schedules and monitors go to
 * Dispatcher.HandleException and loading goes on. LoadJob returns a cached job or rebuilds one
 * from the config.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Database;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
	/// <summary>
	/// Load automation tasks
	/// </summary>
	public class DispatchLoader
	{
		/// <summary>
		/// Get configuration for Job Dispatcher
		/// </summary>
		private static XmlDocument Config
		{
			get
			{
				Assembly asm = Assembly.GetExecutingAssembly();
				string directory = Path.GetDirectoryName(asm.Location);
				// The config is sought beside the running assembly, with backslash-separated bin,
				// Debug and Release segments dropped: C:\App\bin\Debug\ becomes C:\App\Debug\,
				// then C:\App\, before Automation.config is added. The file is read again on every
				// access.
				string path = cString.EnsureEndsWith(directory, Path.DirectorySeparatorChar.ToString()).Replace("\\bin\\",
					"\\").Replace("\\Debug\\",
					"\\").Replace("\\Release\\",
					"\\") + "Automation.config";
				if(!File.Exists(path))
				{
					throw new Exception("Missing Automation.config file!");
				}
				return XmlDoc.LoadFile(path);
			}
		}

		/// <summary>
		/// Load job dispatcher from its config file
		/// </summary>
		internal DispatchLoader() : this(DispatchLoader.Config)
		{
		}
	
		/// <summary>
		/// Load job dispatcher from passed xml document
		/// </summary>
		/// <param name="xmlConfig">XML config file loaded in</param>
		internal DispatchLoader(XmlDocument xmlConfig)
		{
			XmlNodeList xmlJobs = xmlConfig.SelectNodes("//Jobs/Job");
			// Only schedules and monitors whose active attribute is 1 are taken, while every job,
			// server, database and global is loaded.
			XmlNodeList xmlSchedules = xmlConfig.SelectNodes("//Schedules/Schedule[@active=1]");
			XmlNodeList xmlMonitors = xmlConfig.SelectNodes("//Monitors/Monitor[@active=1]");
			XmlNodeList xmlMailServers = xmlConfig.SelectNodes("//EmailServers/EmailServer");
			XmlNodeList xmlFtpServers = xmlConfig.SelectNodes("//FtpServers/FtpServer");
			XmlNodeList xmlConnections = xmlConfig.SelectNodes("//Databases/Database");
			XmlNodeList xmlGlobals = xmlConfig.SelectNodes("//Globals/Global");

			ThreadedDictionary<string, Job> jobs =  Dispatcher.Instance.Jobs;

			foreach(XmlNode xmlGlobal in xmlGlobals)
			{
				try
				{
					// Any exception while reading or adding a global is swallowed, so that entry
					// is dropped without a message; the database, mail and FTP loops below work
					// the same way.
					Dispatcher.Instance.Globals.Add(xmlGlobal.GetAttribute("id"), xmlGlobal.GetInnerText());
				}
				catch(Exception)
				{
				}
			}

			foreach(XmlNode xmlConnection in xmlConnections)
			{
				try
				{
					//Get and decrypt connection string:
					string connstr = Crypto.Decrypt(xmlConnection.GetChildText("ConnectionString"));
					string strConnType = xmlConnection.GetChildText("ConnectionType");
					ConnectionString conn = new ConnectionString(connstr, strConnType);
					Dispatcher.Instance.Databases.Add(xmlConnection.GetAttribute("id"), conn);
				}
				catch(Exception)
				{
				}
			}

			foreach(XmlNode xmlMailServer in xmlMailServers)
			{
				try
				{
					Dispatcher.Instance.MailServers.Add(xmlMailServer.GetAttribute("id"), new MailServer(xmlMailServer));
				}
				catch(Exception)
				{
				}
			}

			foreach(XmlNode xmlFtpServer in xmlFtpServers)
			{
				try
				{
					Dispatcher.Instance.FtpServers.Add(xmlFtpServer.GetAttribute("id"), new FtpServer(xmlFtpServer));
				}
				catch(Exception)
				{
				}
			}

			//Create jobs
			foreach(XmlNode xmlJob in xmlJobs)
			{
				try
				{
					Job job = new Job(xmlJob);
					jobs.Add(job.Id, job);
				}
				catch(Exception ex)
				{
					Dispatcher.HandleException(ex);
				}
			}

			//Set up schedules
			int count = 0;
			foreach(XmlNode xmlSchedule in xmlSchedules)
			{
				try
				{
					Schedule schedule = new Schedule(xmlSchedule, 0);
					// The job attribute is upper-cased before the lookup, so it matches only a key
					// stored in upper case; an empty or unknown id throws and is reported below.
					string strJobId = xmlSchedule.GetAttribute("job").ToUpper();
					if(strJobId != "" && jobs.ContainsKey(strJobId))
					{
						schedule.Job = jobs[strJobId];
						Dispatcher.Instance.AddFirstTierTask(schedule);
						count++;
						// Interval 0 means run continuously. The primary schedule has thread index
						// 0 and copies get indices 1 to MaxThreads-1, so maxthreads 4 gives three
						// copies and four threads in all. Copies share the Job set above, and
						// count counts only primaries.
						if(schedule.Interval == 0)
						{
							//Set up one permanent thread
							//And one new schedule for each other thread
							int iMaxThreads = schedule.MaxThreads;
							for(int i=1;i<iMaxThreads;i++)
							{
								Schedule maxschedule = new Schedule(schedule, i);
								Dispatcher.Instance.AddFirstTierTask(maxschedule);
							}
						}
					}
					else
					{
						throw new Exception("No job specified for schedule!");
					}
				}
				catch(Exception ex)
				{
					Dispatcher.HandleException(ex);
				}
			}

			int iMonCount = 0;
			foreach(XmlNode xmlMonitor in xmlMonitors)
			{
				try
				{
					Monitor monitor = new Monitor(xmlMonitor);
					string strJobId = xmlMonitor.GetAttribute("job").ToUpper();
					if(strJobId != "" && jobs.ContainsKey(strJobId))
					{
						monitor.Job = jobs[strJobId];
						Dispatcher.Instance.AddFirstTierTask(monitor);
						iMonCount++;
					}
					else
					{
						throw new Exception("No job specified for MSMQ monitor!");
					}
				}
				catch(Exception ex)
				{
					Dispatcher.HandleException(ex);
				}
			}
			Dispatcher.Instance.WriteEventMessage(string.Format("{0} schedules loaded.", count));
			Dispatcher.Instance.WriteEventMessage(string.Format("{0} MSMQ monitors loaded.", iMonCount));
		}

		
		/// <summary>
		/// Load specified job from *Automation.config*.
		/// </summary>
		/// <param name="uidJob">An id of job to load</param>
		/// <returns>Job</returns>
		public static Job LoadJob(Guid uidJob)
		{
			// Guid.ToString gives lower-case hex, so it is upper-cased to match keys and the
			// upper-cased id attributes.
			string jobId = uidJob.ToString().ToUpper();
			ThreadedDictionary<string, Job> jobs = Dispatcher.Instance.Jobs;
			if(jobs.ContainsKey(jobId))
			{
				return jobs[jobId];
			}
			else
			{
				XmlDocument xmlConfig = DispatchLoader.Config;
				XmlNodeList jobNodes = xmlConfig.SelectNodes("//Jobs/Job");

				foreach(XmlNode jobNode in jobNodes)
				{
					if(jobNode.GetAttribute("id").ToUpper() == jobId)
					{
						try
						{
							Job job = new Job(jobNode);
							jobs.Add(jobId, job);
							return job;
						}
						catch(Exception ex)
						{
							Dispatcher.HandleException(ex);
							// A matching node that fails to build is reported and then also ends
							// in the not-found ArgumentException below.
							break;
						}
					}
				}
				throw new ArgumentException("No job with that id was found");
			}
		}
	}
}
