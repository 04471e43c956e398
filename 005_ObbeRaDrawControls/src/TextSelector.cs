using System;
using System.Drawing;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Turns mouse drags into a single-line column selection and moves the caret along.
	/// </summary>
	internal class TextSelector : IMouseHandler
	{
		// Since TextBox is derived from a Object, it has IKeyHandler/IMouseHandler functions, so instead
		// of rewritting them, I made a class for the specific parts of TextBox they apply to.
		#region Private Member Variables ========================================
		InternalTextBox m_winClient;
		#endregion

		#region Constructors ====================================================
		internal TextSelector(InternalTextBox winClient)
		{
			m_winClient = winClient;
		}
		#endregion

		#region IMouseHandler Members ===========================================
		public void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			int iChar = m_winClient.GetCharIndexFromMouse(e.X, e.Y);

			// A press collapses the selection to an empty range at the character under the
			// pointer.
			m_winClient.Selection.StartColumn = iChar;
			m_winClient.Selection.EndColumn = iChar;
		}

		public void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
            int iChar = m_winClient.GetCharIndexFromMouse(e.X, e.Y);

			// Only the end moves while dragging, so the start stays anchored where the button went
			// down.
			m_winClient.Selection.EndColumn = iChar;

			m_winClient.MoveCaretToChar(iChar);

			m_winClient.Invalidate();
		}

		public void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public void SetCursor()
		{
		}
		#endregion
	}

	/// <remarks> I created this class rather than using a tuple so I can use the Clear function.</remarks>
	public class TextSelection
	{
		#region Private Member Variables ========================================
		Point m_ptStart = new Point(0, 0);
		Point m_ptEnd = new Point(0, 0);
		#endregion

		#region Constructors ====================================================
		/// <summary>
		/// Initializes a new instance of the TextSelection class
		/// </summary>
		public TextSelection()
		{
		}
		#endregion

		#region Public Methods ==================================================
		/// <summary>
		/// Returns the columns ordered low to high whatever the drag direction. For example, start
		/// 7 and end 3 gives 3 and 7. Rows are ignored.
		/// </summary>
		public void GetOrderedBounds(ref int iStart, ref int iEnd)
		{
			if (m_ptStart.X >= m_ptEnd.X)
			{
				iStart = m_ptEnd.X;
				iEnd = m_ptStart.X;
			}
			else
			{
				iStart = m_ptStart.X;
				iEnd = m_ptEnd.X;
			}
		}
		#endregion

		#region Public Properties ===============================================
		public Point Start
		{
			// Point is a struct, so this returns a copy. Use StartColumn to change the start.
			get { return m_ptStart; }
		}

		public int StartColumn
		{
			get { return m_ptStart.X; }
			set { m_ptStart.X = value; }
		}

		public Point End
		{
			get { return m_ptEnd; }
		}

		public int EndColumn
		{
			get { return m_ptEnd.X; }
			set { m_ptEnd.X = value; }
		}

		public bool IsEmpty
		{
			// Equal columns on the same row mean an empty selection, whatever that column is.
			get { return m_ptStart.X == m_ptEnd.X && m_ptStart.Y == m_ptEnd.Y; }
		}
		#endregion

		#region Helpers =========================================================
		public void Clear()
		{
			m_ptStart = new Point(0, 0);
			m_ptEnd = new Point(0, 0);
		}
		#endregion
	}

}
