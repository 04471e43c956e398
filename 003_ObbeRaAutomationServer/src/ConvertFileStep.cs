/*
 * Converts the job's current content between formats chosen by the step's lowercased "from" and
 * "to" settings: HTML to XML, comma- or tab-separated text to an XML grid that may go through an
 * embedded XSLT, and images between GDI+ encodings. Run checks the pair in InternalRun and sends
 * the content to one converter, which hands its result to the context with AddNewContent before
 * base.Run continues the job. Image failures that look like memory exhaustion surface as
 * OutOfMemoryException, so Run can retry them after a short pause.
 */
using System;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Drawing.Imaging;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using ObbeRa.Common.Xsl;

namespace ObbeRa.AutomationServer
{
	internal class ConvertFileStep : Step
	{
		private string m_strTo = "";
		private string m_strFrom = "";

		internal ConvertFileStep(XmlNode xmlStep) : base(xmlStep)
		{
			// Both settings are lowercased once here, so the format switches below match
			// regardless of the case used in the step's XML.
			m_strTo = cXmlElement.GetChildText(xmlStep, "to").ToLower();
			m_strFrom = cXmlElement.GetChildText(xmlStep, "from").ToLower();
		}

		internal string To
		{
			get 
			{ 
				return m_strTo; 
			}
		}
		internal string From
		{
			get 
			{ 
				return m_strFrom; 
			}
		}
		internal override bool Run(JobContext objContext)
		{
			object vContent = objContext.Content;
			// With no content there is nothing to convert, and the job moves straight on.
			if (vContent == null)
				return base.Run(objContext);		// no input


			int nCount = 0;
			while (true)
			{
				try
				{
					InternalRun(objContext);
					return base.Run (objContext);
				}
				catch (OutOfMemoryException)
				{
					// The counter rises on each OutOfMemoryException, so the tenth failure is
					// rethrown. That allows at most ten attempts with 100 ms pauses between them,
					// cut short once the running thread has been stopped.
					if (++nCount >= 10)
						throw;
					if (objContext.RunningThread.Stopped)
						throw;
					System.Threading.Thread.Sleep(100);
					continue;
				}
				catch (Exception)
				{
					throw;
				}
			}
		}
		
		private void InternalRun(JobContext objContext)
		{
			// The destination is checked before any work, so an unsupported pair fails with a
			// clear message instead of half converting.
			switch (From)
			{
				case "htm":
					ConvertHtml(objContext);
					break;
				case "csv":
				case "tab":
					{
						switch (To)
						{
							case "xml":
							case "xls":
							case "xlsxml":
							case "xlsx":
								break;
							default:
								throw new Exception("Invalid destination format");
						}
						ConvertText(objContext); 
						break;
					}
				case "img":
					{
						switch (To)
						{
							case "jpg":
							case "bmp":
							case "tif":
							case "gif":
							case "png": 
							case "exif": 
							case "wmf": 
							case "emf": 
								break;
							default:
								throw new Exception("Invalid destination format"); 
						}
						ConvertImage(objContext);
						break;
					}
				default:
					throw new Exception("Invalid source format");
			}
		}

		private void ConvertHtml(JobContext objContext)
		{
			HtmlToXml htx = new HtmlToXml();
			objContext.AddNewContent(htx.Process(objContext.StringContent));
		}
		
		private void ConvertText(JobContext objContext)
		{
			// read input and dump to xml document
			XmlDocument docConverted = ConvertToXml(objContext);
			
			// transform xml document as indicated
			switch (To)
			{
				case "xls":
					break;
				case "xlsxml":
					objContext.AddNewContent(TransformDoc(docConverted, "ConvertTo_xlsxml"));
					break;
				case "xlsx":
					objContext.AddNewContent(TransformDoc(docConverted, "ConvertTo_" + To ));
					break;
				case "xml":
				default:
					objContext.AddNewContent(docConverted);
					break;
			}
		}

		private string TransformDoc(XmlDocument xmlConverted, string strXslt)
		{
			// The stylesheet name is the given stem plus ".xslt", for example ConvertTo_xlsx.xslt,
			// read from the assembly's embedded resources.
			var objTransform = Transform.FromString(Resource.GetString(strXslt + ".xslt"));
			var docConverted = Transform.XPathDocFromString(xmlConverted.OuterXml);
			try
			{
				return Transform.Run(objTransform, docConverted);
			}
			catch (Exception ex)
			{
				Dispatcher.ThrowNewException("Unable to transform input file!", ex);
				return "";
			}
		}
		private XmlDocument ConvertToXml(JobContext objContext)
		{
			// Every line-break form (CRLF, lone CR and lone LF) is first replaced by one marker
			// string, so a single split yields the lines whatever ending the input uses.
			string strContent = objContext.StringContent.Replace("\r\n", "(*k)@$_=~#/+*-?:").Replace("\r", "(*k)@$_=~#/+*-?:").Replace("\n", "(*k)@$_=~#/+*-?:");
			var aLines = new StringList(strContent, "(*k)@$_=~#/+*-?:", true);
			string strSplit = From == "csv" ? "," : "\t";
			// Tab fields are trimmed of spaces only, so the tab of a following empty field stays.
			char[] aTrim = From == "csv" ? null : new char[] { ' ' };

			cXMLWriter xmlNew = new cXMLWriter();
			xmlNew.WriteStartDocument();
			xmlNew.WriteStartElement("Document");

			// Each input line becomes a Line element with one Item per field. A field that opens
			// with a double quote runs to the next quote, delimiters inside it included, and an
			// unclosed quote takes the rest of the line. For example, the CSV line "a,b",c leaves
			// ",c" after the quoted part, drops the comma, and gives the items a,b and c. A
			// trailing delimiter adds no empty item.
			foreach (string strLine in aLines)
			{
				string strRest = strLine;
				xmlNew.WriteStartElement("Line");
				while (strRest.Length > 0)
				{
					string strItem = "";
					if (strRest.StartsWith("\""))
					{
						int nEndQuote = strRest.IndexOf("\"", 1);
						if (nEndQuote != -1)
						{
							strItem = strRest.Substring(1, nEndQuote-1);
							// For CSV, Trim(null) removes all leading and trailing white space
							// before the delimiter check.
							strRest = strRest.Substring(nEndQuote+1).Trim(aTrim);
							if (strRest.StartsWith(strSplit))
								strRest = strRest.Substring(strSplit.Length);
						}
						else
						{
							strItem = strRest.Substring(1);
							strRest = "";
						}
					}
					else
					{
						int nDelim = strRest.IndexOf(strSplit);
						if (nDelim != -1)
						{
							strItem = strRest.Substring(0, nDelim);
							strRest = strRest.Substring(nDelim+strSplit.Length).Trim(aTrim);
						}
						else
						{
							strItem = strRest;
							strRest = "";
						}
					}
					xmlNew.WriteElementString("Item", strItem, true);
				}
				xmlNew.WriteEndElement();
			}
			xmlNew.WriteEndElement();
			xmlNew.WriteEndDocument();
			return xmlNew.Xml;
		}

		/// <summary>
		/// An Image made by Image.FromStream needs its stream open for its whole life, so the image
		/// is disposed here, inside the caller's using block, before the stream closes.
		/// </summary>
		private void ConvertImageStream(JobContext objContext, Stream objStream)
		{
			long nLen = 0;
			try
			{
				Image img = null;
				try
				{
					// Memory pressure is reported as the stream length. If Length cannot be read,
					// nLen stays zero and the finally block removes nothing, which keeps the add
					// and the remove paired.
					GC.AddMemoryPressure(nLen = objStream.Length);
				}
				catch
				{
				}
				try
				{
					img = Image.FromStream(objStream);
				}
				catch (OutOfMemoryException ex)
				{
					// Memory failures pass on unwrapped so that Run's retry loop sees them; any
					// other decode failure is reported as an invalid image.
					throw ex;
				}
				catch (Exception ex)
				{
					Dispatcher.ThrowNewException("The input file is not a valid image format!", ex);
				}
				try
				{
					ReallyConvertImage(objContext, img);
				}
				finally
				{
					img.Dispose();
				}
			}
			finally
			{
				if (nLen > 0)
					GC.RemoveMemoryPressure(nLen);
			}
		}
		private void ConvertImage(JobContext objContext)
		{
			// File content is opened straight from disk with read sharing.
			if (objContext.Content is FileSpec)
			{
				ConvertImageFile(objContext, objContext.Content as FileSpec);
				return;
			}

			using (Stream objStream = objContext.GetStreamContent(false))
			{
				ConvertImageStream(objContext, objStream);
			}
		}

		private void ConvertImageFile(JobContext objContext, FileSpec objFileSpec)
		{
			try
			{
				using (FileStream fstm = new FileStream(objFileSpec.FullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					ConvertImageStream(objContext, fstm);
				}
			}
			catch (FileNotFoundException ex)
			{
				throw ex;
			}
		}
		
		private void ReallyConvertImage(JobContext objContext, Image imgSource)
		{
			ImageFormat objNewFormat;
			switch (To)
			{
				case "jpg":
					objNewFormat = ImageFormat.Jpeg;
					break;
				case "bmp":
					objNewFormat = ImageFormat.Bmp;
					break;
				case "tif":
					objNewFormat = ImageFormat.Tiff;
					break;
				case "gif":
					objNewFormat = ImageFormat.Gif;
					break;
				case "png": 
					objNewFormat = ImageFormat.Png;
					break;
				default:
					return;
			}
			// When the source is already in the target encoding, no new content is added, and the
			// original stays the job's content.
			if (imgSource.RawFormat.Guid != objNewFormat.Guid)
			{
				MemoryStream objStream = new MemoryStream();
				try
				{
					try
					{
						imgSource.Save(objStream, objNewFormat);
					}
					catch (Exception ex)
					{
						// The GDI+ "generic error" raised by Save is turned into
						// OutOfMemoryException, so Run retries it like a memory failure.
						if (ex.Message.ToLower().Contains("generic error occurred in gdi"))
							throw new OutOfMemoryException();
						throw;
					}
					objStream.Position = 0;
					// On success the memory stream passes to the context; it is disposed here only
					// when a step fails.
					objContext.AddNewContent(objStream);
				}
				catch
				{
					objStream.Dispose();
					throw;
				}
			}
		}
	}
	
	/// <summary>
	/// Holds the embedded-resource lookup; the private constructor keeps it from being
	/// instantiated.
	/// </summary>
	sealed class Resource
	{
		private Resource()
		{
		}

		/// <summary>
		/// Reads a text resource embedded under ObbeRa.AutomationServer.Resources; a missing name
		/// throws.
		/// </summary>
		static internal string GetString(string idResource)
		{
			System.Reflection.Assembly objAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.IO.Stream objStream = objAssembly.GetManifestResourceStream("ObbeRa.AutomationServer.Resources." + idResource);
			if (objStream == null)
				throw new Exception("Resource not found: " + idResource);
			return Utility.StreamToString(objStream);
		}
	}
}
