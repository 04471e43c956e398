/*
 * A vertical stack of Outlook-style buttons anchored to the bottom of the containing client area.
 * AddButton creates and parents a button and sets the height to the button count times the first
 * button's height. GetButton finds a button by its caption value. OnResize lays the buttons out
 * upward from the bottom, with the last added lowest.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	public class OutlookButtonArray : Object
	{
        public OutlookButtonArray(Control winPane)
            : base(winPane)
		{
		}

		public OutlookButton AddButton(string strCaption, IExplorable objExplorable)
		{
			OutlookButton objOutlookButton;
			objOutlookButton = new OutlookButton(Canvas, objExplorable);
			objOutlookButton.Value = strCaption;
			objOutlookButton.Parent = this;
			// All buttons are assumed as tall as the first; for example, 3 buttons of 30 pixels
			// give a height of 90.
			Height = NumChildren * Children[0].Height;
			return objOutlookButton;
		}

		public OutlookButton GetButton(string idButton)
		{
			foreach(Object objChild in Children)
			{
				if(objChild is OutlookButton)
				{
					// Returns the first button whose Value matches, or null if none does.
					if((objChild as OutlookButton).Value == idButton)
					{
						return (objChild as OutlookButton);
					}
				}
			}
			return null;
		}

		public override System.Drawing.Rectangle ClientRectangle
		{
			get
			{
                // Layout uses the parent's client area if there is a parent, otherwise the
                // canvas's.
                if (Parent != null)
                {
                    return Parent.ClientRectangle;
                }
                else if (Canvas != null)
				{ 
					return Canvas.ClientRectangle;
				}
				else
				{
					return base.ClientRectangle;
				}
			}
		}

		public override void OnResize ()
		{
			base.OnResize ();
			int cChildren = NumChildren;
			if(cChildren > 0)
			{
				Rectangle rClient = ClientRectangle;
				int x = rClient.Left;
				int cyButton = Children[0].Height;
				int yBottom = rClient.Bottom;
				// For example, with a client bottom of 400 and three 30-pixel buttons, buttons 2,
				// 1 and 0 land at 370, 340 and 310, and the array spans 310 to 400.
				for(int i=cChildren-1; i>=0; i--)
				{
					Object objChild = Children[i];
					yBottom -= cyButton;
					objChild.SetBounds(x, yBottom, rClient.Width, objChild.Height);
				}
				int yTop = Children[0].Top;
                QuickSetBounds(x, yTop, rClient.Width, Children[cChildren-1].Bottom-yTop);
			}
		}

	}
}
