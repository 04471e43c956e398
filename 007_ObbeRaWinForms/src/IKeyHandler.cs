/*
 * Contract for objects that receive forwarded key up, down and press events.
 */
using System.Windows.Forms;

namespace ObbeRa.WinForms
{
	public interface IKeyHandler
	{
        void OnKeyUp(KeyEventArgs e);
        void OnKeyDown(KeyEventArgs e);
        void OnKeyPress(KeyPressEventArgs e);
	}
}
