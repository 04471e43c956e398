using System;
using System.Xml;
using ObbeRa.Common.Xml;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
	internal class Schedule : Thread
	{
		/// <summary>
		/// Indexed by DayOfWeek, Sunday = 0. The default constructor sets every day on; the XML
		/// constructor sets only the flags given.
		/// </summary>
		private bool[] m_aDays = new bool[] {false, false, false, false, false, false, false};
		private int m_iInterval = 60;
		private int m_iMaxThreads = 8;
		private IJob m_objJob;
		private DateTime m_dtStart;
		private int m_iThreadIndex;
		/// <summary>
		/// Starting a month back means the first check is never held off by the five-minute guard.
		/// </summary>
		private DateTime m_dtLastRan = DateTime.Now.AddMonths(-1).Date;

		/// <summary>
		/// create a new schedule with all the default values
		/// </summary>
		internal Schedule() 
		{
			for(int i = 0;i < 7;i++)
			{
				m_aDays[i] = true;
			}
			m_dtStart = DateTime.Now.Date.AddHours(1);
		}

		internal Schedule(XmlNode xmlSchedule, int iThreadIndex) : this()
		{
			m_aDays[0] = xmlSchedule.GetAttributeBool("sun");
			m_aDays[1] = xmlSchedule.GetAttributeBool("mon");
			m_aDays[2] = xmlSchedule.GetAttributeBool("tue");
			m_aDays[3] = xmlSchedule.GetAttributeBool("wed");
			m_aDays[4] = xmlSchedule.GetAttributeBool("thu");
			m_aDays[5] = xmlSchedule.GetAttributeBool("fri");
			m_aDays[6] = xmlSchedule.GetAttributeBool("sat");
			m_iInterval = xmlSchedule.GetAttributeInt("interval");
			// Capped at 100. Values of 1 or less add no extra threads.
			m_iMaxThreads = Math.Min(xmlSchedule.GetAttributeInt("maxthreads"), 100);
			// Start is minutes after midnight today; only its hour and minute are used later.
			m_dtStart = DateTime.Now.Date.AddMinutes(xmlSchedule.GetAttributeInt("start"));
			m_iThreadIndex = iThreadIndex;
		}

		/// <summary>
		/// Copies the settings and job of an existing schedule but not its last-run time, so each
		/// copy keeps its own guard.
		/// </summary>
		internal Schedule(Schedule objSchedule, int iThreadIndex) : base()
		{
			m_aDays[0] = objSchedule.m_aDays[0];
			m_aDays[1] = objSchedule.m_aDays[1];
			m_aDays[2] = objSchedule.m_aDays[2];
			m_aDays[3] = objSchedule.m_aDays[3];
			m_aDays[4] = objSchedule.m_aDays[4];
			m_aDays[5] = objSchedule.m_aDays[5];
			m_aDays[6] = objSchedule.m_aDays[6];
			m_iInterval = objSchedule.m_iInterval;
			m_iMaxThreads = objSchedule.m_iMaxThreads;
			m_dtStart = objSchedule.m_dtStart;
			m_objJob = objSchedule.m_objJob;
			m_iThreadIndex = iThreadIndex;
		}

		internal IJob Job{get{return m_objJob;} set{m_objJob = value;}}
		internal bool[] Days{get{return m_aDays;}}
		internal int Interval{get{return m_iInterval;}}
		internal int ThreadIndex{get{return m_iThreadIndex;}}
		internal int MaxThreads{get{return m_iMaxThreads;}}
		internal DateTime StartTime{get{return m_dtStart;}}

		public override void Start()
		{
			if(m_objJob != null)
			{
				base.Start();
			}
			else
			{
				throw new Exception("Attempted to start schedule with no associated job!");
			}
		}

		public override void Do() 
		{
			DateTime dtNow = DateTime.Now;
			// Only the weekday is checked here; time of day is tested below for long intervals.
			if(m_aDays[(int)dtNow.DayOfWeek])
			{
				// Intervals over 5 minutes run on a clock grid: start 60 with interval 30 runs at
				// 01:00, 01:30, 02:00 and on through the day. This relies on the thread waking at
				// least every five minutes.
				if(m_iInterval > 5)
				{
					//Did the job run within the last five minutes?
					//If so, skip an iteration to avoid double firing
					if(m_dtLastRan >= dtNow.AddMinutes(-5))
					return;

					//Construct first interval
					DateTime dtRun = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, m_dtStart.Hour, m_dtStart.Minute, 0, 0);
					bool bRunNow = false;
					//Loop through day's interval until we find the current run:
					do
					{
						//Run job if it is time
						if((dtRun <= dtNow) && (dtRun > dtNow.AddMinutes(-5)))
						{
							bRunNow = true;
							break;
						}
						//Otherwise, increase interval by one:
						dtRun = dtRun.AddMinutes(m_iInterval);
					}while(dtRun.Day == dtNow.Day);
					if(!bRunNow)
					return;
				}
				else if(m_iInterval > 0)
				{
					//If running at short interval, use sleep period to control interval.
					this.SleepTime = m_iInterval * 60000;
				}

				//Run the job
				//If running on a short interval, we need to override the schedule settings
				//and just manage the sleep time ourselves.
				bool bMoreWork = RunJob();
				m_dtLastRan = DateTime.Now;
				if(m_iInterval == 0)
				{
					// Continuous mode polls again after 50 ms while the job reports more work,
					// otherwise after 5 s.
					this.SleepTime = bMoreWork ? 50 : 5000;
				}
			}
			else
			{
				// Wake up later to check if today is a good day
				this.SleepTime = 180000; // three minutes
			}
		}

		private bool RunJob()
		{
			try
			{
				if(m_objJob != null)
				{
					JobRunner job = new JobRunner(m_objJob, null, ThreadIndex);
					Dispatcher.Instance.AddSecondTierTask(job);
					job.Start();
					// Only continuous mode waits for the job; other modes return false at once and
					// leave it to run.
					if(m_iInterval == 0)
					{
						job.Wait();
						return job.MoreWork;
					}
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
			}
			catch(Exception ex)
			{
				Dispatcher.HandleException(ex);
			}
			return false;
		}
	}
}
