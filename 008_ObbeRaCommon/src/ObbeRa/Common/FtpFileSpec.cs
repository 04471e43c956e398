/*
 * Carries out the FileSpec operations on an FTP server, with one FtpWebRequest per operation.
 * Listings come from LIST output parsed in Unix form, and files and folders are found by walking
 * those listings. Downloads are read whole before the connection closes. A static table keeps the
 * login last used for each server, so that Open can read a bare URL with that login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ObbeRa.Common
{
	/// <summary>
	/// A folder on an FTP server ("ftp://host:port/folder/" plus an optional file name or pattern),
	/// reached through FtpWebRequest in binary passive mode. SIZE is never used.
	/// </summary>
	public class FtpFileSpec : FileSpec
	{
		/// <summary>
		/// Empty user name means CreateRequest sets no credentials and records no login.
		/// </summary>
		private string m_strUserName = "";
		private string m_strPassword = "";

		// Each server's login (by "ftp://host:port") as its last request carried it, so that a file's
		// FullPath alone (DiskFile.LoadFile, LoadFileStream) is read with its server's login.
		private static readonly Dictionary<string, NetworkCredential> s_aLogins = new Dictionary<string, NetworkCredential>();

		public FtpFileSpec(string strSpec)
		{
			SetSpec(strSpec);
		}

		#region Properties

		public string UserName
		{
			get { return m_strUserName; }
			set { m_strUserName = value ?? ""; }
		}

		public string Password
		{
			get { return m_strPassword; }
			set { m_strPassword = value ?? ""; }
		}

		#endregion

		/// <summary>
		/// The login is copied so the child spec's own requests reach the server as this one does.
		/// </summary>
		public override FileSpec CreateSingleFileSpec(string strName)
		{
			FtpFileSpec objSpec = new FtpFileSpec(SingleFilePath(strName));
			objSpec.UserName = UserName;
			objSpec.Password = Password;
			return objSpec;
		}

		#region Requests

		/// <summary>
		/// Every request is built here, so every operation records this spec's login. With
		/// KeepAlive off, each request ends its own connection.
		/// </summary>
		private FtpWebRequest CreateRequest(string strUrl, string strMethod)
		{
			FtpWebRequest objRequest = (FtpWebRequest) WebRequest.Create(strUrl);
			objRequest.Method = strMethod;
			objRequest.UseBinary = true;
			objRequest.UsePassive = true;
			objRequest.KeepAlive = false;
			if (m_strUserName != "")
			{
				objRequest.Credentials = new NetworkCredential(m_strUserName, m_strPassword);
				lock (s_aLogins)
					s_aLogins[objRequest.RequestUri.GetLeftPart(UriPartial.Authority)] = (NetworkCredential) objRequest.Credentials;
			}
			return objRequest;
		}

		/// <summary>
		/// Whether strSpec is an ftp:// URL.
		/// </summary>
		internal static bool IsUrl(string strSpec)
		{
			return strSpec.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The file at strUrl, read with the login its server was last reached with.
		/// </summary>
		internal static Stream Open(string strUrl)
		{
			FtpFileSpec objSpec = new FtpFileSpec(strUrl);
			NetworkCredential objLogin;
			lock (s_aLogins)
				if (s_aLogins.TryGetValue(new Uri(strUrl).GetLeftPart(UriPartial.Authority), out objLogin))
				{
					objSpec.UserName = objLogin.UserName;
					objSpec.Password = objLogin.Password;
				}
			return objSpec.GetStream(strUrl);
		}

		/// <summary>
		/// The response is opened and disposed only for the command's effect; a refused command
		/// throws WebException from GetResponse.
		/// </summary>
		private void Execute(string strUrl, string strMethod)
		{
			using (WebResponse objResponse = CreateRequest(strUrl, strMethod).GetResponse())
			{
			}
		}

		/// <summary>
		/// Lines of a LIST of strFolder, as (name, is folder) pairs; "." and ".." left out.
		/// </summary>
		private List<KeyValuePair<string, bool>> List(string strFolder)
		{
			List<KeyValuePair<string, bool>> aEntries = new List<KeyValuePair<string, bool>>();
			using (WebResponse objResponse = CreateRequest(strFolder, WebRequestMethods.Ftp.ListDirectoryDetails).GetResponse())
			using (StreamReader objReader = new StreamReader(objResponse.GetResponseStream()))
			{
				string strLine;
				while ((strLine = objReader.ReadLine()) != null)
				{
					// Unix form: "drwxr-xr-x 1 owner group 0 Jan 01 10:00 name" (the name may hold spaces).
					string[] aParts = strLine.Split(new char[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
					if (aParts.Length < 9)
						continue;
					string strName = aParts[8];
					if (strName == "." || strName == "..")
						continue;
					// An entry counts as a folder when its permission field starts with 'd'.
					aEntries.Add(new KeyValuePair<string, bool>(strName, strLine.StartsWith("d")));
				}
			}
			return aEntries;
		}

		private void Collect(string strFolder, bool bFiles, bool bSubFolders, List<string> aResult)
		{
			foreach (KeyValuePair<string, bool> objEntry in List(strFolder))
			{
				if (objEntry.Value)
				{
					if (!bFiles)
						aResult.Add(strFolder + objEntry.Key + "/");
					if (bSubFolders)
						Collect(strFolder + objEntry.Key + "/", bFiles, true, aResult);
				}
				else if (bFiles && MatchesPattern(objEntry.Key, m_strFileName))
					aResult.Add(strFolder + objEntry.Key);
			}
		}

		#endregion

		#region FileSpec Members

		public override ICollection GetFiles(bool bSubFolders)
		{
			List<string> aFiles = new List<string>();
			Collect(m_strFolder, true, bSubFolders, aFiles);
			return aFiles;
		}

		public override ICollection GetFolders(bool bSubFolders)
		{
			List<string> aFolders = new List<string>();
			Collect(m_strFolder, false, bSubFolders, aFolders);
			return aFolders;
		}

		/// <summary>
		/// MDTM request; the server's timestamp comes back in LastModified.
		/// </summary>
		public override DateTime GetModifiedDate(string strFile)
		{
			using (FtpWebResponse objResponse = (FtpWebResponse) CreateRequest(strFile, WebRequestMethods.Ftp.GetDateTimestamp).GetResponse())
			{
				return objResponse.LastModified;
			}
		}

		public override bool FileExists()
		{
			// A spec naming only a folder is never a file.
			if (m_strFileName == "")
				return false;
			try
			{
				// Names are compared exactly and case-sensitively with the listing, so a pattern
				// such as "*.xml" matches only a file literally named that. A listing that fails
				// counts as no file.
				foreach (KeyValuePair<string, bool> objEntry in List(m_strFolder))
					if (!objEntry.Value && objEntry.Key == m_strFileName)
						return true;
			}
			catch (WebException)
			{
			}
			return false;
		}

		public override bool FolderExists()
		{
			// The folder counts as present when LIST on it succeeds; any WebException counts as
			// absent.
			try
			{
				List(m_strFolder);
				return true;
			}
			catch (WebException)
			{
				return false;
			}
		}

		public override void Delete(string strFullPath)
		{
			Execute(strFullPath, WebRequestMethods.Ftp.DeleteFile);
		}

		public override void DeleteFolder()
		{
			Execute(m_strFolder, WebRequestMethods.Ftp.RemoveDirectory);
		}

		public override void DropData(string strName, object objData, bool bOverwrite)
		{
			// The check that the file exists uses a separate LIST before the upload starts.
			FileSpec objTarget = CreateSingleFileSpec(strName);
			if (!bOverwrite && objTarget.FileExists())
				throw new IOException("The file " + objTarget.FullPath + " already exists.");

			FtpWebRequest objRequest = CreateRequest(objTarget.FullPath, WebRequestMethods.Ftp.UploadFile);
			// The request stream must be written and closed before GetResponse, which finishes the
			// upload and reports a failure.
			using (Stream objStream = objRequest.GetRequestStream())
			{
				WriteData(objStream, objData);
			}
			using (WebResponse objResponse = objRequest.GetResponse())
			{
			}
		}

		public override byte[] GetFile(string strFullPath)
		{
			using (Stream objStream = GetStream(strFullPath))
			{
				return (objStream as MemoryStream).ToArray();
			}
		}

		/// <summary>
		/// The whole file, read into memory.
		/// </summary>
		public override Stream GetStream(string strFullPath)
		{
			// The file is copied while the response is still open, because disposing the response
			// closes its stream.
			using (WebResponse objResponse = CreateRequest(strFullPath, WebRequestMethods.Ftp.DownloadFile).GetResponse())
			using (Stream objStream = objResponse.GetResponseStream())
			{
				return Utility.StreamToStream(objStream);
			}
		}

		#endregion
	}
}
