namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// A web service parameter: its name and its XML schema type name (string, int, ...).
	/// </summary>
	public class WebServiceVariable
	{
		private readonly string m_strName;
		private readonly string m_strType;

		public WebServiceVariable(string strName, string strType)
		{
			m_strName = strName;
			m_strType = strType;
		}

		public string Name
		{
			get { return m_strName; }
		}

		public string Type
		{
			get { return m_strType; }
		}
	}
}
