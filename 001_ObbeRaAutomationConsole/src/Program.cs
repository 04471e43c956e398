using System;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Starts the console.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Visual styles are turned on before any form exists, then the main screen runs.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainScreen());
		}
	}
}
