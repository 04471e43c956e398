namespace ObbeRa.DrawControls
{
  using System;

  using ObbeRa.Common;
  using ObbeRa.Common.Xml;

  public class LengthFormatter:
    NumberFormatter
  {
    #region L O C A L  M E M B E R S
    /// <summary>
    /// Stored but not read by Format, which always uses the imperial format resource.
    /// </summary>
    private bool m_bMetric;
    #endregion

    public LengthFormatter()
      : base()
    {
    } // C'tor

    public bool Metric
    {
      get { return m_bMetric; }
      set { m_bMetric = value; }
    } // Metric property

    #region O V E R R I D E S
    public override string Format(string strText)
    {
      double dValue = Utility.ToDouble(strText);
      double d = Math.Floor(dValue);
      // The fraction of a foot, in whole inches.
      int nFraction = (int) Math.Round((dValue - d) * 12);
      return String.Format(Resources.Length_ImperialFormat, d, nFraction);
    } // Format method

    public override bool Validate(string strText)
    {
      if (strText.Trim() == "")
        return true;

      return true;
    } // Validate method

    public override bool CanInsertChar(string strText, ref char chValue, int iIndex)
    {
      //
      // If it's a digit, fine, the default implementation handles this
      //
      if (Char.IsDigit(chValue))
        return true;

      string strValue = chValue.ToString();

      if (strValue == m_objFormat.NumberDecimalSeparator)
        return true;

      if (strValue == m_objFormat.NumberGroupSeparator)
        return true;

      // Any other character is refused.
      return false;
    } // CanInsertChar method
    #endregion

  } // LengthFormatter class
} // ObbeRa.DrawControls namespace
