using System.Drawing;

using ObbeRa.WinForms; 

namespace ObbeRa.DrawControls {
	public class TreeViewGridColumnList : CellColumnList {
        private int m_iWidth = 0;

        /// <summary>
        /// CTOR
        /// </summary>
        public TreeViewGridColumnList() : base() {
        }

        /// <summary>
        /// Sets the width of all columns for the supplied client area.
        /// </summary>
        /// <param name="rClient">The client rectangle</param>
        /// <returns>True if the columns need a repaint</returns>
        public override bool SetColumnWidths(Rectangle rClient) {
            // Widths are only recomputed when the client width changes.
            int iWd = rClient.Width;
            if (m_iWidth == iWd) {
                return false; // Column widths themselves don't change.
            }

            int iColCount = this.Count;
            CellColumn objGuide = null;
            int iWild = 0;
            int iRemaining = iWd;
            if (iColCount == 0) {
                return false; // No columns, so no change.
            }

            // Fixed-width columns are subtracted first; 0 and negative widths are deferred.
            for(int i = 0; i < iColCount; i++) {
				CellColumn objCol = this[i];
				if (objCol.Width < 0) {
					objGuide = objCol;
				} else if(objCol.Width == 0) {
                    ++iWild;
                }
                else {
                    iRemaining -= objCol.Width;
                }
            }

            // We will find what the remainder column would be: If there's a remainder cell.
            if(iWild > 0) {
				if(objGuide != null) {
					// The remainder column takes an equal share with the zero-width columns, e.g.
					// 300 pixels, two wild and one guide give 100 each.
					++iWild;
				}
                int iEven = iRemaining / iWild;
                foreach(CellColumn objCol in this) {
					if(objCol.Width == 0 && objCol != objGuide) {
                        objCol.ActualWidth = iEven;
                        // Each wild column's share is taken off, so the guide column receives the
                        // last share and the rounding remainder.
                        iRemaining -= objCol.ActualWidth;
                    } 
                }
            }
			if(objGuide != null) {
				objGuide.ActualWidth = iRemaining;
			}
			
            // Now we will do the line breaks.
			int iTabPos = rClient.Left;
            // Start positions are laid end to end from the client's left edge.
            foreach (CellColumn objCol in this) {
                objCol.Start = iTabPos;
                iTabPos += objCol.ActualWidth;
            }
            m_iWidth = iWd;
            return true;
        }
	}
}
