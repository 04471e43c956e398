/*
 * A grid cell at a row and column that carries an arbitrary data object.
 */
using System.Windows.Forms;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	public class GridCell : Cell
	{
		public object Data;

		public GridCell(int r, int c, object objData) : base(r, c)
		{
			Data = objData;
		}
	}
}
