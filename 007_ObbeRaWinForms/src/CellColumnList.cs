using System.Collections.Generic;
using System.Drawing;

using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// Describes a list of Columns in a cell grid.
	/// </summary>
	public class CellColumnList : List<CellColumn>
	{
		public CellColumnList()
		{
		}
		/// <summary>
		/// The base list sizes nothing and reports false; subclasses do the layout.
		/// </summary>
		public virtual bool  SetColumnWidths( Rectangle  rClient )
		{
			return false;
		}
	}
}
