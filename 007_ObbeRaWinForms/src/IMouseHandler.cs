/*
 * Contract for objects that receive forwarded mouse events and set their own cursor.
 */
using System.Windows.Forms;

namespace ObbeRa.WinForms
{
	public interface IMouseHandler
	{
        void OnMouseDown(MouseEventArgs e);
        void OnMouseUp(MouseEventArgs e);
        void OnMouseMove(MouseEventArgs e);
        void SetCursor();
	}
}
