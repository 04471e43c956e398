using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	public class TextDocument : Document
	{
		/// <summary>
		/// The actual translation of the linefeeds in our documents.
		/// I chose anther odd character since this one is highly unlikely to exist in other codes.
		/// </summary>
		private const string    kToken = "$*(^!)-+=!_-~`";

		private readonly TextModel  m_objData = new TextModel();

		public TextDocument()
		{
		}
		public TextDocument( string strText )
		{
			Data = strText;
			// Text given to the constructor counts as unmodified.
			m_objData.Modified = false;
		}
		public string  Data
		{
			get
			{
				return m_objData.Data;
			}
			set
			{
				// Normalize the actual text. (CR/LF & LF => CR/LF).
				// Replace the Windowsy line feeds (CR/LF) with a token.
				// Replace the Unix line feeds (LF) with Windows line feeds (CR/LF).
				// Restore the converted Windows line feeds (CR/LF).
				string  strData = cString.Normalize( value ).Replace( "\r\n", kToken ).Replace( "\r", "\n" ).Replace( "\n", "\r\n" ).Replace( kToken, "\r\n" );
                
				// Hang on to the object.
				m_objData.Data = strData;
			}
		}
		public void  Clear()
		{
			Data = "";
			m_objData.Modified = false;
		}
		public override string  ToString()  { return m_objData.ToString(); }

		/// <summary>
		/// Closing is refused while there are unsaved changes.
		/// </summary>
		public override bool  CheckSave()  { return ! m_objData.Modified; }

		public override bool  SaveFile()
		{
			// An unmodified document writes nothing but still reports success.
			if ( m_objData.Modified )
			{
				DiskFile.ToFile( Data, FileName );
				m_objData.Modified = false;
			}

			return true;
		}

		/// <summary>
		/// The chosen file is written even when the text is unchanged.
		/// </summary>
		public override bool  SaveFileAs()
		{
			if ( ! QuerySaveAs() )  return true;

			m_objData.Modified = true;
			return SaveFile();
		}

		protected override bool  OnOpenFile()
		{
			Data = DiskFile.LoadFile( FileName );
			m_objData.Modified = false;

			return true;
		}
	}
}
