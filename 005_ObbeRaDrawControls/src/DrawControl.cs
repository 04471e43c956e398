/*
 * Gives drawn (non-window) controls a common base over Draw.Object: it keeps a font and focus,
 * read-only and enabled flags, and offers static checks for Ctrl+letter editing shortcuts. Setting
 * Focus to true also reports this control to its canvas when the canvas is an
 * IDrawControlContainer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObbeRa.Common;

namespace ObbeRa.DrawControls
{
  public abstract class DrawControl : Draw.Object
  {
    private Font m_objFont;
    private bool m_bFocus;
    private bool m_bReadOnly;
    private bool m_bEnabled = true;

    /// <summary>
    /// Both constructors start with SystemFonts.DefaultFont, so Font has a value before anything
    /// sets it.
    /// </summary>
    public DrawControl( Draw.Object winParent ) : base( winParent )
    {
      m_objFont = SystemFonts.DefaultFont;
    }

    public DrawControl( Control winCanvas ) : base( winCanvas )
    {
      m_objFont = SystemFonts.DefaultFont;
    }

    public virtual Font Font
    {
      get
      {
        return m_objFont;
      }
      set
      {
        m_objFont = value;
      }
    }

    virtual public bool Focus
    {
      get
      {
        return m_bFocus;
      }

      set
      {
        m_bFocus = value;

        // Only gaining focus is reported. The flag is stored first, so the container already sees
        // this control as focused when ReceiveFocus runs.
        if ( value && Canvas is IDrawControlContainer ) ( Canvas as IDrawControlContainer ).ReceiveFocus( this );
      }
    }

    virtual public bool ReadOnly
    {
      get
      {
        return m_bReadOnly;
      }

      set
      {
        m_bReadOnly = value;
      }
    }

    virtual public bool Enabled
    {
      get
      {
        return m_bEnabled;
      }

      set
      {
        m_bEnabled = value;
      }
    }

    /// <summary>
    /// True only when Flag.Test reports Control in the live Control.ModifierKeys and eKeys equals
    /// eKey exactly. A key value that carries modifier bits, such as Control|V, does not equal
    /// Keys.V.
    /// </summary>
    static public bool IsSystemShortcut( Keys eKeys, Keys eKey )
    {
      if ( Flag.Test( (uint) Control.ModifierKeys, (uint) Keys.Control ) && eKeys == eKey )
        return true;

      return false;
    }

    static public bool IsPasteShortcut( Keys eKeys )
    {
      return IsSystemShortcut( eKeys, Keys.V );
    }

    static public bool IsCopyShortcut( Keys eKeys )
    {
      return IsSystemShortcut( eKeys, Keys.C );
    }

    static public bool IsCutShortcut( Keys eKeys )
    {
      return IsSystemShortcut( eKeys, Keys.X );
    }

    static public bool IsUndoShortcut( Keys eKeys )
    {
      return IsSystemShortcut( eKeys, Keys.Z );
    }

    static public bool IsRedoShortcut( Keys eKeys )
    {
      return IsSystemShortcut( eKeys, Keys.Y );
    }
  }
}
