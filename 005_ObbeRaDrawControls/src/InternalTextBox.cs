/*
 * Implements a text box that draws itself on a shared canvas instead of being a native window. It
 * holds the text, a caret position as a character index, and a selection. While focused it
 * registers itself as the container's key handler, so key down and key press reach OnKeyDown and
 * OnKeyPress. A mouse press installs a TextSelector as the container's mouse handler and places
 * the caret. Caret placement and mouse hit-testing measure prefixes of the masked display text
 * with MeasureCharacterRanges, inside the layout rectangle saved by the last DrawSelf. Assigning
 * Text normalizes line breaks, truncates and formats; keystroke edits write the backing field
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ObbeRa.Draw;
using Object=ObbeRa.Draw.Object;
using ObbeRa.Common;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
    public class InternalTextBox : DrawControl, IKeyHandler
    {
        /// <summary>
        /// Taken from a stock WinForms TextBox in the static constructor, so new boxes start at the
        /// platform's default text box size.
        /// </summary>
        static readonly Size s_szDefault;
        /// <summary>
        /// One context menu is shared by every instance. It is created on the first right click and
        /// retargeted to the owning TextBox each time it is shown.
        /// </summary>
        static TextBoxContextMenu s_menuContext;

        static readonly StringFormat s_objMultilineFormat;

        /// <summary>
        /// Key edits, deletions and selection removal assign this field directly, so they skip the
        /// line-break, MaxLength and formatter processing done by the Text setter.
        /// </summary>
        private string m_strText = "";
        /// <summary>
        /// The zero character means no masking; any other value replaces every character in
        /// DisplayText.
        /// </summary>
        private char m_chPassword;
        /// <summary>
        /// Zero means the margins have not been computed. SetMargins only recomputes when this is
        /// 0, so the setters that change geometry reset it to 0.
        /// </summary>
        private int m_xMargin;
        protected int m_yMargin;
        private int m_iMaxLen = Int32.MaxValue;

        private Style m_objStyle = Style.Default;
        /// <summary>
        /// Layout rectangle used by the most recent DrawSelf. GetTextRegion measures against it, so
        /// caret and hit-test measurements follow the last painted layout.
        /// </summary>
        private RectangleF m_rText = new RectangleF();

        /// <summary>
        /// Caret position as a character index into DisplayText; MoveCaretToChar updates it after a
        /// successful measurement.
        /// </summary>
        private int m_iCharIndex;
        private bool m_bMultiline;

        /// <summary>
        /// Start and end columns may be in either order; callers use GetOrderedBounds to get start
        /// &lt;= end.
        /// </summary>
        private readonly TextSelection m_objSelection = new TextSelection();
        private readonly Caret m_objCaret;
        private ITextFormatter m_objFormatter;
        public delegate void OnEscapeHandler(InternalTextBox sender, EventArgs e);
        public event OnEscapeHandler OnEscape;

        static InternalTextBox()
        {
            Control objDummy = new System.Windows.Forms.TextBox();
            s_szDefault = objDummy.Size;
            s_menuContext = null;

            s_objMultilineFormat = new StringFormat();
            s_objMultilineFormat.Alignment = StringAlignment.Near;
            s_objMultilineFormat.LineAlignment = StringAlignment.Near;
        }
        
        /// <summary>
        /// The caret must exist before Style is assigned, because the Style setter sets the caret
        /// height. For single-line boxes the Style setter also replaces the default size set just
        /// above.
        /// </summary>
        public InternalTextBox(Object winParent) : base(winParent)
        {
            Width = s_szDefault.Width;
            Height = s_szDefault.Height;
            m_objCaret = new Caret(Canvas);

            BackColor = SystemColors.Window;
            Style = Style.Default;
        }

        /// <summary>
        /// Gives up key routing only when this box is the container's current key handler, so
        /// another box's registration is left alone.
        /// </summary>
        public override void Dispose()
        {
            if (Canvas is IDrawControlContainer && (Canvas as IDrawControlContainer).KeyHandler == this)
            {
                (Canvas as IDrawControlContainer).KeyHandler = null;
            }
            m_objCaret.Dispose();
            base.Dispose();
        }

        public virtual Style Style
        {
            get { return m_objStyle; }
            // The caret is one pixel shorter than the font height. A single-line box takes its
            // height from TextBox.GetHeight and a width of five times that height; for example,
            // height 20 gives width 100. Zeroing m_xMargin makes SetMargins recompute the margins
            // for the new font.
            set
            {
                m_objStyle = value;
                m_objCaret.Height = m_objStyle.FontHeight - 1;
                if (!Multiline)
                {
                    Height = TextBox.GetHeight(m_objStyle);
                    Width = Height * 5;
                }
                m_xMargin = 0;
                SetMargins();
            }
        }

        public virtual string Text
        {
            get
            {
                return m_strText;
            }
            // Steps run in this order. First, line breaks become spaces in single-line mode;
            // "\r\n" is replaced first so a Windows line break yields one space, not two. Second,
            // reassigning MaxLength truncates to the limit. Third, the formatter runs on the
            // result. Multiline text then re-measures its height through OnResize.
            set
            {
                m_strText = value;
                if (!Multiline)
                {
                    m_strText = m_strText.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
                }
                // Reassigning the property runs its setter, which cuts Text down to the current
                // limit if it is longer.
                MaxLength = MaxLength;
                if (m_objFormatter != null)
                {
                    m_strText = m_objFormatter.Format(m_strText);
                }
                if (Multiline)
                {
                    OnResize();
                }
                Invalidate();
            }
        }

        public bool Multiline
        {
            get
            {
                return m_bMultiline;
            }
            // Resetting the margin makes the next SetMargins use the rule for the new mode.
            set
            {
                m_bMultiline = value;
                m_xMargin = 0;
                SetMargins();
            }
        }

        internal int TextMarginX
        {
            get { return m_xMargin; }
        }


        public char PasswordChar
        {
            get { return m_chPassword; }
            set { m_chPassword = value; }
        }

        public ITextFormatter Formatter
        {
            get { return m_objFormatter; }
            set { m_objFormatter = value; }
        }

        public int MaxLength
        {
            get { return m_iMaxLen; }
            // Negative limits become 0. The truncation goes back through the Text setter, so the
            // formatter also runs on the shortened text.
            set
            {
                m_iMaxLen = Math.Max(0, value);
                if (Text.Length > m_iMaxLen)
                {
                    Text = Text.Substring(0, m_iMaxLen);
                }
            }
        }

        protected override void SetCursor(Control winCanvas, MouseEventArgs e)
        {
            winCanvas.Cursor = Enabled ? Cursors.IBeam : Cursors.Default;
        }

        public override bool Focus
        {
            get
            {
                return base.Focus;
            }
            // Gaining focus shows the caret and claims key routing from the container. Losing
            // focus hides the caret and, when a formatter is set, reassigns Text to itself so the
            // formatter runs over text typed with keys, which bypassed it.
            set
            {
                base.Focus = value;
                if (value)
                {
                    m_objCaret.Show();
                    if (Canvas is IDrawControlContainer)
                    {
                        (Canvas as IDrawControlContainer).KeyHandler = this;
                    }
                }
                else
                {
                    m_objCaret.Hide();
                    if (m_objFormatter != null)
                        Text = Text;
                }
            }
        }

        public int CaretPosition
        {
            get { return m_iCharIndex; }
        }

        /// <summary>
        /// The caret's x offset is the measured width of the first iPosition display characters
        /// plus 1. Position 0 skips measuring. If the substring or the measurement throws, for
        /// example for a position past the end, the caret and m_iCharIndex stay where they were.
        /// </summary>
        public void MoveCaretToChar(int iPosition)
        {
            if (iPosition == 0)
            {
                MoveCaret(0, 0);
                m_iCharIndex = 0;
                return;
            }

            int iWidth = 0;
            using (Graphics objGraphics = Canvas.CreateGraphics())
            {
                try
                {
                    string strLeft = DisplayText.Substring(0, iPosition);
                    iWidth = GetTextWidth(objGraphics, strLeft) + 1;
                }
                catch
                {
                    return;
                }
            }
            MoveCaret(iWidth, 0);
            m_iCharIndex = iPosition;
        }

        /// <summary>
        /// Converts a text-relative offset to canvas coordinates: box origin plus margins plus 1
        /// pixel horizontally, and 1 (multiline) or 2 (single-line) pixels vertically. SetMargins
        /// runs first so the margins are computed.
        /// </summary>
        private void MoveCaret(int X, int Y)
        {
            SetMargins();
            m_objCaret.MoveTo(
                Left + m_xMargin + X + 1,
                Top + m_yMargin + Y + (Multiline ? 1 : 2)
            );
        }

        public TextSelection Selection
        {
            get { return m_objSelection; }
        }

        /// <summary>
        /// The mask has the same length as Text, so character indexes mean the same in both
        /// strings.
        /// </summary>
        private string DisplayText
        {
            get
            {
                if (m_chPassword == 0)
                {
                    return Text;
                }
                return "".PadRight(Text.Length, m_chPassword);
            }
        }

        /// <summary>
        /// Selects the word around the caret, using word boundaries found in the display text, and
        /// leaves the caret at the word's end.
        /// </summary>
        public override void OnDoubleClick(Control winCanvas, EventArgs e)
        {
            if (Enabled)
            {
                int iStart = cString.FindPreviousWord(DisplayText, m_iCharIndex);
                int iEnd = cString.FindEndOfWord(DisplayText, iStart);
                m_objSelection.StartColumn = iStart;
                m_objSelection.EndColumn = iEnd;
                Invalidate();
                MoveCaretToChar(iEnd);
            }
        }

        /// <summary>
        /// Points left of or above the text area map to index 0. Otherwise prefixes of growing
        /// length are measured, and the loop stops when the point lies before the midpoint between
        /// the previous and current width. A click past the middle of a character therefore lands
        /// after it. With prefix widths 0, 8, 16 and px 10: at i=1 the midpoint is 4, at i=2 it is
        /// 12, so the loop breaks and returns 1. A measurement failure returns 0.
        /// </summary>
        public int GetCharIndexFromMouse(int x, int y)
        {
            int px = x - Left - m_xMargin;
            int py = y - Top - m_yMargin;
            if (px <= 0)
            {
                return 0;
            }

            if (py <= 0)
            {
                return 0;
            }

            int iLength = DisplayText.Length;
            if (iLength > 0)
            {
                int i = 0;
                try
                {
                    using (Graphics g = Canvas.CreateGraphics())
                    {
                        float fWidth = 0.0F;
                        float fPrevWidth = 0.0F;
                        for (; i <= iLength; i++)
                        {
                            fWidth = GetTextWidth(g, DisplayText.Substring(0, i));
                            float fBuffer = (fWidth - fPrevWidth) / 2;
                            float fMin = fPrevWidth + fBuffer;
                            if (px <= fMin)
                            {
                                fWidth = fPrevWidth;
                                i--;
                                break;
                            }
                            fPrevWidth = fWidth;
                        }
                    }
                    // Running off the end returns iLength + 1 from the loop, clamped here to the text
                    // length.
                    return Math.Min(i, iLength);
                }
                catch
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// The menu's client is the TextBox owning this box, either the direct parent or the
        /// grandparent. Any exception raised while preparing or showing the menu is caught and
        /// ignored.
        /// </summary>
        protected virtual void OnContextMenu(MouseEventArgs e)
        {
            try
            {
                if (Enabled)
                {
                    if (s_menuContext == null)
                    {
                        s_menuContext = new TextBoxContextMenu();
                    }
                    if (Parent is TextBox)
                    {
                        s_menuContext.Client = Parent as TextBox;
                    }
                    else
                    {
                        s_menuContext.Client = Parent.Parent as TextBox;
                    }
                    // e is in scrolled (logical) coordinates; the menu takes the canvas's own.
                    Point ptMenu = new Point(e.X, e.Y);
                    if (Canvas is ScrollableControl)
                        ptMenu.Offset((Canvas as ScrollableControl).AutoScrollPosition);
                    s_menuContext.Show(Canvas, ptMenu);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The context menu opens on right-button release, after the base handling.
        /// </summary>
        public override void OnMouseUp(Control winCanvas, MouseEventArgs e)
        {
            base.OnMouseUp(winCanvas, e);
            if (e.Button == MouseButtons.Right && Enabled)
            {
                OnContextMenu(e);
            }
        }

        /// <summary>
        /// Focus is set first so the caret shows and key routing moves here. The TextSelector is
        /// installed as the container's mouse handler before the base handling runs. An existing
        /// selection is cleared, then the caret moves to the clicked character.
        /// </summary>
        public override void OnMouseDown(Control winCanvas, MouseEventArgs e)
        {
            Focus = true;
            if (Canvas is IDrawControlContainer && Enabled)
            {
                (Canvas as IDrawControlContainer).MouseHandler = new TextSelector(this);
            }
            base.OnMouseDown(winCanvas, e);
            if (Enabled)
            {
                if (!m_objSelection.IsEmpty)
                {
                    m_objSelection.Clear();
                    Invalidate();
                }

                MoveCaretToChar(GetCharIndexFromMouse(e.X, e.Y));
            }
        }

        /// <summary>
        /// Repaints only this box's bounds on the shared canvas.
        /// </summary>
        public override void Invalidate()
        {
            Canvas.Invalidate(Bounds);
        }

        /// <summary>
        /// Single-line: the horizontal margin is half the spare height, rounded; for example,
        /// height 20 and font 14 give 3, and the vertical margin is 1. Multiline: both margins are
        /// a quarter of the font height, truncated; for example, font 16 gives 4. If the result is
        /// 0, it is recomputed on every call.
        /// </summary>
        private void SetMargins()
        {
            if (m_xMargin == 0)
            {
                int iHeight = m_objStyle.FontHeight;
                if (!Multiline)
                {
                    m_xMargin = (int)Math.Round((Height - iHeight) / (double)2);
                    m_yMargin = 1;
                }
                else
                {
                    m_xMargin = iHeight / 4;
                    m_yMargin = m_xMargin;
                }
            }
        }

        /// <summary>
        /// Empty text draws nothing, and neither does a box no wider than the margin plus 2. The
        /// text rectangle is stored in m_rText for later measurements. A selection is shown only
        /// while focused: its measured bounds are filled with the highlight brush, then the
        /// selected text is drawn again over them with the highlight text brush.
        /// </summary>
        public override void DrawSelf(Context objContext)
        {
            string strText = DisplayText;
            if (strText == "")
            {
                return;
            }
            int iHeight = m_objStyle.FontHeight;
            StringFormat theFormat = Multiline ? s_objMultilineFormat : Style.LeftTextFormat;

            SetMargins();
            if (Width > (m_xMargin + 2))
            {
                m_rText = new RectangleF(Left + m_xMargin, Top + m_yMargin, Width - m_xMargin, Height - m_yMargin);
                objContext.Graphics.DrawString(strText, m_objStyle.Font, m_objStyle.TextBrush, m_rText, theFormat);
                if (!m_objSelection.IsEmpty && Focus)
                {
                    int iStart = 0, iEnd = 0;
                    m_objSelection.GetOrderedBounds(ref iStart, ref iEnd);
                    int iLength = iEnd - iStart;
                    RectangleF rSel = GetTextBounds(objContext.Graphics, DisplayText, iStart, iLength);
                    string strSelText = DisplayText.Substring(iStart, iLength);

                    //This is to give a bit of padding around the edge of selection
                    rSel.Inflate(0,-1);
                    rSel.Offset(-1,0);
                    rSel.Width += 1;

                    objContext.Graphics.FillRectangle(m_objStyle.HiliteBrush, rSel);
                 
                    //This is to fix the clipping of text output, slightly inflate it.
                    rSel.Offset(-1,0);
                    rSel.Width += 8;

                    objContext.Graphics.DrawString(strSelText, m_objStyle.Font, m_objStyle.TextHiliteBrush, rSel, Style.LeftTextFormat);
                }
            }
        }

        /// <summary>
        /// Indexes the real Text rather than DisplayText; Copy does not call it while a password
        /// character is set.
        /// </summary>
        private String SelectedText
        {
            get
            {
                int iStart = 0, iEnd = 0;
                m_objSelection.GetOrderedBounds(ref iStart, ref iEnd);
                int iLength = iEnd - iStart;
                return Text.Substring(iStart, iLength);
            }
        }

        /// <summary>
        /// CanInsertChar uses this so that typing over a selection counts the replaced characters
        /// as freed space.
        /// </summary>
        private int SelectedTextLength
        {
            get
            {
                int iStart = 0, iEnd = 0;
                m_objSelection.GetOrderedBounds(ref iStart, ref iEnd);
                return iEnd - iStart;
            }
        }

        public override void OnResize()
        {
            base.OnResize();
            if (Focus)
            {
                MoveCaretToChar(CaretPosition);
            }
        }

        /// <summary>
        /// Get the region of a substring within the text box.
        /// </summary>
        /// <param name="g">Graphics context to use.</param>
        /// <param name="strText">The string to operate upon.</param>
        /// <param name="iStart">Start of substring.</param>
        /// <param name="iLength">Length of substring.</param>
        private Region GetTextRegion(Graphics g, string strText, int iStart, int iLength)
        {
            CharacterRange[] ranges = 
            {
                new CharacterRange(iStart, iLength) 
            };
            // Only the line alignment is copied from the display format; horizontal alignment
            // keeps the StringFormat default of Near.
            StringFormat flcenter = Multiline ? s_objMultilineFormat : Style.LeftTextFormat;
            StringFormat format = new StringFormat();
            format.SetMeasurableCharacterRanges(ranges);
            // Trailing spaces count toward the measured width, so the caret moves after a typed
            // space.
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            format.LineAlignment = flcenter.LineAlignment;
            Region[] theRegions = g.MeasureCharacterRanges(strText, m_objStyle.Font, m_rText, format);
            return theRegions[0];
        }

        /// <summary>
        /// Get the bounds of a substring within the text box.
        /// </summary>
        /// <param name="g">Graphics context to use.</param>
        /// <param name="strText">The string to operate upon.</param>
        /// <param name="iStart">Start of substring.</param>
        /// <param name="iLength">Length of substring.</param>
        protected RectangleF GetTextBounds(Graphics g, string strText, int iStart, int iLength)
        {
            // The measured bounds are shifted 1 pixel right and 1 pixel up, with the height grown
            // by 1.
            byte lLeftPad = 1;
            RectangleF r = GetTextRegion(g, strText, iStart, iLength).GetBounds(g);
            return new RectangleF(r.Left + lLeftPad, r.Top - 1, r.Width, r.Height + 1);
        }

        /// <summary>
        /// Get the width of a substring within the text box.
        /// </summary>
        /// <param name="g">Graphics context to use.</param>
        /// <param name="strText">The string to operate upon.</param>
        private int GetTextWidth(Graphics g, string strText)
        {
            // Empty strings return 0 without measuring. Any other width is rounded up to whole
            // pixels, so a caret never sits inside a partly covered pixel of the last glyph.
            if (strText.Length == 0)
            {
                return 0;
            }
            return (int)Math.Ceiling(GetTextBounds(g, strText, 0, strText.Length).Width);
        }

        /// <summary>
        /// Clears any selection before raising OnEscape, so handlers see an empty selection.
        /// </summary>
        protected virtual void HandleEscape()
        {
            ClearSelection();
            if (OnEscape != null)
            {
                OnEscape(this, new EventArgs());
            }
        }

        private void ClearSelection()
        {
            if (!m_objSelection.IsEmpty)
            {
                m_objSelection.Clear();
                Invalidate();
            }
        }

        /// <summary>
        /// Writes the backing field directly and moves the caret to the start of the removed span.
        /// It does nothing when the selection is empty.
        /// </summary>
        private void DeleteSelection()
        {
            if (!m_objSelection.IsEmpty)
            {
                int iStart = 0, iEnd = 0;
                m_objSelection.GetOrderedBounds(ref iStart, ref iEnd);
                m_strText = Text.Remove(iStart, iEnd - iStart);
                MoveCaretToChar(iStart);
                m_objSelection.Clear();
                Invalidate();
            }
        }

        /// <summary>
        /// Modifier state is read from Control.ModifierKeys when the key is handled, not from e. Up
        /// and Down behave like Left and Right. Without Shift, an existing selection is dropped.
        /// With Shift, the selection is anchored at the caret's old index if empty and its end
        /// follows the new caret.
        /// </summary>
        public virtual void OnKeyDown(KeyEventArgs e)
        {
            bool bCTRLDown = Flag.Test((uint)Control.ModifierKeys, (uint)Keys.Control);
            bool bSelect = Flag.Test((uint)Control.ModifierKeys, (uint)Keys.Shift);
            bool bInSel = !m_objSelection.IsEmpty;

            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                    int iStart;
                    if (m_iCharIndex > 0)
                    {
                        iStart = m_iCharIndex;
                        if (!bSelect)
                        {
                            if (bInSel)
                            {
                                // Left without Shift collapses a selection by moving the caret to
                                // the selection's Start.X and returns without moving further.
                                MoveCaretToChar(m_objSelection.Start.X);
                                ClearSelection();
                                return;
                            }
                        }
                        try
                        {
                            if (bCTRLDown)
                            {
                                MoveCaretToChar(cString.FindPreviousWord(DisplayText, m_iCharIndex));
                            }
                            else
                            {
                                // The pre-decrement changes m_iCharIndex before measuring;
                                // MoveCaretToChar then stores the same value again.
                                MoveCaretToChar(--m_iCharIndex);
                            }
                            if (bSelect)
                            {
                                if (m_objSelection.IsEmpty)
                                {
                                    m_objSelection.StartColumn = iStart;
                                }
                                m_objSelection.EndColumn = m_iCharIndex;
                                Invalidate();
                            }
                        }
                        catch
                        {
                        }
                    }
                    break;
                case Keys.Right:
                case Keys.Down:
                    if (m_iCharIndex < DisplayText.Length)
                    {
                        try
                        {
                            iStart = m_iCharIndex;
                            if (!bSelect)
                            {
                                if (bInSel)
                                {
                                    // Right without Shift only clears the selection; the caret
                                    // stays put.
                                    ClearSelection();
                                    break;
                                }
                            }
                            if (bCTRLDown)
                            {
                                // Ctrl+Right searches for whitespace from the next character, then
                                // skips the whole whitespace run so the caret lands before the
                                // next word. For example, if iS is 2 in "ab  cd", index 3 is also
                                // whitespace, so iS becomes 3 and the caret goes to 4. With no
                                // whitespace found, the caret goes to the end.
                                int iS = cString.FindWhiteSpace(DisplayText, m_iCharIndex + 1, true);
                                if (iS == -1)
                                {
                                    MoveCaretToChar(Text.Length);
                                }
                                else
                                {
                                    int len = Text.Length;
                                    while ((iS + 1 < len) && (Char.IsWhiteSpace(DisplayText[iS + 1])))
                                    {
                                        iS++;
                                    }
                                    MoveCaretToChar(iS + 1);
                                }
                            }
                            else
                            {
                                MoveCaretToChar(++m_iCharIndex);
                            }
                            if (bSelect)
                            {
                                if (m_objSelection.IsEmpty)
                                {
                                    m_objSelection.StartColumn = iStart;
                                }
                                m_objSelection.EndColumn = m_iCharIndex;
                                Invalidate();
                            }
                        }
                        catch
                        {
                        }
                    }
                    break;
                case Keys.Escape:
                    HandleEscape();
                    break;
                case Keys.Home:
                    // Shift+Home selects from the caret (or the existing anchor) back to column 0;
                    // plain Home just drops the selection.
                    if (!bSelect)
                    {
                        ClearSelection();
                    }
                    else
                    {
                        if (m_objSelection.IsEmpty)
                        {
                            m_objSelection.StartColumn = m_iCharIndex;
                        }
                        m_objSelection.EndColumn = 0;
                        Invalidate();
                    }
                    MoveCaretToChar(0);
                    break;
                case Keys.End:
                    // Shift+End extends the selection to the text length; plain End drops it. Both
                    // move the caret to the end.
                    if (!bSelect)
                    {
                        ClearSelection();
                    }
                    else
                    {
                        if (m_objSelection.IsEmpty)
                        {
                            m_objSelection.StartColumn = m_iCharIndex;
                        }
                        m_objSelection.EndColumn = Text.Length;
                        Invalidate();
                    }
                    MoveCaretToChar(Text.Length);
                    break;
                case Keys.Delete:
                    Delete();
                    break;
                // Backspace removes the character before the caret directly in the backing field,
                // or removes the selection if there is one. It does nothing in a read-only box.
                case Keys.Back:
                    if (!ReadOnly)
                    {
                        if (m_objSelection.IsEmpty)
                        {
                            if (m_iCharIndex > 0)
                            {
                                m_strText = Text.Remove(m_iCharIndex - 1, 1);
                                MoveCaretToChar(m_iCharIndex - 1);
                                Invalidate();
                            }
                        }
                        else
                        {
                            DeleteSelection();
                            break;
                        }
                    }
                    break;
                default:
                    // Clipboard, undo and redo keys are recognised by the shortcut tests and
                    // handled here, since they produce no printable key press.
                    if (IsCopyShortcut(e.KeyCode))
                    {
                        Copy();
                        break;
                    }
                    else if (IsPasteShortcut(e.KeyCode))
                    {
                        Paste();
                    }
                    else if (IsCutShortcut(e.KeyCode))
                    {
                        Cut();
                    }
                    else if (IsUndoShortcut(e.KeyCode))
                    {
                        Undo();
                    }
                    else if (IsRedoShortcut(e.KeyCode))
                    {
                        Redo();
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the character at the caret, leaving the caret in place, or removes the
        /// selection. At the end of the text with no selection it does nothing.
        /// </summary>
        public void Delete()
        {
            if (!ReadOnly)
            {
                if (m_objSelection.IsEmpty)
                {
                    if (!ReadOnly)
                    {
                        if (m_iCharIndex < Text.Length)
                        {
                            m_strText = Text.Remove(m_iCharIndex, 1);
                            Invalidate();
                        }
                    }
                }
                else
                {
                    DeleteSelection();
                }
            }
        }

        /// <summary>
        /// The anchor is column 0 and the end is the text length, and the caret goes to the end.
        /// </summary>
        public void SelectAll()
        {
            m_objSelection.StartColumn = 0;
            m_objSelection.EndColumn = Text.Length;
            Invalidate();
            MoveCaretToChar(Text.Length);
        }

        public void OnKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// The length after replacing the selection must stay below MaxLength. For example, limit 5
        /// with 5 characters, 2 of them selected, gives 3 &lt; 5, so the insert is allowed. A
        /// formatter may also refuse the character or change it through the ref parameter.
        /// </summary>
        protected virtual bool CanInsertChar(ref char chValue, int iIndex)
        {
            return ((Text.Length - SelectedTextLength) < MaxLength) &&
                (m_objFormatter == null || m_objFormatter.CanInsertChar(Text, ref chValue, iIndex));
        }

        /// <summary>
        /// Only printable character classes are inserted; control characters such as backspace are
        /// handled in OnKeyDown. The selection is removed first, so m_iCharIndex is then the
        /// selection start and the typed character replaces it. Any exception leaves the text as it
        /// was at the failing step.
        /// </summary>
        public void OnKeyPress(KeyPressEventArgs e)
        {
            if (!ReadOnly)
            {
                char ch = e.KeyChar;

                if (char.IsLetterOrDigit(ch) || char.IsPunctuation(ch) || char.IsSeparator(ch) || char.IsNumber(ch) || char.IsSymbol(ch))
                {
                    try
                    {
                        if (CanInsertChar(ref ch, m_iCharIndex))
                        {
                            DeleteSelection();
                            m_strText = Text.Insert(m_iCharIndex, ch.ToString());
                            MoveCaretToChar(m_iCharIndex + 1);
                            Redraw();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public void Copy()
        {
            // Nothing is copied from a masked box, so the hidden text never reaches the clipboard.
            if (!m_objSelection.IsEmpty && (m_chPassword == 0))
            {
                Clipboard.SetData(DataFormats.Text, SelectedText);
            }
        }

        public void Paste()
        {
            if (!ReadOnly && Clipboard.ContainsText())
            {
                DeleteSelection();
                string strPaste = Clipboard.GetText();
                // The pasted text is cut so that the current length plus the paste fits MaxLength;
                // the selection has already been deleted at this point.
                if ((Text + strPaste).Length > MaxLength)
                {
                    strPaste = strPaste.Substring(0, MaxLength - Text.Length);
                }
                // Set through Text, so a single-line box turns line breaks into spaces and the
                // formatter runs.
                int iOldLength = Text.Length;
                Text = Text.Insert(m_iCharIndex, strPaste);
                // The caret advances by the growth in length after normalization and formatting,
                // which can differ from the raw clipboard length.
                MoveCaretToChar(m_iCharIndex + Text.Length - iOldLength);
                Invalidate();
            }
        }

        public void Cut()
        {
            // Copying happens even in a read-only box; only the removal is skipped there.
            Copy();
            if (!ReadOnly)
            {
                DeleteSelection();
            }
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }
    }
}
