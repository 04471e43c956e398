using System;

namespace ObbeRa.Common
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public static class cString
	{
		/// <summary>
		/// The object's text; "" for null.
		/// </summary>
		public static string  Normalize( object obj )
		{
			if ( obj == null || obj is DBNull )
				return "";

			return obj.ToString() ?? "";
		}

		/// <summary>
		/// Normalize called as obj.Normalized().
		/// </summary>
		public static string  Normalized( this object obj )  { return Normalize( obj ); }

		public static bool  IsEmpty( string str )  { return string.IsNullOrEmpty( str ); }

		#region Ends and starts
		/// <summary>
		/// Appends the suffix unless the text already ends with it.
		/// </summary>
		public static string  EnsureEndsWith( string str, string strEnd )
		{
			str = Normalize( str );
			return str.EndsWith( strEnd, StringComparison.Ordinal ) ? str : str + strEnd;
		}

		public static string  EnsureEndsWith( string str, char cEnd )  { return EnsureEndsWith( str, cEnd.ToString() ); }

		/// <summary>
		/// Same as EnsureEndsWith.
		/// </summary>
		public static string  EnsureLastChar( string str, string strEnd )  { return EnsureEndsWith( str, strEnd ); }

		/// <summary>
		/// Prefixes the text unless it already starts with it.
		/// </summary>
		public static string  EnsureStartsWith( string str, string strStart )
		{
			str = Normalize( str );
			return str.StartsWith( strStart, StringComparison.Ordinal ) ? str : strStart + str;
		}

		/// <summary>
		/// The text after the last separator; the whole text when there is none.
		/// </summary>
		public static string  StripUpToLast( string str, string strSeparator )
		{
			str = Normalize( str );
			int  i = str.LastIndexOf( strSeparator, StringComparison.Ordinal );
			return i < 0 ? str : str.Substring( i + strSeparator.Length );
		}

		/// <summary>
		/// The text before the first separator; the whole text when there is none.
		/// </summary>
		public static string  StripAfter( string str, string strSeparator )
		{
			str = Normalize( str );
			int  i = str.IndexOf( strSeparator, StringComparison.Ordinal );
			return i < 0 ? str : str.Substring( 0, i );
		}
		#endregion

		#region Words
		/// <summary>
		/// Start of the word before position i (skips white space going back first).
		/// </summary>
		public static int  FindPreviousWord( string str, int i )
		{
			str = Normalize( str );
			i = Math.Min( i, str.Length );
			while ( i > 0 && char.IsWhiteSpace( str[ i - 1 ] ) )
				i--;
			while ( i > 0 && ! char.IsWhiteSpace( str[ i - 1 ] ) )
				i--;
			return i;
		}

		/// <summary>
		/// End (exclusive) of the word that starts at position i.
		/// </summary>
		public static int  FindEndOfWord( string str, int i )
		{
			str = Normalize( str );
			i = Math.Max( i, 0 );
			while ( i < str.Length && ! char.IsWhiteSpace( str[ i ] ) )
				i++;
			return i;
		}

		/// <summary>
		/// Next (bForward) or previous white space from position i; -1 when there is none.
		/// </summary>
		public static int  FindWhiteSpace( string str, int i, bool bForward )
		{
			str = Normalize( str );
			if ( bForward )
			{
				for( ;  i < str.Length;  i++ )
					if ( i >= 0 && char.IsWhiteSpace( str[ i ] ) )
						return i;
			}
			else
			{
				for( i = Math.Min( i, str.Length - 1 );  i >= 0;  i-- )
					if ( char.IsWhiteSpace( str[ i ] ) )
						return i;
			}
			return -1;
		}
		#endregion
	}
}
