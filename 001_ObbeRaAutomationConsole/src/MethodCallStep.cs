/*
 * Base for steps that call a method chosen at three levels: Path, then Class, then Function. When
 * a level's setter changes its value, it clears the levels below it. A Function change discards
 * the Param elements and calls the subclass's ResetParams to rebuild them for the new method.
 */
using ObbeRa.Common.Xml;
using System.Xml;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
    public abstract class MethodCallStep : Step
    {
        protected FunctionParamList m_aParams;

        protected abstract void ResetParams();

        public MethodCallStep(string strName, XmlNode xmlData) : base(strName, xmlData) {}
        public MethodCallStep(XmlNode xmlData) : base(xmlData) 
        {
            m_aParams = new FunctionParamList(xmlData);
        }
        public MethodCallStep(MethodCallStep objCopy, DispatchObject objParent)
            : base(objCopy, objParent)
        {
            m_aParams = new FunctionParamList(Xml);
        }

        public virtual string Path
        {
            get { return GetChildText("Path"); }
            set 
            {
                if (SetChildText("Path", value))
                {
                    Class = "";
                    Function = "";
                    // Setting Class can cascade into the Function setter, which sets m_aParams to
                    // null, so the list is cleared here only if it still exists.
                    if (m_aParams != null)
                    {
                        m_aParams.Clear();
                    }
                }
            }
        }

        public virtual string Class
        {
            get { return GetChildText("Class"); }
            set
            {
                if (SetChildText("Class", value))
                {
                    Function = "";
                    if (m_aParams != null)
                    {
                        m_aParams.Clear();
                    }
                }
            }
        }

        public virtual bool IgnoreReturnValue
        {
            get { return GetChildTextBool("IgnoreReturnValue"); }
            set { SetChildText("IgnoreReturnValue", value ? "1" : "0"); }
        }

        public virtual string Function
        {
            get { return GetChildText("Function"); }
            set 
            {
                if (SetChildText("Function", value))
                {
                    // The Param elements are removed before ResetParams runs, so the rebuilt list
                    // does not pick up the old method's arguments. If ResetParams builds nothing,
                    // Params stays null.
                    cXmlElement.RemoveChildren(Xml, "Param");
                    m_aParams = null;
                    ResetParams();
                }
            }
        }

        public override void Validate()
        {
            if (m_aParams != null)
            {
                m_aParams.Validate(ObjectName);
            }
        }

        public FunctionParamList Params
        {
            get { return m_aParams; }
        }
    }
}
