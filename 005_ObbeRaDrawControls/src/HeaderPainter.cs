/*
 * Paints column header items with visual-style renderers chosen by position and state, and falls
 * back to a classic raised box when the theme has no header item. The constructor builds every
 * renderer once into a nine-entry table; DrawItem picks one by index and then draws the text
 * itself with GDI+ in the dialog font. GetHeight gives a matching row height from the same middle
 * renderer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ObbeRa.DrawControls
{
    public class HeaderPainter : ControlPainter
    {
        public enum Position
        {
            Left = 0,
            Middle = 1,
            Right = 2
        }
        /// <summary>
        /// Stays null together with m_aRenderers when the theme has no normal header item, which
        /// sends GetHeight and DrawItem to their classic paths.
        /// </summary>
        private VisualStyleRenderer m_objMiddleRenderer;
        /// <summary>
        /// Nine renderers in rows of three: hot, normal, pressed, with each row holding left,
        /// middle, right.
        /// </summary>
        private VisualStyleRenderer[] m_aRenderers;
        private Brush m_objTextBrush;
        private Font m_objFont;
        private StringFormat m_objFormat;
        public HeaderPainter()
        {
            if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.Item.Normal))
            {
                m_objMiddleRenderer = new VisualStyleRenderer(VisualStyleElement.Header.Item.Normal);
                // Each end falls back to the middle renderer when the theme lacks a separate left
                // or right element.
                VisualStyleRenderer normalLeft = m_objMiddleRenderer;
                VisualStyleRenderer normalRight = m_objMiddleRenderer;
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemLeft.Normal))
                {
                    normalLeft = new VisualStyleRenderer(VisualStyleElement.Header.ItemLeft.Normal);
                }
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemRight.Normal))
                {
                    normalRight = new VisualStyleRenderer(VisualStyleElement.Header.ItemRight.Normal);
                }
                // Hot and pressed renderers start as the normal one for the same position and are
                // replaced only where the theme defines that element, so no table slot is null.
                VisualStyleRenderer hotLeft = normalLeft;
                VisualStyleRenderer hotMiddle = m_objMiddleRenderer;
                VisualStyleRenderer hotRight = normalRight;
                VisualStyleRenderer pressedLeft = normalLeft;
                VisualStyleRenderer pressedMiddle = m_objMiddleRenderer;
                VisualStyleRenderer pressedRight = normalRight;
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemLeft.Hot))
                {
                    hotLeft = new VisualStyleRenderer(VisualStyleElement.Header.ItemLeft.Hot);
                }
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.Item.Hot))
                {
                    hotMiddle = new VisualStyleRenderer(VisualStyleElement.Header.Item.Hot);
                }
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemRight.Hot))
                {
                    hotRight = new VisualStyleRenderer(VisualStyleElement.Header.ItemRight.Hot);
                }
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemLeft.Pressed))
                {
                    pressedLeft = new VisualStyleRenderer(VisualStyleElement.Header.ItemLeft.Pressed);
                }
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.Item.Pressed))
                {
                    pressedMiddle = new VisualStyleRenderer(VisualStyleElement.Header.Item.Pressed);
                }
                if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemRight.Pressed))
                {
                    pressedRight = new VisualStyleRenderer(VisualStyleElement.Header.ItemRight.Pressed);
                }
                // Order must match State (Hot 0, Normal 1, Pressed 2) times three plus Position
                // (Left 0, Middle 1, Right 2); renumbering either enum breaks the lookup in
                // DrawItem.
                m_aRenderers = new VisualStyleRenderer[] { hotLeft, hotMiddle, hotRight, normalLeft, m_objMiddleRenderer, 
                    normalRight, pressedLeft, pressedMiddle, pressedRight };
            }
            m_objTextBrush = SystemBrushes.ControlText;
            m_objFont = SystemFonts.DialogFont;
            m_objFormat = new StringFormat();
            m_objFormat.FormatFlags = StringFormatFlags.NoWrap;
            m_objFormat.LineAlignment = StringAlignment.Center;
        }
        /// <summary>
        /// Themed height is the text extent of "XXXX" times 1.25, rounded, so 13 gives 16;
        /// otherwise objFont's GDI+ height times 1.5, so 14 gives 21.
        /// </summary>
        public int GetHeight(Graphics g, Font objFont)
        {
            if (m_objMiddleRenderer != null)
            {
                Rectangle extent = m_objMiddleRenderer.GetTextExtent(g, "XXXX", TextFormatFlags.Default);
                double fHeight = extent.Height;
                return (int)Math.Round(fHeight * 1.25);
            }
            else
            {
                double fHeight = g.MeasureString("XXXX", objFont).Height;
                return (int)Math.Round(fHeight * 1.5);
            }
        }
        public void DrawItem(Control winControl, Graphics g, Rectangle r, 
            Position ePosition, State eState, string strText)
        {
			if (m_aRenderers != null)
			{
				// Right (2) and Pressed (2) give 2 + 2 * 3 = 8, the pressed right renderer.
				VisualStyleRenderer element = m_aRenderers[(int)ePosition + ((int)eState * 3)];
				element.DrawBackground(g, r);
			}
            else
			{
			    g.FillRectangle(SystemBrushes.Control, r);
			    System.Windows.Forms.ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
			}
            // Text is drawn with GDI+ on both paths, inset from the left by a third of the row
            // height; for r.Height 24 the gap is 8 and the text area runs from r.Left + 8 to
            // r.Right.
            if (strText != "")
            {
                int iGap = r.Height / 3;

                RectangleF rText = new RectangleF(
                    r.Left + iGap, r.Top, r.Width - iGap, r.Height);

                g.DrawString(strText, m_objFont, m_objTextBrush, rText, m_objFormat);
            }
        }
    }
}
