using System.Drawing;
using System.Windows.Forms;


using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	/// <summary>
	///  Controller for showing/hiding fields on a large data entry form.
	/// </summary>
	public class FormController
	{
		/// <summary>
		/// Elements keep insertion order, which is the top-to-bottom order used by PlaceElements.
		/// </summary>
		private OrderedDictionary< string, FormElement >  m_aElements;
		
		public FormController()
		{
			m_aElements = new OrderedDictionary< string, FormElement >( 17 );
		}
		public void  AddElement( string idElement, Control winLabel, Control winEdit, string strDefaultValue )
		{
			m_aElements.Add( idElement, new FormElement( winLabel, winEdit, strDefaultValue ) );
		}
		public void  ShowAll()
		{
			foreach( FormElement  objElement in m_aElements )
				objElement.Show( true );

			PlaceElements();
		}
		public void  ShowElement( string idElement, bool bShow )
		{
			// Throws when the id was never added.
			m_aElements[ idElement ].Show( bShow );

			PlaceElements();
		}
		/// <summary>
		/// Stacks visible elements under the first one, keeping the spacing the designer set
		/// between the first two. For example, with the first edit's bottom at 40 and the second's
		/// top at 50, the gap is 10, so the next visible edit is placed at 50.
		/// </summary>
		private void  PlaceElements()
		{
			// Move the Y to match first element.
			int  iNumElements = m_aElements.Count;
			// Needs at least three elements; with two or fewer nothing moves.
			if ( iNumElements > 2 )
			{
				// Collect offsets.
				int  iBetweenElements = m_aElements.GetValueAt( 1 ).EditControl.Top - m_aElements.GetValueAt( 0 ).EditControl.Bottom;    
				// Gap between the first label's bottom and its edit's top, reused for every label.
				int  iLabelOverlap = m_aElements.GetValueAt( 0 ).EditControl.Top - m_aElements.GetValueAt( 0 ).Label.Bottom;

				// Start with first element.
				int  iOldY = m_aElements.GetValueAt( 0 ).EditControl.Bottom;

				// Create the overlap.
				for( int  i = 1;  i < iNumElements;  i++ )
				{
					// Move the Edit control.
					Control  winEdit = m_aElements.GetValueAt( i ).EditControl;
					// Hidden elements are skipped, so later rows close up the space they leave.
					if ( winEdit.Visible )
					{
						// Move the Label.
						Control  winLabel = m_aElements.GetValueAt( i ).Label;

						// Resize so the edit windows start after the previous one.
						winEdit.SetBounds( 0, iOldY + iBetweenElements, 0, 0, BoundsSpecified.Y );

						// Resize so the Label appears above the edity window.
						winLabel.SetBounds( 0, winEdit.Top - iLabelOverlap - winLabel.Height, 0, 0, BoundsSpecified.Y );
											
						// Point to the new row.
						iOldY = winEdit.Bottom;
					}
				}
			}
		}
		public void  EnableAll( bool bEnable )
		{
			foreach( FormElement  objElement in m_aElements )
				objElement.Enable( bEnable );
		}
		public void  ClearAll()
		{
			foreach( FormElement  objElement in m_aElements )
				objElement.ClearValue();
		}
		public void  EnableElement( string idElement, bool bEnable )
		{
			m_aElements[ idElement ].Enable( bEnable );
		}
	}


	public class FormElement
	{
		private Control  m_winLabel;			// Label of the (visual) element.
		private Control  m_winEdit;				// Edit field (of the) element.
		private string   m_strDefaultValue;		// Default value of the edit field.
		private Point    m_ptLabel;				// Original position of the Label Control.
		private Point    m_ptEdit;				// Original position of the Edit Control.
        
		public FormElement( Control winLabel, Control winEdit, string strDefaultValue )
		{
			m_winLabel = winLabel;
			m_winEdit = winEdit;
			m_strDefaultValue = strDefaultValue;

			// Save original positions.
			m_ptLabel = winLabel.Location;
			m_ptEdit = winEdit.Location;
		}
		public Point  LabelLocation  { get { return m_ptLabel; } }
		public Point  EditLocation  { get { return m_ptEdit; } }
		public Control  Label  { get { return m_winLabel; } }
		public Control  EditControl  { get { return m_winEdit; } }
		/// <summary>
		/// Copies another element's original positions, not its current ones.
		/// </summary>
		public void  MoveTo( FormElement  objElement )
		{
			if ( m_winLabel != null )
				m_winLabel.Location = objElement.LabelLocation;
			m_winEdit.Location = objElement.EditLocation;
		}
		public void  Show( bool bShow )
		{
			if ( bShow )
			{
				if ( m_winLabel != null ) m_winLabel.Show();
                m_winEdit.Show();
			}
			else
			{
				if ( m_winLabel != null ) m_winLabel.Hide();
                m_winEdit.Hide();
			}
		}
		public void  Enable( bool bEnable )
		{
			m_winEdit.Enabled = bEnable;
		}
		public void  ClearValue()
		{
			Value = m_strDefaultValue;
		}
		/// <summary>
		/// Combo boxes give the chosen item's id, check boxes give "1" or "0", and other controls
		/// give trimmed text.
		/// </summary>
		public string  Value
		{
			get
			{
				if ( m_winEdit is ComboBox )
					return ControlHelper.GetSelectedValue( m_winEdit as ComboBox );
				else if ( m_winEdit is CheckBox )
				{
					if ( ! (m_winEdit as CheckBox).Checked )
						return "0";

					return "1";
				}
    
				// Default.
				return m_winEdit.Text.Trim();
			}
			set
			{
				if ( m_winEdit is ComboBox )
					ControlHelper.SelectValue( m_winEdit as ComboBox, value );
				else if ( m_winEdit is CheckBox )
					(m_winEdit as CheckBox).Checked = Utility.IsTrue( value );
				else
					m_winEdit.Text = value;
			}
		}
	}
}
