/*
 * Describes a GetWebStep that has the same url and form variables plus a PostForm flag, stored as
 * "1" or "0" in the step XML.
 */
using ObbeRa.Common.Xml;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
    public class PostWebStep : GetWebStep
    {
        public PostWebStep(string strName, XmlNode xmlData) : base(strName, xmlData) {}
        public PostWebStep(XmlNode xmlData) : base(xmlData) { }

        public PostWebStep(PostWebStep objCopy, DispatchObject objParent)
            : base(objCopy, objParent) { }
        
        
        public bool PostForm
        {
            get { return GetChildTextBool("PostForm"); }
            set { SetChildText("PostForm", value ? "1" : "0"); }
        }

        /// <summary>
        /// Cloning through this override keeps the copy a PostWebStep instead of a plain
        /// GetWebStep.
        /// </summary>
        public override Step CloneStep(DispatchObject objParent)
        {
            return new PostWebStep(this, objParent);
        }
    }
}
