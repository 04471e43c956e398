/*
 * A push button drawn onto a shared canvas rather than as a native window. It takes the native
 * button's default size, tracks a normal or pressed state from mouse down and up, and paints
 * itself through one painter shared by all instances. Mouse down sets focus and the pressed state,
 * and mouse up returns it to normal. Each change invalidates only the button's bounds, so the
 * canvas repaints just that area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;

namespace ObbeRa.DrawControls
{
	public class Button : DrawControl
	{
		static Size s_szDefault;
		static PushButtonPainter s_objPushButtonPainter;

		static Button()
		{
			// A throwaway native button is created only to read its default size, then disposed.
			Control winButton = new System.Windows.Forms.Button();
			s_szDefault = winButton.Size;
			s_objPushButtonPainter = new PushButtonPainter();
			winButton.Dispose();
		}

		Style m_objStyle = Style.Default;
		string m_strText = "Button";
		ControlPainter.State m_eState = ControlPainter.State.Normal;
		bool m_bEnabled = true;

        public Button(ObbeRa.Draw.Object winParent, string strText)
            : base(winParent)
		{
			Width = s_szDefault.Width;
			Height = s_szDefault.Height;
			m_strText = strText;
			Clickable = true;
		}

		public override bool Enabled
		{
			get{return m_bEnabled;}
			set 
			{ 
				m_bEnabled = value;
				Clickable = value;
				// Disabling while pressed clears focus and resets to Normal, so the button does
				// not stay drawn pressed.
				if(!value)
				{
					Focus = false;
					m_eState = ControlPainter.State.Normal;
				}
				Invalidate();
			}
		}

		public string Text
		{
			get{return m_strText;}
			set{m_strText = value;}
		}

		public Style Style
		{
			get{return m_objStyle;}
			set{m_objStyle = value;}
		}

		public override void OnMouseDown(Control winCanvas, MouseEventArgs e)
		{
			base.OnMouseDown (winCanvas, e);
			if(Enabled)
			{
				Focus = true;
				m_eState = ControlPainter.State.Pressed;
				Invalidate();
			}
		}

		public override void OnMouseUp(Control winCanvas, MouseEventArgs e)
		{
			// The base raises OnClick, which a disabled button must not do.
			if(Enabled)
			{
				base.OnMouseUp (winCanvas, e);
				m_eState = ControlPainter.State.Normal;
				Invalidate();
			}
		}

		public override void DrawBackground (Context objContext)
		{
			// Pressed and disabled states pass through unchanged; otherwise hovering turns the
			// state into Hot. For example, enabled, Normal and Hilited gives Hot, while Pressed
			// and Hilited stays Pressed.
			s_objPushButtonPainter.Draw(objContext.Graphics, Bounds, (m_eState == ControlPainter.State.Pressed || !Hilited || !Enabled) ? m_eState : ControlPainter.State.Hot, Enabled);
		}

		public override void Invalidate ()
		{
			Canvas.Invalidate(Bounds);
		}

		public override void DrawSelf(Context objContext)
		{
			objContext.Graphics.DrawString(Text, m_objStyle.Font, m_objStyle.TextBrush, Bounds, Style.MiddleTextFormat);
		}
	}
}
