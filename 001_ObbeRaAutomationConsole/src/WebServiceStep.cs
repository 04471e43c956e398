/*
 * Describes a step that calls a web service method, with Path pointing at the service description.
 * A WebService object is built from Path on first use and cached until Path changes. The SOAP
 * version, namespace and method choices are read from that object, and ResetParams turns the
 * chosen method's parameters into Param entries.
 */
using System;
using ObbeRa.Common.Xml;
using System.Xml;
using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
    public class WebServiceStep : MethodCallStep
    {
        private WebService m_objWebService = null;

        public WebServiceStep(string strName, XmlNode xmlData) : base(strName, xmlData) { }
        public WebServiceStep(XmlNode xmlData) : base(xmlData) { }
        public WebServiceStep(WebServiceStep objCopy, DispatchObject objParent) : base(objCopy, objParent) { 
            // The copy shares the original's WebService instance instead of loading it again.
            m_objWebService = objCopy.m_objWebService;
        }

        public override Step CloneStep(DispatchObject objParent)
        {
            return new WebServiceStep(this, objParent);
        }

        public string SoapVersion
        {
            get
            {
                // The WebService getter runs inside the try, so an error while building the
                // service also gives an empty string.
                try
                {
                    return (WebService == null) ? "" : m_objWebService.SoapVersion;
                }
                catch
                {
                    return "";
                }
            }
        }

        public string TargetNameSpace
        {
            get
            {
                try
                {
                    return (WebService == null) ? "" : m_objWebService.TargetNameSpace;
                }
                catch
                {
                    return "";
                }

            }
        }

        public WebService WebService
        {
            get
            {
                // With an empty Path this returns null. Otherwise the cached instance is kept
                // until the Path setter clears it.
                if (m_objWebService == null && Path != "")
                {
                    m_objWebService = new WebService(Path);
                }
                return m_objWebService;
            }
        }

        public override string Path
        {
            get { return base.Path; }
            set 
            {
                // The new value is compared with the stored Path before it is replaced, so the
                // cache is dropped only on a real change, and the next access reloads from the new
                // path.
                if (cString.Normalize(value) != Path)
                {
                    m_objWebService = null;
                }
                base.Path = value; 
            }
        }

        

        public ChoiceList Functions
        {
            get
            {
                // Returns null, not an empty list, when no Path is set.
                if (WebService == null) return null;
                return m_objWebService.MethodChoices;
            }
        }

        protected override void ResetParams()
        {
            if (Function != "" && WebService != null)
            {
                // The server reads the SOAP version and namespace from the step, not the WSDL.
                SetChildText("Version", SoapVersion);
                SetChildText("TargetNameSpace", TargetNameSpace);
                // Function is used as the key into the service's method table, and each variable's
                // Type text is copied unchanged into its Param.
                WebServiceMethod objMethod = m_objWebService.Methods[Function];
                WebServiceVariableCollection arrParams = objMethod.Params;
                m_aParams = new FunctionParamList(Xml);
                FunctionParam objParam;
                foreach (WebServiceVariable itmInfo in arrParams)
                {
                    objParam = m_aParams.CreateNew();
                    objParam.Type = itmInfo.Type;
                    objParam.Name = itmInfo.Name;
                }
            }
        }
    }
}
