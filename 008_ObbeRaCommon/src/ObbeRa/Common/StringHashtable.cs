using System.Collections.Generic;

namespace ObbeRa.Common
{
	/// <summary>
	/// A set of strings split from one text, looked up by value.
	/// </summary>
	public class StringHashtable : Dictionary<string, string>
	{
		/// <summary>
		/// Splits strText at strSeparator; with bTrim each entry is trimmed and empty ones dropped.
		/// </summary>
		public StringHashtable(string strText, string strSeparator, bool bTrim)
		{
			if (string.IsNullOrEmpty(strText))
				return;

			foreach (string strPart in strText.Split(new string[] { strSeparator }, System.StringSplitOptions.None))
			{
				string strEntry = bTrim ? strPart.Trim() : strPart;
				if (bTrim && strEntry == "")
					continue;
				this[strEntry] = strEntry;
			}
		}
	}
}
