using System;
using System.Collections.Generic;

using ObbeRa.Draw; 
using ObbeRa.Common; 

namespace ObbeRa.DrawControls {
	/// <summary>
	/// Formats a DateTime with the longest date pattern that fits, falling back to shorter
	/// patterns.
	/// </summary>
	public class VarDateFormatter : VarTextFormatter {
		public VarDateFormatter(List<string> aFormats, Style objStyle) : base (aFormats, objStyle) {
		}
		/// <summary>
		/// The default list runs from full weekday and month names down to an empty format, which
		/// draws nothing when space is very tight.
		/// </summary>
		public VarDateFormatter(Style objStyle) : base(StringList.ParseString("dddd, MMMM d, yyyy///dddd, MMM d, yyyy///ddd, MMM d, yyyy///MMM d, yyyy///M/d/yyyy///M/d///", "///", false), objStyle) {
		}
		
		/// <summary>
		/// Apply the argument format string and argument object.
		/// </summary>
		/// <param name="objToFormat">The object to format, which must resolve to a <see cref="DateTime"/> object</param> 
		protected override string ReallyFormatText(string strFormat, object objToFormat) {
			// An empty format yields an empty string instead of the default DateTime text.
			if(strFormat == "") {
				return "";
			}
			// "M1" is a special format giving the first letter of the full month name.
			if(strFormat == "M1") {
				DateTime objDate = (DateTime)objToFormat;
				return objDate.ToString("MMMM").Substring(0, 1);
			}
			else return ((DateTime)objToFormat).ToString(strFormat);
		}
	}
}
