namespace ObbeRa.WinForms
{
	/// <summary>
	/// Describes an individual column of a cell grid.
	/// </summary>
	public class CellColumn
	{
		// Public shorthand members.
		public bool     Visible = true;				// Should this column be visible.
		public int      Start;						// Starting coordinate within described client rectangle.

		private int     m_iIndex;					// Absolute column offset with Matrix.
		private int     m_iWidth;					// PREFERRED width of column. Default is Flexible.
		private int     m_iActualWidth;				// Actual width of column in pixels.
        
		public CellColumn( int iColumn )
		{
			m_iIndex = iColumn;
		}
		public int  Index
		{
			get
			{
				return m_iIndex;
			}
			set
			{
				m_iIndex = value;
			}
		}
		/// <summary>
		/// A width of zero or less marks the column flexible and resets the actual width to 0, for
		/// the layout to fill in.
		/// </summary>
		public int  Width
		{
			get
			{
				return m_iWidth;
			}
			set
			{
				m_iWidth = value;
				if ( m_iWidth > 0 )
					m_iActualWidth = m_iWidth;
				else
					m_iActualWidth = 0;
			}
		}
		/// <summary>
		/// Set by layout; Width sets it again when changed.
		/// </summary>
		public int  ActualWidth
		{
			get
			{
				return m_iActualWidth;
			}
			set
			{
				m_iActualWidth = value;
			}
		}

		public virtual void  ActivateCell( Cell  objCell, bool  bActivate, bool  bSaveOld ) {}
	}
}
