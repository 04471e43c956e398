/*
 * Single input control whose editing widget follows a chosen .NET type: a checkbox for bool, and
 * one shared text box for numbers, characters, dates and strings. Setting Type builds a small
 * Editor object that reconfigures the shared widget and supplies a key filter where needed. The
 * editor converts Value to and from text and checks the text when the box is validated. Only one
 * widget is visible at a time.
 */
using System;
using System.Windows.Forms;
using ObbeRa.WinForms;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	public class MultiTypeEdit : UserControl
	{
		#region [ Editor Instances ]

		/// <summary>
		/// Pairs one hosted widget with the conversion and validation rules for a type.
		/// m_objKeyHandler stays null unless a subclass sets it, and key presses then pass
		/// unfiltered.
		/// </summary>
		abstract class Editor
		{
			Control m_winControl;
			protected IKeyHandler m_objKeyHandler;

			internal Editor(Control winControl)
			{
				m_winControl = winControl;
			}

			internal Control Control { get { return m_winControl; }}
			internal IKeyHandler KeyHandler { get { return m_objKeyHandler; } }
			
			internal abstract object	Value { get; set; }
			internal abstract bool		Validate { get; }
		}

		class BoolEditor : Editor
		{
			private CheckBox m_winCheckBox;

			internal BoolEditor(CheckBox winControl)
				: base(winControl)
			{
				m_winCheckBox = winControl;
			}

			internal override object Value
			{
				// Yields "1" or "0" as a string, the same encoding DispatchObject uses for
				// booleans.
				get { return m_winCheckBox.Checked ? "1" : "0"; }
				set
			 {
				 m_winCheckBox.Checked = Utility.ToBool(value);
			 }
			}

			internal override bool Validate 
			{
				get
				{
					// A checkbox holds no invalid state, so it always validates.
					return true;
				}
			}
		}

		/// <summary>
		/// Base for every editor over the shared text box. Values read back trimmed, and Text
		/// exposes the raw contents that subclasses convert and validate.
		/// </summary>
		class TextEditor : Editor
			, IText
		{
			protected TextBox m_winTextBox;
			internal TextEditor(TextBox winControl)
				: base(winControl)
			{
				m_winTextBox = winControl;
				// Set here and then overwritten by subclasses, so switching Type always resets the
				// shared box's limit; for example int ends at 11 after passing through 1024.
				m_winTextBox.MaxLength = 1024;
			}

			internal override object Value
			{
				get { return m_winTextBox.Text.Trim(); }
				set { m_winTextBox.Text = cString.Normalize(value); }
			}

			internal override bool Validate
			{
				get { return true; }
			}

			public string Text { get { return m_winTextBox.Text; } }
		}
		class CharEditor : TextEditor
		{
			internal CharEditor(TextBox winControl)
				: base(winControl)
			{
				// Overrides the 1024 limit so only one character fits.
				winControl.MaxLength = 1;
			}
		}

		class DateEditor : TextEditor
		{
			internal DateEditor(TextBox winControl)
				: base(winControl)
			{
				// Date and number editors install a key filter through m_objKeyHandler; the text
				// box's KeyPress handler forwards each key to it.
				m_objKeyHandler = new DateTimeKeyFilter(this);
				m_winTextBox.MaxLength = 24;
			}

			internal override object Value
			{
				get { return Utility.ToDateTime(m_winTextBox.Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					DateTime objResult;
					// DateTime.TryParse without a culture uses the current culture, so what
					// validates depends on the machine's regional settings.
					return DateTime.TryParse(Text, out objResult);
				}
			}
		}

		/// <summary>
		/// Groups the numeric editors; it adds no behaviour of its own.
		/// </summary>
		abstract class NumberEditor : TextEditor
		{
			internal NumberEditor(TextBox winControl)
				: base(winControl)
			{
			}
		}
		class ByteEditor : NumberEditor
		{
			internal ByteEditor(TextBox winControl)
				: base(winControl)
			{
				// Unsigned editors pass false for both filter flags, signed integer editors pass
				// true then false, and floating and decimal editors pass true for both.
				// NumberKeyFilter decides what each flag permits.
				m_objKeyHandler = new NumberKeyFilter(this, false, false);
				// Three characters fit the largest byte, 255; the length limit does not stop 256,
				// which Validate rejects.
				m_winTextBox.MaxLength = 3;
			}

			internal override object Value
			{
				get { return Utility.ToByte(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					byte result;
					// TryParse on the raw text accepts surrounding whitespace under its default
					// integer style. It fails on empty or out-of-range text such as 256.
					return byte.TryParse(Text, out result);
				}
			}
		}
		class ShortEditor : NumberEditor
		{
			internal ShortEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, true, false);
				// Six characters fit the longest signed value, -32768.
				m_winTextBox.MaxLength = 6;
			}

			internal override object Value
			{
				get { return Utility.ToShort(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					short result;
					return short.TryParse(Text, out result);
				}
			}
		}
		class UShortEditor : NumberEditor
		{
			internal UShortEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, false, false);
				// Five characters fit 65535.
				m_winTextBox.MaxLength = 5;
			}

			internal override object Value
			{
				get { return Utility.ToUShort(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					ushort result;
					return ushort.TryParse(Text, out result);
				}
			}
		}
		class IntEditor : NumberEditor
		{
			internal IntEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, true, false);
				// Eleven characters fit -2147483648.
				m_winTextBox.MaxLength = 11;
			}

			internal override object Value
			{
				get { return Utility.ToInt(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					int result;
					return int.TryParse(Text, out result);
				}
			}
		}
		class UIntEditor : NumberEditor
		{
			internal UIntEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, false, false);
				// Ten characters fit 4294967295.
				m_winTextBox.MaxLength = 10;
			}

			internal override object Value
			{
				get { return Utility.ToUint(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					uint result;
					return uint.TryParse(Text, out result);
				}
			}
		}
		class LongEditor : NumberEditor
		{
			internal LongEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, true, false);
				// Derived rather than typed: -9223372036854775808 has 20 characters.
				m_winTextBox.MaxLength = long.MinValue.ToString().Length;
			}

			internal override object Value
			{
				get { return Utility.ToLong(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					long result;
					return long.TryParse(Text, out result);
				}
			}
		}
		class ULongEditor : NumberEditor
		{
			internal ULongEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, false, false);
				// Also 20 characters: 18446744073709551615.
				m_winTextBox.MaxLength = ulong.MaxValue.ToString().Length;
			}

			internal override object Value
			{
				get { return Utility.ToULong(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					ulong result;
					return ulong.TryParse(Text, out result);
				}
			}
		}
		class FloatEditor : NumberEditor
		{
			internal FloatEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, true, true);
				m_winTextBox.MaxLength = 32;
			}

			internal override object Value
			{
				get { return Utility.ToFloat(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					float result;
					return float.TryParse(Text, out result);
				}
			}
		}
		class DoubleEditor : NumberEditor
		{
			internal DoubleEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, true, true);
				m_winTextBox.MaxLength = 64;
			}

			internal override object Value
			{
				get { return Utility.ToDouble(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					double result;
					return double.TryParse(Text, out result);
				}
			}
		}
		class DecimalEditor : NumberEditor
		{
			internal DecimalEditor(TextBox winControl)
				: base(winControl)
			{
				m_objKeyHandler = new NumberKeyFilter(this, true, true);
				m_winTextBox.MaxLength = 30;
			}

			internal override object Value
			{
				get { return Utility.ToDecimal(Text); }
				set { m_winTextBox.Text = value.ToString(); }
			}

			internal override bool Validate
			{
				get
				{
					decimal result;
					return decimal.TryParse(Text, out result);
				}
			}
		}
		#endregion

		private System.Windows.Forms.ComboBox m_winComboBox;
		private System.Windows.Forms.TextBox m_winTextBox;
		private System.Windows.Forms.CheckBox m_winCheckBox;
		
		private System.ComponentModel.Container components = null;


		private Type m_objType;
		/// <summary>
		/// The widget currently shown, tracked so the previous one can be hidden when the type
		/// changes.
		/// </summary>
		private Control m_winCurrentControl;
		private Editor m_objEditor;

		#region Code Generateed by the Win Forms Designer

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Stuffs - Dont Modify
		/// <summary>
		/// All three widgets start hidden and stacked at the origin; the Type setter makes one of
		/// them visible.
		/// </summary>
		private void InitializeComponent() {
            this.m_winComboBox = new System.Windows.Forms.ComboBox();
            this.m_winTextBox = new System.Windows.Forms.TextBox();
            this.m_winCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_winComboBox
            // 
            this.m_winComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winComboBox.FormattingEnabled = true;
            this.m_winComboBox.Location = new System.Drawing.Point(0, 0);
            this.m_winComboBox.Name = "m_winComboBox";
            this.m_winComboBox.Size = new System.Drawing.Size(200, 21);
            this.m_winComboBox.TabIndex = 0;
            this.m_winComboBox.Visible = false;
            // 
            // m_winTextBox
            // 
            this.m_winTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winTextBox.Location = new System.Drawing.Point(0, 0);
            this.m_winTextBox.Name = "m_winTextBox";
            this.m_winTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_winTextBox.TabIndex = 2;
            this.m_winTextBox.Visible = false;
            this.m_winTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_winTextBox_KeyPress);
            this.m_winTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_winTextBox_Validating);
            // 
            // m_winCheckBox
            // 
            this.m_winCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_winCheckBox.AutoSize = true;
            this.m_winCheckBox.Location = new System.Drawing.Point(18, 3);
            this.m_winCheckBox.Name = "m_winCheckBox";
            this.m_winCheckBox.Size = new System.Drawing.Size(51, 17);
            this.m_winCheckBox.TabIndex = 3;
            this.m_winCheckBox.Text = "False";
            this.m_winCheckBox.UseVisualStyleBackColor = true;
            this.m_winCheckBox.Visible = false;
            this.m_winCheckBox.CheckedChanged += new System.EventHandler(this.m_winCheckBox_CheckedChanged);
            // 
            // MultiTypeEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_winCheckBox);
            this.Controls.Add(this.m_winTextBox);
            this.Controls.Add(this.m_winComboBox);
            this.Name = "MultiTypeEdit";
            this.Size = new System.Drawing.Size(200, 40);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#endregion

		public MultiTypeEdit()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Shrinks the 40-pixel designer height to the combo box's height so only one row
			// shows.
			this.Height = m_winComboBox.Height;
		}

		/// <summary>
		/// Returns null and ignores writes until Type has been set, since no editor exists before
		/// then.
		/// </summary>
		public object	Value
		{
			get { return m_objEditor == null ? null : m_objEditor.Value; }
			set 
			{
				if (m_objEditor != null)
					m_objEditor.Value = value; 
			}
		}

		private Control CurrentControl
		{
			set
			{
				// The new widget is shown before the old one is hidden. When both are the same it
				// stays visible, and a null value only hides the old one.
				if (value != null)
					value.Visible = true;

				if (m_winCurrentControl != null && m_winCurrentControl != value)
					m_winCurrentControl.Visible = false;
				
				m_winCurrentControl = value;
			}
		}
		
		public new bool Enabled
		{
			get { return m_winTextBox.Enabled; }
			set
			{
				m_winTextBox.Enabled	= value;
				m_winCheckBox.Enabled	= value;
				m_winTextBox.Enabled	= value;
				m_winComboBox.Enabled	= value;
			}
		}

		/// <summary>
		/// Reads the chosen editor directly, so Type must be set before this is used.
		/// </summary>
		public bool IsValid
		{
			get { return m_objEditor.Validate; }
		}

		public Type	Type
		{
			get { return m_objType; }
			set
			{
				if (value != m_objType)
				{
					m_objType = value;

					// Each change builds a new editor over the shared widget. Any type not listed,
					// such as string, falls back to the plain text editor with its 1024-character
					// limit.
					if (value == typeof(bool))
						m_objEditor = new BoolEditor(m_winCheckBox);
					else if (value == typeof(byte))
						m_objEditor = new ByteEditor(m_winTextBox);
					else if (value == typeof(short))
						m_objEditor = new ShortEditor(m_winTextBox);
					else if (value == typeof(ushort))
						m_objEditor = new UShortEditor(m_winTextBox);
					else if (value == typeof(int))
						m_objEditor = new IntEditor(m_winTextBox);
					else if (value == typeof(uint))
						m_objEditor = new UIntEditor(m_winTextBox);
					else if (value == typeof(long))
						m_objEditor = new LongEditor(m_winTextBox);
					else if (value == typeof(ulong))
						m_objEditor = new ULongEditor(m_winTextBox);
					else if (value == typeof(float))
						m_objEditor = new FloatEditor(m_winTextBox);
					else if (value == typeof(double))
						m_objEditor = new DoubleEditor(m_winTextBox);
					else if (value == typeof(decimal))
						m_objEditor = new DecimalEditor(m_winTextBox);
					else if (value == typeof(char))
						m_objEditor = new CharEditor(m_winTextBox);
					else if (value == typeof(DateTime))
						m_objEditor = new DateEditor(m_winTextBox);
					else
						m_objEditor = new TextEditor(m_winTextBox);

					this.CurrentControl = m_objEditor.Control;
				}
			}
		}


		private void m_winCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps the checkbox caption in step with its state, matching the designer's initial
			// "False".
			m_winCheckBox.Text = m_winCheckBox.Checked ? "True" : "False";
		}
		
		private void m_winTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only editors that installed a key filter see key presses; the rest leave them
			// unhandled.
			if (m_objEditor != null && m_objEditor.KeyHandler != null)
				m_objEditor.KeyHandler.OnKeyPress(e);
		}

		private void m_winTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Wired only to the text box. Cancelling keeps focus in the box until the text parses
			// for the current type, and the error shows the trimmed text.
			if (!IsValid)
			{
				MessageBox.Show(string.Format("{0} is not a valid value for the selected parameter.", m_winTextBox.Text.Trim()), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
			}
		}

	}
}
