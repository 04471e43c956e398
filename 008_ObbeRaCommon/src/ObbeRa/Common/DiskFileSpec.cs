/*
 * Maps the FileSpec operations onto the local file system through System.IO. The constructor
 * splits the spec into folder and file name. Listing, existence checks and deletes then work on
 * that folder and name, and reads go through DiskFile.
 */
using System;
using System.Collections;
using System.IO;

namespace ObbeRa.Common
{
	/// <summary>
	/// A folder on disk, with an optional file name or pattern. A spec that names an existing
	/// folder is that folder.
	/// </summary>
	public class DiskFileSpec : FileSpec
	{
		public DiskFileSpec(string strSpec)
		{
			// An existing folder named without a separator gets one, so SetSpec sees it as a
			// folder: "C:\in" becomes "C:\in\" with file name "". Otherwise "C:\in" would be split
			// into folder "C:\" and file "in".
			if (strSpec != "" && !strSpec.EndsWith("/") && !strSpec.EndsWith("\\") && Directory.Exists(strSpec))
				strSpec += Path.DirectorySeparatorChar;
			SetSpec(strSpec);
		}

		public override FileSpec CreateSingleFileSpec(string strName)
		{
			return new DiskFileSpec(SingleFilePath(strName));
		}

		private string SearchPattern
		{
			get { return m_strFileName == "" ? "*" : m_strFileName; }
		}

		/// <summary>
		/// A spec with no folder part, such as "a.xml", searches the current directory.
		/// </summary>
		private string SearchFolder
		{
			get { return m_strFolder == "" ? "." : m_strFolder; }
		}

		public override ICollection GetFiles(bool bSubFolders)
		{
			return Directory.GetFiles(SearchFolder, SearchPattern, bSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
		}

		public override ICollection GetFolders(bool bSubFolders)
		{
			// Directory.GetDirectories returns names without a trailing separator, so one is
			// appended to keep the FileSpec rule for folders.
			string[] aFolders = Directory.GetDirectories(SearchFolder, "*", bSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
			for (int i = 0; i < aFolders.Length; i++)
				aFolders[i] += Path.DirectorySeparatorChar;
			return aFolders;
		}

		public override DateTime GetModifiedDate(string strFile)
		{
			return File.GetLastWriteTime(strFile);
		}

		public override bool FileExists()
		{
			return m_strFileName != "" && File.Exists(FullPath);
		}

		public override bool FolderExists()
		{
			return Directory.Exists(SearchFolder);
		}

		public override void Delete(string strFullPath)
		{
			File.Delete(strFullPath);
		}

		/// <summary>
		/// Removes the folder; it must be empty.
		/// </summary>
		public override void DeleteFolder()
		{
			// DirectoryName drops the trailing separator, and the non-recursive Directory.Delete
			// throws if the folder still holds anything.
			Directory.Delete(DirectoryName);
		}

		public override void DropData(string strName, object objData, bool bOverwrite)
		{
			// Only the last segment of strName is used, so any sub-folders in it are dropped.
			// CreateNew throws IOException if the file exists, which keeps the base class rule.
			using (FileStream objFile = new FileStream(m_strFolder + LastSegment(strName), bOverwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
			{
				WriteData(objFile, objData);
			}
		}

		public override byte[] GetFile(string strFullPath)
		{
			return File.ReadAllBytes(strFullPath);
		}

		public override Stream GetStream(string strFullPath)
		{
			return DiskFile.LoadFileStream(strFullPath);
		}
	}
}
