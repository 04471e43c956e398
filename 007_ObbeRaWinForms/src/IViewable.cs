/*
 * Declares a read-only text source, and a named item that shows or hides a viewer control.
 */
using System.Windows.Forms;

namespace ObbeRa.WinForms
{
	public interface IText
	{
		string Text { get; }
	}

	public interface IViewable
	{
		string Name { get; }
		Control ShowViewer();
		Control HideViewer();
	}
}
