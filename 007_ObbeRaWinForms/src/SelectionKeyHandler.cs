/*
 * Turns key releases into commands on an ISelection: arrows move the selection, Escape clears it
 * and Delete deletes it. Any key released while only Ctrl is held is ignored here, so a derived
 * handler can give those keys other meanings. Key down and key press do nothing.
 */
using System;
using System.Windows.Forms;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// Makes key strokes selection aware.
	/// </summary>
	public class SelectionKeyHandler : IKeyHandler
	{
		ISelection  m_objSelection;

		public SelectionKeyHandler( ISelection objSelection )
		{
			// A null selection is refused here, so OnKeyUp needs no null check.
			if ( objSelection == null ) throw new System.ArgumentNullException();
			m_objSelection = objSelection;
		}
		public virtual void  OnKeyUp( KeyEventArgs e )
		{
			bool  bCtrl = (Control.ModifierKeys == Keys.Control);

			if ( ! bCtrl )
			{
				switch( e.KeyCode )
				{
					case Keys.Left:
						m_objSelection.SelectionLeft();
						break;

					case Keys.Right:
						m_objSelection.SelectionRight();
						break;

					case Keys.Up:
						m_objSelection.SelectionUp();
						break;

					case Keys.Down:
						m_objSelection.SelectionDown();
						break;

					case Keys.Escape:
						m_objSelection.ClearSelection();
						break;

					case Keys.Delete:
						m_objSelection.DeleteSelection();
						break;
				}
			}
		}
		public virtual void  OnKeyDown( KeyEventArgs e )
		{
		}
		public virtual void  OnKeyPress( KeyPressEventArgs e )
		{
		}
	}
}
