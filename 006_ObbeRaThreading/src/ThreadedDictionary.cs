/*
 * Wraps a Dictionary<K,V> behind one ThreadLock. Lookups run under its read side and changes under
 * its write side, one call per lock hold. Keys, Values and both enumerators copy the contents
 * while holding the read lock and return the copy. Callers therefore iterate a snapshot that later
 * changes do not affect, and the lock is not held during their loop. SyncRoot hands out that same
 * lock object. Add and Remove by key are virtual, so subclasses can wrap them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ObbeRa.Threading
{
    public class ThreadedDictionary<K,V> : IDictionary<K,V>, ICollection
    {
        /// <summary>
        /// kTimeOut is a const, so it is usable here even though it is declared below.
        /// </summary>
        private readonly ThreadLock m_objLock = new ThreadLock(kTimeOut);

        private const int kTimeOut = 2000; // 2 seconds

        private Dictionary<K, V> m_aInternal;

        public ThreadedDictionary()
        {
            // Default initial capacity of 17 entries.
            m_aInternal = new Dictionary<K, V>(17);
        }

        public ThreadedDictionary(int iInitialSize)
        {
            m_aInternal = new Dictionary<K, V>(iInitialSize);
        }
    
        public int Count
        {
            get
            {
                using (m_objLock.Read.Acquire)
                    return m_aInternal.Count;
            }
        }

        /// <summary>
        /// Throws ArgumentException on a duplicate key, as Dictionary.Add does. The indexer setter
        /// replaces the value instead.
        /// </summary>
        public virtual void Add(K key, V value)
        {
            using (m_objLock.Write.Acquire)
                m_aInternal.Add(key, value);
        }

        public bool ContainsKey(K key)
        {
            using (m_objLock.Read.Acquire)
                return m_aInternal.ContainsKey(key);
        }

        /// <summary>
        /// Builds a new list on each call. Editing the returned collection does not change the
        /// dictionary.
        /// </summary>
        public ICollection<K> Keys
        {
            get
            {
                List<K> aCopy = new List<K>();

                using (m_objLock.Read.Acquire)
                    foreach (K objKey in m_aInternal.Keys)
                        aCopy.Add(objKey);

                return aCopy;
            }
        }

        public virtual bool Remove(K key)
        {
            using (m_objLock.Write.Acquire)
                return m_aInternal.Remove(key);
        }

        /// <summary>
        /// On a missing key this returns false and value is default(K's value type).
        /// </summary>
        public bool TryGetValue(K key, out V value)
        {
            using (m_objLock.Read.Acquire)
                return m_aInternal.TryGetValue(key, out value);
        }

        public ICollection<V> Values
        {
            get
            {
                List<V> aCopy = new List<V>();

                using (m_objLock.Read.Acquire)
                    foreach (V objValue in m_aInternal.Values)
                        aCopy.Add(objValue);

                return aCopy;
            }
        }

        public V this[K key]
        {
            // Throws KeyNotFoundException for a missing key. Use TryGetValue to avoid that.
            get
            {
                using (m_objLock.Read.Acquire)
                    return m_aInternal[key];
            }
            set
            {
                using (m_objLock.Write.Acquire)
                    m_aInternal[key] = value;
            }
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            List<KeyValuePair<K, V>> aCopy = new List<KeyValuePair<K, V>>();

            using (m_objLock.Read.Acquire)
                foreach (KeyValuePair<K, V> kvp in m_aInternal)
                    aCopy.Add(kvp);

            return aCopy.GetEnumerator();
        }

        /// <summary>
        /// Cast to ICollection to reach the non-generic CopyTo; the copy itself runs under the read
        /// lock.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ICollection aCollection = m_aInternal;

            using (m_objLock.Read.Acquire)
                aCollection.CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        public object SyncRoot
        {
            // The same ThreadLock instance that guards every member.
            get { return m_objLock; }
        }

        public void Add(KeyValuePair<K, V> item)
        {
            // The KeyValuePair members of Dictionary are reached through
            // ICollection<KeyValuePair<K,V>>, and these calls forward to them.
            ICollection<KeyValuePair<K, V>> aCollection = m_aInternal;

            using (m_objLock.Write.Acquire)
                aCollection.Add(item);
        }

        public void Clear()
        {
            using (m_objLock.Write.Acquire)
                m_aInternal.Clear();
        }

        /// <summary>
        /// True only if the key is present with an equal value, not merely the key.
        /// </summary>
        public bool Contains(KeyValuePair<K, V> item)
        {
            ICollection<KeyValuePair<K, V>> aCollection = m_aInternal;

            using (m_objLock.Read.Acquire)
                return aCollection.Contains(item);
        }

        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
        {
            ICollection<KeyValuePair<K, V>> aCollection = m_aInternal;

            using (m_objLock.Read.Acquire)
                aCollection.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<K, V> item)
        {
            ICollection<KeyValuePair<K, V>> aCollection = m_aInternal;

            using (m_objLock.Write.Acquire)
                return aCollection.Remove(item);
        }


        /// <summary>
        /// Same snapshot approach as the generic enumerator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            List<KeyValuePair<K, V>> aCopy = new List<KeyValuePair<K, V>>();

            using (m_objLock.Read.Acquire)
                foreach (KeyValuePair<K, V> kvp in m_aInternal)
                    aCopy.Add(kvp);

            return aCopy.GetEnumerator();
        }
    }
}
