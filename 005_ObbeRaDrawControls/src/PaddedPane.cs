/*
 * A stack pane with no inner border whose Padding property maps to its outer padding. Both
 * constructors, one for a canvas and one for a parent object, set ResizeIndex to 0.
 */
using System;
using System.Windows.Forms;

using ObbeRa.Draw;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	public class PaddedPane : StackPane
	{
        public PaddedPane(Control winCanvas)
            : base(winCanvas)
		{
			ResizeIndex = 0;
            InnerBorder = BorderStyle.None;
		}

        public PaddedPane(Object objParent)
            : base(objParent)
		{
			ResizeIndex = 0;
            InnerBorder = BorderStyle.None;
		}

		public int Padding
		{
			get{return OuterPadding;}
			set{OuterPadding = value;}
		}
	}
}
