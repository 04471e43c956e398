/*
 * Adds line-based vertical scrolling to a multiline internal text box through IScrollable. The
 * line height is measured from a sample glyph whenever Style is set. The total text height is
 * re-measured on each resize. The scroll position is stored as a row index, and positions passed
 * in pixels are converted to whole rows and clamped to the text's row count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ObbeRa.Draw;
using Object=ObbeRa.Draw.Object;
using ObbeRa.Common;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
    public class MultiLineInternalTextBox : InternalTextBox, IScrollable
    {
        /// <summary>
        /// Line and text heights start at 10 pixels until the first successful measurement replaces
        /// them.
        /// </summary>
        private int m_iLineHt = 10;
        private int m_iScrollRow;
        private int m_iTextHt = 10;
        private ScrollBar m_winScrollBar;

        public MultiLineInternalTextBox(Object winParent) : base(winParent)
        {
            Multiline = true;
        }

        /// <summary>
        /// Rows needed to show the text, rounded up; for example, 45 pixels of text with 10-pixel
        /// lines gives 5.
        /// </summary>
        public int NumRows
        {
            get { return (int)Math.Ceiling(m_iTextHt / (double)m_iLineHt); }
        }

        public override Style Style
        {
            get
            {
                return base.Style;
            }
            set
            {
                base.Style = value;
                // If the canvas graphics or the measurement fails, the previous line height stays
                // in use.
                try
                {
                    using (Graphics graph = Canvas.CreateGraphics())
                    {
                        SizeF dim = graph.MeasureString("G", Style.Font, 1000, Style.LeftTextFormat);
                        m_iLineHt = (int)dim.Height;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Measures the bounds of the whole text after the base resize; a failed measurement keeps
        /// the previous text height.
        /// </summary>
        public override void OnResize()
        {
            base.OnResize();
            try
            {
                using (Graphics graph = Canvas.CreateGraphics())
                {
                    RectangleF bounds = GetTextBounds(graph, Text, 0, Int32.MaxValue);
                    m_iTextHt = (int)bounds.Height;
                }
            }
            catch
            {
            }
        }

        #region IScrollable Members

        public int GetScrollRange(bool bVertical)
        {
            return m_iTextHt;
        }

        public int GetNonScrollableExtent(bool bVertical)
        {
            return m_yMargin;
        }

        public int GetScrollPosition(bool bVertical)
        {
            return m_iLineHt * m_iScrollRow;
        }

        /// <summary>
        /// The viewport minus the top margin, rounded down to whole lines. For example, a 95-pixel
        /// viewport with a 4-pixel margin and 10-pixel lines gives 90.
        /// </summary>
        public int GetPageExtent(bool bVertical, int iViewPort)
        {
            int iNonScrollable = GetNonScrollableExtent(bVertical);
            int iActualExtent = iViewPort - iNonScrollable;
            return (iActualExtent / m_iLineHt) * m_iLineHt;
        }

        public void SetScrollBar(bool bVertical, ScrollBar winScrollBar)
        {
            m_winScrollBar = winScrollBar;
        }

        /// <summary>
        /// Pixel positions map to rows by integer division, clamped to 0 through NumRows - 1; for
        /// example, 37 with 10-pixel lines gives row 3. It returns true and repaints only when the
        /// row changes.
        /// </summary>
        public bool ScrollTo(bool bVertical, int iPosition)
        {
            int iNew = Math.Max(0, Math.Min(iPosition / m_iLineHt, NumRows - 1));
            if (iNew != m_iScrollRow)
            {
                m_iScrollRow = iNew;
                Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scrolling stops at the first or last row without calling ScrollTo.
        /// </summary>
        public bool ScrollUp(bool bVertical, int iAmount)
        {
            return (m_iScrollRow > 0) && (ScrollTo(bVertical, (m_iScrollRow * m_iLineHt) - iAmount));
        }

        public bool ScrollDown(bool bVertical, int iAmount)
        {
            return (m_iScrollRow < NumRows - 1) && (ScrollTo(bVertical, (m_iScrollRow * m_iLineHt) + iAmount));
        }

        public bool PageUp(bool bVertical)
        {
            // Paging uses the parent's height as the viewport.
            return ScrollUp(bVertical, GetPageExtent(bVertical, Parent.Height));
        }

        public bool PageDown(bool bVertical)
        {
            return ScrollDown(bVertical, GetPageExtent(bVertical, Parent.Height));
        }

        #endregion
    }
}
