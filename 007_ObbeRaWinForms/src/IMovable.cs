/*
 * Declares three input contracts: dragging a whole object, dragging that also tracks a grid Cell,
 * and movement in eight directions. Both drag interfaces take start, drag and drop callbacks
 * driven by mouse events, plus a SetCursor hook that also receives the host control.
 */
namespace ObbeRa.WinForms
{
    public interface IDraggable
    {
        void OnStartDrag(System.Windows.Forms.MouseEventArgs e);
        void OnDrag(System.Windows.Forms.MouseEventArgs e);
        void OnDrop(System.Windows.Forms.MouseEventArgs e);
        void SetCursor(System.Windows.Forms.Control winControl, System.Windows.Forms.MouseEventArgs e);
    }

    public interface ICellDraggable
    {
        /// <summary>
        /// Each cell callback receives the Cell involved alongside the mouse event.
        /// </summary>
        void OnStartCellDrag(System.Windows.Forms.MouseEventArgs e, Cell objCell);
        void OnCellDrag(System.Windows.Forms.MouseEventArgs e, Cell objCell);
        void OnCellDrop(System.Windows.Forms.MouseEventArgs e, Cell objCell);
        void SetCursor(System.Windows.Forms.Control winControl, System.Windows.Forms.MouseEventArgs e, Cell objCell);
    }

	public interface IMovable
	{
        void MoveUp();
        void MoveDown();
        void MoveLeft();
        void MoveRight();
        void MoveTop();
        void MoveBottom();
        void MoveBeginning();
        void MoveEnd();
	}
}
