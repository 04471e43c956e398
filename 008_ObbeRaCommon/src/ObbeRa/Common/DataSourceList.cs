using System;
using System.Collections;
using System.Collections.Generic;

namespace ObbeRa.Common
{
	/// <summary>
	/// Presents a list as grid rows (IDataObjectSource), with row count and sorting by column.
	/// </summary>
	public class DataSourceList : IEnumerable
	{
		private readonly IList  m_aSource;

		public DataSourceList( IList aSource )
		{
			m_aSource = aSource;
		}

		/// <summary>
		/// Rows over the choices of a ChoiceList.
		/// </summary>
		public static DataSourceList  Create( ChoiceList aChoices )
		{
			ArrayList  aItems = new ArrayList();
			if ( aChoices != null )
				foreach( object objChoice in aChoices )
					aItems.Add( objChoice );
			return new DataSourceList( aItems );
		}

		/// <summary>
		/// The underlying list.
		/// </summary>
		public object  Source  { get { return m_aSource; } }

		public virtual int  Count  { get { return m_aSource != null ? m_aSource.Count : 0; } }

		/// <summary>
		/// Row for a list item: the item itself when it is a row, otherwise a DataObject over it.
		/// </summary>
		protected virtual IDataObjectSource  GetObject( object objValue )
		{
			IDataObjectSource  objSource = objValue as IDataObjectSource;
			return objSource ?? new DataObject( objValue );
		}

		/// <summary>
		/// Sorts the underlying list in place by the text of one column.
		/// </summary>
		public void  Sort( string strColumnName, bool bAscending )
		{
			if ( m_aSource == null || m_aSource.IsReadOnly )
				return;

			List<object>  aItems = new List<object>();
			foreach( object objItem in m_aSource )
				aItems.Add( objItem );

			// A stable sort keeps equal rows in their present order.
			int []  aOrder = new int[ aItems.Count ];
			string []  aKeys = new string[ aItems.Count ];
			for( int  i = 0;  i < aItems.Count;  i++ )
			{
				aOrder[ i ] = i;
				IDataObjectSource  objRow = GetObject( aItems[ i ] );
				aKeys[ i ] = objRow != null ? objRow.GetString( strColumnName ) : "";
			}
			Array.Sort( aOrder, ( a, b ) =>
			{
				int  iCompare = string.Compare( aKeys[ a ], aKeys[ b ], StringComparison.CurrentCultureIgnoreCase );
				if ( ! bAscending )
					iCompare = -iCompare;
				return iCompare != 0 ? iCompare : a.CompareTo( b );
			} );

			for( int  i = 0;  i < aOrder.Length;  i++ )
				m_aSource[ i ] = aItems[ aOrder[ i ] ];
		}

		/// <summary>
		/// The rows, one per item of the list.
		/// </summary>
		public IEnumerator  GetEnumerator()
		{
			int  iCount = Count;
			for( int  i = 0;  i < iCount;  i++ )
				yield return GetObject( m_aSource[ i ] );
		}
	}
}
