using System;

using ObbeRa.Draw; 
using ObbeRa.Common; 
using System.Drawing;

namespace ObbeRa.DrawControls {
    /// <summary>
    /// This text formatter can format any Date into a specific format.
    /// This formatter does not vary.  There is no collection of alternate formats.
    /// </summary>
    public class DateFormatter : IVarTextFormatter {
        private string m_strFormat;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="strFormat">The format string to apply</param>
        public DateFormatter(string strFormat) {
            m_strFormat = strFormat;
        }

        /// <summary>
        /// Does nothing in this VarTextFormatter class
        /// </summary>
        public void BeginSync() {
        }

        /// <summary>
        /// Does nothing in this VarTextFormatter class
        /// </summary>
        public void EndSync() {
        }

        /// <summary>
        /// Same result as FormatText(object)
        /// </summary>
        /// <param name="g">Ignored in this implementation</param>
        /// <param name="rDraw">Ignored in this implementation</param>
        /// <param name="objToFormat">The object to format</param>
        /// <returns>The formatted string</returns>
        public string FormatText(Graphics g, Rectangle rDraw, object objToFormat) {
            // The Graphics and rectangle are not used; a non-DateTime object throws
            // InvalidCastException.
            return ((DateTime)objToFormat).ToString(m_strFormat);
        }

        /// <summary>
        /// Applies the format string to the argument object.
        /// </summary>
        /// <param name="objToFormat">The object to format</param>
        /// <returns>The formatted string</returns>
        public string FormatText(object objToFormat) {
            return ((DateTime)objToFormat).ToString(m_strFormat);
        }
    }
}
