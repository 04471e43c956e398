using System;
using System.Collections;
using System.Collections.Generic;

namespace ObbeRa.Common
{
	/// <summary>
	/// Ordered collection of entries keyed by the Guid each entry gives for KeyIndex; read by
	/// position or by key.
	/// </summary>
	public class IdDictionary<T> : IList where T : IDictionaryEntry<Guid>
	{
		#region Data
		private readonly List<T>  m_aItems;
		private int  m_iKeyIndex;
		#endregion

		public IdDictionary( int iCapacity )
		{
			m_aItems = new List<T>( iCapacity );
		}

		/// <summary>
		/// Which key of an entry (argument of IDictionaryEntry.Key) the dictionary is keyed on.
		/// </summary>
		public int  KeyIndex  { get { return m_iKeyIndex; } }

		#region Entries
		public int  Count  { get { return m_aItems.Count; } }
		public bool  IsReadOnly  { get { return false; } }

		public T  this[ int i ]  { get { return m_aItems[ i ]; } }
		public T  GetValueAt( int i )  { return m_aItems[ i ]; }

		/// <summary>
		/// Appends the entry; an entry whose key is already held is not added twice.
		/// </summary>
		public void  Add( T objEntry )
		{
			if ( IndexOfKey( objEntry.Key( m_iKeyIndex ) ) < 0 )
				m_aItems.Add( objEntry );
		}

		public void  Insert( int i, T objEntry )  { m_aItems.Insert( i, objEntry ); }
		public void  Clear()  { m_aItems.Clear(); }
		public void  RemoveAt( int i )  { m_aItems.RemoveAt( i ); }

		/// <summary>
		/// Position of the entry with this key; -1 when none.
		/// </summary>
		public int  IndexOfKey( Guid id )
		{
			for( int  i = 0;  i < m_aItems.Count;  i++ )
				if ( m_aItems[ i ].Key( m_iKeyIndex ) == id )
					return i;
			return -1;
		}

		public int  IndexOf( T objEntry )  { return objEntry == null ? -1 : IndexOfKey( objEntry.Key( m_iKeyIndex ) ); }
		public bool  Contains( object obj )  { return obj is T && IndexOf( (T)obj ) >= 0; }

		/// <summary>
		/// Removes the entry with this key, if held.
		/// </summary>
		public void  Remove( Guid id )
		{
			int  i = IndexOfKey( id );
			if ( i >= 0 )
				m_aItems.RemoveAt( i );
		}

		public void  RemoveObject( T objEntry )  { if ( objEntry != null ) Remove( objEntry.Key( m_iKeyIndex ) ); }

		/// <summary>
		/// Swaps the positions of two held entries.
		/// </summary>
		public void  Switch( T objFirst, T objSecond )
		{
			int  i = IndexOf( objFirst );
			int  j = IndexOf( objSecond );
			if ( i < 0 || j < 0 )
				return;
			m_aItems[ i ] = objSecond;
			m_aItems[ j ] = objFirst;
		}

		public IEnumerator  GetEnumerator()  { return m_aItems.GetEnumerator(); }

		/// <summary>
		/// Enumerator over the entries in order; it is also an IEnumerator of T.
		/// </summary>
		public IEnumerator  GetArrayEnumerator()  { return ( (IEnumerable<T>)m_aItems ).GetEnumerator(); }
		#endregion

		#region Implementation - IList
		object  IList.this[ int i ]  { get { return m_aItems[ i ]; } set { m_aItems[ i ] = (T)value; } }
		int  IList.Add( object obj )  { Add( (T)obj ); return IndexOf( (T)obj ); }
		int  IList.IndexOf( object obj )  { return obj is T ? IndexOf( (T)obj ) : -1; }
		void  IList.Insert( int i, object obj )  { Insert( i, (T)obj ); }
		void  IList.Remove( object obj )  { if ( obj is T ) RemoveObject( (T)obj ); }
		bool  IList.IsFixedSize  { get { return false; } }
		void  ICollection.CopyTo( Array aTarget, int i )  { ( (ICollection)m_aItems ).CopyTo( aTarget, i ); }
		object  ICollection.SyncRoot  { get { return ( (ICollection)m_aItems ).SyncRoot; } }
		bool  ICollection.IsSynchronized  { get { return false; } }
		#endregion
	}
}
