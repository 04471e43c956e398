namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a multiple e-mail step: one e-mail for each node that email_xpath matches in the
	/// input XML, with the fields of EmailEditor; their XPaths are read relative to that node. It
	/// attaches nothing.
	/// </summary>
	public class MultipleEmailEditor : EmailEditor
	{
		public MultipleEmailEditor()
		{
			Multiple = true;
			Text = Properties.Resources.StepName_multiemail;
		}
	}
}
