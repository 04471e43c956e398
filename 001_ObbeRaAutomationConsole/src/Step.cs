using System.Xml;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// A job step; actions without a class of their own use it as it is. A step without a name is
	/// labelled with the caption of its action.
	/// </summary>
	public class Step : DispatchObject
	{
		public Step(string strName, XmlNode xmlData) : base(strName, xmlData)
		{
			Init();
		}
		public Step(XmlNode xmlData) : base(xmlData)
		{
			Init();
		}
		public Step(Step objCopy, DispatchObject objParent) : base(objCopy, objParent)
		{
			Init();
		}

		private void Init()
		{
			ImageIndex = 1;
			SelectedImageIndex = 1;
			if (Text == "")
			{
				Text = GetAttribute("name");
			}
			if (Text == "")
			{
				Text = Properties.Resources.ResourceManager.GetString("StepName_" + GetAttribute("action")) ?? GetAttribute("action");
			}
		}

		/// <summary>
		/// Copies the step into objParent (XML and tree); subclasses return their own type.
		/// </summary>
		public virtual Step CloneStep(DispatchObject objParent)
		{
			return new Step(this, objParent);
		}

		/// <summary>
		/// Throws when the step can't run; a plain step has nothing to check.
		/// </summary>
		public virtual void Validate()
		{
		}

		#region Properties
		public string	Login
		{
			get { return GetChildText("login"); }
			set { SetChildText("login", value); }
		}
		/// <summary>
		/// Stored encrypted, as the server decrypts it.
		/// </summary>
		public string	Password
		{
			get { return Crypto.DecryptPassword(GetChildText("password")); }
			set { SetChildText("password", Crypto.Encrypt(value)); }
		}
		#endregion
	}
}
