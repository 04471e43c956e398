/*
 * Builds a column header out of a button bar. Each added header button records its position in the
 * bar and whether it is the first or last button. When a button edge is dragged, the neighbouring
 * column's width is changed, the canvas is repainted and HeaderColumnResized is raised with the
 * button's index and the drag side.
 */
using System;
using ObbeRa.Draw;
using Object=ObbeRa.Draw.Object;
using Button=ObbeRa.Draw.Button;
using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
    /// <summary>
    /// Carries the index of the header button whose edge moved and whether the drag was on that
    /// button's left side.
    /// </summary>
    public class HeaderEventArgs
    {
        private int m_iIndex;
        private bool m_bLeft;

        public HeaderEventArgs(int iIndex, bool bLeft)
        {
            m_iIndex = iIndex;
            m_bLeft = bLeft;
        }

        public int Index
        {
            get { return m_iIndex; }
        }

        public bool Left
        {
            get { return m_bLeft; }
        }
    }

    public class Header : ButtonBar
    {
        public event HeaderEventHandler HeaderColumnResized;
        public delegate void HeaderEventHandler(object sender, HeaderEventArgs e);

        public Header(Control winControl) : base(winControl)
        {
            base.BorderStyle = Border3DStyle.Raised;
        }

        /// <summary>
        /// Index is the button's position in Children before it is appended, so the third button
        /// added gets 2. When other buttons exist, the new button's First flag and the previous
        /// tail's Last flag are cleared, so only the first button keeps First and only the newest
        /// keeps Last.
        /// </summary>
        public override ObbeRa.Draw.Button AddButton(string strText)
        {
            HeaderButton objButton = new HeaderButton(Canvas, strText);
            if (Children.Count > 0)
            {
                objButton.First = false;
                (Children[Children.Count - 1] as HeaderButton).Last = false;
            }
            objButton.Index = Children.Count;
            base.AddButton(objButton);
            return objButton;
        }

        /// <summary>
        /// A left-edge drag widens the column before the button by iDiff. A right-edge drag narrows
        /// the column after it by iDiff. For example, button 2 dragged left by 5 adds 5 to
        /// Children[1]'s width. The event reports the dragged button's index, not the resized
        /// column's index.
        /// </summary>
        public virtual void OnResizeButton(HeaderButton objButton, int iDiff, bool bLeft)
        {
            int iButton = objButton.Index;
            int iColumn = bLeft ? iButton - 1 : iButton + 1;
            Object objColumn = Children[iColumn];

            if (bLeft)
            {
                objColumn.Width += iDiff;
            }
            else
            {
                objColumn.Width -= iDiff;
            }

            Canvas.Invalidate();
            if (HeaderColumnResized != null)
            {
                HeaderColumnResized(this, new HeaderEventArgs(iButton, bLeft));
            }
        }
    }
}
