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
        }
    }
}
