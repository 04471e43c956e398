using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace ObbeRa.Common.Xsl
{
	/// <summary>
	/// Compiles and runs XSLT held in strings.
	/// </summary>
	public static class Transform
	{
		public static XslCompiledTransform FromString(string strXslt)
		{
			XslCompiledTransform objTransform = new XslCompiledTransform();
			using (XmlReader objReader = XmlReader.Create(new StringReader(strXslt)))
			{
				objTransform.Load(objReader);
			}
			return objTransform;
		}

		public static XPathDocument XPathDocFromString(string strXml)
		{
			return new XPathDocument(new StringReader(strXml));
		}

		public static string Run(XslCompiledTransform objTransform, XPathDocument objDoc)
		{
			return Run(objTransform, objDoc, null);
		}

		/// <summary>
		/// Writes with the stylesheet's own output settings, so an XML declaration names the
		/// encoding the text is later saved in (UTF-8 unless the stylesheet says otherwise).
		/// </summary>
		public static string Run(XslCompiledTransform objTransform, XPathDocument objDoc, XsltArgumentList objArgs)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (XmlWriter objWriter = XmlWriter.Create(ms, objTransform.OutputSettings))
				{
					objTransform.Transform(objDoc, objArgs, objWriter);
				}
				ms.Position = 0;
				using (StreamReader objReader = new StreamReader(ms, objTransform.OutputSettings.Encoding, true))
				{
					return objReader.ReadToEnd();
				}
			}
		}
	}
}
