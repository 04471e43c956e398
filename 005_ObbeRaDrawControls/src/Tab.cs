/*
 * A clickable tab label, built on Text, for horizontal or vertical tab strips. One constructor
 * copies its look from a TabBar and fixes the width at 100; the other takes the orientation, and
 * vertical tabs move their text with TextOffset -3. Assigning Style sizes the tab from the font
 * and reads its corner and border width from style attributes. The background shows hover,
 * selected or plain, checking the parent TabBar's CurrentIndex against the tab's index. The border
 * is drawn oversized and clipped so the edge facing the content stays open. TabClickArgs carries a
 * mouse event together with the clicked tab's index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Draw;
using ObbeRa.Common;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
    public class Tab : Text
    {
        private int m_iIndex;
        private bool m_bMinimized;
        private bool m_bHorizontal = true;

        /// <summary>
        /// Going through the overridden Style setter resets the size and border fields, so the
        /// later Height and Width lines make the parent's height and a width of 100 win.
        /// </summary>
        public Tab(TabBar objParent, string strCaption, int iIndex) : base(objParent)
        {
            Corner      = objParent.Corner;
            BorderColor = objParent.BorderColor;
            BorderWidth = objParent.BorderWidth;
            Style       = objParent.Style;
            Height      = objParent.Height;
            Value       = strCaption;
            Width       = 100;
            Clickable   = true;
            m_iIndex    = iIndex;
        }

        public Tab(Object winParent, string strCaption, int iIndex, bool bHorizontal) : base(winParent)
        {
            Value        = strCaption;
            Clickable    = true;
            m_bHorizontal = bHorizontal;
            m_iIndex     = iIndex;
            if (!bHorizontal)
            {
                TextOffset    = -3;
            }
        }

        /// <summary>
        /// Thickness is 1.6 times the font height and length is 100. Example: FontHeight 15 gives a
        /// 24-pixel-high horizontal tab or a 24-pixel-wide vertical one.
        /// </summary>
        public override Style Style
        {
            get { return base.Style;  }
            set
            {
                base.Style = value;
                if (m_bHorizontal)
                {
                    Height = (int)(Style.FontHeight * 1.6);
                    Width = 100;
                }
                else
                {
                    Width = (int)(Style.FontHeight * 1.6);
                    Height = 100;
                }
                Corner      = value.GetAttributeInt("corner");
                BorderWidth = value.GetAttributeInt("borderwidth");
                BorderColor = value.BorderColor;
            }
        }

        public int Index
        {
            get { return m_iIndex; }
        }

        public bool Minimized
        {
            get { return m_bMinimized; }
            set 
            {
                m_bMinimized = value; 
            }
        }

        /// <summary>
        /// Hover takes priority. Otherwise the tab matching the TabBar's CurrentIndex uses the
        /// normal back colour, and every other tab, or any tab whose parent is not a TabBar, uses
        /// HiliteColor.
        /// </summary>
        protected override Color GetBackColor(Context objContext)
        {
            if (Hilited)
            {
                return Style.HoverColor;
            }
            else if (Parent is TabBar && (Parent as TabBar).CurrentIndex == m_iIndex)
            {
                return Style.BackColor;
            }
            else
            {
                return Style.HiliteColor;
            }
        }

        
        protected override void DrawBorder(Context objContext, Rectangle rBounds)
        {
            if (m_bHorizontal)
            {
                /* Rather than rewrite DrawBorder, I'll reuse the existing one with clipping */
                Rectangle rClip = new Rectangle(rBounds.Left, rBounds.Top, rBounds.Width, rBounds.Height + 2);
                // The border rectangle is twice the tab's height but clipped to height + 2, so the
                // bottom edge and lower corners are cut off. With height 24 it is 48 high and
                // clipped at 26.
                Rectangle rReal = new Rectangle(rBounds.Left, rBounds.Top, rBounds.Width - 1, rBounds.Height * 2);
                using (new SetClipRegion(objContext, rClip))
                {
                    base.DrawBorder(objContext, rReal);
                }
            }
            else
            {
                Rectangle rClip = new Rectangle(rBounds.Left, rBounds.Top, rBounds.Width + 2, rBounds.Height);
                // Vertical tabs reach 50 pixels to the left of their bounds and are clipped there,
                // so the left edge is open. The width + 2 clip keeps the right edge inside.
                Rectangle rReal = new Rectangle(rBounds.Left - 50, rBounds.Top, rBounds.Width + 50, rBounds.Height - 1);
                using (new SetClipRegion(objContext, rClip))
                {
                    base.DrawBorder(objContext, rReal);
                }
            }

        }
        
        /// <summary>
        /// A minimized tab still paints its background and border but no caption.
        /// </summary>
        public override void DrawText(Context objContext)
        {
            if (!Minimized)
            {
                base.DrawText(objContext);
            }
        }
    }

    public class TabClickArgs : MouseEventArgs
    {
        private int m_iIndex;
        /// <summary>
        /// Button, click count, position and wheel delta are copied from the source event.
        /// </summary>
        public TabClickArgs(MouseEventArgs a, int iIndex) : base(a.Button, a.Clicks, a.X, a.Y, a.Delta)
        {
            m_iIndex = iIndex;
        }

        public int Index
        {
            get { return m_iIndex; }
        }
    }
}
