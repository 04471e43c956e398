using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;

using ObbeRa.Common;

namespace ObbeRa.AutomationServer
{
    static class Program
    {
        /// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			ServiceBase[] ServicesToRun;
			ServicesToRun = new ServiceBase[] 
			{ 
				new AutomationService() 
			};
            // Blocks until the service control manager stops every service in the array, so
            // nothing after this call runs while the service is alive.
            ServiceBase.Run(ServicesToRun);
            // Mono's message queue provider keeps its connection threads (foreground) after the
            // service stopped; a background thread ends the process once mono-service has
            // removed its lock file, which it does when this method returns.
            System.Threading.Thread objExit = new System.Threading.Thread(() => { System.Threading.Thread.Sleep(2000); System.Environment.Exit(0); });
            objExit.IsBackground = true;
            objExit.Start();
        }
    }
}
