using System.Windows.Forms;


namespace ObbeRa.WinForms
{
	public abstract class KeyFilter : IKeyHandler
	{
		public virtual void  OnKeyUp( KeyEventArgs e )
		{
		}

		public virtual void  OnKeyDown( KeyEventArgs e )
		{
		}

		/// <summary>
		/// Marking the key handled drops it from the control.
		/// </summary>
		public virtual void  OnKeyPress( KeyPressEventArgs e )
		{
			if ( ! KeyAllowed( e.KeyChar ) )
				e.Handled = true;
		}

		/// <summary>
		/// Returns true if the key is allowed.
		/// </summary>
		protected abstract bool  KeyAllowed( char chValue );
	}
}
