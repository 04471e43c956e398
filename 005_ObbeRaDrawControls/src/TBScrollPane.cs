/*
 * A scroll pane owned by a TextBox that passes true to its base and hands each child's placement
 * to the base class, whether or not the pane is really visible.
 */
using System;
using System.Windows.Forms;
using ObbeRa.Common;
using ObbeRa.WinForms;
using ObbeRa.Draw;

namespace ObbeRa.DrawControls
{
    internal class TBScrollPane : ScrollPane
    {
        internal TBScrollPane(TextBox winParent) : base(winParent, true)
        {
        }

        protected override void SetChildBounds(Draw.Object objChild, int iIndex, int X, int Y, int iWidth, int iHeight)
        {
            if (ReallyVisible)
            {
                base.SetChildBounds(objChild, iIndex, X, Y, iWidth, iHeight);
                return;
            }

            base.SetChildBounds(objChild, iIndex, X, Y, iWidth, iHeight);
        }
    }
}
