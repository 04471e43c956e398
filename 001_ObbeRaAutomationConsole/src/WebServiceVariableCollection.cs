using System.Collections.Generic;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// The parameters of a web service method, in the order the method takes them.
	/// </summary>
	public class WebServiceVariableCollection : List<WebServiceVariable>
	{
	}
}
