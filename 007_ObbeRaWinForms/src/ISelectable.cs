/*
 * Contract for items that expose a read-write selected flag.
 */
namespace ObbeRa.WinForms
{
	public interface ISelectable
	{
		bool Selected { get; set; }
	}
}
