using System.Collections;
using System.Collections.Generic;

namespace ObbeRa.Common
{
	/// <summary>
	/// Dictionary that keeps insertion order: lookup by key or by position, and foreach over the
	/// values in the order they were added.
	/// </summary>
	public class OrderedDictionary<K, V> : IEnumerable
	{
		private readonly Dictionary<K, V>  m_aValues;
		private readonly List<K>           m_aKeys;

		public OrderedDictionary( int iCapacity )
		{
			m_aValues = new Dictionary<K, V>( iCapacity );
			m_aKeys = new List<K>( iCapacity );
		}

		/// <summary>
		/// Throws ArgumentException when the key is already held.
		/// </summary>
		public void  Add( K key, V value )
		{
			m_aValues.Add( key, value );
			m_aKeys.Add( key );
		}

		public bool  ContainsKey( K key )  { return m_aValues.ContainsKey( key ); }
		public int  Count  { get { return m_aKeys.Count; } }

		/// <summary>
		/// Throws KeyNotFoundException for a missing key.
		/// </summary>
		public V  this[ K key ]  { get { return m_aValues[ key ]; } }

		public V  GetValueAt( int i )  { return m_aValues[ m_aKeys[ i ] ]; }

		/// <summary>
		/// Enumerates the values in insertion order.
		/// </summary>
		public IEnumerator  GetEnumerator()
		{
			foreach( K key in m_aKeys )
				yield return m_aValues[ key ];
		}
	}
}
