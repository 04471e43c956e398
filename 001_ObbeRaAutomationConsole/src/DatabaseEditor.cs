/*
 * Edits a database connection entry. The Data setter loads the name, the decrypted connection
 * string and the connection type into the controls, and RetrieveData writes them back, encrypting
 * the string and turning the combo index into a type code. The combo's item order must match both
 * the switch in the setter and the types array in RetrieveData. Instance returns the editor
 * created most recently.
 */
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole{
	public partial class DatabaseEditor : BaseEditor{
		/// <summary>
		/// Each constructor call overwrites this, so Instance returns the last editor created.
		/// </summary>
		static private DatabaseEditor s_winInstance;

		public DatabaseEditor(){
			s_winInstance = this;
			InitializeComponent();
			Text = Properties.Resources.EditorName_Database;

			m_winType.Items.Add(new Choice("SQL", "SQL Server"));
			m_winType.Items.Add(new Choice("ORA", "Oracle"));
			m_winType.Items.Add(new Choice("OLE", "OLE DB/ADO.Net"));
			m_winType.Items.Add(new Choice("ODBC", "ODBC"));
			m_winType.SelectedIndex = 0;
		}

		#region Static members
		#region Public
		static internal DatabaseEditor Instance{
			get{ return s_winInstance; }
		}
		#endregion
		#endregion

		public void SelectName(){
			m_winName.Focus();
			m_winName.SelectionStart = 0;
			m_winName.SelectionLength = m_winName.Text.Length;
		}

		public override DispatchObject Data{
			set{
				base.Data = value;
				string strConnType = value.GetChildText("ConnectionType");

				m_winName.Text = value.GetAttribute("name");

				string strCS = value.GetChildText("ConnectionString");
				// An empty connection string stays empty and is not decrypted; if decryption
				// throws, the stored text is shown unchanged.
				try{
					if(strCS != ""){
						strCS = Crypto.Decrypt(strCS);
					}
				}catch{}

				m_winConnectionString.Text = strCS;

				int nType;
				// Maps the stored code to the constructor's item order; "OLE" gives 2, and a
				// missing or unknown code falls back to 0, SQL Server.
				switch(strConnType){
					case "ORA":
						nType = 1;
						break;
					case "OLE":
						nType = 2;
						break;
					case "ODBC":
						nType = 3;
						break;
					default:
						nType = 0;
						break;
				}
				m_winType.SelectedIndex = nType;
			}
		}

		public override void RetrieveData(){
			m_objData.SetAttribute("name", m_winName.Text.Trim());

			string strCS = m_winConnectionString.Text.Trim();
			if(strCS != ""){
				strCS = Crypto.Encrypt(strCS);
			}
			m_objData.SetChildText("ConnectionString", strCS);

			// Indexed by SelectedIndex, so this must keep the constructor's item order; index 3
			// writes "ODBC".
			string[] types = new string[]{"SQL","ORA","OLE","ODBC"};
			m_objData.SetChildText("ConnectionType", types[m_winType.SelectedIndex]);
		}

		private void m_winName_TextChanged(object sender, System.EventArgs e)
		{
			// Renames the object on every keystroke, before RetrieveData runs.
			m_objData.ObjectName = m_winName.Text.Trim();
		}

	}
}
