/*
 * Keeps a step's method arguments as Param elements in the step XML. Each one is wrapped by a
 * FunctionParam whose properties read and write its Name, Type, Value and ValueType child
 * elements. FunctionParamList loads the existing Param children when it is built and appends new
 * ones through CreateNew, so the list and the XML match. WebFormVarList adds support for bound
 * grids and marks the document modified when the list changes.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationConsole
{
    public class FunctionParam : XmlObject
    {
        public FunctionParam(XmlNode xmlParam) : base(xmlParam)
        {
            //Older configs may lack the ValueType element; calling ValueType will do any upgrades necessary
            ValueType = ValueType;
        }

        public string Name
        {
            get { return GetChildText("Name"); }
            set { SetChildText("Name", value); }
        }
	
        public string Type
        {
            get { return GetChildText("Type"); }
            set { SetChildText("Type", value); }
        }

        public string Value
        {
            get { return GetChildText("Value"); }
            set { SetChildText("Value", value); }
        }

        public override string ToString()
        {
            if (Name == "") return "<No Name>";
            return Name;
        }

        public string ValueType
        {
            get { return GetChildText("ValueType"); }
            set
            {
                // Any value outside the listed kinds is stored as "Literal", so an empty or
                // unknown value such as "xyz" becomes Literal. The switch compares the normalized
                // text exactly.
                string strValueType = cString.Normalize(value);
                switch (strValueType)
                {
                    case "Input":
                    case "Input XPath":
                    case "Global":
                    case "currentdate":
                    case "currentutcdate":
                    case "filename":
                    case "filedate":
                        break;
                    default:
                        strValueType = "Literal";
                        break;
                }
                SetChildText("ValueType", strValueType);
            }
        }

        /// <summary>
        /// A change made through the XML wrapper flags the open document as modified.
        /// </summary>
        protected override void OnModified()
        {
            DispatchDocument.Instance.Modified = true;
        }


        /// <summary>
        /// Checks only literal values of parameters whose Type is DateTime, compared in lowercase.
        /// Other types and non-literal kinds pass without any check.
        /// </summary>
        public void Validate(string strStepName)
        {
            //Make sure literal dates are valid
            if (ValueType.ToLower() == "literal" && Type.ToLower() == "datetime")
            {
                DateTime dt = DateTime.Now;
                if (!DateTime.TryParse(Value, out dt))
                {
                    throw new Exception(string.Format("The value specified for the '{0}' param in the '{1}' step is not a valid date/time.", Name, strStepName));
                }
            }
        }
    }

    public class FunctionParamList : BindingList<FunctionParam>
    {
        private XmlNode m_xmlData;

        public FunctionParamList(XmlNode xmlList) : base()
        {
            m_xmlData = xmlList;
            XmlNodeList colParams = xmlList.SelectNodes("Param");
            foreach (XmlNode xmlParam in colParams)
            {
                Add(new FunctionParam(xmlParam));
            }
        }
        
        public FunctionParam CreateNew()
        {
            // The new element is appended under the node the list was built from, so it is saved
            // with the step and found again the next time the list is loaded.
            XmlElement xmlParam = m_xmlData.OwnerDocument.CreateElement("Param");
            m_xmlData.AppendChild(xmlParam);
            FunctionParam objNew = new FunctionParam(xmlParam);
            Add(objNew);
            return objNew;
        }

        public void Validate(string strStepName)
        {
            // Throws on the first invalid parameter, so later ones are not checked.
            foreach (FunctionParam objParam in this)
            {
                objParam.Validate(strStepName);
            }
        }
    }

    public class WebFormVarList : FunctionParamList
    {
        public WebFormVarList(XmlNode xmlList) : base(xmlList) { }

		/// <summary>
		/// Routes BindingList.AddNew through CreateNew, so a row added from a bound grid also gets
		/// its own Param element.
		/// </summary>
		protected override object AddNewCore()
		{
			return CreateNew();
		}

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);
            DispatchDocument.Instance.Modified = true;
        }
    }
}
