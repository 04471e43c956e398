/*
 * A draw pane for the combo box popup whose background color is green.
 */
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	class ComboBoxDrawPane : DrawPane
	{
		internal ComboBoxDrawPane()
		{
			BackColor = Color.Green;
		}
	}
}
