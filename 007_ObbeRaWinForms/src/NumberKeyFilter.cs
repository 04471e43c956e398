using System.Globalization;


namespace ObbeRa.WinForms
{
	public class NumberKeyFilter : KeyFilter
	{
		protected IText  m_winText;
		/// <summary>
		/// Signs and separator follow the current culture, as number parsing does.
		/// </summary>
		protected NumberFormatInfo  m_objFormat = CultureInfo.CurrentCulture.NumberFormat;
		protected bool  m_bNegative;				// Allow negative numbers.
		protected bool  m_bDecimal;					// Allow decimal fractional numbers.
        
		public NumberKeyFilter( IText winText )
		{
			m_winText = winText;
		}
		public NumberKeyFilter( IText winText, bool bNegative, bool bDecimal )
		{
			m_winText = winText;
			m_bNegative = bNegative;
			m_bDecimal = bDecimal;
		} 
		/// <summary>
		/// Digits and control keys always pass; a sign or separator passes only when enabled and
		/// not already present. Other keys are refused.
		/// </summary>
		protected override bool  KeyAllowed( char chValue )
		{
			// We always allow control characters.
			if ( char.IsControl( chValue ) )
				return true;
         
			// Test digits.
			if ( char.IsDigit( chValue ) )  return true;

			string  strKey = chValue.ToString();

			// Get current text contents.
			string  strText = m_winText.Text.Trim();

			if ( m_bNegative )
			{
				string  strNegative = m_objFormat.NegativeSign;
				string  strPositive = m_objFormat.PositiveSign;

				if ( strKey == strNegative || strKey == strPositive )
				{
					// Text must not already contain the negative sign.	 
					return ! ( strText.Contains( strNegative ) || strText.Contains( strPositive ) );
				}
			}
			if ( m_bDecimal )
			{
				string  strSeparator = m_objFormat.NumberDecimalSeparator;
				if ( strKey == strSeparator )
				{
					// Text must not already contain the separator.	 
					return !strText.Contains( strSeparator );
				}
			}

			return false;
		}
	}
}
