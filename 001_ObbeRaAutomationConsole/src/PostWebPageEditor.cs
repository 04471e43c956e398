/*
 * Edits a web post step. The Data setter copies the URL, login, password and post mode into the
 * controls, and RetrieveData copies them back. The form-variables grid is shown and bound to the
 * step's Params only in form mode; both radio handlers route through one method that applies this.
 */
using System.Windows.Forms;
using ObbeRa;

namespace ObbeRa.AutomationConsole{
	public partial class PostWebPageEditor : ObbeRa.AutomationConsole.BaseEditor{
		public PostWebPageEditor(){
			InitializeComponent();
			this.Text = Properties.Resources.StepName_postweb;	
		}

		public override DispatchObject Data{
			set{
				base.Data = value;
				PostWebStep step = value as PostWebStep;
				m_winURL.Text = step.Url;
				m_winLogin.Text = step.Login;
				m_winPassword.Text = step.Password;

				// The two buttons get opposite states, so exactly one mode is checked.
				m_btnPostForm.Checked = step.PostForm;
				m_btnPostXml.Checked = !step.PostForm;

				if(m_btnPostForm.Checked){
					m_winFormsVars.ShowTypeColumn = false;
					m_winFormsVars.SetDataSource(step.Params);
				}
				// Called directly so the grid's visibility is applied even when setting Checked
				// raised no change event.
				m_btnPostForm_CheckedChanged(null, null);
			}
		}

		public override void RetrieveData(){
			PostWebStep step = m_objData as PostWebStep;

			step.Url = m_winURL.Text.Trim();
			step.Login = m_winLogin.Text.Trim();
			// The password is kept as typed, not trimmed like the URL and login.
			step.Password = m_winPassword.Text;

			step.PostForm = m_btnPostForm.Checked;
		}

		/// <summary>
		/// Rebinds the grid each time form mode is checked; in XML mode the grid is only hidden.
		/// </summary>
		private void m_btnPostXml_CheckedChanged(object sender, System.EventArgs e){
			m_winFormsVars.Visible = m_btnPostForm.Checked;
			if(m_btnPostForm.Checked){
				m_winFormsVars.ShowTypeColumn = false;
				m_winFormsVars.SetDataSource((m_objData as PostWebStep).Params);
			}
		}

		private void m_btnPostForm_CheckedChanged(object sender, System.EventArgs e){
			m_btnPostXml_CheckedChanged(null, null);
		}
	}
}
