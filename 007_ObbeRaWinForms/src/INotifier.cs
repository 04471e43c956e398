/*
 * Contract for receiving a named message together with one untyped parameter.
 */
namespace ObbeRa.WinForms
{
	public interface INotifier
	{
		void Notify(string strMessage, object objParam);
	}
}
