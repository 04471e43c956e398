using System.Drawing;
using System.Windows.Forms.VisualStyles;

/*
 * Purpose:         Draw a Checkbox using the Themes API
 *
 * Notes:           This class is based on the API documented here:
 *                  http://msdn2.microsoft.com/en-us/library/system.windows.forms.visualstyles.visualstyleelement.button.checkbox.aspx
 *                  in the state definitions
 */

namespace ObbeRa.DrawControls
{
    /// <summary>
    /// Draws a themed checkbox by choosing one of two part painters from the checked flag and
    /// passing the hover/pressed state through unchanged.
    /// </summary>
    public class CheckBoxPainter : ControlPainter
    {
        private PartPainter m_objChecked;
        private PartPainter m_objUnchecked;

        public CheckBoxPainter()
        {
            m_objChecked = new PartPainter(VisualStyleElement.Button.CheckBox.CheckedNormal, VisualStyleElement.Button.CheckBox.CheckedPressed, VisualStyleElement.Button.CheckBox.CheckedHot);
            m_objUnchecked = new PartPainter(VisualStyleElement.Button.CheckBox.UncheckedNormal, VisualStyleElement.Button.CheckBox.UncheckedPressed, VisualStyleElement.Button.CheckBox.UncheckedHot);
        }

        public void Draw(Graphics g, Rectangle r, ControlPainter.State eState, bool bChecked)
        {
            // Grows the rectangle by one pixel on every side, so a 16x16 cell is drawn as 18x18
            // starting one pixel up and left.
            r.Inflate(1, 1); // Works better this way for some reason ... won't fit using the standard metric
            if (bChecked)
            {
                m_objChecked.Draw(g, r, eState);
            }
            else
            {
                m_objUnchecked.Draw(g, r, eState);
            }
        }
    }
}
