using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Base of every editor panel: keeps the edited object, writes the fields back in RetrieveData
	/// and draws its Text as a caption across the top.
	/// </summary>
	public class BaseEditor : UserControl
	{
		#region Members
		protected DispatchObject	m_objData;
		#endregion

		public BaseEditor()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		/// <summary>
		/// The object shown; null is taken (the globals editor has no object).
		/// </summary>
		public virtual DispatchObject Data
		{
			get { return m_objData; }
			set { m_objData = value; }
		}
		#endregion

		/// <summary>
		/// Writes the edited fields back into the object; the base has no fields.
		/// </summary>
		public virtual void RetrieveData()
		{
		}

		#region Caption
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		/// <summary>
		/// Draws Text in bold in the band the editors leave free at the top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font objFont = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, Text, objFont, new Point(4, 4), ForeColor);
			}
		}
		#endregion
	}
}
