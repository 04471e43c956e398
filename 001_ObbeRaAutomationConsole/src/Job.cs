/*
 * Tree node for a job: its child tree nodes are its steps, and its XML element carries the id and
 * name attributes. A job is keyed by its id and displayed by its name.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ObbeRa.Common.Xml;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	public class Job : DispatchObject, IChoice, IDictionaryEntry<string>
	{
		public Job(string strName, XmlNode xmlData) : base(strName, xmlData)
		{
      ImageIndex = 2;
      SelectedImageIndex = 2;
		}
		public Job(XmlNode xmlData) : base(xmlData)
		{
      ImageIndex = 2;
      SelectedImageIndex = 2;
		}
		public Job(Job objCopy, DispatchObject objParent) : base(objCopy, objParent)
		{
      ImageIndex = 2;
      SelectedImageIndex = 2;
		}

	  /// <summary>
	  /// Appends an XML copy under the document's jobs element with a fresh upper-case GUID id, so
	  /// it does not share the source's key; no tree node is created for it.
	  /// </summary>
	  public virtual XmlNode CloneJob()
    {
      XmlNode xmlClone = Xml.Clone();
      DispatchDocument.Instance.JobsNode.Xml.AppendChild(xmlClone);
      cXmlElement.SetAttribute(xmlClone, "id", Guid.NewGuid().ToString().ToUpper());
      return xmlClone;
    }

    public override string ToString()
		{
			return	Caption;
		}

    public int NumSteps { get { return Nodes.Count; } }

    public void Validate()
    {
      if (Nodes.Count == 0)
      {
        throw new Exception("No steps specified for this job!");
      }
      // Every child tree node must be a Step; the foreach cast throws on any other node type.
      foreach (Step stp in Nodes)
      {
        stp.Validate();
      }
    }

		#region Properties
		public string	Id { get { return GetAttribute("id"); } }
		public string	Caption { get { return GetAttribute("name"); } }
		#endregion

    #region IDictionaryEntry Implementation
    /// <summary>
    /// The index is ignored; the key is always the id attribute.
    /// </summary>
    public string Key(int i)
    {
      return Id;
    }
    #endregion
	}
}
