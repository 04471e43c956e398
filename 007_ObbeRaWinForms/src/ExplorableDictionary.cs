/*
 * Keeps explorable objects in an id-keyed dictionary that also serves IList calls by passing
 * positions to the dictionary's index-based methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ObbeRa.Common;


namespace ObbeRa.WinForms
{
	public class ExplorableDictionary : IdDictionary<IExplorable>, IList<IExplorable>
	{
		public ExplorableDictionary() : base( 37 )
		{
		}

		#region Implementation - IList<IExplorable>

		/// <summary>
		/// The setter discards its value, so assigning by index changes nothing.
		/// </summary>
		public IExplorable  this[ int index ] { get { return GetValueAt( index ); } set { } }
		public bool  Contains( IExplorable item ) { return Contains( (object)item ); }
		public void  CopyTo( IExplorable [] array, int arrayIndex )
		{
			// Copies in dictionary order, so the array needs Count free slots from arrayIndex on.
			for( int  i = 0;  i < Count;  i++ )
				array[ arrayIndex + i ] = GetValueAt( i );
		}
		public bool  Remove( IExplorable  item )
		{
			// Checking membership first makes removing an absent item return false.
			if ( Contains( item ) )
			{
				RemoveObject( item );
				return true;
			}

			return false;
		}
		public IEnumerator< IExplorable >  GetEnumerator()  { return GetArrayEnumerator() as IEnumerator< IExplorable >; }
		int  IList<IExplorable>.IndexOf( IExplorable item )  { return IndexOf( item ); }

		#endregion
	}
}
