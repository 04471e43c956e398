using System.Windows.Forms;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// Provides convenient 'document/view/save/open' services for cross platform file menus.
	/// </summary>
	public class Document
	{
		public Document()
		{
		}

		/// <summary>
		/// Returns or sets the filename of the file.
		/// </summary>
		public string  FileName  { get { return m_strFileName; } set { m_strFileName = value; } } 
		private string  m_strFileName = "";


		/// <summary>
		/// Returns or sets the filter string for the Open File Dialog.
		/// For example, the string "Text files (*.txt)|*.txt|All files (*.*)|*.*"
		/// filters for any text or all types of files.
		/// </summary>
		public string  Filter { get { return m_strFilter; } set { m_strFilter = value; } }
		private string  m_strFilter = "";


		/// <summary>
		/// Queries the user for a filename with the OpenFileDialog.
		/// </summary>        
		public bool  QueryOpen()
		{
			OpenFileDialog  dlgOpen = new OpenFileDialog();
			dlgOpen.Filter = Filter;
			if ( ShowDialog( dlgOpen ) )
			{
				m_strFileName = dlgOpen.FileName;
				return true;
			}
			else
				return false;
		}
		
		
		/// <summary>
		/// Queries the user for a filename with the SaveFileDialog.
		/// </summary>        
		public virtual bool  QuerySaveAs()
		{
			SaveFileDialog  dlgSave = new SaveFileDialog();
			dlgSave.Filter = Filter;
			dlgSave.Title = "Save File As";
			dlgSave.FileName = FileName;
			if ( ShowDialog( dlgSave ) )
			{
				m_strFileName = dlgSave.FileName;
				return true;
			}

			return false;
		}

		protected virtual bool  ShowDialog( FileDialog  dlgOpen )  { return dlgOpen.ShowDialog() == DialogResult.OK; }
		/// <summary>
		/// Stops at the first step that fails: an unsaved close, a cancelled dialog, or a failed
		/// load.
		/// </summary>
		public bool  OpenFile()  { return CloseFile() && QueryOpen() && OnOpenFile(); }
		/// <summary>
		/// The name is set only after the current file closes.
		/// </summary>
		public bool  OpenFile( string  strFileName )
		{
			if ( CloseFile() )
			{
				m_strFileName = strFileName;
				return OnOpenFile();
			}

			return false;
		}

		/// <summary>
		/// Returns true if it's safe to close the current document/view.
		/// The view can overide this method if it needs to test the contents of the view first.
		/// </summary>
		public virtual bool  CheckSave()  { return true; }

		public virtual bool  SaveFile()  { return false; }

		/// <summary>
		/// A cancelled dialog still gives true; otherwise the save result is returned.
		/// </summary>
		public virtual bool  SaveFileAs()  { return ! QuerySaveAs() || SaveFile(); }

		/// <summary>
		/// The file name is cleared only when CheckSave allows the close.
		/// </summary>
		public virtual bool  CloseFile()  
		{ 
			if ( ! CheckSave() )  return false;

			OnCloseFile();
			m_strFileName = "";
			return true; 
		}
		protected virtual void  OnCloseFile() {}

		protected virtual bool  OnOpenFile()  { return true; }
	}
}
