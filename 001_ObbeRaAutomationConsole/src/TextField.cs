/*
 * Lets a value be given in one of three ways, chosen in a type combo: typed text ("enter"), an
 * input XPath, or a global picked from a list. Three editors overlap at one position, and only the
 * one matching the type is visible. SetData reads the value and its "type" attribute from the XML
 * child named by a key. RetrieveData writes both back and flags the shared document as modified
 * only when something differs. Text reads and writes whichever editor the current type selects, so
 * the type must be chosen before Text is set.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole{
	public partial class TextField : UserControl{
		private bool m_bAllowXPath = true;

		public TextField(){
			InitializeComponent();
			// Built here, not when the control loads: an editor sets its data before it is shown.
			UpdateTypeList();
		}

		public bool Multiline{
			set{
				m_winEnter.Multiline = value;
				m_winEnter.ScrollBars = (value)? ScrollBars.Vertical : ScrollBars.None;
			}
			get{
				return m_winEnter.Multiline;
			}
		}

		public bool AllowXPath{
			set{
				if(value != m_bAllowXPath){
					m_bAllowXPath = value;
					UpdateTypeList();
				}
			}
			get{
				return m_bAllowXPath;
			}
		}

		/// <summary>
		/// Clearing the items drops the current selection; any exception while rebuilding is
		/// ignored.
		/// </summary>
		private void UpdateTypeList(){
			try{
				m_winType.BeginUpdate();
				m_winType.Items.Clear();
				m_winType.Items.Add(new Choice("enter", "Enter"));
				if(AllowXPath){
					m_winType.Items.Add(new Choice("xpath", "Input XPath"));
				}
				m_winType.Items.Add(new Choice("global", "Global"));
				m_winType.EndUpdate();
			}catch{}
		}

		public override string Text{
			set{
				// Any type other than global or xpath, including no selection, uses the typed text
				// box.
				switch(UIHelper.GetSelectedId(m_winType)){
					case "global":
						UIHelper.SelectItem(m_winGlobal, value);
						break;
					case "xpath":
						m_winXPath.Text = value;
						break;
					default:
						m_winEnter.Text = value;
						break;
				}

				// Re-applies the height rule after each value is set.
				m_winGlobal_SizeChanged(null, null);
			}
			get{
				switch(UIHelper.GetSelectedId(m_winType)){
					case "global":
						return UIHelper.GetSelectedId(m_winGlobal);
					case "xpath":
						return m_winXPath.Text.Trim();
				}
				return m_winEnter.Text.Trim();
			}
		}

		private string SelectedType{
			get{
				string strType = UIHelper.GetSelectedId(m_winType);
				// Turns an empty or unknown id into "enter", matching the default branch of Text.
				if(strType != "global" && strType != "xpath"){
					strType = "enter";
				}
				return strType;
			}
		}

		public void SetData(string strKey, DispatchObject objData){
			XmlNode node = objData.Xml.SelectSingleNode(strKey);
			// The global list is refilled on every call, before Text may select from it.
			UIHelper.FillChoiceList(m_winGlobal, DispatchDocument.Instance.GlobalChoices, true);
			if(node != null){
				string strType = cXmlElement.GetAttribute(node, "type");
				string strText = cXmlElement.GetInnerText(node);

				if(strType != "global" && strType != "xpath"){
					strType = "enter";
				}

				UIHelper.SelectItem(m_winType, strType);
				Text = strText;
			}else{
				UIHelper.SelectItem(m_winType, "enter");
				Text = "";
			}
			// Called directly so visibility follows the type even if the selection did not change
			// and no event fired.
			m_winType_SelectedIndexChanged(null, null);
		}

		public void RetrieveData(string strKey, DispatchObject objData){
			string strType = this.SelectedType;
			string strText = this.Text;

			bool bModified = false;
			// Compares before writing, so stored "abc" of type enter against the same in the
			// controls leaves Modified untouched.
			if(cXmlElement.GetChildText(objData.Xml, strKey) != strText){
				bModified = true;
			}

			XmlNode node = cXmlElement.SetChildText(objData.Xml, strKey, strText);

			if(cXmlElement.GetAttribute(node, "type") != strType){
				cXmlElement.SetAttribute(node, "type", strType);
				bModified = true;
			}

			if(bModified){
				DispatchDocument.Instance.Modified = true;
			}
		}

		private void m_winType_SelectedIndexChanged(object sender, EventArgs e){
			string strType = this.SelectedType;
			m_winGlobal.Visible = strType == "global";
			m_winEnter.Visible = strType == "enter";
			m_winXPath.Visible = strType == "xpath";
		}

		private void m_winGlobal_SizeChanged(object sender, EventArgs e){
			// In multiline mode the control is at least as tall as the combo and the text box
			// fills it; otherwise it snaps to the combo's height.
			if(this.Multiline){
				if(this.Height < m_winType.Height){
					this.Height = m_winType.Height;
				}
				m_winEnter.Height = this.Height;
			}else{
				this.Height = m_winType.Height;
			}
		}
	}
}
