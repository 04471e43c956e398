using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ObbeRa.AutomationConsole;

namespace ObbeRa.Tests.AutomationConsole
{
	/// <summary>
	/// A shown MainScreen beside a config file in a folder of its own, and the helpers that drive
	/// the console as a user does: its menu and toolbar handlers, the tree and the editors, with
	/// modal dialogs answered by a timer. The registry values the console writes are put back.
	/// </summary>
	public abstract class ConsoleTestBase : IDisposable
	{
		protected readonly string m_strDir = Path.Combine(Path.GetTempPath(), "obbera-console-" + Guid.NewGuid().ToString("N"));
		protected readonly string m_strFile;
		protected readonly MainScreen m_winScreen;
		private readonly string[] m_aRegistry = { "Last Document Opened", "Last Document Path" };
		private readonly string[] m_aRegistryWas;

		protected ConsoleTestBase(string strConfig)
		{
			m_aRegistryWas = m_aRegistry.Select(UIHelper.GetRegistryValue).ToArray();
			Directory.CreateDirectory(m_strDir);
			m_strFile = Path.Combine(m_strDir, "Automation.config");
			File.WriteAllText(m_strFile, strConfig);
			m_winScreen = new MainScreen();
			m_winScreen.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			m_winScreen.Dispose();
			for (int i = 0; i < m_aRegistry.Length; i++)
				UIHelper.SetRegistryValue(m_aRegistry[i], m_aRegistryWas[i]);
			Directory.Delete(m_strDir, true);
		}

		#region Helpers
		protected static object Field(object obj, string strName)
		{
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return f.GetValue(obj);
			}
			throw new MissingFieldException(strName);
		}

		protected static object Call(object obj, string strName, params object[] aArgs)
		{
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, aArgs.Select(a => a.GetType()).ToArray(), null);
				if (m != null)
					return m.Invoke(obj, aArgs);
			}
			throw new MissingMethodException(strName);
		}

		/// <summary>
		/// Clicks a menu item or button of the screen or an editor: runs the handler the designer
		/// wired to it.
		/// </summary>
		protected static void Click(object objOwner, string strHandler)
		{
			for (Type t = objOwner.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (m != null)
				{
					m.Invoke(objOwner, new object[] { null, EventArgs.Empty });
					Application.DoEvents();
					return;
				}
			}
			throw new MissingMethodException(strHandler);
		}

		protected void Click(string strHandler) { Click(m_winScreen, strHandler); }

		protected DispatchDocument Document { get { return (DispatchDocument)Field(m_winScreen, "m_objDocument"); } }
		protected TreeView Tree { get { return (TreeView)Field(m_winScreen, "m_winTreeView"); } }

		protected void Select(TreeNode objNode) { Tree.SelectedNode = objNode; Application.DoEvents(); }

		protected TreeNode Node(string strPath)
		{
			TreeNodeCollection aNodes = Tree.Nodes;
			TreeNode objNode = null;
			foreach (string strText in strPath.Split('/'))
			{
				objNode = aNodes.Cast<TreeNode>().First(n => n.Text == strText);
				aNodes = objNode.Nodes;
			}
			return objNode;
		}

		/// <summary>
		/// Runs fnAction while a timer answers each modal dialog with dlgResult; returns the texts
		/// each dialog held.
		/// </summary>
		protected static List<string> Answer(DialogResult dlgResult, Action fnAction)
		{
			List<string> aTexts = new List<string>();
			List<Form> aSeen = new List<Form>();
			using (Timer objTimer = new Timer { Interval = 50 })
			{
				objTimer.Tick += delegate
				{
					foreach (Form winForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired && !aSeen.Contains(f)).ToList())
					{
						aSeen.Add(winForm);
						IEnumerable<string> aStrings = winForm.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
							.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(winForm));
						aTexts.Add(winForm.GetType().Name + "|" + winForm.Text + "|" + string.Join("|", aStrings.Concat(winForm.Controls.Cast<Control>().Select(c => c.Text))));
						winForm.DialogResult = dlgResult;
					}
				};
				objTimer.Start();
				fnAction();
			}
			return aTexts;
		}

		protected XmlDocument Saved()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(m_strFile);
			return xmlDoc;
		}

		protected void OpenSample()
		{
			Call(m_winScreen, "OpenFile", m_strFile);
			Application.DoEvents();
		}
		#endregion
	}
}
