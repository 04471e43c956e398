/*
 * Lets the user pick an input format and then an output format that the input allows, stored as
 * the "from" and "to" children of the step's data object. The Data setter selects the stored
 * input, rebuilds the output list through the input list's change handler, and then selects the
 * stored output. RetrieveData writes both selected ids back.
 */
using System;
using System.Windows.Forms;

using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a file conversion step: the input format ("from") and the output format ("to")
	/// that the chosen input format offers.
	/// </summary>
	public class FileConversionEditor : BaseEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_winFrom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox m_winTo;

		public FileConversionEditor()
		{
			InitializeComponent();

			Text = Properties.Resources.StepName_convertfile;

			m_winFrom.Items.Add(new Choice("htm", "HTML"));
			m_winFrom.Items.Add(new Choice("csv", "Comma separated (CSV)"));
			m_winFrom.Items.Add(new Choice("tab", "Tab separated"));
			m_winFrom.Items.Add(new Choice("img", "Image"));
		}

		public override DispatchObject Data
		{
			set
			{
				base.Data = value;

				// Stored values are lowered before matching because every choice id is lower case,
				// so "CSV" still selects the csv entry.
				UIHelper.SelectItem(m_winFrom, value.GetChildText("from").ToLower());
				// Called directly so the output list is rebuilt for the loaded input format before
				// the stored output is looked up in it, whether or not the selection above raised
				// the event.
				m_winFrom_SelectedIndexChanged(null, null);
				UIHelper.SelectItem(m_winTo, value.GetChildText("to").ToLower());
			}
		}

		public override void RetrieveData()
		{
			m_objData.SetChildText("from", UIHelper.GetSelectedId(m_winFrom));
			m_objData.SetChildText("to", UIHelper.GetSelectedId(m_winTo));
		}

		/// <summary>
		/// Offers the output formats ConvertFileStep accepts for the chosen input: HTML always
		/// becomes XML, text tables become XML or a spreadsheet, images another image format.
		/// </summary>
		private void m_winFrom_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Read before the list is cleared, because clearing drops the selection.
			string strTo = UIHelper.GetSelectedId(m_winTo);

			m_winTo.BeginUpdate();
			m_winTo.Items.Clear();
			switch (UIHelper.GetSelectedId(m_winFrom))
			{
				case "htm":
					m_winTo.Items.Add(new Choice("xml", "XML"));
					break;
				case "csv":
				case "tab":
					m_winTo.Items.Add(new Choice("xml", "XML"));
					m_winTo.Items.Add(new Choice("xls", "Excel (xls)"));
					m_winTo.Items.Add(new Choice("xlsxml", "Excel XML spreadsheet"));
					m_winTo.Items.Add(new Choice("xlsx", "Excel workbook (xlsx)"));
					break;
				case "img":
					foreach (string strFormat in new string[] { "jpg", "bmp", "tif", "gif", "png", "exif", "wmf", "emf" })
						m_winTo.Items.Add(new Choice(strFormat, strFormat.ToUpper()));
					break;
			}
			m_winTo.EndUpdate();

			// The previous output format stays chosen when the new input format offers it too.
			UIHelper.SelectItem(m_winTo, strTo);
			// Falls back to the first offered format. For example, csv with xlsx chosen, switched
			// to htm, offers only XML, so XML is chosen. With no input chosen the list stays empty
			// and nothing is selected.
			if (m_winTo.SelectedIndex < 0 && m_winTo.Items.Count > 0)
				m_winTo.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// DropDownList style on both combos limits the user to the listed formats.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_winFrom = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_winTo = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Convert From";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winFrom
			// 
			this.m_winFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winFrom.FormattingEnabled = true;
			this.m_winFrom.Location = new System.Drawing.Point(18, 60);
			this.m_winFrom.Name = "m_winFrom";
			this.m_winFrom.Size = new System.Drawing.Size(200, 21);
			this.m_winFrom.TabIndex = 1;
			this.m_winFrom.SelectedIndexChanged += new System.EventHandler(this.m_winFrom_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 87);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(252, 19);
			this.label2.TabIndex = 2;
			this.label2.Text = "Convert To";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_winTo
			// 
			this.m_winTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_winTo.FormattingEnabled = true;
			this.m_winTo.Location = new System.Drawing.Point(18, 108);
			this.m_winTo.Name = "m_winTo";
			this.m_winTo.Size = new System.Drawing.Size(200, 21);
			this.m_winTo.TabIndex = 3;
			// 
			// FileConversionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_winTo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_winFrom);
			this.Controls.Add(this.label1);
			this.Name = "FileConversionEditor";
			this.Size = new System.Drawing.Size(453, 464);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
