/*
 * Draws push button backgrounds with one PartPainter for enabled states and one that always shows
 * the disabled element.
 */
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
    public class PushButtonPainter : ControlPainter
    {
        private PartPainter m_objNormal;
        private PartPainter m_objDisabled;

        public PushButtonPainter()
        {
            m_objNormal = new PartPainter(VisualStyleElement.Button.PushButton.Normal, VisualStyleElement.Button.PushButton.Pressed, 
                VisualStyleElement.Button.PushButton.Hot);
            m_objDisabled = new PartPainter(VisualStyleElement.Button.PushButton.Disabled, VisualStyleElement.Button.PushButton.Disabled, 
                VisualStyleElement.Button.PushButton.Disabled);
        }

        /// <summary>
        /// Grows r by one pixel on every side, so (10,10,80,24) becomes (9,9,82,26); a disabled
        /// button looks the same in every State.
        /// </summary>
        public void Draw(Graphics g, Rectangle r, State eState, bool bEnabled)
        {
            // padding
            r.Inflate(1, 1);
            if (bEnabled)
            {
                m_objNormal.Draw(g, r, eState);
            }
            else
            {
                m_objDisabled.Draw(g, r, eState);
            }
        }
        public void DrawDisabled(Graphics g, Rectangle r)
        {
            r.Inflate(1, 1);
            // Beyond the one-pixel growth per side, adds one more pixel of width and height, so
            // 80x24 ends up 83x27.
            r.Width = r.Width + 1;
            r.Height = r.Height + 1;
            m_objDisabled.Draw(g, r, State.Normal);
        }
             
    }
}
