/*
 * Formats and checks currency input for an edit control, reusing the culture number format that
 * NumberFormatter reads once when the type loads. Format turns the text into a culture currency
 * string, Validate accepts blank or currency-style text, and CanInsertChar filters typed
 * characters one at a time.
 */
namespace ObbeRa.DrawControls
{
  using System;
  using System.Globalization;

  using ObbeRa.Common;
  using ObbeRa.Common.Xml;

  public class CurrencyFormatter:
    NumberFormatter
  {
    public CurrencyFormatter()
      : base()
    {
    } // C'tor

    #region O V E R R I D E S
    public override string Format(string strText)
    {
      decimal d = Utility.ToCurrency(strText);
      // The "c" format uses the culture current at call time, so in en-US a value of 1234.5
      // becomes $1,234.50.
      return d.ToString("c");
    } // Format method

    public override bool Validate(string strText)
    {
      if (strText.Trim() == "")
        return true;

      decimal d = 0;
      return decimal.TryParse(strText, NumberStyles.Currency, CultureInfo.CurrentCulture, out d);
    } // Validate method

    public override bool CanInsertChar(string strText, ref char chValue, int iIndex)
    {
      //
      // If it's a digit, fine, the default implementation handles this
      //
      if (Char.IsDigit(chValue))
        return true;

      string strValue = chValue.ToString();

      if (strValue == m_objFormat.NegativeSign)
        return true;

      if (strValue == m_objFormat.CurrencyDecimalSeparator)
        return true;

      if (strValue == m_objFormat.CurrencyGroupSeparator)
        return true;

      if (strValue == m_objFormat.CurrencySymbol)
        return true;

      return false;
    } // CanInsertChar method
    #endregion

  } // CurrencyFormatter class
} // ObbeRa.DrawControls namespace
