/*
 * Ctrl plus an arrow key, on key release, moves the IMovable object one step that way. Every other
 * key release goes to the selection handler, so plain arrows, Escape and Delete still act on the
 * selection.
 */
using System.Windows.Forms;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// Movable and selection aware key handler.
	/// </summary>
	public class MovableKeyHandler : SelectionKeyHandler
	{
		IMovable  m_objMovable;

		public MovableKeyHandler( IMovable objMovable, ISelection objSelection ) : base( objSelection )
		{
			if ( objMovable == null ) throw new System.ArgumentNullException();
			m_objMovable = objMovable;
		}
		public override void  OnKeyUp( KeyEventArgs e )
		{
			// This tests equality, not a flag, so Ctrl+Shift counts as no Ctrl and goes to the
			// selection handler.
			bool  bCtrl = (Control.ModifierKeys == Keys.Control);

			if ( bCtrl )
			{
				switch( e.KeyCode )
				{
					case Keys.Left:
						m_objMovable.MoveLeft();
						break;

					case Keys.Right:
						m_objMovable.MoveRight();
						break;

					case Keys.Up:
						m_objMovable.MoveUp();
						break;

					case Keys.Down:
						m_objMovable.MoveDown();
						break;
				}
			}
			else
			{
				// Pass down to selection handler.
			 	base.OnKeyUp( e );
			}
		}
	}
}
