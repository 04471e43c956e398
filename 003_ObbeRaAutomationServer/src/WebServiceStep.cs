/*
 * Calls one SOAP function. A SOAP 1.1 or 1.2 envelope is filled from an embedded template with the
 * step's Param values and POSTed to the Path URL. The text inside the reply's
 * method-name-plus-Result element is added to the job context as new content unless
 * IgnoreReturnValue is set. Errors in sending or reading are passed to
 * Dispatcher.ThrowNewException with the function name and URL.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
	/// <summary>
	/// Call a simple webservice function
	/// </summary>
	internal class WebServiceStep : WebStep
	{
		private bool m_bIgnoreReturnValue;
		private string m_strMethod = "";
		private string m_strVersion = "";
		private string m_strTargetNameSpace = "";
		private XmlNodeList m_aParams;

		internal WebServiceStep(XmlNode xmlStep) : base(xmlStep)
		{
			URL = xmlStep.GetChildText("Path");
			m_strMethod = xmlStep.GetChildText("Function");
			m_strVersion = xmlStep.GetChildText("Version");
			m_strTargetNameSpace = xmlStep.GetChildText("TargetNameSpace");
			m_bIgnoreReturnValue = xmlStep.GetChildTextBool("IgnoreReturnValue");
			m_aParams = xmlStep.SelectNodes("Param");
			// Any Version other than 12, including an empty one, is treated as SOAP 1.1.
			if(m_strVersion != "12") m_strVersion = "11";
		}

		internal override bool Run(JobContext objContext)
		{
			HttpWebRequest objRequest = WebRequest.Create(URL) as HttpWebRequest;
			string strSoap = GetSoap(objContext);
			byte [] aPostContent = Encoding.UTF8.GetBytes(strSoap);
			objRequest.Method = "POST";
			objRequest.ContentLength = aPostContent.Length;
			objRequest.Accept = "text/xml";
			if(m_strVersion == "11")
			{
				objRequest.ContentType = "text/xml; charset=utf-8";
				// SOAP 1.1 sends a SOAPAction made of the namespace with a trailing slash plus the
				// method, so urn:calc and Add give urn:calc/Add; SOAP 1.2 sends none.
				objRequest.Headers.Add("SOAPAction", cString.EnsureEndsWith(m_strTargetNameSpace, "/") + m_strMethod);
			}
			else
			{
				objRequest.ContentType = "application/soap+xml; charset=utf-8";
			}
			SetAuthentication(objRequest);
			string strMessage = "";

			try
			{
				using(Stream objStream = objRequest.GetRequestStream())
				{
					objStream.Write(aPostContent, 0, aPostContent.Length);
					objStream.Flush();
				}
				HttpWebResponse objResponse = objRequest.GetResponse() as HttpWebResponse;
				if(objResponse.StatusCode != HttpStatusCode.OK)
				{
					string strMsg = string.Format("POST failed. Received HTTP {0} error code for URL: {1}", objResponse.StatusCode, URL);
					objResponse.Close();
					throw new ApplicationException(strMsg);
				}

				if(!m_bIgnoreReturnValue)
				{
					strMessage = Encoding.UTF8.GetString(GetResponseData(objResponse));
					//extract return value from the XML:
					int tag = strMessage.IndexOf("<" + m_strMethod + "Result>");
					if(tag != -1)
					{
						tag += ("<" + m_strMethod + "Result>").Length;
						int closetag = strMessage.IndexOf("</" + m_strMethod + "Result>", tag);
						if(closetag != -1)
						{
							strMessage = strMessage.Substring(tag, closetag - tag);
						}
					}
				}
				objResponse.Close();
			}
			catch(Exception ex)
			{
				Dispatcher.ThrowNewException(string.Format("Error in calling webservice function {0} at {1}", m_strMethod, URL), ex);
			}
			if(!m_bIgnoreReturnValue)
			{
				objContext.AddNewContent(strMessage);
			}
			return base.Run(objContext);
		}

		private string GetSoap(JobContext objContext)
		{
			string strResource = m_strVersion == "11" ? "Soap11.xml" : "Soap12.xml";
			string strParams = "";
			FunctionParamList objParams = new FunctionParamList(m_aParams);
			foreach(FunctionParam objParam in objParams)
			{
				// Values are XML-escaped, so < or & in a value stays text.
				strParams += string.Format("<{0}>{1}</{0}>\r\n", objParam.Name, cXMLWriter.Encode(objParam.GetStringValue(objContext)));
			}
			// Every FUNCTIONNAME, TARGETNAMESPACE and PARAMS token in the template is replaced.
			return Resource.GetString(strResource).
				Replace("FUNCTIONNAME", m_strMethod).
				Replace("TARGETNAMESPACE", m_strTargetNameSpace).
				Replace("PARAMS", strParams);
		}
	}
}
