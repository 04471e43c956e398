using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Fills, selects and reads combo boxes whose items are Choice, another IChoice or plain
	/// strings, always by id; keeps the console's values in the registry.
	/// </summary>
	public static class UIHelper
	{
		#region Combo boxes
		/// <summary>
		/// The id of an item: IChoice.Id, or the text of a plain item.
		/// </summary>
		private static string GetId(object objItem)
		{
			IChoice objChoice = objItem as IChoice;
			if (objChoice != null)
			{
				return objChoice.Id;
			}
			return objItem == null ? "" : objItem.ToString();
		}

		/// <summary>
		/// The id of the selected item, "" when nothing is selected.
		/// </summary>
		public static string GetSelectedId(ComboBox winList)
		{
			return GetId(winList.SelectedItem);
		}

		/// <summary>
		/// Selects the item with this id (ignoring case); with no such item nothing stays selected.
		/// </summary>
		public static void SelectItem(ComboBox winList, string idItem)
		{
			idItem = cString.Normalize(idItem);
			for (int i = 0; i < winList.Items.Count; i++)
			{
				if (String.Compare(GetId(winList.Items[i]), idItem, true) == 0)
				{
					winList.SelectedIndex = i;
					return;
				}
			}
			if (winList.SelectedIndex != -1)
			{
				winList.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Refills the list and selects again the item that was selected, when it is still there.
		/// </summary>
		public static void FillList(ComboBox winList, IEnumerable aItems, bool bAddBlank)
		{
			FillList(winList, aItems, null, bAddBlank, true);
		}

		/// <summary>
		/// Refills the list, leaving out the item whose id is idExclude (a job is not its own error
		/// job); bAddBlank puts an empty choice first. Without bKeepSelection the selection is kept
		/// only when idExclude is that of the last fill (the same job again); for another object
		/// nothing is selected, so the caller selects what that object holds.
		/// </summary>
		public static void FillList(ComboBox winList, IEnumerable aItems, string idExclude, bool bAddBlank, bool bKeepSelection)
		{
			string	idSelected = GetSelectedId(winList);
			winList.BeginUpdate();
			try
			{
				winList.Items.Clear();
				if (bAddBlank)
				{
					winList.Items.Add(new Choice("", " "));
				}
				if (aItems != null)
				{
					foreach (object objItem in aItems)
					{
						if (idExclude == null || String.Compare(GetId(objItem), idExclude, true) != 0)
						{
							winList.Items.Add(objItem);
						}
					}
				}
			}
			finally
			{
				winList.EndUpdate();
			}
			if ((bKeepSelection || (idExclude != null && idExclude == winList.Tag as string)) && idSelected != "")
			{
				SelectItem(winList, idSelected);
			}
			winList.Tag = idExclude;
		}

		public static void FillChoiceList(ComboBox winList, ChoiceList aChoices, bool bAddBlank)
		{
			FillList(winList, aChoices, bAddBlank);
		}
		#endregion

		#region Registry
		/// <summary>
		/// HKCU\Software\{company}\{product}, where the console keeps its values.
		/// </summary>
		private static RegistryKey OpenKey()
		{
			return Registry.CurrentUser.CreateSubKey(@"Software\" + Application.CompanyName + @"\" + Application.ProductName);
		}

		/// <summary>
		/// The stored value, "" when there is none.
		/// </summary>
		public static string GetRegistryValue(string strName)
		{
			try
			{
				using (RegistryKey objKey = OpenKey())
				{
					return cString.Normalize(objKey.GetValue(strName));
				}
			}
			catch (Exception)
			{
				return "";
			}
		}

		public static void SetRegistryValue(string strName, string strValue)
		{
			using (RegistryKey objKey = OpenKey())
			{
				objKey.SetValue(strName, strValue);
			}
		}
		#endregion
	}
}
