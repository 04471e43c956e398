/*
 * Declares what a draw-control container offers: replaceable key and mouse handlers and a way to
 * take focus; IResizeable adds per-axis sizing hints.
 */
using System.Windows.Forms;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	public interface IDrawControlContainer
	{
		IKeyHandler KeyHandler { get; set; }
		IMouseHandler MouseHandler { get; set; }

		void ReceiveFocus(DrawControl winControl);
	}

	public interface IResizeable
	{
		bool Stretch(bool bVertical);
		int StretchFactor(bool bVertical);
		int MinExtent(bool bVertical);
	}
}
