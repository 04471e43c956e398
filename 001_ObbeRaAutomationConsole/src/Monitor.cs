/*
 * Tree node for a monitor, shown with image 3. Its copy constructor clones the source element
 * without a parent, then attaches the copy under the document's monitors element and monitors tree
 * node.
 */
using System.Windows.Forms;
using System.Xml;
using ObbeRa.Common.Xml;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	public class Monitor : DispatchObject
	{
		public Monitor(string strName, XmlNode xmlData) : base(strName, xmlData)
		{
			ImageIndex = 3;
			SelectedImageIndex = 3;
		}
		public Monitor(XmlNode xmlData) : base(xmlData)
		{
			ImageIndex = 3;
			SelectedImageIndex = 3;
		}
    public Monitor(Monitor objCopy) : base(objCopy, null)
    {
      ImageIndex = 3;
      SelectedImageIndex = 3;

      DispatchDocument.Instance.MonitorsNode.Xml.AppendChild(this.Xml);
      DispatchDocument.Instance.MonitorsNode.Nodes.Add(this);
    }
	}
}
