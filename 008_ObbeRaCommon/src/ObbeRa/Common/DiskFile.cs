using System.IO;
using System.Text;

namespace ObbeRa.Common
{
	/// <summary>
	/// Whole-file text input and output. Files are read from disk, or from an FTP server when the
	/// path is an ftp:// address.
	/// </summary>
	public static class DiskFile
	{
		public static string  LoadFile( string strPath )
		{
			if ( FtpFileSpec.IsUrl( strPath ) )
				return Utility.StreamToString( FtpFileSpec.Open( strPath ) );
			return File.ReadAllText( strPath );
		}

		/// <summary>
		/// bShare reads the file while other programs hold it open for writing.
		/// </summary>
		public static string  LoadFile( string strPath, bool bShare )
		{
			if ( ! bShare )
				return LoadFile( strPath );

			using ( FileStream objStream = new FileStream( strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
			using ( StreamReader objReader = new StreamReader( objStream ) )
				return objReader.ReadToEnd();
		}

		public static Stream  LoadFileStream( string strPath )
		{
			if ( FtpFileSpec.IsUrl( strPath ) )
				return FtpFileSpec.Open( strPath );
			return new FileStream( strPath, FileMode.Open, FileAccess.Read, FileShare.Read );
		}

		/// <summary>
		/// Writes the text, replacing the file.
		/// </summary>
		public static void  ToFile( string strData, string strPath )
		{
			File.WriteAllText( strPath, strData ?? "" );
		}

		/// <summary>
		/// bCreateFolder first creates the folder the file goes in.
		/// </summary>
		public static void  ToFile( string strData, string strPath, bool bCreateFolder )
		{
			if ( bCreateFolder )
			{
				string  strFolder = Path.GetDirectoryName( Path.GetFullPath( strPath ) );
				if ( ! string.IsNullOrEmpty( strFolder ) )
					Directory.CreateDirectory( strFolder );
			}
			ToFile( strData, strPath );
		}
	}
}
