using System;

using ObbeRa.WinForms; 

namespace ObbeRa.DrawControls {
    /// <summary>
    /// Column carrying a data name and caption; a width of 0 shares leftover space and a negative
    /// width takes the remainder.
    /// </summary>
    public class TreeViewGridColumn : CellColumn {
        public string DataName = "";
        public string Caption = "";

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="iColumn">The Index of this column in its ColumnList</param>
        /// <param name="strColumn">A string value to refer to this column in TreeViewGrid cell </param>
        /// <param name="strCaption">The Caption to display to the user</param>
        /// <param name="iWidth">The estimated width of the column in pixels</param>
        public TreeViewGridColumn(int iColumn, string strColumn, string strCaption, int iWidth) : base(iColumn) {
            DataName = strColumn;
            Caption = strCaption;
            Width = iWidth;
        }
    }
}
