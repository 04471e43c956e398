/*
 * Runs an XSLT stylesheet over the job's content as a step. Run loads the stylesheet text through
 * GetContent, compiles it, parses the job's string content as an XPath document, and runs the
 * transform with FILENAME and INPUT parameters plus a TransformFunctions object bound to
 * urn:AutomationServerXSLTLibrary. The result becomes new job content. TransformFunctions gives
 * the stylesheet job variables and helpers for strings, numbers, dates and the registry, and most
 * helpers return their input unchanged when it cannot be parsed. A StopProcessing call from the
 * stylesheet reaches the job as Job.StopProcessing, even when the XSLT engine wraps it.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using ObbeRa.Common;
using ObbeRa.Common.Xml;
using System.Runtime.Remoting.Messaging;

namespace ObbeRa.AutomationServer
{
	internal class TranslateStep : Step
	{
		private string m_strTransformPath = "";

		internal TranslateStep( XmlNode xmlStep ) : base( xmlStep )
		{
			m_strTransformPath = Common.Xml.cXmlElement.GetChildText( xmlStep, "TransformPath" );
		}

		internal string TransformPath
		{
			get { return m_strTransformPath; }
		}

		internal override bool Run( JobContext objContext )
		{
			XslCompiledTransform objTransform = null;

			string strTransform = "";
			try
			{
				// The stylesheet text comes from the base step's content source; load errors are
				// rethrown through Dispatcher.ThrowNewException.
				strTransform = GetContent( objContext );
			}
			catch ( Exception ex )
			{
				Dispatcher.ThrowNewException( "Unable to load transform source code!", ex );
			}

			// The error text depends on the content source: file reports a missing file, anything
			// else reports missing source code.
			if ( strTransform == "" )
			{
				if ( this.ContentSource == "file" )
				{
					throw new Exception( "Transform file is missing!" );
				}
				else
				{
					throw new Exception( "Transform source code is missing!" );
				}
			}

			try
			{
				objTransform = Common.Xsl.Transform.FromString( strTransform );
			}
			catch ( Exception ex )
			{
				Dispatcher.ThrowNewException( "Transform source code is invalid!", ex );
			}

			// Data to transform
			string strInputXml = objContext.StringContent;
			// Both null and empty content stop the step before any parsing.
			if(string.IsNullOrEmpty(strInputXml))
			{
				throw new Exception ("Data to transform is empty or missing!");
			}

			XPathDocument objInputXPathDoc = ObbeRa.Common.Xsl.Transform.XPathDocFromString( strInputXml );

			try
			{
				objInputXPathDoc = ObbeRa.Common.Xsl.Transform.XPathDocFromString( strInputXml );
			}
			catch ( Exception ex )
			{
				Dispatcher.ThrowNewException( "Data to transform is not valid xml!", ex );
			}

			try
			{
				XsltArgumentList objArgs = new XsltArgumentList();
				FileSpec objFile = objContext.FileSpec;
				// The stylesheet must declare this namespace URI to call the helper methods; the
				// object shares this job's context, so variables it sets are visible to the job.
				objArgs.AddExtensionObject("urn:AutomationServerXSLTLibrary", new TransformFunctions(objContext));

				if(objFile!=null)
				{
					// FILENAME is passed only when the job has a file spec, so a stylesheet using
					// it should declare a default.
					objArgs.AddParam("FILENAME", "", objFile.FileName);
				}
				// INPUT carries the raw input XML as a string, alongside the parsed document.
				objArgs.AddParam( "INPUT", "", strInputXml );				
				objContext.AddNewContent( Common.Xsl.Transform.Run( objTransform, objInputXPathDoc, objArgs ) );

			}
			catch (Job.StopProcessing)
			{
				// A direct StopProcessing passes through unwrapped.
				throw;
			}
			catch ( Exception ex )
			{
				// Exceptions thrown by extension methods can arrive wrapped by the XSLT engine, so
				// the inner exception is checked and a fresh StopProcessing is thrown.
				if(ex.InnerException!=null && ex.InnerException is Job.StopProcessing)
				{
					throw new Job.StopProcessing();
				}
				Dispatcher.ThrowNewException( "Unable to transform data!", ex );
			}

			return base.Run( objContext );
		}
	}

	/// <summary>
	/// Extension object whose public methods are callable from the stylesheet. Each method takes
	/// and returns strings or numbers and reads or writes the job context given at construction.
	/// </summary>
	public class TransformFunctions
	{
		JobContext m_objContext;

		public TransformFunctions(JobContext objContext)
		{
			this.m_objContext = objContext;
		}

		public string Input()
		{
			// Returns the job's content as a string, the same text Run passes as INPUT.
			return m_objContext.StringContent;
		}

		public string StopProcessing()
		{
			// Throws to end processing; Run passes this exception through unwrapped.
			throw new Job.StopProcessing();
		}

		public string GetVariable(string strName)
		{
			// Variable names are lowercased on both read and write, so Foo and FOO name the same
			// variable; a missing name gives an empty string.
			strName = strName.ToLower();
			if(m_objContext.Variables.ContainsKey(strName))
			{
				return m_objContext.Variables[strName];
			}
			else
				return "";
		}

		public void AddVariable(string strName, string strValue)
		{
			strName = strName.ToLower();
			try
			{
				// When Add throws, for example because the name already exists, the indexer
				// overwrites the value instead.
				m_objContext.Variables.Add(strName, strValue);
			}
			catch
			{
				m_objContext.Variables[strName] = strValue;
			}
		}

		public string EncodeForSQL(string strValue)
		{
			// Doubles single quotes, so O'Neil becomes O''Neil.
			return strValue.Replace("'", "''");
		}
		
		public string ToLower(string strValue)
		{
			return strValue.ToLower();
		}

		public string ToUpper(string strValue)
		{
			return strValue.ToUpper();
		}

		public string Trim(string strValue)
		{
			return strValue.Trim();
		}

		public string TrimStart(string strValue)
		{
			// A null trim set trims whitespace.
			return strValue.TrimStart(null);
		}

		public string TrimEnd(string strValue)
		{
			return strValue.TrimEnd(null);
		}

		public string ListItem(string strList, string strSeparator, int iIndex)
		{
			if(strList==null)
			{
				return "";
			}
			// Any index at or past the item count gives an empty string.
			StringList objList = new StringList(strList, strSeparator, false);
			if(iIndex >= objList.Count)
			{
				return "";
			}
			return objList[iIndex];
		}

		public string TrimBefore(string strValue, string strBefore)
		{
			if(strValue==null)
			{
				return "";
			}
			// Keeps the text from the first match onward, including the match: abc:def with :
			// gives :def. Without a match the value is returned unchanged.
			int iPos = strValue.IndexOf(strBefore);
			if(iPos != -1)
			{
				strValue = strValue.Substring(iPos);
			}
			return strValue;
		}
		public string TrimAfter(string strValue, string strAfter)
		{
			if(strValue==null)
			{
				return "";
			}
			// Keeps the text up to and including the first match: abc:def with : gives abc:.
			int iPos = strValue.IndexOf(strAfter);
			if(iPos != -1)
			{
				strValue = strValue.Substring(0, iPos + strAfter.Length );
			}
			return strValue;
		}
		public string PadLeft(string strValue, int iWidth, string strChar)
		{
			// Only the first character of strChar is used, so 7, 3, 0 gives 007.
			return strValue.PadLeft(iWidth, strChar[0]);
		}
		public string PadRight(string strValue, int iWidth, string strChar)
		{
			return strValue.PadRight(iWidth, strChar[0]);
		}
		public string Remove(string strValue, int iStart, int iLength)
		{
			return strValue.Remove(iStart, iLength);
		}
		public string Replace(string strValue, string strOld, string strNew)
		{
			return strValue.Replace(strOld, strNew);
		}
		public string Capitalize(string strValue)
		{
			// Upper-cases the first character only: hello gives Hello.
			return strValue.Substring(0,1).ToUpper() + strValue.Substring(1);
		}

		public string SquareRoot(string strValue)
		{
			double temp;
			// Parsing uses the current culture; unparsable text comes back unchanged, so 16 gives
			// 4 and x gives x.
			if( Double.TryParse(strValue, out temp))
			{
				return Math.Sqrt(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}
		public string AbsoluteValue(string strValue)
		{
			double temp;
			if( Double.TryParse(strValue, out temp))
			{
				return Math.Abs(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		public string Sine(string strValue)
		{
			double temp;
			// The trigonometric helpers work in radians.
			if(Double.TryParse(strValue, out temp))
			{
				return Math.Sin(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		public string Cosine(string strValue)
		{
			double temp;
			if(Double.TryParse(strValue, out temp))
			{
				return Math.Cos(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		public string Tangent(string strValue)
		{
			double temp;
			if(Double.TryParse(strValue, out temp))
			{
				return Math.Tan(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		public string ArcSine(string strValue)
		{
			double temp;
			if(Double.TryParse(strValue, out temp))
			{
				return Math.Asin(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		public string ArcCosine(string strValue)
		{
			double temp;
			if(Double.TryParse(strValue, out temp))
			{
				return Math.Acos(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		/// <summary>
		/// Returns the arctangent in radians; like the others, unparsable input comes back as
		/// given.
		/// </summary>
		public string ArcTagent(string strValue)
		{
			double temp;
			if(Double.TryParse(strValue, out temp))
			{
				return Math.Atan(temp).ToString();
			}
			else
			{
				return strValue;
			}
		}

		public string Pi()
		{
			return Math.PI.ToString();
		}

		public string Power(string strValue1, string strValue2)
		{
			try
			{
				// If either argument fails to parse, the first argument is returned, so 2 and 10
				// give 1024 while 2 and x give 2.
				return Math.Pow(Double.Parse(strValue1), Double.Parse(strValue2)).ToString();
			}
			catch
			{}
			return strValue1;
		}

		public string Maximum(string strValue1, string strValue2)
		{
			try
			{
				// The same fallback applies: a parse failure returns the first argument.
				return Math.Max(Double.Parse(strValue1), Double.Parse(strValue2)).ToString();
			}
			catch
			{}
			return strValue1;
		}

		public string Minimum(string strValue1, string strValue2)
		{
			try
			{
				return Math.Min(Double.Parse(strValue1), Double.Parse(strValue2)).ToString();
			}
			catch
			{}
			return strValue1;
		}

		public string FormatNumber(string strValue, string strFormat)
		{
			try
			{
				// With a dot decimal separator, 3.14159 and 0.00 give 3.14; unparsable input is
				// returned unchanged.
				return Double.Parse(strValue).ToString(strFormat);
			}
			catch
			{}
			return strValue;
		}

		public string CurrentDate()
		{
			// Uses the default DateTime text format of the current culture.
			return DateTime.Now.ToString();
		}

		public string CurrentUtcDate()
		{
			return DateTime.UtcNow.ToString();
		}

		public string Year(string strValue)
		{
			DateTime dt;
			// The date-part helpers parse with the current culture and return the input unchanged
			// when it is not a date.
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Year.ToString();
			}
			return strValue;
		}

		public string Month(string strValue)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Month.ToString();
			}
			return strValue;
		}

		public string Day(string strValue)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Day.ToString();
			}
			return strValue;
		}

		public string Hour(string strValue)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Hour.ToString();
			}
			return strValue;
		}

		public string Minute(string strValue)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Minute.ToString();
			}
			return strValue;
		}

		public string Second(string strValue)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Second.ToString();
			}
			return strValue;
		}

		public string Millisecond(string strValue)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.Millisecond.ToString();
			}
			return strValue;
		}

		public string FormatDate(string strValue, string strFormat)
		{
			DateTime dt;
			// The format string follows standard .NET date format rules; an unparsable date is
			// returned unchanged.
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.ToString(strFormat);
			}
			return strValue;
		}

		public string AddYears(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				// The add helpers return the default date text, and negative amounts move back, so
				// AddDays with -1 gives the previous day.
				return dt.AddYears(iAmount).ToString();
			}
			return strValue;
		}

		public string AddMonths(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.AddMonths(iAmount).ToString();
			}
			return strValue;
		}

		public string AddDays(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.AddDays(iAmount).ToString();
			}
			return strValue;
		}

		public string AddHours(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.AddHours(iAmount).ToString();
			}
			return strValue;
		}

		public string AddMinutes(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.AddMinutes(iAmount).ToString();
			}
			return strValue;
		}

		public string AddSeconds(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.AddSeconds(iAmount).ToString();
			}
			return strValue;
		}

		public string AddMilliseconds(string strValue, int iAmount)
		{
			DateTime dt;
			if(DateTime.TryParse(strValue, out dt))
			{
				return dt.AddMilliseconds(iAmount).ToString();
			}
			return strValue;
		}

		public string CurrentUserRegistry(string strPath, string strValueName)
		{
			try
			{
				// A missing key or value raises an exception that the catch turns into an empty
				// string; the using block closes the key afterwards.
				Microsoft.Win32.RegistryKey currentKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strPath);
				using (currentKey)
					return currentKey.GetValue(strValueName).ToString();
			}
			catch
			{
				return "";
			}
		}

		public string LocalMachineRegistry(string strPath, string strValueName)
		{
			try
			{
				// Same lookup under the local machine hive; any failure gives an empty string.
				Microsoft.Win32.RegistryKey currentKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strPath);
				return currentKey.GetValue(strValueName).ToString();
			}
			catch
			{
				return "";
			}
		}
	}
}
