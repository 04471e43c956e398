using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;

using ObbeRa.Common;

namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// The methods of a SOAP web service, read from its WSDL: each method's parameters, the
	/// service's target namespace and the SOAP version to call it with ("12" or "11").
	/// </summary>
	public class WebService
	{
		#region Members
		private readonly Dictionary<string, WebServiceMethod> m_aMethods = new Dictionary<string, WebServiceMethod>();
		private readonly ChoiceList m_aMethodChoices = new ChoiceList();
		private readonly string m_strTargetNameSpace = "";
		private readonly string m_strSoapVersion = "11";
		private readonly ServiceDescription m_objDescription;
		#endregion

		/// <summary>
		/// Reads the WSDL at the service URL; "?WSDL" is added to a URL that asks for nothing else
		/// (an .asmx address).
		/// </summary>
		public WebService(string strUrl)
		{
			string strWsdl = strUrl;
			if (strUrl.IndexOf('?') < 0 && !strUrl.ToLower().EndsWith(".wsdl"))
				strWsdl += "?WSDL";

			WebRequest objRequest = WebRequest.Create(strWsdl);
			objRequest.Timeout = 20000;
			using (WebResponse objResponse = objRequest.GetResponse())
			using (Stream objStream = objResponse.GetResponseStream())
			{
				m_objDescription = ServiceDescription.Read(objStream);
			}
			m_strTargetNameSpace = m_objDescription.TargetNamespace;

			// The methods come from the port type of the SOAP binding (the HTTP GET and POST port
			// types list the same methods again); SOAP 1.2 is used when the service offers it.
			PortType objPortType = null;
			foreach (Binding objBinding in m_objDescription.Bindings)
			{
				foreach (object objExtension in objBinding.Extensions)
				{
					if (objExtension is Soap12Binding)
					{
						m_strSoapVersion = "12";
						objPortType = m_objDescription.PortTypes[objBinding.Type.Name];
					}
					else if (objExtension is SoapBinding && objPortType == null)
					{
						objPortType = m_objDescription.PortTypes[objBinding.Type.Name];
					}
				}
			}
			if (objPortType == null && m_objDescription.PortTypes.Count > 0)
				objPortType = m_objDescription.PortTypes[0];

			if (objPortType != null)
			{
				foreach (Operation objOperation in objPortType.Operations)
				{
					if (!m_aMethods.ContainsKey(objOperation.Name))
					{
						m_aMethods.Add(objOperation.Name, ReadMethod(objOperation));
						m_aMethodChoices.Add(objOperation.Name, objOperation.Name);
					}
				}
			}
		}

		#region Properties
		public string SoapVersion
		{
			get { return m_strSoapVersion; }
		}

		public string TargetNameSpace
		{
			get { return m_strTargetNameSpace; }
		}

		public ChoiceList MethodChoices
		{
			get { return m_aMethodChoices; }
		}

		public Dictionary<string, WebServiceMethod> Methods
		{
			get { return m_aMethods; }
		}
		#endregion

		#region WSDL
		/// <summary>
		/// The parameters are the parts of the input message; a document/literal part names an
		/// element whose sequence holds the parameters.
		/// </summary>
		private WebServiceMethod ReadMethod(Operation objOperation)
		{
			WebServiceMethod objMethod = new WebServiceMethod(objOperation.Name);
			OperationMessage objInput = objOperation.Messages.Input;
			Message objMessage = (objInput == null) ? null : m_objDescription.Messages[objInput.Message.Name];
			if (objMessage == null)
				return objMethod;

			foreach (MessagePart objPart in objMessage.Parts)
			{
				if (objPart.Element.IsEmpty)
				{
					objMethod.Params.Add(new WebServiceVariable(objPart.Name, objPart.Type.Name));
					continue;
				}

				XmlSchemaElement objElement = FindSchemaItem(objPart.Element.Name) as XmlSchemaElement;
				XmlSchemaComplexType objType = null;
				if (objElement != null)
				{
					objType = objElement.SchemaType as XmlSchemaComplexType;
					if (objType == null && !objElement.SchemaTypeName.IsEmpty)
						objType = FindSchemaItem(objElement.SchemaTypeName.Name) as XmlSchemaComplexType;
				}
				XmlSchemaSequence objSequence = (objType == null) ? null : objType.Particle as XmlSchemaSequence;
				if (objSequence == null)
					continue;

				foreach (XmlSchemaObject objItem in objSequence.Items)
				{
					XmlSchemaElement objParam = objItem as XmlSchemaElement;
					if (objParam != null)
						objMethod.Params.Add(new WebServiceVariable(objParam.Name, objParam.SchemaTypeName.Name));
				}
			}
			return objMethod;
		}

		/// <summary>
		/// A top-level element or complex type of the WSDL's schemas, by name.
		/// </summary>
		private XmlSchemaObject FindSchemaItem(string strName)
		{
			foreach (XmlSchema objSchema in m_objDescription.Types.Schemas)
			{
				foreach (XmlSchemaObject objItem in objSchema.Items)
				{
					if ((objItem is XmlSchemaElement && (objItem as XmlSchemaElement).Name == strName)
						|| (objItem is XmlSchemaComplexType && (objItem as XmlSchemaComplexType).Name == strName))
						return objItem;
				}
			}
			return null;
		}
		#endregion
	}
}
