/*
 * A clickable text strip drawn over a stretched background bitmap and linked to an IExplorable. It
 * is clickable only while that link is non-null.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	public class OutlookButton : Text
	{
		static Bitmap s_imgBackground;
		IExplorable m_objExplorable;

		static OutlookButton()
		{
			s_imgBackground = Resources.OutlookButton;
		}

        public OutlookButton(Control winPane, IExplorable objExplorable)
            : base(winPane)
		{
			// The height is fixed to the bitmap's height.
			Height = s_imgBackground.Height;
			Explorable = objExplorable;
			TextOffset = 5;
		}

		public IExplorable Explorable
		{
			get{return m_objExplorable;}
			set
            {
                m_objExplorable = value;
                Clickable = (value != null);
            }
		}

		public override void DrawSelf (Context objContext)
		{
			// Clipping to the bounds keeps the stretched image, three widths wide and built from
			// the bitmap's first 2 pixel columns, inside the button. The previous clip is restored
			// afterwards.
			Region rSave = objContext.Graphics.Clip;
			objContext.Graphics.SetClip(Bounds);
			objContext.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			objContext.Graphics.DrawImage
				(
					s_imgBackground,
                    new Rectangle(base.Left, base.Top, Width*3, Height), 
					0, 0, 2, s_imgBackground.Height, GraphicsUnit.Pixel
				);
			DrawText(objContext);
			objContext.Graphics.Clip = rSave;
			rSave.Dispose();
		}

	}
}
