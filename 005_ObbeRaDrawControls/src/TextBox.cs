/*
 * A text box drawn on a canvas that leaves editing to an inner InternalTextBox. Most properties
 * and commands forward to it, and its Escape event is re-raised with this box as the sender.
 * ReadOnly and Enabled are set on both boxes. Single-line boxes take their height from the inner
 * box on resize, and switching to multiline replaces the inner box with a multiline one inside a
 * scroll pane. Drawing runs ControlPaint.DrawTextBox and the base background, then the content,
 * then an optional border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using System.ComponentModel;

namespace ObbeRa.DrawControls
{
	public class TextBox : DrawControl
	{
		public delegate void OnEscapeHandler(TextBox sender, EventArgs e);
		public event OnEscapeHandler OnEscape;

		/// <summary>
		/// Protected so ComboBox can lay out and hide the inner box.
		/// </summary>
		protected InternalTextBox m_winTextBox;
		Color m_clrBorder = SystemColors.ControlDark;

		public TextBox(ObbeRa.Draw.Object winParent) : base(winParent)
		{
			m_winTextBox = new InternalTextBox(this);
			m_winTextBox.OnEscape += new InternalTextBox.OnEscapeHandler(m_winTextBox_OnEscape);
			BackColor = SystemColors.Window;
		}

		void m_winTextBox_OnEscape(InternalTextBox sender, EventArgs e)
		{
			if(OnEscape!=null)
			{
				OnEscape(this, e);
			}
		}


		public override bool ReadOnly
		{
			get{return base.ReadOnly;}
			set
			{
				base.ReadOnly = value;
				m_winTextBox.ReadOnly = value;
			}
		}

		public override bool Enabled
		{
			get{return base.Enabled;}
			set
			{
				base.Enabled = value;
				m_winTextBox.Enabled = value;
			}
		}

		public override Font Font
		{
			get{return m_winTextBox.Font;}
			set{m_winTextBox.Font = value;}
		}

		public Style Style
		{
			get{return m_winTextBox.Style;}
			set{m_winTextBox.Style = value;}
		}

		public int TextMarginX
		{
			get{return m_winTextBox.TextMarginX;}
		}


		public static int GetHeight(Style objStyle)
		{
			// Uses 1.3 times the font height, truncated; for example, a height of 15 gives 19.
			return (int)(objStyle.FontHeight*1.3);
		}

		public virtual string Text
		{
			get{return m_winTextBox.Text;}
			set{m_winTextBox.Text = value;}
		}

		public Color BorderColor
		{
			get{return m_clrBorder;}
			set{m_clrBorder = value;}
		}


		public bool Multiline
		{
			get{return m_winTextBox.Multiline;}
			set
			{
				// Only a switch from single line to multiline acts; setting false later does
				// nothing. The old box is detached, and its style and the escape handler are
				// carried over to the new box.
				if(value && !m_winTextBox.Multiline)
				{
					Style objStyle = m_winTextBox.Style;
					m_winTextBox.Parent = null;
					ScrollPane objScrollPane = new TBScrollPane(this);
					m_winTextBox = new MultiLineInternalTextBox(objScrollPane);
					m_winTextBox.OnEscape += new InternalTextBox.OnEscapeHandler(m_winTextBox_OnEscape);
					m_winTextBox.Style = objStyle;
					objScrollPane.FillToParent = true;
					objScrollPane.OnResize();
				}
			}
		}

		public char PasswordChar
		{
			get{return m_winTextBox.PasswordChar;}
			set{m_winTextBox.PasswordChar = value;}
		}

		public ITextFormatter Formatter
		{
			get{return m_winTextBox.Formatter;}
			set{m_winTextBox.Formatter = value;}
		}

		public int MaxLength
		{
			get{return m_winTextBox.MaxLength;}
			set{m_winTextBox.MaxLength = value;}
		}

		public override bool Focus
		{
			get{return m_winTextBox.Focus;}
			set{m_winTextBox.Focus = value;}
		}

		public int CaretPosition
		{
			get{return m_winTextBox.CaretPosition;}
		}

		public void MoveCaretToChar(int iPosition)
		{
			m_winTextBox.MoveCaretToChar(iPosition);
		}

		public int GetCharIndexFromMouse(int x, int y)
		{
			return m_winTextBox.GetCharIndexFromMouse(x, y);
		}

		public TextSelection Selection
		{
			get{return m_winTextBox.Selection;}
		}

		public void Copy()
		{
			m_winTextBox.Copy();
		}

		public void Paste()
		{
			m_winTextBox.Paste();
		}

		public void Cut()
		{
			m_winTextBox.Cut();
		}

		public void Undo()
		{
			m_winTextBox.Undo();
		}

		public void Redo()
		{
			m_winTextBox.Redo();
		}

		public void SelectAll()
		{
			m_winTextBox.SelectAll();
		}

		public void Delete()
		{
			m_winTextBox.Delete();
		}

		public override void OnResize ()
		{
			if(!Multiline)
			{
                // The inner box's height decides this box's height.
                m_winTextBox.QuickSetBounds(Left, Top, Width, m_winTextBox.Height);
                QuickSetBounds(Left, Top, Width, m_winTextBox.Height);
			}
			base.OnResize ();
		}

		public override void DrawBackground (Context objContext)
		{
			ControlPaint.DrawTextBox(Canvas, objContext.Graphics, Bounds);
			base.DrawBackground (objContext);
		}

		public override void Draw (Context objContext)
		{
			base.Draw (objContext);
			// The border is drawn after the base so it sits on top of the content.
			DrawBorder(objContext);
		}

		protected virtual void DrawBorder(Context objContext)
		{
			// A Transparent border color skips the border.
			if(BorderColor != Color.Transparent)
			{
				objContext.Graphics.DrawRectangle(GetPen(BorderColor), Bounds);
			}
		}
	}
}
