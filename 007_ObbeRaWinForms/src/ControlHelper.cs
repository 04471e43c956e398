using System.Windows.Forms;
using System.Collections;

using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	public class ControlHelper
	{
		public static bool  ShowChildren( Control  winParent, bool  bShow )
		{
			foreach( Control  winControl in winParent.Controls )
				winControl.Visible = bShow;
        
			// Returns its argument so it can be used inline.
			return bShow;
		}
		public static bool  EnableChildren( Control  winParent, bool  bEnable )
		{
			foreach( Control  winControl in winParent.Controls )
				winControl.Enabled = bEnable;
        
			return bEnable;
		}
		public static void  Fill( ComboBox  winControl, IList  aChoices, bool  bAddBlank )
		{
			FillComboBox( winControl, aChoices, bAddBlank );
		}
		public static void  Fill( ComboBox  winControl, IList  aChoices )
		{
			FillComboBox( winControl, aChoices, false );
		}
		public static void  FillComboBox( ComboBox  winControl, IList  aChoices, bool  bAddBlank )
		{                  
			// Performance - Disable any repainting or recalcs while we fill the control.
			winControl.BeginUpdate();
            
			try
			{
				// Clear here, since the choices may populate the lists and hit the database.
				winControl.Items.Clear();

				// The blank choice is shown as a space so the entry keeps its height.
				if ( bAddBlank )	winControl.Items.Add( new Choice( "", " " ) );

				foreach( object objChoice in aChoices )
					winControl.Items.Add( objChoice );
			}
			finally
			{
				// Enable repainting.
				winControl.EndUpdate();
			}
		}
		public static void  Fill( ListBox  winControl, IList  aChoices )
		{
			FillListBox( winControl, aChoices );
		}
		public static void  FillListBox( ListBox  winControl, IList  aChoices )
		{
			// Performance - Disable any repainting or recalcs while we fill the control.
			winControl.BeginUpdate();
            
			try
			{
				// Clear here, since the choices may populate the lists and hit the database.
				winControl.Items.Clear();

				foreach( object objChoice in aChoices )
					winControl.Items.Add( objChoice );
			}
			finally
			{
				// Enable repainting.
				winControl.EndUpdate();
			}
		}
		public static void  SelectIndex( ComboBox  winControl, int iIndex )
		{
			// There must be some items in the box.
			int  iCount = winControl.Items.Count;
			// An empty box is left unchanged; an index out of range selects the first item.
			if ( iCount > 0 )
			{
				// Bounds check.
				if ( iIndex >= 0 && iIndex < iCount )
					winControl.SelectedIndex = iIndex;
				else
					winControl.SelectedIndex = 0;
			}
		}
		public static string  GetSelectedValue( ComboBox  winControl )
		{
			// If there is a selection, return the choice's value.
			if ( winControl.SelectedIndex >= 0 )
			{
				return Choice.GetId( winControl.Items[ winControl.SelectedIndex ] );
			}

			return "";
		}
		/// <summary>
		/// Every item must be a Choice. When nothing matches, the first item is selected.
		/// </summary>
		public static void  SelectValue( ComboBox  winControl, string strValue )
		{
			int  iCount = winControl.Items.Count;
			if ( iCount > 0 )
			{
				for( int  i = 0;  i < iCount;  i++ )
				{
					Choice  objChoice = winControl.Items[i] as Choice;
					if ( objChoice.Value == strValue )
					{
						winControl.SelectedIndex = i;
						return;
					}
				}

				winControl.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Matches on Id instead of Value; the first item is selected when nothing matches.
		/// </summary>
		public static void  SelectId( ComboBox  winControl, string id )
		{
			int  iCount = winControl.Items.Count;
			if ( iCount > 0 )
			{
				for( int  i = 0;  i < iCount;  i++ )
				{
					Choice  objChoice = winControl.Items[i] as Choice;
					if ( objChoice.Id == id )
					{
						winControl.SelectedIndex = i;
						return;
					}
				}

				winControl.SelectedIndex = 0;
			}
		}
	}
}
