/*
 * Holds process-wide application state and keeps settings in the current user's registry. Name
 * fixes AppKey, the root key for every read and write. The window helpers store one
 * comma-separated "Main Window" value through SetRegKeyValue and read it back through
 * GetRegKeyValue.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;

namespace ObbeRa.WinForms
{
	public class ObbeRaApp
	{
		/// <summary>
		/// Subclasses change this through the protected setter, which moves AppKey and so the
		/// location of every stored value.
		/// </summary>
		private static string s_strName = "Application";
		/// <summary>
		/// Static object slot shared across the process; it does not touch the system clipboard.
		/// </summary>
		private static object s_objClipboard = null;

		protected ObbeRaApp()
		{
		}

		public static string Name
		{
			get
			{
				return s_strName;
			}
			protected set
			{
				s_strName = value;
			}
		}

		public static object Clipboard
		{
			get
			{
				return s_objClipboard;
			}
			set
			{
				s_objClipboard = value;
			}
		}

		public static void SaveWindowLocation(Control winSave)
		{
			string CurrentState = "";
			System.Drawing.Rectangle Bounds = winSave.Bounds;

			// A minimized form returns without writing, so the last stored position is kept. A
			// maximized form saves RestoreBounds plus "M", e.g. "10,20,800,600,M", so restoring
			// brings back the normal size before maximizing.
			if (winSave is Form)
			{
				Form winForm = winSave as Form;
                if (winForm.WindowState == FormWindowState.Minimized)
                    return;
				else if (winForm.WindowState == FormWindowState.Maximized)
				{
					CurrentState = "M";
					Bounds = winForm.RestoreBounds;
				}
			}

			SetRegKeyValue("Main Window", string.Format("{0},{1},{2},{3},{4}", Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height, CurrentState));
		}

		public static void RestoreWindowLocation(Control winRestore)
		{
			try
			{
				string Bounds = GetRegKeyValue("Main Window", "");

				if (Bounds != "")
				{
					// The fifth field is optional, so values holding only four fields restore the
					// bounds without maximizing; any exception while parsing or applying is
					// swallowed by the empty catch.
					Common.StringList slWindow = new Common.StringList(Bounds, ",", false);

					int nLeft = Common.Utility.ToInt(slWindow[0]);
					int nTop = Common.Utility.ToInt(slWindow[1]);
					int nWidth = Common.Utility.ToInt(slWindow[2]);
					int nHeight = Common.Utility.ToInt(slWindow[3]);
					string CurrentState = slWindow.Count >= 5 ? slWindow[4] : "";

					winRestore.SetBounds(nLeft, nTop, nWidth, nHeight);
					if (CurrentState == "M")
						(winRestore as Form).WindowState = FormWindowState.Maximized;
				}
			}
			catch
			{
			}
		}

		public static string AppKey
		{
			get
			{
				return string.Format("{0}{1}", "Software\\ObbeRa Software\\", Name);
			}
		}

		public static RegistryKey GetApplicationRegKey()
		{
			// CreateSubKey opens the key and creates it under HKEY_CURRENT_USER if it is absent,
			// so the first write succeeds on a fresh profile.
			return Registry.CurrentUser.CreateSubKey(AppKey);
		}

		public static void SetRegKeyValue(string strValueName, string strValue)
		{
			try
			{
				// The key is disposed after each write; only SecurityException is caught, so other
				// registry errors reach the caller.
				using (RegistryKey objKey = GetApplicationRegKey())
					objKey.SetValue(strValueName, strValue);
			}
			catch (System.Security.SecurityException)
			{
			}
		}

		public static string GetName(RegistryKey objKey)
		{
			return Common.cString.StripUpToLast(objKey.Name, "\\");
		}

		public static RegistryKey OpenRegKey(string strName, bool bWritable)
		{
			// Unlike CreateRegKey, OpenSubKey returns null when the subkey does not exist.
			return Registry.CurrentUser.OpenSubKey(AppKey + "\\" + strName, bWritable);
		}

        public static RegistryKey CreateRegKey(string strName)
        {
            return Registry.CurrentUser.CreateSubKey(AppKey + "\\" + strName);
        }

		public static IList<RegistryKey> GetRegSubKeys(string strKey)
		{
			List<RegistryKey> objList = new List<RegistryKey>();

			try
			{
				// A missing parent key makes OpenSubKey return null and the next call throw; the
				// catch then returns an empty list. Subkeys that fail to open are skipped one by
				// one.
				RegistryKey objKeys = Registry.CurrentUser.OpenSubKey(AppKey + "\\" + strKey, true);
				string [] aSubKeys = objKeys.GetSubKeyNames();
				foreach (string strSubKey in aSubKeys)
				{
					try
					{
						objList.Add(objKeys.OpenSubKey(strSubKey, true));
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
			return objList;
		}

		public static string GetRegKeyValue(string strValueName, string strDefault)
		{
			try
			{
				object objValue;
				using (RegistryKey objKey = GetApplicationRegKey())
					objValue = objKey.GetValue(strValueName);
				// Both a missing value and an empty string fall back to strDefault.
				if (objValue != null)
				{
					string strValue = objValue.ToString();
					if (strValue != "")
					{
						return strValue;
					}
				}
			}
			catch (System.Security.SecurityException)
			{
			}
			return strDefault;
		}
	}
}
