/*
 * Contract for forms whose contents are saved by one Save call.
 */
namespace ObbeRa.WinForms
{
	public interface IForm
	{
		void Save();
	}
}
