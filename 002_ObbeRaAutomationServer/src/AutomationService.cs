using System;
using System.ComponentModel;
using System.Configuration;
using System.ServiceProcess;
using System.Data.OleDb;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

using ObbeRa.Common;
using ObbeRa.Threading;

namespace ObbeRa.AutomationServer
{
    /// <summary>
    /// Windows service that hosts one dispatcher; only the most recently constructed instance is
    /// reachable through Instance.
    /// </summary>
    public class AutomationService : ServiceBase
    {
        #region Private Variables
        private IContainer components = null;

        internal IDispatcher m_objDispatcher;
        private static AutomationService s_objInstance;
        // Keeps OnStop and the start of a loaded dispatcher apart.
        private readonly object m_objStartStop = new object();
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "ObbeRaAutomationServer";
        }

        #endregion

        #region Constructor
        public AutomationService()
        {
            InitializeComponent();
            // Stored so the worker thread can stop the service when start-up fails.
            s_objInstance = this;
        }
        #endregion

        #region Property: Instance
        internal static AutomationService Instance
        {
            get
            {
                return s_objInstance;
            }
        }
        #endregion

        #region Service Control Methods
        protected override void OnStart(string[] args)
        {
            try
            {
                // Loading and starting run on their own thread so OnStart returns promptly to the
                // service control manager.
                CreateThread oThread = new CreateThread(this);
                oThread.Start();
            }
            catch (Exception oEx)
            {
                // Only failures creating or starting the thread land here; failures inside the
                // thread are handled by CreateThread.Do.
                Dispatcher.HandleException(oEx);
            }
        }

        protected override void OnStop()
        {
            lock (m_objStartStop)
            {
                try
                {
                    // Null when start-up has not reached dispatcher creation, or the service was
                    // already stopped.
                    if (m_objDispatcher != null)
                    {
                        m_objDispatcher.OnStop();
                    }
                }
                catch (Exception oEx)
                {
                    Dispatcher.HandleException(oEx);
                }

                // Cleared even if OnStop threw, so a later stop does not call into the same
                // dispatcher again, and a dispatcher still loading is not started.
                m_objDispatcher = null;
            }
        }
        #endregion

        #region Method: StartRemoting()
        /// <summary>
        /// Publishes AutomationServerDispatch on a TCP channel at the address and port set in the
        /// appSettings RemotingAddress and RemotingPort of the exe's .config.
        /// </summary>
        internal void StartRemoting()
        {
            System.Collections.IDictionary aProps = new System.Collections.Hashtable();
            aProps["bindTo"] = ConfigurationManager.AppSettings["RemotingAddress"];
            aProps["port"] = ConfigurationManager.AppSettings["RemotingPort"];

            ChannelServices.RegisterChannel(new TcpChannel(aProps, null, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(AutomationServerDispatch),
                "AutomationServerDispatch", WellKnownObjectMode.SingleCall);
        }
        #endregion

        #region Class: CreateThread
        internal class CreateThread : ObbeRa.Threading.Thread
        {
            private AutomationService m_objService;

            internal CreateThread(AutomationService objService)
            {
                m_objService = objService;
            }

            #region RunOnce property
            public override bool RunOnce 
            {
                get
                {
                    return true;
                }
            }
            #endregion

            public override void Do()
            {
                try
                {
                    bool blnOK = true;

                    Dispatcher objDispatcher = new Dispatcher(new ObbeRa.Common.EventLog(m_objService.EventLog));
                    // Published before Load so OnStop can reach the dispatcher even while loading
                    // is still in progress.
                    m_objService.m_objDispatcher = objDispatcher;
                    
                    if (blnOK)
                    {
                        objDispatcher.Load();
                        lock (m_objService.m_objStartStop)
                        {
                            // A stop during Load has cleared the field: the service is ending.
                            if (m_objService.m_objDispatcher != objDispatcher)
                                return;
                            objDispatcher.OnStart();
                        }

                        m_objService.StartRemoting();
                        // Returning here is the only path that keeps the service running.
                        return;
                    }
                }
                catch (Exception oEx)
                {
                    Dispatcher.HandleException(oEx);
                }

                // Reached when loading or starting threw; the service stops itself instead of
                // running without a dispatcher.
                AutomationService.Instance.Stop();
            }
        }
        #endregion
    }
}
