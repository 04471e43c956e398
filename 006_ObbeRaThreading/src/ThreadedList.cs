/*
 * Wraps a List<T> behind a ThreadLock. Queries run under its read side and changes under its write
 * side. Enumerators copy the items under the read lock and return the copy, so a loop over the
 * list never holds the lock and does not see later changes. Lock is exposed to subclasses so they
 * can group several steps under one hold. Add routes through BaseAdd, so a subclass that overrides
 * Add can still reach the locked insert. Clear(true) disposes each item before emptying the list.
 */
using System;
using System.Collections.Generic;

namespace ObbeRa.Threading
{
	public class ThreadedList<T> : System.Collections.Generic.IList<T>
	{
        private readonly ThreadLock m_objLock = new ThreadLock();
        private readonly System.Collections.Generic.List<T> m_aItems = new System.Collections.Generic.List<T>();

        protected ThreadLock Lock { get { return m_objLock; } }

        // IList<T>
        #region List Members

        public virtual int Count 
        {
            get 
            {
                int nCount;

                using (m_objLock.Read.Acquire)
                    nCount = m_aItems.Count;

                return nCount;
            }
        }

        public virtual bool Contains(T objItem)
        {
            bool bResult;

            using (m_objLock.Read.Acquire)
                bResult = m_aItems.Contains(objItem);

            return bResult;
        }

        /// <summary>
        /// Returns -1 when the item is absent.
        /// </summary>
        public int IndexOf(T item)
        {
            int iResult;

            using (m_objLock.Read.Acquire)
                iResult = m_aItems.IndexOf(item);

            return iResult;
        }

        /// <summary>
        /// Index must be 0..Count, otherwise List throws ArgumentOutOfRangeException. Count read
        /// earlier may be stale by the time this call takes the lock.
        /// </summary>
        public void Insert(int index, T item)
        {
            using (m_objLock.Write.Acquire)
                m_aItems.Insert(index, item);
        }

        public virtual void RemoveAt(int index)
        {
            using (m_objLock.Write.Acquire)
                m_aItems.RemoveAt(index);
        }

        /// <summary>
        /// Index must be 0..Count-1.
        /// </summary>
        public T this[int index]
        {
            get
            {
                T objItem;

                using (m_objLock.Read.Acquire)
                    objItem = m_aItems[index];

                return objItem;
            }
            set
            {
                using (m_objLock.Write.Acquire)
                    m_aItems[index] = value;
            }
        }

        #endregion

        #region ICollection<T> Members

        public virtual void Add(T item)
        {
            BaseAdd(item);
        }

        protected virtual void BaseAdd(T item)
        {
            using (new Common.Acquire(m_objLock.Write))
                m_aItems.Add(item);
        }

        public virtual void Clear()
        {
            Clear(false);
        }

        protected virtual void Clear(bool bDispose)
        {
            using (Common.Acquire objAcquire = m_objLock.Write.Acquire)
            {
                // Items are disposed while the write lock is held, so no other call can fetch one
                // mid-disposal.
                if (bDispose)
                    foreach (T objItem in m_aItems)
                        ObbeRa.Common.Utility.Dispose(objItem);

                m_aItems.Clear();
            }
        }

        /// <summary>
        /// Writes one slot per item starting at arrayIndex. If the array is too short, this throws
        /// partway with the earlier slots already written.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            using (Common.Acquire objAcquire = m_objLock.Read.Acquire)
                foreach (T objItem in m_aItems)
                    array[arrayIndex++] = objItem;
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// IndexOf and RemoveAt share one write-lock hold, so no other thread can shift the index
        /// between them. Only the first equal item is removed.
        /// </summary>
        public virtual bool Remove(T item)
        {
            int i;

            using (Common.Acquire objAcquire = m_objLock.Write.Acquire)
            {
                i = m_aItems.IndexOf(item);

                if (i >= 0)
                {
                    m_aItems.RemoveAt(i);

                    return true;
                }
            }

            return false;
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Snapshot taken under the read lock.
        /// </summary>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            System.Collections.Generic.List<T> aClone = new System.Collections.Generic.List<T>();

            using (m_objLock.Read.Acquire)
                aClone.AddRange(m_aItems);

            return aClone.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.Generic.List<T> aClone = new System.Collections.Generic.List<T>();

            using (Common.Acquire objAcquire = m_objLock.Read.Acquire)
                foreach (T objItem in m_aItems)
                    aClone.Add(objItem);

            return aClone.GetEnumerator();
        }

        #endregion
    }
}
