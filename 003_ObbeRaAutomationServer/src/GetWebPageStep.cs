/*
 * Fetches a web page as a job step. WebStep reads the URL, login and password from the step XML
 * and provides helpers to set credentials on a request and to read a response body fully into
 * bytes. GetWebPageStep appends its Param values to the URL as a query string, sends a GET,
 * requires HTTP 200, and adds the body as new job content before continuing with the base step.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Common.Logging;

namespace ObbeRa.AutomationServer
{
	abstract internal class WebStep : Step
	{
		private string m_strURL = "";
		private string m_strLogin = "";
		private string m_strPassword = "";

		internal WebStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_strURL = Common.Xml.cXmlElement.GetChildText(xmlStep, "url");
			m_strLogin = Common.Xml.cXmlElement.GetChildText(xmlStep, "login");
			// The stored password is the value returned by Crypto.DecryptPassword, not the text in
			// the XML.
			m_strPassword = Crypto.DecryptPassword( Common.Xml.cXmlElement.GetChildText( xmlStep, "password" ) );
		}

		internal string URL
		{
			get { return m_strURL; }
			// URL has a setter, so it can be changed after the constructor reads it.
			set { m_strURL = value; }
		}

		internal string Login
		{
			get { return m_strLogin; }
		}

		internal string Password
		{
			get { return m_strPassword; }
		}

		protected internal void SetAuthentication(HttpWebRequest objRequest)
		{
			// With an empty login, the request uses the credentials of the account running the
			// process; otherwise it uses the configured login and password.
			if (Login == "")
			{
				objRequest.UseDefaultCredentials = true;
			}
			else
			{
				objRequest.Credentials = new NetworkCredential(Login, Password);
			}   
		}

		protected internal byte[] GetResponseData(HttpWebResponse objResponse)
		{
			Stream responseStream = objResponse.GetResponseStream();

			try
			{
				// The whole body is buffered in memory before returning.
				using(MemoryStream ms = Utility.StreamToStream(responseStream))
				{
					return ms.ToArray();
				}
			}
			finally
			{
				// The stream is closed in finally even when copying throws.
				responseStream.Close();
			}
		}
	}

	internal class GetWebPageStep : WebStep
	{
		private XmlNodeList m_aParams;
		internal GetWebPageStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_aParams = xmlStep.SelectNodes("Param");
		}
		internal override bool Run(JobContext objContext)
		{
			string strUrl = GetUrl(objContext);
			HttpWebRequest objRequest = WebRequest.Create(strUrl) as HttpWebRequest;
			objRequest.Method = "GET";
			SetAuthentication( objRequest );
			HttpWebResponse oResponse = objRequest.GetResponse() as HttpWebResponse;

			// Any status other than 200 is rejected, and the response is closed before throwing.
			if(oResponse.StatusCode != HttpStatusCode.OK) 
			{
				string strMsg = string.Format("GET failed. Received HTTP {0} error code for URL: {1}",oResponse.StatusCode,strUrl);
				oResponse.Close();
				throw new ApplicationException(strMsg);
			}

			try
			{
				objContext.AddNewContent( GetResponseData( oResponse ) );
			}
			finally
			{
				// The response is closed whether or not adding the content succeeds.
				oResponse.Close();
			}
			

			return base.Run(objContext);
		}

		private string GetUrl(JobContext objContext)
		{
			string strUrl = URL;
			FunctionParamList aParams = new FunctionParamList(m_aParams);

			StringList aArgs = new StringList();
			if(aParams.Count==0)
			{
				// With no params the URL is used exactly as configured.
				return strUrl;
			}
			// A URL ending in a question mark already has its separator; otherwise an ampersand is
			// added if a query exists, or a question mark if not.
			if( strUrl.EndsWith("?") == false )
			{
				if(strUrl.Contains("?")==false)
				{
					strUrl = Common.cString.EnsureEndsWith( strUrl, "?" );
				}
				else
				{
					strUrl = Common.cString.EnsureEndsWith( strUrl, "&" );
				}
			}
			foreach(FunctionParam objParam in aParams)
			{
				// Values are URL-encoded, so reserved characters stay part of their value.
				aArgs.Add( String.Format("{0}={1}", objParam.Name,Uri.EscapeDataString( objParam.GetStringValue( objContext ) )) );
			}

			// Param names are inserted as written; only the values are escaped.
			return strUrl + aArgs.Pack("&");
		}
	}
}
