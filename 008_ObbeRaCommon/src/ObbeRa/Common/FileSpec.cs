using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ObbeRa.Common
{
	/// <summary>
	/// A location that holds files: a folder, optionally with a file name or a wildcard pattern
	/// (e.g. "/in/", "/in/*.xml", "ftp://host/in/a.xml"). Paths it hands out are full paths or URLs.
	/// </summary>
	public abstract class FileSpec
	{
		#region Data Members

		/// <summary>
		/// The folder, ending with its separator.
		/// </summary>
		protected string m_strFolder = "";
		/// <summary>
		/// The file name or pattern; "" for the folder alone.
		/// </summary>
		protected string m_strFileName = "";

		#endregion

		#region Creation

		/// <summary>
		/// An ftp:// URL gives an FtpFileSpec, anything else a DiskFileSpec.
		/// </summary>
		public static FileSpec Create(string strSpec)
		{
			strSpec = strSpec ?? "";
			if (FtpFileSpec.IsUrl(strSpec))
				return new FtpFileSpec(strSpec);
			return new DiskFileSpec(strSpec);
		}

		/// <summary>
		/// Splits a spec at its last separator into folder and file name.
		/// </summary>
		protected void SetSpec(string strSpec)
		{
			int iLast = strSpec.LastIndexOfAny(new char[] { '/', '\\' });
			m_strFolder = strSpec.Substring(0, iLast + 1);
			m_strFileName = strSpec.Substring(iLast + 1);
		}

		/// <summary>
		/// The file strName in this location: a path below this folder keeps its sub-folders,
		/// anything else is taken by its last segment (e.g. a marker for a file elsewhere).
		/// </summary>
		public abstract FileSpec CreateSingleFileSpec(string strName);

		protected string SingleFilePath(string strName)
		{
			if (m_strFolder != "" && strName.StartsWith(m_strFolder, StringComparison.Ordinal))
				return strName;
			return m_strFolder + LastSegment(strName);
		}

		protected static string LastSegment(string strName)
		{
			return strName.Substring(strName.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
		}

		#endregion

		#region Properties

		public string FileName
		{
			get { return m_strFileName; }
		}

		/// <summary>
		/// The folder without its trailing separator.
		/// </summary>
		public string DirectoryName
		{
			get
			{
				if (m_strFolder.Length > 1)
					return m_strFolder.Substring(0, m_strFolder.Length - 1);
				return m_strFolder;
			}
		}

		public string FullPath
		{
			get { return m_strFolder + m_strFileName; }
		}

		public DateTime FileDate
		{
			get { return GetModifiedDate(FullPath); }
		}

		/// <summary>
		/// Orders full paths by modification date, oldest first.
		/// </summary>
		public IComparer<string> ModificationDateComparer
		{
			get { return new DateComparer(this); }
		}

		public override string ToString()
		{
			return FullPath;
		}

		#endregion

		#region Abstract Members

		/// <summary>
		/// Full paths of the files that match the file name or pattern.
		/// </summary>
		public abstract ICollection GetFiles(bool bSubFolders);
		/// <summary>
		/// Full paths of the sub-folders, each ending with its separator.
		/// </summary>
		public abstract ICollection GetFolders(bool bSubFolders);
		public abstract DateTime GetModifiedDate(string strFile);
		public abstract bool FileExists();
		public abstract bool FolderExists();
		public abstract void Delete(string strFullPath);
		public abstract void DeleteFolder();
		/// <summary>
		/// Writes a string, byte[] or Stream (anything else as its text) to strName in this folder.
		/// An existing file without bOverwrite throws IOException.
		/// </summary>
		public abstract void DropData(string strName, object objData, bool bOverwrite);
		public abstract byte[] GetFile(string strFullPath);
		public abstract Stream GetStream(string strFullPath);

		#endregion

		#region Methods

		public bool FileExists(string strName)
		{
			return CreateSingleFileSpec(strName).FileExists();
		}

		/// <summary>
		/// Copies this file to objDestination, disk or FTP alike.
		/// </summary>
		public virtual void CopyTo(FileSpec objDestination, bool bOverwrite)
		{
			using (Stream objStream = GetStream(FullPath))
			{
				objDestination.DropData(objDestination.FileName, objStream, bOverwrite);
			}
		}

		/// <summary>
		/// The bytes that DropData writes for objData.
		/// </summary>
		protected static void WriteData(Stream objTarget, object objData)
		{
			if (objData is Stream)
			{
				// Stream content is written whole each time it is dropped.
				if ((objData as Stream).CanSeek)
					(objData as Stream).Position = 0;
				(objData as Stream).CopyTo(objTarget);
				return;
			}

			byte[] aData = objData as byte[];
			if (aData == null)
				aData = new UTF8Encoding(false).GetBytes(objData == null ? "" : objData.ToString());
			objTarget.Write(aData, 0, aData.Length);
		}

		/// <summary>
		/// Whether strName matches the wildcard pattern (* and ?), ignoring case.
		/// </summary>
		protected static bool MatchesPattern(string strName, string strPattern)
		{
			if (strPattern == "" || strPattern == "*" || strPattern == "*.*")
				return true;
			string strRegex = "^" + Regex.Escape(strPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
			return Regex.IsMatch(strName, strRegex, RegexOptions.IgnoreCase);
		}

		#endregion

		private class DateComparer : IComparer<string>
		{
			private readonly FileSpec m_objSpec;

			internal DateComparer(FileSpec objSpec)
			{
				m_objSpec = objSpec;
			}

			public int Compare(string x, string y)
			{
				return m_objSpec.GetModifiedDate(x).CompareTo(m_objSpec.GetModifiedDate(y));
			}
		}
	}
}
