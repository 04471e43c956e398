/*
 * Writes the job's content, or the picked-up input file, into the configured destination under a
 * name taken from the input or from the settings. When that name is already taken, the IfExists
 * rule decides whether to skip, fail or retry under a new name built from the same stem and
 * extension.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.IO;
using ObbeRa.Common;

namespace ObbeRa.AutomationServer
{
	internal class DropStep : Step
	{
		private bool m_bDropPickup;
		private string m_strDestination = "";
		private string m_strFileName = "";
		private string m_strIfExists = "overwrite";
		private string m_strExtension = "";
		private bool m_bUseInput = true;
		private bool m_bPrepend = true;
		/// <summary>
		/// Built once from Destination; each attempt asks it for a single-file spec with the
		/// current name.
		/// </summary>
		protected FileSpec m_objDropLocation;

		internal DropStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_strDestination = ObbeRa.Common.Xml.cXmlElement.GetChildText(xmlStep, "Destination");
			m_strFileName = ObbeRa.Common.Xml.cXmlElement.GetChildText(xmlStep, "FileName");
			m_strExtension = ObbeRa.Common.Xml.cXmlElement.GetChildText(xmlStep, "Extension");
			m_strIfExists = ObbeRa.Common.Xml.cXmlElement.GetChildText(xmlStep, "IfExists").ToLower();
			m_bUseInput = ObbeRa.Common.Xml.cXmlElement.GetChildTextBool(xmlStep, "UseInputFileName");
			m_bPrepend = ObbeRa.Common.Xml.cXmlElement.GetChildTextBool(xmlStep, "PrependDot");
			m_bDropPickup = ObbeRa.Common.Xml.cXmlElement.GetChildTextBool(xmlStep, "DropPickup");
			m_objDropLocation = FileSpec.Create(m_strDestination);
		}

		internal string Destination
		{
			get 
			{
				return m_strDestination;
			}
		}
		internal string IfExists
		{
			get 
			{
				return m_strIfExists;
			}
		}
		
		/// <summary>
		/// A FileSpec is copied as a file, XML nodes and data sets are written as XML text, and
		/// anything else goes to DropData unchanged, under the destination's own file name.
		/// </summary>
		internal static void DropData(FileSpec objDestination, object objContent, bool bOverwrite)
		{
			if (objContent is FileSpec)
				(objContent as FileSpec).CopyTo(objDestination, bOverwrite);
			else if (objContent is System.Xml.XmlNode)
				objDestination.DropData(objDestination.FileName, (objContent as XmlNode).OuterXml, bOverwrite);
			else if (objContent is System.Data.DataSet)
				objDestination.DropData(objDestination.FileName, (objContent as DataSet).GetXml(), bOverwrite);
			else
				objDestination.DropData(objDestination.FileName, objContent, bOverwrite);
		}

		internal override bool Run(JobContext objContext)
		{
			InternalRun(objContext);
			return base.Run (objContext);
		}
		private void InternalRun(JobContext objContext)
		{
			object vContent = objContext.Content;
			if (vContent == null)
				return;

			string strFileName = m_strFileName;
			// The input file name wins when UseInputFileName is set or no name is configured; the
			// configured name is the fallback when the input has none.
			if (m_bUseInput || strFileName == "")
				strFileName = objContext.InputFileName;

			if (strFileName == "")
				strFileName = m_strFileName;

			if (strFileName == "")
				throw new Exception("No destination filename specified");


			// Only "overwrite" lets an existing file be replaced; under any other rule the clash
			// shows up as an IOException, handled below.
			bool bOverwrite = (IfExists == "overwrite");

			int nCount = 0;
			string strFile = Path.GetFileNameWithoutExtension(strFileName);
			string strExt = Path.GetExtension(strFileName);
			// Extension replaces the input's own only when the input name is used, so report.csv
			// with Extension "xml" becomes report.xml.
			if (m_bUseInput && m_strExtension != "")
			{
				strExt = cString.EnsureStartsWith(m_strExtension, ".");
				strFileName = strFile + strExt;
			}
			else
				strFileName = Path.GetFileName(strFileName);

			while (true)
			{
				FileSpec fs = m_objDropLocation.CreateSingleFileSpec(strFileName);
				try
				{
					vContent = null;	// at least this much we can do to be memory efficient!
					if (m_bDropPickup)
						vContent = objContext.FileSpec;
					else
						vContent = objContext.Content;
	
					DropData(fs, vContent, bOverwrite);
					break;
				}
				catch (IOException ex)
				{
					// An IOException with no file at the target is not a name clash, so it is
					// raised rather than retried.
					if (!fs.FileExists())
						throw new Exception("Unable to drop file at " + fs.FullPath, ex);

					string strSuffix = "";
					switch (IfExists)
					{
						case "ignore":
							return;
						case "insert_datetime":
							DateTime objNow = DateTime.Now;
							// The suffix is fourteen digits of local date and time followed by the
							// milliseconds padded to three digits.
							strSuffix = objNow.ToString("yyyyMMddHHmmss") + objNow.Millisecond.ToString().PadLeft(3, '0');
							break;
						case "insert_index":
							nCount++;
							strSuffix = nCount.ToString();
							break;
						case "insert_guid":
							strSuffix = System.Guid.NewGuid().ToString().ToLower();
							break;
						// Any other rule cannot resolve the clash, so the drop fails rather than
						// retrying the same name.
						default:
							throw new Exception("Unable to drop file at " + fs.FullPath, ex);
					}
					if (m_bPrepend)
						strSuffix = "." + strSuffix;
					// For example, stem report, extension .xml and a third clash under
					// insert_index give report.3.xml with PrependDot, or report3.xml without it.
					// The index keeps counting across clashes.
					strFileName = strFile + strSuffix + strExt;

					continue;
				}
				catch (Exception ex)
				{
					Dispatcher.ThrowNewException("Unable to drop file at " + fs.FullPath, ex);
					continue;
				}
			}
		}
	}
}
