/*
 * Runs XSLT transforms compiled from stylesheets embedded in the assembly and gives the result
 * back as text. CreateNew loads a named stylesheet through Resource and compiles it with
 * EDIXmlResolver, which also serves the stylesheet's imports from embedded resources, matched by
 * file name alone. Run writes the output to a memory stream, rewinds it and reads it back as a
 * string.
 */
using System;
using System.IO;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml;
using System.Net;
using ObbeRa.Common;

namespace ObbeRa.DrawControls
{
	internal class Transform
	{
		#region Constructors ====================================================
		private Transform()
		{
		}
		#endregion

		internal static void Run(XslCompiledTransform objTransform, IXPathNavigable xmlDoc, XsltArgumentList objArgs, TextWriter objWriter)
		{
			objWriter.Write(Run(objTransform, xmlDoc, objArgs));
		}

		internal static string Run(XslCompiledTransform objTransform, IXPathNavigable xmlDoc, XsltArgumentList objArgs)
		{

			var objMemStream = new MemoryStream();
			objTransform.Transform(xmlDoc, objArgs, objMemStream);

			// The transform leaves the position at the end; without rewinding, the read would
			// return empty text.
			objMemStream.Seek(0, SeekOrigin.Begin);

			var strResult = Utility.StreamToString(objMemStream);
			
			// Removes every exact occurrence of this namespace declaration from the result text.
			return strResult.Replace("xmlns:xsi=\"http://www.w3.org/1999/XMLSchema/instance\"", "");
		}

		#region Helpers =========================================================
		internal static XslCompiledTransform CreateNew(string strName)
		{
			XslCompiledTransform objTransform = new XslCompiledTransform();

			// For the name Grid this loads the resource ObbeRa.DrawControls.Xslt.Grid.xslt, and
			// throws if no such resource exists.
			var strXslt = Resource.GetString("Xslt." + strName + ".xslt");

			var objTextReader = new StringReader(strXslt);
			try
			{
				var objDocument = new XPathDocument(objTextReader);
				objTransform.Load(objDocument, XsltSettings.Default, new EDIXmlResolver());
			}
			finally
			{
				objTextReader.Close();
			}
			return objTransform;
		}
		#endregion Helpers
	}

	internal class EDIXmlResolver : XmlResolver
	{
		#region Constructors ====================================================
		internal EDIXmlResolver()
		{
		}

		#endregion

		#region Base Class Overrides ============================================
		/// <summary>
		/// Make the data from the Xsl imports available
		/// to the framework.
		/// </summary>
		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			string strAbsoluteUri = absoluteUri.ToString();

			// Only the text after the last slash is kept, so a URI ending in /common.xslt is
			// looked up as the embedded resource xslt.common.xslt.
			int iLastSlashIndex = strAbsoluteUri.LastIndexOf("/");
			if (iLastSlashIndex != -1)
				strAbsoluteUri = strAbsoluteUri.Substring(iLastSlashIndex+1);

			return Resource.GetStream("xslt." + strAbsoluteUri);
		}

		/// <summary>
		/// .NET XML library requires a value for Credentials,
		/// although it ignores it.  The whole purpose of this
		/// class is so that System.Net.CredentialCache.DefaultCredentials
		/// isn't tried.
		/// </summary>
		public override ICredentials Credentials
		{
			set { ;}
		}
		#endregion
	}
}
