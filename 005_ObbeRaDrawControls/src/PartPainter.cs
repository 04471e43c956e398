/*
 * Holds up to three visual-style renderers for one control part and draws the one that matches a
 * State, reusing the normal renderer where the pressed or hot element is null or not defined by
 * the theme.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ObbeRa.DrawControls
{
    public class PartPainter : ControlPainter
    {
		private VisualStyleRenderer m_objNormal;
		private VisualStyleRenderer m_objPressed;
		private VisualStyleRenderer m_objHot;
        

        public PartPainter(VisualStyleElement objNormal, VisualStyleElement objPressed, VisualStyleElement objHot)
        {
			// If the theme lacks the normal element, m_objNormal stays null, and so does any
			// pressed or hot slot that falls back to it.
			if (VisualStyleRenderer.IsElementDefined(objNormal))
			{
				m_objNormal = new VisualStyleRenderer(objNormal);
			}
            if (objPressed != null && VisualStyleRenderer.IsElementDefined(objPressed))
			{
				m_objPressed = new VisualStyleRenderer(objPressed);
			}
            else
            {
                m_objPressed = m_objNormal;
            }
            if (objHot != null && VisualStyleRenderer.IsElementDefined(objHot))
			{
                m_objHot = new VisualStyleRenderer(objHot);
			}
            else
            {
                m_objHot = m_objNormal;
            }
        }
        public void Draw(Graphics g, Rectangle r, State eState)
        {
            VisualStyleRenderer myRenderer = m_objNormal;
			if (eState == State.Pressed)
			{
				myRenderer = m_objPressed;
			}
			else if (eState == State.Hot)
			{
				myRenderer = m_objHot;
			}
            // Nothing is drawn for a null renderer or for a rectangle with zero or negative width
            // or height.
            if (myRenderer != null && r.Width > 0 && r.Height > 0)
			{
				myRenderer.DrawBackground(g, r);
			}
        }
    }
}
