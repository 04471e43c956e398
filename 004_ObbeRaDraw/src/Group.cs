using System.Windows.Forms;
using ObbeRa.Common;
using System.Drawing;

namespace ObbeRa.Draw
{
	public class Group : IdDictionary<Draw.Object>
	{
		private Control		m_winCanvas;
		public Group(Control winPane) : base(17)
		{
			m_winCanvas = winPane;
		}

		/// <summary>
		/// With bShallow set the children are left untouched; otherwise every child and its whole
		/// subtree takes the new visibility.
		/// </summary>
		public void SetVisibility(bool bVisible, bool bShallow)
		{
			if (!bShallow)
			{
				foreach (Object objChild in this)
				{
					objChild.SetVisibility(bVisible, false);
				}
			}
		}

		/// <summary>
		/// Children are drawn in enumeration order, so later children paint over earlier ones; any
		/// child whose bounds miss the clip bounds is skipped.
		/// </summary>
		public void Draw(Context objContext)
		{
			foreach (Object objChild in this)
			{
				if (objChild.Visible && objContext.ClipRegion.GetBounds(objContext.Graphics).IntersectsWith(objChild.Bounds))
				{
					//	child.Draw might generate an exception if there is resource error
					//	drawing. 
					//	Catch the exception, so that the call stack will not be unwound
					//	and we can continue drawing the other children
					try
					{
						objChild.Draw(objContext);
					}
					catch
					{
					}
				}
			}
		}
		/// <summary>
		/// The first visible child that reports a hit wins, and a child's own children are tested
		/// before the child itself; an empty group returns null.
		/// </summary>
		public ObbeRa.Draw.Object IsPointIn(int x, int y)
		{
			Object objChild;
			foreach (Object child in this)
			{
				if (child.Visible)
				{
					objChild = child.IsPointIn(x, y);
					if (objChild != null)
					{
						return objChild;
					}
				}
			}
			return null;
		}
	}
}
