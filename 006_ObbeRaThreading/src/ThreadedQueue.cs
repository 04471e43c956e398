/*
 * Wraps a Queue<T> behind a ThreadLock. Enqueue, Dequeue, Clear and Remove take its write side,
 * and reads take its read side. Enumeration and ToList copy the items under the read lock, front
 * to back, so callers work on a snapshot. Dequeue and Peek do not wait for items. On an empty
 * queue they throw InvalidOperationException from Queue<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ObbeRa.Common;

namespace ObbeRa.Threading
{
	public class ThreadedQueue<T> : System.Collections.Generic.IEnumerable<T>, ICollection
	{
        private readonly ThreadLock m_objLock = new ThreadLock();
        private readonly System.Collections.Generic.Queue<T> m_aItems = new System.Collections.Generic.Queue<T>();

        protected ThreadLock Lock { get { return m_objLock; } }

        #region List Members

        public virtual int Count 
        {
            get 
            {
                int nCount;

                using( m_objLock.Read.Acquire )
                    nCount = m_aItems.Count;

                return nCount;
            }
        }

        public virtual bool Contains( T objItem )
        {
            bool bResult;

            using( m_objLock.Read.Acquire )
                bResult = m_aItems.Contains( objItem );

            return bResult;
        }

        public virtual void Clear()
        {
            using( m_objLock.Write.Acquire )
                m_aItems.Clear();
        }

        /// <summary>
        /// SetValue means the array's element type must accept T, or it throws.
        /// </summary>
        public void CopyTo( Array array, int index )
        {
            using( m_objLock.Read.Acquire )
                foreach( T objItem in m_aItems )
                    array.SetValue(objItem, index++);
        }

        public void CopyTo( T[] array, int arrayIndex )
        {
            using( m_objLock.Read.Acquire )
                foreach( T objItem in m_aItems )
                    array[arrayIndex++] = objItem;
        }

        /// <summary>
        /// Checking Count and then calling Dequeue uses two separate lock holds, so another thread
        /// can empty the queue in between.
        /// </summary>
        public T Dequeue()
        {
            T objT;

            using( m_objLock.Write.Acquire )
                objT = m_aItems.Dequeue();

            return objT;
        }

        public void Enqueue( T item )
        {
            using( m_objLock.Write.Acquire )
                m_aItems.Enqueue( item );
        }

        /// <summary>
        /// Takes out every item that matches, keeping the order of the rest.
        /// </summary>
        public bool Remove( Predicate<T> fnMatch )
        {
            using( m_objLock.Write.Acquire )
            {
                // Example: queue a,b,c,b with a match on b is copied out, cleared, and refilled
                // with a,c. Since 2 < 4, the result is true. When nothing matches, the counts are
                // equal and the result is false.
                List<T> aItems = new List<T>( m_aItems );
                m_aItems.Clear();
                aItems.FindAll( objItem => ! fnMatch( objItem ) ).ForEach( m_aItems.Enqueue );
                return m_aItems.Count < aItems.Count;
            }
        }

        /// <summary>
        /// Reads the front item without removing it. It runs under the read lock only, since
        /// nothing changes.
        /// </summary>
        public T Peek()
        {
            T objT;

            using( m_objLock.Read.Acquire )
                objT = m_aItems.Peek();

            return objT;
        }

        /// <summary>
        /// The copy is built under the read lock and returned after release.
        /// </summary>
        public IList<T> ToList()
        {
            List<T> aCopy;

            using( m_objLock.Read.Acquire )
            {
                aCopy = new List<T>();

                foreach (T objItem in m_aItems)
                    aCopy.Add(objItem);
            }

            return aCopy;
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Snapshot taken under the read lock.
        /// </summary>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            System.Collections.Generic.List<T> aClone = new System.Collections.Generic.List<T>();

            using( m_objLock.Read.Acquire )
                aClone.AddRange( m_aItems );

            return aClone.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.Generic.List<T> aClone = new System.Collections.Generic.List<T>();

            using( m_objLock.Read.Acquire )
                foreach( T objItem in m_aItems )
                    aClone.Add( objItem );

            return aClone.GetEnumerator();
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return null; }
        }

        #endregion
    }
}
