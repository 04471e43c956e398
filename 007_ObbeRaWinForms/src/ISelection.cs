/*
 * Contract for moving a selection in six directions, and for deleting or clearing it.
 */
namespace ObbeRa.WinForms
{
	public interface ISelection
	{
		void SelectionUp();
		void SelectionDown();
		void SelectionLeft();
		void SelectionRight();
		void SelectionTop();
		void SelectionBottom();

        void DeleteSelection();
		void ClearSelection();
	}
}
