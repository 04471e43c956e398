/*
 * Runs an external executable as a job step and then continues with the base step. The constructor
 * reads the executable path from the step's url child and keeps its Param nodes. Run turns those
 * params into a command line, starts the process without a window, collects its standard error,
 * and fails when the exit code is not zero. A param whose value type is input writes the current
 * job content to a temp file and passes that file's path instead; PostProcess later deletes the
 * file using the path stored in the job context.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using System.Threading;
using ObbeRa.Common.Logging;

namespace ObbeRa.AutomationServer
{
	internal class ApplicationStep : Step
	{
		private string m_strPath = "";
		private XmlNodeList m_aParams;
		internal ApplicationStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_strPath = Common.Xml.cXmlElement.GetChildText(xmlStep, "url");
			m_aParams = xmlStep.SelectNodes("Param");
		}

		internal override bool Run(JobContext objContext)
		{
			// This check sits outside the try block, so its exception reaches the caller without
			// the Unable to run executable wrapper.
			if(File.Exists(m_strPath)==false)
			{
				throw new Exception("Executable file not found!");
			}

			try
			{
				Process objProcess = new Process();

				// Build command line arguments
				FunctionParamList objParams = new FunctionParamList(m_aParams);

				StringList aArgs = new StringList();

				foreach(FunctionParam objParam in objParams)
				{
					string strArg = "";
					if(objParam.ValueType == "input")
					{
						string strFile = Path.GetTempFileName();
						DiskFileSpec objFile = new DiskFileSpec(strFile);
						DropStep.DropData(objFile, objContext.Content, true);						
						// The temp path is stored against this step so PostProcess can find and
						// delete it after the job.
						objContext.SetPostProcessData(this, strFile);
						strArg = strFile;
					}
					else
					{
						strArg = objParam.GetStringValue(objContext);
					}

					if(strArg.Contains(" ") || strArg.Contains("\""))
					{
						// Arguments containing spaces or quotes are wrapped in quotes with inner
						// quotes escaped: say "hi" becomes "say \"hi\"". Backslashes before a quote
						// or the closing quote are doubled, so my dir\ becomes "my dir\\".
						strArg = '"' + Regex.Replace(Regex.Replace(strArg, @"(\\*)""", @"$1$1\"""), @"(\\+)\z", "$1$1") + '"';
					}
					// A named param becomes name, a space, then the value, so Name -o with value
					// out file yields -o "out file".
					if(objParam.Name != "")
					{
						strArg = objParam.Name + " " + strArg;
					}
					aArgs.Add(strArg);
				}

				string strArgs = aArgs.Pack(" ");

				objProcess.StartInfo.CreateNoWindow = true;
				objProcess.StartInfo.FileName = m_strPath;
				objProcess.StartInfo.Arguments = strArgs;
				objProcess.StartInfo.UseShellExecute = false;
				objProcess.StartInfo.RedirectStandardOutput = false;
				objProcess.StartInfo.RedirectStandardError = true;
				objProcess.Start();
				// Standard error is read to its end before waiting, so the child cannot stall on a
				// full stderr pipe; ReadToEnd returns only once the stream closes.
				String strOutput = objProcess.StandardError.ReadToEnd();
				objProcess.WaitForExit(5000);
				// A nonzero exit code makes the collected stderr text the exception message, which
				// the general catch below then wraps as the inner exception.
				if(objProcess.ExitCode != 0)
				{
					throw new InvalidOperationException(strOutput);
				}

				return base.Run(objContext);
			}
			catch ( ThreadAbortException )
			{
				// Thread aborts are rethrown as they are, so they are not disguised as a failed
				// executable.
				throw;
			}
			catch( Exception ex )
			{
				throw new Exception("Unable to run executable!", ex);
			}
		}

		internal override void PostProcess( JobContext objContext )
		{
			try
			{
				object objTmpFile = objContext.GetPostProcessData( this );

				// Null means no input param wrote a temp file during Run.
				if ( objTmpFile != null )
				{
					FileStep.DeleteFile( FileSpec.Create( objTmpFile.ToString() ) );
				}
			}
			catch
			{
			}
		}

	}
}
