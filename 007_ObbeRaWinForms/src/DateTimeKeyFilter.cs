using System.Globalization;

using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	public class DateTimeKeyFilter : KeyFilter
	{
		protected IText  m_winText;
		protected DateTimeFormatInfo  m_objFormat = CultureInfo.CurrentCulture.DateTimeFormat;
        
		public DateTimeKeyFilter( IText winText )
		{
			m_winText = winText;
		}
		/// <summary>
		/// Digits, control keys, the culture's date and time separators, space, slash, dot and dash
		/// pass; all else is refused.
		/// </summary>
		protected override bool  KeyAllowed( char chValue )
		{
			// We always allow control characters.
			if ( char.IsControl( chValue ) )
				return true;
         
			// Test digits.
			if ( char.IsDigit( chValue ) )  return true;

			string  strKey = chValue.ToString();

			// Test date separator.
			if ( strKey == m_objFormat.DateSeparator )  return true;

			// Test time separator.
			if ( strKey == m_objFormat.TimeSeparator )  return true;

			// Test Allowed Characters characters.
			if ( " /.-".Contains( strKey ) )  return true;
            
			return false;
		}
	}
}
