/*
 * The clickable arrow part of a combo box, constructed with a ComboBox as its parent. It forwards
 * left clicks to the parent's TogglePopup. In editable mode it draws only a combo drop button;
 * otherwise it draws a full push button with a triangle at the right end and paints the parent's
 * selected text itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	public class ComboBoxButton : Object
	{
		bool m_bEditable;
		ControlPainter.State m_eState = ControlPainter.State.Normal;

		static ComboBoxPainter s_objComboBoxPainter;
		static PushButtonPainter s_objPushButtonPainter;

		static ComboBoxButton()
		{
			s_objComboBoxPainter = new ComboBoxPainter();
			s_objPushButtonPainter = new PushButtonPainter();
		}

		public ComboBoxButton(ComboBox winParent) : base(winParent)
		{
			// Clickability is set here only from the parent's ReadOnly at construction; later
			// changes come through ComboBox.ReadOnly.
			if(!winParent.ReadOnly)
			{
				Clickable = true;
			}
		}

		public bool Editable
		{
			get{return m_bEditable;}
			set{m_bEditable = value;}
		}

		public override void OnMouseDown (Control winCanvas, MouseEventArgs e)
		{
			base.OnMouseDown (winCanvas, e);
			if(e.Button == MouseButtons.Left)
			{
				(Parent as ComboBox).TogglePopup();
			}
		}

		public override void DrawBackground (Context objContext)
		{
			Rectangle rButton = Bounds;
			objContext.Graphics.SmoothingMode = SmoothingMode.None;
			if(Editable)
			{
				rButton.Offset(0,1);
				s_objComboBoxPainter.DrawButton(objContext.Graphics, rButton, (Hilited ? ControlPainter.State.Hot : m_eState));
			}
			else
			{
				s_objPushButtonPainter.Draw(objContext.Graphics, Bounds, (Hilited ? ControlPainter.State.Hot : m_eState), true);
				// The arrow sits in a square of side Height at the right edge. For example, with
				// Height 21, the insets are 7 and 9, the square shrinks to 7 by 3, and the
				// triangle reaches one pixel below it, pointing down.
				Rectangle r = new Rectangle(Right-Height, Top, Height, Height);
				int xInset = r.Width/3;
				int yInset = (r.Width - 3) / 2;
				r.Inflate(-xInset, -yInset);
				Point[] pa = new Point[]
					{ new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Left + r.Width / 2, r.Bottom+1) };
				objContext.Graphics.FillPolygon(SystemBrushes.ControlText, pa);
			}
		}

		public override void DrawSelf (Context objContext)
		{
			base.DrawSelf (objContext);
			if(!Editable)
			{
				ComboBox winComboBox = Parent as ComboBox;
				string strText = winComboBox.Text;
				// Nothing is drawn without a selection. The text is shifted by the parent's
				// TextMarginX so it lines up with where editable text would sit.
				if(strText != "")
				{
					Rectangle r = Bounds;
					r.Offset(winComboBox.TextMarginX, 0);
					objContext.Graphics.DrawString(strText, winComboBox.Style.Font, winComboBox.Style.TextBrush, r, Style.LeftTextFormat);
				}
			}
		}
	}
}
