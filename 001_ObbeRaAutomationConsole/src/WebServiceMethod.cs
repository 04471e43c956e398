namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// One method of a web service and the parameters it takes, in order.
	/// </summary>
	public class WebServiceMethod
	{
		private readonly string m_strName;
		private readonly WebServiceVariableCollection m_aParams = new WebServiceVariableCollection();

		public WebServiceMethod(string strName)
		{
			m_strName = strName;
		}

		public string Name
		{
			get { return m_strName; }
		}

		public WebServiceVariableCollection Params
		{
			get { return m_aParams; }
		}
	}
}
