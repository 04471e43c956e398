/*
 * Shows an explorable object's children as a data source list. Count gives 0 when there are no
 * children, and any item that isn't an IDataObjectSource becomes null.
 */
using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	public class ExplorableDataSourceList : DataSourceList
	{
		private IExplorable  m_objExplorable;

		public ExplorableDataSourceList( IExplorable objExplorable ) : base( objExplorable.Children )
		{
			m_objExplorable = objExplorable;
		}
		
		public override int  Count
		{
			get
			{
                return m_objExplorable.HasChildren ? m_objExplorable.Children.Count : 0;
			}
		}

		protected override IDataObjectSource  GetObject( object objValue )
		{
			return objValue as IDataObjectSource;
		}

	}
}
