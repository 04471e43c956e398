/*
 * Reads resources embedded in this assembly under the ObbeRa.DrawControls. prefix, as a raw
 * stream, as text or as a parsed XML document. Each helper goes through GetStream, which throws
 * when no resource matches the name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using ObbeRa.Common;

namespace ObbeRa.DrawControls
{
	internal sealed class Resource
	{
		/// <remarks>
		/// A resource may be a image, string, icon, etc
		/// </remarks>
		#region Constructors ====================================================
		/// <summary>
		/// Initializes a new instance of the Resource class
		/// </summary>
		private Resource()
		{
		}
		#endregion
		#region Helpers =========================================================
		internal static Stream GetStream(string idResource)
		{
			Assembly objAssembly = Assembly.GetExecutingAssembly();
			Stream objResourceStream = objAssembly.GetManifestResourceStream("ObbeRa.DrawControls." + idResource);

			if (objResourceStream == null)
				throw new Exception("Resource not found");

			return objResourceStream;
		}

		internal static string GetString(string idResource)
		{
			return Utility.StreamToString(GetStream(idResource));
		}

		internal static XmlDocument GetXml(string idResource)
		{
			var objXml = new XmlDocument();
			// The stream is closed once the document has loaded, and the returned XmlDocument
			// keeps no reference to it.
			using (var objStream = GetStream(idResource))
				objXml.Load(objStream);

			return objXml;
		}

		#endregion
	}

}
