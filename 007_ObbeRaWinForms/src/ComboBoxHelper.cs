using System.Windows.Forms;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// ComboBox Helper static class.
	/// </summary>
	public class ComboBoxHelper : ControlHelper
	{
	}
}
