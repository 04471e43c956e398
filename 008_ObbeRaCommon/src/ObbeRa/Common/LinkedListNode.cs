namespace ObbeRa.Common
{
	/// <summary>
	/// A node that is its own doubly linked list: each node knows the one before and after it.
	/// </summary>
	public abstract class LinkedListNode<T> where T : LinkedListNode<T>
	{
		private T m_objNext;
		private T m_objPrevious;

		protected LinkedListNode()
		{
		}

		public T Next
		{
			get { return m_objNext; }
		}

		public T Previous
		{
			get { return m_objPrevious; }
		}

		/// <summary>
		/// Links objNode in right after this node.
		/// </summary>
		public void InsertAfter(T objNode)
		{
			objNode.m_objPrevious = (T) this;
			objNode.m_objNext = m_objNext;
			if (m_objNext != null)
				m_objNext.m_objPrevious = objNode;
			m_objNext = objNode;
		}
	}
}
