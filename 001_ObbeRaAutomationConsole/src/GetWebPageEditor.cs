namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a GET web page step: the URL, the query string variables and the login; the
	/// fields of ApplicationEditor with its login box shown.
	/// </summary>
	public class GetWebPageEditor : ApplicationEditor
	{
		public GetWebPageEditor()
		{
			ShowLogin = true;
			m_lblUrl.Text = "URL";
			m_winParams.Caption = "Query String Variables";
			Text = Properties.Resources.StepName_getweb;
		}
	}
}
