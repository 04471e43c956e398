/*
 * Formats, validates and filters percent input. The typed number is treated as a whole percentage,
 * and the culture's percent symbol is removed before parsing.
 */
namespace ObbeRa.DrawControls
{
  using System;

  using ObbeRa.Common;
  using ObbeRa.Common.Xml;

  public class PercentFormatter:
    NumberFormatter
  {
    public PercentFormatter()
      : base()
    {
    } // C'tor

    #region O V E R R I D E S
    public override string Format(string strText)
    {
      float fPercent = Utility.ToFloat(strText.Replace(m_objFormat.PercentSymbol, ""));
      // The value is divided by 100 because the "p" format multiplies by 100: typing 25 gives
      // 0.25, which is shown as 25 percent using the culture's percent digits and symbol.
      return String.Format("{0:p}", fPercent / 100f);
    } // Format method

    public override bool Validate(string strText)
    {
      if (strText.Trim() == "")
        return true;

      float f = 0;
      // Removing the symbol first lets text such as 25% pass, since float parsing with the default
      // style does not accept it.
      return float.TryParse(strText.Replace(m_objFormat.PercentSymbol, ""), out f);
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

      if (strValue == m_objFormat.PercentDecimalSeparator)
        return true;

      if (strValue == m_objFormat.PercentGroupSeparator)
        return true;

      if (strValue == m_objFormat.PercentSymbol)
        return true;

      return false;
    } // CanInsertChar method
    #endregion
  } // PercentFormatter class
} // ObbeRa.DrawControls namespace
