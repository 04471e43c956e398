/*
 * A combo box built on the drawn text box that keeps a list of choices and a selected index. It
 * shows its drop-down through one popup shared by every combo box. A left click on the box or its
 * button toggles that popup, and the popup writes the picked row back through SelectedIndex. When
 * Editable, the inner text box and a narrow button sit side by side; otherwise the button covers
 * the whole box and draws the selected caption itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
	public class ComboBox : TextBox
	{
		ComboBoxButton m_winButton;

        ChoiceList m_aChoices = new ChoiceList();
		int m_iSelectedIndex = -1;

		/// <summary>
		/// Static, so one popup serves all combo boxes; ShowPopup re-applies this box's choices and
		/// any styles it has set before each show.
		/// </summary>
		static ComboBoxPopup s_winPopup;

		Style m_objPopupStyle;
		Style m_objPopupHoverStyle;

		public ComboBox(Object winParent)
            : base(winParent)
		{
			m_winButton = new ComboBoxButton(this);
		}


		public virtual ChoiceList Choices
		{
			get{return m_aChoices;}
			set{m_aChoices = value;}
		}

		public bool Editable
		{
			get{return m_winButton.Editable;}
			set{m_winButton.Editable = value;}
		}

		public Style PopupStyle
		{
			get{return m_objPopupStyle;}
			set{m_objPopupStyle = value;}
		}


		public Style PopupHoverStyle
		{
			get{return m_objPopupHoverStyle;}
			set{m_objPopupHoverStyle = value;}
		}

		public override bool ReadOnly
		{
			get{return base.ReadOnly;}
			set
			{
				base.ReadOnly = value;
				if(m_winButton != null)
				{
					// A read-only box leaves its button unclickable.
					m_winButton.Clickable = !value;
				}
			}
		}

		public virtual int SelectedIndex
		{
			get{return m_iSelectedIndex;}
			set
			{
				if(m_iSelectedIndex != value)
				{
					m_iSelectedIndex = value;
					Invalidate();
				}
			}
		}

		public override void OnMouseDown (Control winCanvas, MouseEventArgs e)
		{
			base.OnMouseDown (winCanvas, e);
			if(e.Button == MouseButtons.Left)
			{
				TogglePopup();
			}
		}

		internal void TogglePopup()
		{
			// If the shared popup is open, whichever combo box opened it, a click closes it
			// instead of reopening it.
			if(s_winPopup != null && s_winPopup.Visible)
			{
				ComboBoxPopup.HideAll();
			}
			else
			{
				ShowPopup();
			}
		}

		internal void ShowPopup()
		{
			// Read-only boxes never open the popup.
			if(ReadOnly)
			{
				return;
			}
			if(s_winPopup == null)
			{
				s_winPopup = new ComboBoxPopup();
			}
			if(m_objPopupStyle != null)
			{
				s_winPopup.Style = m_objPopupStyle;
			}
			if(m_objPopupHoverStyle != null)
			{
				s_winPopup.HoverStyle = m_objPopupHoverStyle;
			}
			s_winPopup.Choices = Choices;
			s_winPopup.Show(this);
		}

		public virtual string SelectedItem
		{
			// A null list or an out-of-range index, including the default -1, yields "" rather
			// than throwing.
			get{return (m_aChoices != null && m_iSelectedIndex >= 0 && m_iSelectedIndex < m_aChoices.Count) ? m_aChoices.GetByIndex(m_iSelectedIndex).Id : "";}
			set
			{
				// Choices are matched by Id and the first match wins; with no match the current
				// selection is left unchanged.
				if(m_aChoices != null)
				{
					int i=0;
					foreach(Choice objChoice in m_aChoices)
					{
						if(objChoice.Id == value)
						{
							SelectedIndex = i;
							return;
						}
						i++;
					}
				}
			}
		}


		public override string Text
		{
			// Text shows the selected choice's Caption, not its Id, and is "" when nothing is
			// selected.
			get{return (m_aChoices != null && m_iSelectedIndex >= 0 && m_iSelectedIndex < m_aChoices.Count) ? m_aChoices.GetByIndex(m_iSelectedIndex).Caption : "";}
		}

		public override void OnResize ()
		{
			ResizeToParent();

			if(Editable)
			{
				// The button is three quarters as wide as the box is tall; for example, a height
				// of 20 gives a 15-pixel button, and the text box gets Width minus 15.
				int cxButton = Height*3/4;
				m_winTextBox.Visible = true;
                m_winTextBox.QuickSetBounds(Left, Top, Width-cxButton, m_winTextBox.Height);
                m_winButton.QuickSetBounds(Right - cxButton, Top, cxButton, Height);
                // The box's own height follows the inner text box's height.
                QuickSetBounds(Left, Top, Width, m_winTextBox.Height);
			}
			else
			{
				m_winTextBox.Visible = false;
				m_winButton.QuickSetBounds(Left, Top, Width, m_winTextBox.Height);
                QuickSetBounds(Left, Top, Width, m_winTextBox.Height);
			}
			ResizeChildren();
		}

		public virtual Object CreatePopupControl(Control winCanvas)
		{
			return new ComboBoxGrid(winCanvas);
		}

		public override void DrawBackground (Context objContext)
		{
			if(Editable)
			{
				base.DrawBackground (objContext);
			}
		}

		protected override void DrawBorder (Context objContext)
		{
			if(Editable)
			{
				base.DrawBorder (objContext);
			}
		}
	}
}
