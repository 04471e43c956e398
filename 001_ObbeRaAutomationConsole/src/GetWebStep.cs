/*
 * Describes a step that fetches a URL. It stores the address in the step XML's url element and
 * keeps its form variables as Param children in a WebFormVarList over the same node.
 */
using ObbeRa.Common.Xml;
using System.Xml;

namespace ObbeRa.AutomationConsole
{
    public class GetWebStep : Step
    {
        protected WebFormVarList m_aParams;

        /// <summary>
        /// This constructor leaves m_aParams unset, so Params returns null for steps created this
        /// way.
        /// </summary>
        public GetWebStep(string strName, XmlNode xmlData) : base(strName, xmlData) {}
        public GetWebStep(XmlNode xmlData) : base(xmlData)
        {
            m_aParams = new WebFormVarList(xmlData);
        }

        public GetWebStep(GetWebStep objCopy, DispatchObject objParent)
            : base(objCopy, objParent)
        {
            m_aParams = new WebFormVarList(Xml);
        }

        public virtual string Url
        {
            get { return GetChildText("url"); }
            set { SetChildText("url", value); }
        }

        public WebFormVarList Params
        {
            get { return m_aParams; }
        }

        public override Step CloneStep(DispatchObject objParent)
        {
            return new GetWebStep(this, objParent);
        }
    }
}
