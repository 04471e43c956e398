/*
 * Sends an HTTP POST to the step's URL, carrying either the step's Param values form-encoded or
 * the job context's current content as text/xml. The response body is added to the context as new
 * content before the base WebStep run. GetPostContent sets the content type as well as building
 * the body, so it runs before the request is sent.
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
	/// Post the last downloaded piece of content to a web page
	/// </summary>
	internal class PostWebPageStep : WebStep
	{
		private bool m_bPostForm;
		private XmlNodeList m_aParams;

		internal PostWebPageStep(System.Xml.XmlNode xmlStep) : base(xmlStep)
		{
			m_bPostForm = xmlStep.GetChildTextBool("PostForm");
			m_aParams = xmlStep.SelectNodes("Param");
		}

		internal override bool Run(JobContext objContext)
		{
			HttpWebRequest objRequest = WebRequest.Create(URL) as HttpWebRequest;
			byte [] aPostContent = GetPostContent(objRequest, objContext);
			objRequest.Method = "POST";
			// The body is fully built before ContentLength is set and the request stream opened,
			// since the length must be known first.
			objRequest.ContentLength = aPostContent.Length;
			SetAuthentication(objRequest);

			using(Stream objStream = objRequest.GetRequestStream())
			{
				objStream.Write(aPostContent, 0, aPostContent.Length);
			}
			HttpWebResponse objResponse = objRequest.GetResponse() as HttpWebResponse;
			// Any status other than 200, even another success code, throws after the response is
			// closed.
			if(objResponse.StatusCode != HttpStatusCode.OK)
			{
				string strMessage = string.Format("POST failed. Received HTTP {0} error code for URL: {1}", objResponse.StatusCode, URL);
				objResponse.Close();
				throw new ApplicationException(strMessage);
			}
			try
			{
				objContext.AddNewContent(GetResponseData(objResponse));
			}
			finally
			{
				objResponse.Close();
			}
			return base.Run(objContext);
		}

		private byte[] GetPostContent(HttpWebRequest objRequest, JobContext objContext)
		{
			if(m_bPostForm)
			{
				// Only values are URL-encoded, not names: a param a with value x&y gives a=x%26y.
				objRequest.ContentType = "application/x-www-form-urlencoded";
				FunctionParamList objParams = new FunctionParamList(m_aParams);
				StringList strList = new StringList();
				foreach(FunctionParam objParam in objParams)
				{
					// Values are form-encoded, so values holding & or = stay one field.
					strList.Add(string.Format("{0}={1}", objParam.Name, WebUtility.UrlEncode(objParam.GetStringValue(objContext))));
				}
				return Encoding.UTF8.GetBytes(strList.Pack("&"));
			}
            else
            {
                objRequest.ContentType = "text/xml";
                object objContent = objContext.Content;
                // Byte content is sent as it is; anything else is sent as UTF-8 text of its
                // string content (XML as its markup).
                if (objContent is byte[]) return objContent as byte[];
                else return Encoding.UTF8.GetBytes(objContext.StringContent);
            }
		}
	}
}
