namespace ObbeRa.DrawControls
{
  using System;

  /// <summary>
  /// A textformatter.  This object will allow you to specify how 
  /// he text should appear in the edit control.
  /// </summary>
  public class TextFormatter:
    ITextFormatter
  {
    #region P U B L I C  M E T H O D S

    #region I M P L E M E N T S  I T E X T F O R M A T T E R
    /// <summary>
    /// Format this string
    /// </summary>
    /// <param name="strText">The text to format, the entire contents of the edit control</param>
    /// <returns>The formatted text</returns>
    public virtual string Format(string strText)
    {
      return strText;
    } // Format method

    /// <summary>
    /// Is the text valid
    /// </summary>
    /// <param name="strText">The text to validate.</param>
    /// <returns>Is valid?</returns>
    public virtual bool Validate(string strText)
    {
      return true;
    } // Validate method

    /// <summary>
    /// Can this char value be inserted at the currently indicated position?
    /// </summary>
    /// <param name="strText">Current text of the edit control</param>
    /// <param name="chValue">Character to check</param>
    /// <param name="iIndex">Index at which to insert the character</param>
    /// <returns>Can we insert?</returns>
    public virtual bool CanInsertChar(string strText, ref char chValue, int iIndex)
    {
      return true;
    } // CanInsert method
    #endregion
    #endregion

  } // TextFormatter class

  /// <summary>
  /// A formatter for digits
  /// </summary>
  public class DigitFormatter:
    TextFormatter
  {
    #region P U B L I C  M E T H O D S

    #region I M P L E M E N T S  I T E X T F O R M A T T E R
    /// <summary>
    /// Can this char value be inserted at the currently indicated position?
    /// </summary>
    /// <param name="strText">Current text of the edit control</param>
    /// <param name="chValue">Character to check</param>
    /// <param name="iIndex">Index at which to insert the character</param>
    /// <returns>Can we insert?</returns>
    public override bool CanInsertChar(string strText, ref char chValue, int iIndex)
    {
      // Only digits; signs, separators and letters are refused.
      return Char.IsDigit(chValue);
    } // CanInsert method
    #endregion
    #endregion
  } // DigitFormatter class
} // ObbeRa.DrawControls namespace
