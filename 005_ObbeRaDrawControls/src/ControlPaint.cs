/*
 * Static helpers that paint header items, sort arrows, text boxes, check boxes, push buttons and
 * combo boxes, using the active visual style when there is one and the classic
 * System.Windows.Forms.ControlPaint look otherwise. Most themed paths go through DrawThemePart,
 * which borrows the Graphics device context and hands a uxtheme handle, part id and state id to
 * DrawThemeBackground. Those handles come from static fields filled on first use from a temporary
 * control of the matching kind, while the header handle is opened and closed on each call. Header
 * items and header height use VisualStyleRenderer directly instead of the P/Invoke path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;

namespace ObbeRa.DrawControls
{
    // The standard ControlPaint can't be overridden, nor can it tell what the size of
    // the various bitmaps are.  This is a subset of ControlPaint, which I've made
    // into a singleton.
    public sealed class ControlPaint
    {
        #region DLL interface

        // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/commctls/userex/topics/parttypes.asp
        private enum ComboBoxPart
        {
            /// <summary>
            /// Values are uxtheme part ids for the combo box class and are passed to
            /// DrawThemeBackground as plain ints.
            /// </summary>
            DropDownButton = 1,
            Background = 2,
            TransparentBackground = 3,
            Border = 4,
            ReadOnly = 5,
            DropDownButtonRight = 6,
            DropDownButtonLeft = 7,
            CueBanner = 8
        }
        // varies by part
        public enum DropDownState
        {
            /// <summary>
            /// These numbers are passed unchanged as the uxtheme state id in DrawComboButton, so
            /// they must stay 1 to 4.
            /// </summary>
            Normal = 1,  // ComboBox and Spin and Scrollbar and cueButton
            Hot = 2,     // ComboBox and Spin
            Pressed = 3, // ComboBox and Spin and CueButton
            Disabled = 4
        }
        /// <summary>
        /// Header class part and state ids; DrawHeaderSort picks SORTEDUP or SORTEDDOWN for the
        /// sort-arrow part from its bAscending flag.
        /// </summary>
        public const int HP_HEADERSORTARROW = 4;
        public const int HSAS_SORTEDUP = 1;
        public const int HSAS_SORTEDDOWN = 2;
        [DllImport("uxtheme.dll", EntryPoint = "DrawThemeBackground", CallingConvention = CallingConvention.StdCall)]
        private static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int iPartId, int iStateId, ref RECT pRect, ref RECT pClipRect);

        public const int HP_HEADERITEM = 1;
        public const int HP_HEADERITEMLEFT = 2;
        public const int HP_HEADERITEMRIGHT = 3;
        public const int HIRS_NORMAL = 1;
        public const int HIRS_HOT = 2;
        public const int HIRS_PRESSED = 3;

        [DllImport("uxtheme.dll", EntryPoint = "OpenThemeData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr OpenThemeData(IntPtr hWnd, string strClass);
        [DllImport("uxtheme.dll", EntryPoint = "CloseThemeData", CallingConvention = CallingConvention.StdCall)]
        private static extern int CloseThemeData(IntPtr hTheme);
        static ControlPaint()
        {
        }
        /// <summary>
        /// Every member is static, so the private constructor keeps instances from being created
        /// outside the class.
        /// </summary>
        private ControlPaint()
        {
        }

        [DllImport("uxtheme.dll", EntryPoint = "GetWindowTheme", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetWindowTheme(IntPtr hWnd);

        /// <summary>
        /// Most draw methods below choose between the themed and the classic path from this result.
        /// </summary>
        [DllImport("uxtheme.dll", EntryPoint = "IsAppThemed", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern bool IsAppThemed();
        #endregion

        #region Top-level draw controls
        /// <summary>
        /// Themed height is the header text extent of "XXXX" as it stands; without a header theme
        /// it is that text's GDI+ height in objFont times 1.5, rounded, so a measured 14 gives 21.
        /// </summary>
        public static int GetHeaderHeight(Graphics g, System.Drawing.Font objFont)
        {
            if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.Item.Normal))
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Header.Item.Normal);
                return renderer.GetTextExtent(g, "XXXX", TextFormatFlags.Default).Height;
            }
            else
            {
                double fHeight = g.MeasureString("XXXX", objFont).Height;
                return (int)Math.Round(fHeight * 1.5);
            }
        }
        public static void DrawHeaderItem(Control winControl, Graphics g, Rectangle r, int iPosition, int iState, string strText)
        {
			// iPosition -1 selects the left-end element, 1 the right-end element and any other
			// value the middle one; the Normal look is drawn whatever iState holds.
			VisualStyleElement element = (iPosition == -1) ? VisualStyleElement.Header.ItemLeft.Normal :
                    ((iPosition == 1) ? VisualStyleElement.Header.ItemRight.Normal : VisualStyleElement.Header.Item.Normal);

            // A missing left or right element falls back to the middle element, so a theme with
            // only the middle header item still draws every position.
            if (iPosition == -1 && !VisualStyleRenderer.IsElementDefined(element))
            {
                element = VisualStyleElement.Header.Item.Normal;
            }
            else if (iPosition == 1 && !VisualStyleRenderer.IsElementDefined(element))
            {
                element = VisualStyleElement.Header.Item.Normal;
            }
            // Without any header theme the item becomes a raised control-coloured box with no
            // bottom edge, and the text is not drawn on that path.
            if (VisualStyleRenderer.IsElementDefined(element))
            {
				VisualStyleRenderer objRenderer = new VisualStyleRenderer(element);
                objRenderer.DrawBackground(g, r);
                if (strText != "")
                {
                    objRenderer.DrawText(g, r, strText);
                }
            }
            else
            {
                g.FillRectangle(SystemBrushes.Control, r);
                System.Windows.Forms.ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
            }
        }
        /// <summary>
        /// iPart and iState are header class ids such as HP_HEADERSORTARROW with HSAS_SORTEDUP.
        /// </summary>
        public static void DrawHeaderThemePart(Control winControl, Graphics g, Rectangle r, int iPart, int iState)
        {
            // The handle comes from the control passed in; it is opened for this call and closed
            // after it.
            IntPtr hTheme = OpenThemeData(winControl.Handle, "HEADERSTYLE;HEADER");
            try
            {
                DrawThemePart(winControl, g, r, hTheme, iPart, iState);
            }
            finally
            {
                CloseThemeData(hTheme);
            }
        }
        public static void DrawHeaderSort(Control winControl, Graphics g, Rectangle r, bool bAscending)
        {
            // The classic fallback paints only a window-coloured raised box with no bottom edge;
            // no arrow appears.
            if (IsAppThemed())
            {
                DrawHeaderThemePart(winControl, g, r, HP_HEADERSORTARROW, bAscending ? HSAS_SORTEDUP : HSAS_SORTEDDOWN);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, r);
                System.Windows.Forms.ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
            }
        }
        public static void DrawTab(Control winControl, Graphics g, Rectangle r)
        {
            if (IsAppThemed())
            {
                // Uses the text box theme with part 1 and the Normal text box state, the same call
                // as DrawTextBox; only the classic path differs, drawing a raised three-sided
                // frame.
                DrawThemePart(winControl, g, r, TextBoxTheme, 1, (int)TextBoxState.Normal);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, r);
                System.Windows.Forms.ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
            }
        }
        public static void DrawTextBox(Control winControl, Graphics g, Rectangle r)
        {
            if (IsAppThemed())
            {
                DrawThemePart(winControl, g, r, TextBoxTheme, 1, (int)TextBoxState.Normal);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, r);
                // Classic text box: a sunken border on all four sides, unlike the raised
                // three-sided frames of the header and tab.
                System.Windows.Forms.ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
            }
        }
        public static void DrawCheckBox(Control winControl, Graphics g, Rectangle r, bool bChecked)
        {
            if (IsAppThemed())
            {
                // Part 3 is the check box; state 5 draws it checked, state 1 unchecked.
                DrawThemePart(winControl, g, r, CheckBoxTheme, 3, bChecked ? (int)CheckBoxState.CheckedNormal : (int)CheckBoxState.UncheckedNormal);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, r);
                System.Windows.Forms.ControlPaint.DrawCheckBox(g, r, bChecked ? ButtonState.Checked : ButtonState.Normal);
            }
        }
        public static void DrawPushButton(Control winControl, Graphics g, Rectangle r)
        {
            if (IsAppThemed())
            {
                // Part 1 of the button class is the push button; PushButtonState.Normal supplies
                // the state id.
                DrawThemePart(winControl, g, r, PushButtonTheme, 1, (int)PushButtonState.Normal);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, r);
                System.Windows.Forms.ControlPaint.DrawButton(g, r, ButtonState.Normal);
            }
        }
        public static void DrawComboBox(Control winControl, Graphics g, Rectangle r)
        {
            DrawComboBox(winControl, g, r, DropDownState.Normal);
        }
        public static void DrawComboBox(Control winControl, Graphics g, Rectangle r, DropDownState eState)
        {

            // The text box frame is painted over the whole rectangle first, then the button is
            // drawn over its right end.
            DrawTextBox(winControl, g, r);
            // Shrinks one pixel per side so the button sits inside the frame, then makes it 85% of
            // the inner height wide, rounded up. For r = (0,0,120,26) the inner rect is
            // (1,1,118,24), iWidth = ceil(20.4) = 21 and rButton = (98,1,21,24).
            r.Inflate(-1, -1);
            int iWidth = (int)Math.Ceiling(r.Height * .85);
            Rectangle rButton = new Rectangle(r.Right - iWidth, r.Top, iWidth, r.Height);
            // The themed button passes eState straight through as the state id; the classic one
            // shrinks another pixel per side and maps Pressed to Pushed, Disabled to Inactive, and
            // Normal or Hot to Normal.
            if (IsAppThemed())
            {
                DrawComboButton(winControl, g, rButton, eState);
            }
            else
            {
                rButton.Inflate(-1, -1);
                ButtonState e = ButtonState.Normal;
                switch (eState)
                {
                    case DropDownState.Pressed:
                        e = ButtonState.Pushed;
                        break;
                    case DropDownState.Disabled:
                        e = ButtonState.Inactive;
                        break;
                }
                System.Windows.Forms.ControlPaint.DrawComboButton(g, rButton, e);
            }
        }


        public static void DrawComboButton(Control winControl, Graphics g, Rectangle rButton)
        {
            DrawComboButton(winControl, g, rButton, DropDownState.Normal);
        }
        /// <summary>
        /// Draws the drop-down button part without checking IsAppThemed, so callers choose the
        /// themed path themselves, as DrawComboBox does.
        /// </summary>
        public static void DrawComboButton(Control winControl, Graphics g, Rectangle rButton, DropDownState eState)
        {
            DrawThemePart(winControl, g, rButton, ComboBoxTheme, (int)ComboBoxPart.DropDownButton, (int)eState);
        }
        /// <summary>
        /// Hands the Graphics device context to DrawThemeBackground, clipped to the control's
        /// client area rather than to rPart.
        /// </summary>
        private static void DrawThemePart(Control winControl, Graphics g, Rectangle rPart, IntPtr hTheme, int iPart, int iState)
        {
            // While the device context is held the Graphics object cannot be drawn on, so the
            // finally block releases it even if the native call throws.
            IntPtr hdc = g.GetHdc();
            try
            {
                RECT rectPart = new RECT(rPart);
                RECT rBackground = new RECT(winControl.ClientRectangle);
                DrawThemeBackground(hTheme, hdc, iPart, iState, ref rectPart, ref rBackground);
            }
            finally
            {
                g.ReleaseHdc(hdc);
            }
        }
        /// <summary>
        /// Win32 RECT layout of four ints in declaration order; right and bottom take
        /// Rectangle.Right and Bottom, so (10,5,20,8) becomes left 10, top 5, right 30, bottom 13.
        /// </summary>
        struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
            public RECT(Rectangle r)
            {
                this.left = r.Left;
                this.top = r.Top;
                this.right = r.Right;
                this.bottom = r.Bottom;
            }
        }
        #endregion

        #region Used to determine theme handle (no valid documentation)
        /// <summary>
        /// Cached theme handles, one per control class; IntPtr.Zero means not fetched yet, so a
        /// zero result from GetWindowTheme is asked for again on the next read.
        /// </summary>
        private static IntPtr s_hThemeComboBox;
        private static IntPtr s_hThemeTextBox;
        private static IntPtr s_hThemeCheckBox;
        private static IntPtr s_hThemePushButton;
        private static IntPtr s_hThemeScrollBar;

        /// <summary>
        /// The first read creates a ComboBox, reads Handle to force its window to exist, takes that
        /// window's theme handle and disposes the control; later reads return the cached value. The
        /// theme properties below follow the same steps for their own control type.
        /// </summary>
        private static IntPtr ComboBoxTheme
        {
            get
            {
                if (s_hThemeComboBox == IntPtr.Zero)
                {
                    using (System.Windows.Forms.ComboBox winComboBox = new System.Windows.Forms.ComboBox())
                    {
                        s_hThemeComboBox = ControlPaint.GetWindowTheme(winComboBox.Handle);
                    }
                }
                return s_hThemeComboBox;
            }
        }

        private static IntPtr TextBoxTheme
        {
            get
            {
                if (s_hThemeTextBox == IntPtr.Zero)
                {
                    using (System.Windows.Forms.TextBox winTextBox = new System.Windows.Forms.TextBox())
                    {
                        s_hThemeTextBox = ControlPaint.GetWindowTheme(winTextBox.Handle);
                    }
                }
                return s_hThemeTextBox;
            }
        }

        private static IntPtr CheckBoxTheme
        {
            get
            {
                if (s_hThemeCheckBox == IntPtr.Zero)
                {
                    using (CheckBox winCheckBox = new CheckBox())
                    {
                        s_hThemeCheckBox = ControlPaint.GetWindowTheme(winCheckBox.Handle);
                    }
                }
                return s_hThemeCheckBox;
            }
        }

        private static IntPtr PushButtonTheme
        {
            get
            {
                if (s_hThemePushButton == IntPtr.Zero)
                {
                    using (System.Windows.Forms.Button winButton = new System.Windows.Forms.Button())
                    {
                        s_hThemePushButton = ControlPaint.GetWindowTheme(winButton.Handle);
                    }
                }
                return s_hThemePushButton;
            }
        }

        private static IntPtr ScrollBarTheme
        {
            get
            {
                if (s_hThemeScrollBar == IntPtr.Zero)
                {
                    // A VScrollBar is created because ScrollBar itself is abstract.
                    using (System.Windows.Forms.ScrollBar winScrollBar = new VScrollBar())
                    {
                        s_hThemeScrollBar = ControlPaint.GetWindowTheme(winScrollBar.Handle);
                    }
                }
                return s_hThemeScrollBar;
            }
        }
        #endregion
    }
}
