/*
 * A DataGrid without row headers that shows an IExplorable source. It wraps the source in an
 * ExplorableDataSourceList and repaints its canvas on every assignment.
 */
using System;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	public class ExplorerGrid : DataGrid
	{
		IExplorable m_objSource;

		public ExplorerGrid(Control winCanvas): base(winCanvas)
		{
			ShowRowHeader = false;
		}

		public ExplorerGrid(Object objParent): base(objParent)
		{
			ShowRowHeader = false;
		}

		public IExplorable SelectedItem
		{
			get
			{
				// Returns the selected row's data only when it is an IExplorable. Otherwise, or
				// when there is no row data, the result is null.
				IDataObjectSource objSrc = GetRowData(SelectedIndex);
				if (objSrc != null && objSrc is IExplorable)
					return objSrc as IExplorable;
				return null;
			}
		}
		public IExplorable DataSource
		{
			get { return m_objSource; }
			set
			{
				m_objSource = value;
				if (m_objSource == null)
				{
					base.DataSource = null;
				}
				else
				{
					base.DataSource = new ExplorableDataSourceList(value);
				}
				Canvas.Invalidate();
			}
		}
	}
}
