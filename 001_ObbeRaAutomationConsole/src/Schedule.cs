/*
 * Tree node for a schedule, shown with image 0. Its copy constructor clones the source element
 * without a parent, then attaches the copy under the document's schedules element and schedules
 * tree node.
 */
using System.Windows.Forms;
using System.Xml;
using ObbeRa.Common.Xml;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	public class Schedule : DispatchObject
	{
		public Schedule(string strName, XmlNode xmlData) : base(strName, xmlData)
		{
			ImageIndex = 0;
			SelectedImageIndex = 0;
		}
		public Schedule(XmlNode xmlData) : base(xmlData)
		{
			ImageIndex = 0;
			SelectedImageIndex = 0;
		}
    public Schedule(Schedule objCopy) : base(objCopy, null)
    {
      ImageIndex = 0;
      SelectedImageIndex = 0;

      DispatchDocument.Instance.SchedulesNode.Xml.AppendChild(this.Xml);
      DispatchDocument.Instance.SchedulesNode.Nodes.Add(this);
    }
	}
}
