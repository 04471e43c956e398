namespace ObbeRa.DrawControls
{
  #region N A M E S P A C E  D I R E C T I V E S
  using System;
  using System.Collections.Generic;
  using System.Xml;

  using ObbeRa.Common;
  using ObbeRa.Common.Xml;
  #endregion

  /// <summary>
  /// A part of a unit of measure format string
  /// </summary>
  internal class UnitOfMeasurePart
  {
    #region L O C A L  M E M B E R S
    private int        m_nDecimalPlaces;
    private decimal    m_dDivisor;
    private string     m_strSeparator;
    private StringList m_aIndicators = new StringList();
    #endregion

    #region I N T E R N A L  M E T H O D S
    internal UnitOfMeasurePart(XmlNode xmlPart)
    {
      m_nDecimalPlaces = cXmlElement.GetChildTextInt(xmlPart, "DecimalPlaces");
      // Read with the integer reader, so a fractional divisor in the XML cannot be expressed.
      m_dDivisor       = cXmlElement.GetChildTextInt(xmlPart, "Divisor");
      m_strSeparator   = cXmlElement.GetChildText(xmlPart, "Separator");
      XmlNodeList xmlIndicators = xmlPart.SelectNodes("Indicator");
      foreach (XmlNode xmlIndicator in xmlIndicators)
        m_aIndicators.Add(xmlIndicator.InnerText.Trim());
    } // C'tor
      #endregion

    #region R E A D - O N L Y  P R O P E R T I E S 
    #region I N T E R N A L
    internal int DecimalPlaces
    {
      get { return m_nDecimalPlaces; }
    } // DecimalPlaces Preoperty
    internal decimal Divisor
    {
      get { return m_dDivisor; }
    } // Divisor Property
    internal string Separator
    {
      get { return m_strSeparator; }
    } // Separator Property
    internal StringList Indicators
    {
      get { return m_aIndicators; }
    } // Indicators Property
    #endregion
    #endregion

  } // UnitOfMeasurePart class


  /// <summary>
  /// A formatter that allows the original unit of measurement to be changed
  /// </summary>
  public class UnitOfMeasureFormatter :
    NumberFormatter
  {
    #region L O C A L  M E M B E R S
    /// <summary>
    /// Loaded from embedded resource "Formatters.&lt;idMeasure&gt;.xml"; it must contain a
    /// FormatString and one Part per unit, largest unit first.
    /// </summary>
    private XmlDocument m_xmlFormat;
    private string m_strFormat;
    private List<UnitOfMeasurePart> m_aParts = new List<UnitOfMeasurePart>();
    #endregion

    #region P U B L I C  M E T H O D S
    public UnitOfMeasureFormatter(string idMeasure)
      : base()
    {
      m_xmlFormat = Resource.GetXml("Formatters." + idMeasure + ".xml");
      m_strFormat = m_xmlFormat.SelectSingleNode("//FormatString").InnerText.Trim();
      XmlNodeList xmlParts = m_xmlFormat.SelectNodes("//Part");
      foreach (XmlNode xmlPart in xmlParts)
        m_aParts.Add(new UnitOfMeasurePart(xmlPart));
    } // C'tor

    #region O V E R R I D E S
    #region F O R M A T
    public override string Format(string strText)
    {
      //
      // first, get the value as a decimal, which all non-imperial measures will be based off of
      //
      decimal d = this.Parse(strText);

      //
      // Next, split the value in places, based off the UOM indicator
      //
      decimal[] dParts = this.SplitValues(d);

      //
      // Now, see if the parts are the right number
      //
      int iParts = m_aParts.Count;
      // String.Format takes one argument per part; the switch passes between 2 and 5, and any
      // other count passes only the first.
      switch (iParts)
      {
        case 2: return String.Format(m_strFormat, dParts[0], dParts[1]);
        case 3: return String.Format(m_strFormat, dParts[0], dParts[1], dParts[2]);
        case 4: return String.Format(m_strFormat, dParts[0], dParts[1], dParts[2], dParts[3]);
        case 5: return String.Format(m_strFormat, dParts[0], dParts[1], dParts[2], dParts[3], dParts[4]);

        default: return String.Format(m_strFormat, dParts[0]);
      }
    } // Format method

    /// <summary>
    /// Split the passed in single decimal value into the multiple parts,
    /// according the definitions of this uom
    /// </summary>
    /// <param name="dValue"></param>
    /// <returns></returns>
    public decimal[] SplitValues(decimal dValue)
    {
      int nParts = m_aParts.Count;
      decimal[] aRtn = new decimal[nParts];
      for (int n = 0; n < nParts; n++)
      {
        if (n > 0)
        {
          UnitOfMeasurePart part = m_aParts[n];
          dValue *= part.Divisor;
        }

        // The smallest unit keeps its fraction; larger units keep only whole numbers and pass the
        // remainder down.
        if (n == nParts - 1)
          aRtn[n] = dValue;
        else
        {
          decimal dWhole = Math.Floor(dValue);
          dValue -= dWhole;
          aRtn[n] = dWhole;
        }
      }

      return aRtn;
    } // SplitValues method

    /// <summary>
    /// Parse the passed in string into several seperate parts, so it can be
    /// displayed as text
    /// </summary>
    /// <param name="strText"></param>
    /// <returns></returns>
    public decimal[] ParseValues(string strText)
    {
      PartsList aParts = new PartsList(this, strText);

      int n, nParts = m_aParts.Count;
      decimal[] aRtn = new decimal[nParts];
      for (n = 0; n < nParts; n++)
        aRtn[n] = 0;

      int iPart = 0;
      // The part a trailing number fills: the one after the last indicator, or the one whose
      // separator came last.
      int iValuePart = 0;
      decimal dValue = 0;
      bool bHaveValue = false;
      foreach (string strPart in aParts)
      {
        decimal dPart = 0;
        if (decimal.TryParse(strPart, out dPart))
        {
          dValue = dPart;
          bHaveValue = true;
          continue;
        }
        
        // Scans forward from the current unit; a token that matches neither the separator nor an
        // indicator skips over that unit.
        while (iPart < nParts)
        {
          UnitOfMeasurePart part = m_aParts[iPart];
          if (strPart == part.Separator)
          {
            if (bHaveValue)
            {
              // A separator ends the previous unit's value, so the number goes one slot back.
              aRtn[iPart - 1] = dValue;
              iValuePart = iPart;
              iPart++;

              bHaveValue = false;
              dValue = 0;
            }
            break;
          }

          bool bMatched = false;
          foreach (string strIndicator in part.Indicators)
          {
            if (strIndicator == strPart)
            {
              bMatched = true;
              break;
            }
          }

          if (bMatched)
          {
            if (bHaveValue)
              aRtn[iPart] = dValue;

            iPart++;
            iValuePart = iPart;
            bHaveValue = false;
            dValue = 0;
            break;
          }

          // Advancing here means units can only be filled in order; a token for an earlier unit is
          // not matched once we have passed it.
          iPart++;
        }
      }

      if (bHaveValue)
        aRtn[Math.Min(iValuePart, nParts - 1)] = dValue;

      return aRtn;
    } // ParseValues method

    class PartsList:
      StringList
    {
      /// <summary>
      /// Splits text into runs of number characters and runs of other characters; whitespace only
      /// ends a run, e.g. "5ft6" gives 5, ft, 6.
      /// </summary>
      internal PartsList(UnitOfMeasureFormatter objFormatter, string strText)
        :base()
      {
        string strDigits = "";
        string strOthers = "";
        foreach (char chCurrent in strText)
        {
          if (objFormatter.IsValidNumberChar(chCurrent))
          {
            strDigits += chCurrent;
            CheckPart(ref strOthers);
          }
          else
          {
            CheckPart(ref strDigits);
            if (Char.IsWhiteSpace(chCurrent))
              CheckPart(ref strOthers);
            else
              strOthers += chCurrent;
          }
        } // current char

        CheckPart(ref strOthers);
        CheckPart(ref strDigits);
      } // C'tor

      internal void CheckPart(ref string strPart)
      {
        if (strPart != "")
        {
          Add(strPart);
          strPart = "";
        }
      } // CheckPart method
    }

    /// <summary>
    /// parse the entire string into one decimal value
    /// </summary>
    /// <param name="strText"></param>
    /// <returns></returns>
    public decimal Parse(string strText)
    {
      int nParts = m_aParts.Count;
      decimal[] dParts = this.ParseValues(strText);
      decimal dTarget = dParts[0];
      // Each part's divisor is relative to the part before it, as in SplitValues, so a part is
      // divided by the product of the divisors up to it.
      decimal dDivisor = 1;
      for (int i = 1; i < nParts; i++)
      {
        decimal dPart = dParts[i];
        dDivisor *= m_aParts[i].Divisor;
        // Zero parts are skipped, so a zero divisor is only divided by when a part is non-zero.
        if (dPart != 0)
        {
          dTarget += dPart / dDivisor;
        }
      } // rest of parts

      return dTarget;
    } // Parse method

    #endregion

    public override bool Validate(string strText)
    {
      if (strText.Trim() == "")
        return true;
      else
        return true;
    } // Validate method

    #region N O T   I M P L E M E N T E D
    internal bool IsValidNumberChar(char chValue)
    {
      if (Char.IsDigit(chValue))
        return true;

      string strValue = chValue.ToString();

      // Contains is used so a multi-character separator still matches each of its characters.
      if (NumberFormatter.m_objFormat.NumberDecimalSeparator.Contains(strValue))
        return true;

      if (NumberFormatter.m_objFormat.NumberGroupSeparator.Contains(strValue))
        return true;

      return false;
    }

    public override bool CanInsertChar(string strText, ref char chValue, int iIndex)
    {
      return true;
    } // CanInsertChar method
    #endregion
    #endregion
    #endregion
  } // UnitOfMeasureFormatter class
} // ObbeRa.DrawControls namespace
