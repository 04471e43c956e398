using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// Controls that we need to show or hide as a unit.
	/// A class derived from List<> will suffice as a control group.
	/// It should contain only WinForm Controls or other ControlGroups.
	/// </summary>
	public class ControlGroup : List<object>
	{
		private ControlGroup  m_objOpposite;		// Group of Controls to show when this group of controls hide and vice versa.

		public ControlGroup( IEnumerable  aControls )
		{
			foreach( object objControl in aControls )
				Add( objControl );
		}

		/// <summary>
		/// Group of Controls show when this group of controls hide and vice versa.
		/// </summary>
		public ControlGroup  OppositeGroup  { get { return m_objOpposite; } set { m_objOpposite = value; } }
		/// <summary>
		/// The opposite group is set first, then this group, so the two always end up in opposite
		/// states.
		/// </summary>
		public bool  Visible  { set { if ( m_objOpposite != null ) m_objOpposite.SetVisible( !value ); SetVisible( value ); } }
		private void  SetVisible( bool bVisible )
		{
			foreach( object objControl in this )
			{
				if ( objControl is Control )
					(objControl as Control).Visible = bVisible;
				else if ( objControl is ControlGroup )
					(objControl as ControlGroup).Visible = bVisible;
			}
		}
		/// <summary>
		/// Labels are skipped so captions stay readable while fields are disabled.
		/// </summary>
		public bool  Enabled  
		{ 
			set 
			{
				foreach( object objControl in this )
				{
					// Never disable a label.
					if ( ! ( objControl is Label ) )
					{
						if ( objControl is Control )
							(objControl as Control).Enabled = value;
						else if ( objControl is ControlGroup )
							(objControl as ControlGroup).Enabled = value;
					}
				}
			}
		}
		
		/// <summary>
		/// Nested groups are reset recursively; controls of other types keep their state.
		/// </summary>
		public void  Reset()
		{
			foreach( object objControl in this )
			{
				if ( objControl is ControlGroup )
					(objControl as ControlGroup).Reset();
				else if ( objControl is TextBox )
					(objControl as TextBox).Text = "";
				else if ( objControl is ComboBox )
				{
					(objControl as ComboBox).Text = "";
					(objControl as ComboBox).SelectedIndex = -1;
				}
				else if ( objControl is NumericUpDown )
					(objControl as NumericUpDown).Text = "";
				else if ( objControl is CheckBox )
					(objControl as CheckBox).Checked = false;
			}
		}
	}
}
