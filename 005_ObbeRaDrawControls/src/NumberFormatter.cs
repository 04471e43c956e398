/*
 * Base formatter for plain decimal input: it formats text as a decimal, accepts blank or parsable
 * text, and lets through digits plus the culture's sign and separators. The culture format is read
 * once into a shared static field, which the currency, percent, length and unit formatters derived
 * from this class also read.
 */
namespace ObbeRa.DrawControls
{
  using System;
  using System.Globalization;

  using ObbeRa.Common;
  using ObbeRa.Common.Xml;

  public class NumberFormatter:
    DigitFormatter
  {
    #region L O C A L  M E M B E R S
    protected static NumberFormatInfo m_objFormat;
    #endregion

    /// <summary>
    /// Runs once, before the type is first used, so a later change of the thread's culture is not
    /// seen by CanInsertChar.
    /// </summary>
    static NumberFormatter()
    {
      m_objFormat = CultureInfo.CurrentCulture.NumberFormat;
    } // static c'tor
    public NumberFormatter()
      : base()
    {
    } // C'tor

    #region O V E R R I D E S
    public override string Format(string strText)
    {
      decimal d = Utility.ToDecimal(strText);
      return d.ToString();
    } // Format method

    public override bool Validate(string strText)
    {
      if (strText.Trim() == "")
        return true;

      decimal d = 0;
      return decimal.TryParse(strText, out d);
    } // Validate method

    public override bool CanInsertChar(string strText, ref char chValue, int iIndex)
    {
      //
      // If it's a digit, fine, the default implementation handles this
      //
      if (base.CanInsertChar(strText, ref chValue, iIndex))
        return true;

      string strValue = chValue.ToString();

      if (strValue == m_objFormat.NegativeSign)
        return true;

      if (strValue == m_objFormat.NumberDecimalSeparator)
        return true;

      if (strValue == m_objFormat.NumberGroupSeparator)
        return true;

      return false;
    } // CanInsertChar method
    #endregion
  } // NumberFormatter class
} // ObbeRa.DrawControls namespace
