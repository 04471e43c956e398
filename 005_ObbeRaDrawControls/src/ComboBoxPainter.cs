/*
 * Paints the combo box drop-down arrow button through two PartPainter objects: one for the normal,
 * pressed and hot looks, and one that draws the disabled look whatever state it is given.
 */
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
    public class ComboBoxPainter : ControlPainter
    {
        private PartPainter m_objNormal;
        private PartPainter m_objDisabled;

        public ComboBoxPainter()
        {
            m_objNormal = new PartPainter(VisualStyleElement.ComboBox.DropDownButton.Normal, 
                VisualStyleElement.ComboBox.DropDownButton.Pressed, VisualStyleElement.ComboBox.DropDownButton.Hot);
            // All three slots get the Disabled element, so this painter draws the same image for
            // any State.
            m_objDisabled = new PartPainter(VisualStyleElement.ComboBox.DropDownButton.Disabled, 
                VisualStyleElement.ComboBox.DropDownButton.Disabled, VisualStyleElement.ComboBox.DropDownButton.Disabled);
        }

        public void DrawButton(Graphics g, Rectangle r, State eState)
        {
            m_objNormal.Draw(g, r, eState);
        }
        public void DrawDisabledButton(Graphics g, Rectangle r)
        {
            m_objDisabled.Draw(g, r, State.Normal);
        }
    }
}
