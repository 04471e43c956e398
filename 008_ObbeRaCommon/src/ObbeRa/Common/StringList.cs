using System;
using System.Collections;
using System.Collections.Generic;

namespace ObbeRa.Common
{
	/// <summary>
	/// List of strings that is parsed from, and packed to, a delimited string.
	/// </summary>
	public class StringList : IEnumerable<string>
	{
		private readonly List<string>  m_aItems;

		public StringList()
		{
			m_aItems = new List<string>();
		}

		/// <summary>
		/// Splits strText on strSeparator; bRemoveEmpty drops the empty items.
		/// </summary>
		public StringList( string strText, string strSeparator, bool bRemoveEmpty )
		{
			m_aItems = ParseString( strText, strSeparator, bRemoveEmpty );
		}

		#region Items
		public void  Add( string strItem )  { m_aItems.Add( strItem ); }
		public int  Count  { get { return m_aItems.Count; } }
		public string  this[ int i ]  { get { return m_aItems[ i ]; } }

		public IEnumerator<string>  GetEnumerator()  { return m_aItems.GetEnumerator(); }
		IEnumerator  IEnumerable.GetEnumerator()  { return m_aItems.GetEnumerator(); }
		#endregion

		#region Pack / Parse
		/// <summary>
		/// The items joined with the separator.
		/// </summary>
		public string  Pack( string strSeparator )  { return Pack( m_aItems, strSeparator ); }

		public static string  Pack( List<string> aItems, string strSeparator )
		{
			return string.Join( strSeparator, aItems.ToArray() );
		}

		/// <summary>
		/// Splits text on the separator; null text gives an empty list, bTrim trims every item
		/// and drops the empty ones (Style.StringToFont reads " bold" from "Arial, 8pt, style=bold").
		/// </summary>
		public static List<string>  ParseString( string strText, string strSeparator, bool bTrim )
		{
			List<string>  aItems = new List<string>();
			if ( strText == null )
				return aItems;

			foreach ( string strItem in strText.Split( new string[] { strSeparator }, StringSplitOptions.None ) )
			{
				string  strValue = bTrim ? strItem.Trim() : strItem;
				if ( !bTrim || strValue != "" )
					aItems.Add( strValue );
			}
			return aItems;
		}
		#endregion
	}
}
