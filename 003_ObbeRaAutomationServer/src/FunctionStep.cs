/*
 * Calls a method in an assembly loaded through reflection from the configured Path. The Function
 * setting names the method by an encoded signature, and each parameter gets the value of the Param
 * entry with the same name, converted to the type that entry declares; parameters with no usable
 * value take the method's raw default. Static methods are invoked directly and others on a new
 * instance, and the result becomes new job content unless IgnoreReturnValue is set. While the call
 * runs, an AssemblyResolve handler lets dependencies load from the called assembly's folder.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
	internal class FunctionStep : Step
	{
		string m_strPath;
		string m_strClass;
		string m_strFunction;
		bool m_bIgnoreReturnValue;
		FunctionParamList m_aParams;
		/// <summary>
		/// Type names whose values are read as string content and parsed; the dictionary serves
		/// only as a lookup set.
		/// </summary>
		private static Dictionary<string, string> s_aStringInputs;

		static FunctionStep()
		{
			string[] astrInputs = new string[] {
	          "byte",
	          "int","integer","int32",
	          "uint","uint32",
	          "long","int64",
	          "uint64","ulong",
	          "short","int16",
	          "uint16","ushort",
	          "bool","boolean",
	          "single","float",
	          "double",
	          "decimal",
	          "datetime",
	          "string",
	          "char" };

			s_aStringInputs = new Dictionary<string, string>(astrInputs.Length);
			foreach (string strInput in astrInputs)
				s_aStringInputs.Add(strInput, strInput);
		}

		internal FunctionStep(XmlNode xmlStep) : base(xmlStep)
		{
			m_strPath = cXmlElement.GetChildText(xmlStep, "Path");
			m_strClass = cXmlElement.GetChildText(xmlStep, "Class");
			m_strFunction = cXmlElement.GetChildText(xmlStep, "Function");
			m_bIgnoreReturnValue = cXmlElement.GetChildTextBool(xmlStep, "IgnoreReturnValue");
			m_aParams = new FunctionParamList(xmlStep);
		}
		internal string Path
		{
			get
			{
				return m_strPath;
			}
		}
		internal string Class
		{
			get
			{
				return m_strClass;
			}
		}
		internal string Function
		{
			get
			{
				return m_strFunction;
			}
		}

		/// <summary>
		/// Produces the method name followed by each parameter's full type name, packed with '-',
		/// so Add(int, string) gives Add-System.Int32-System.String. Function settings must use
		/// this exact form.
		/// </summary>
		private static string EncodeMethod(System.Reflection.MethodInfo objMethod)
		{
			StringList aTypes = new StringList();
			aTypes.Add(objMethod.Name);
			var aParams = objMethod.GetParameters();
			foreach (var objParam in aParams)
			{
				aTypes.Add(objParam.ParameterType.ToString());
			}
			return aTypes.Pack("-");
		}
		/// <summary>
		/// The name part filters candidates cheaply. Only an exact match of the whole encoded
		/// string is accepted, which tells overloads apart, and no match throws.
		/// </summary>
		private static MethodInfo GetMethod(Type objType, string idMethod)
		{
			MethodInfo[] aMethods = objType.GetMethods();
			StringList aTypes = new StringList(idMethod, "-", true);
			string strName = aTypes[0];
			foreach (var objMethod in aMethods)
			{
				if (objMethod.Name != strName)
					continue;
				string strEncodedName = EncodeMethod(objMethod);
				if (idMethod == strEncodedName)
					return objMethod;
			}
			throw new Exception("Method not found");
		}
		
		internal override bool Run(JobContext objContext)
		{
			try
			{
				// With no Path, or no file there, nothing is called and the job simply continues.
				if (this.Path != "" && File.Exists(this.Path))
				{
					Assembly objAssembly = Assembly.LoadFile(Path); 
					// Lets the called assembly's own dependencies load from its folder while the
					// step runs; the handler is removed again when it ends.
					AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
					Type objCalledType = objAssembly.GetType(m_strClass);
					MethodInfo objMethod = GetMethod(objCalledType, m_strFunction);
					var aMethodParams = objMethod.GetParameters();
					object[] aParams = null;
					if (aMethodParams == null || aMethodParams.Length == 0)
						aParams = new object[] {};
					else
					{
						int nLen = aMethodParams.Length;
						aParams = new object[nLen];
						for (int i=0; i<nLen; i++)
						{
							System.Reflection.ParameterInfo objMethodParam = aMethodParams[i];
							object objValue = null;
							// A parameter with no matching Param, a null value or a failed
							// conversion falls back to RawDefaultValue, which reflection reports
							// as DBNull.Value when the parameter declares no default.
							if (m_aParams.ContainsKey(objMethodParam.Name))
							{
								FunctionParam fp = m_aParams[objMethodParam.Name];
								objValue = fp.GetValue(objContext);
								if (objValue != null)
									objValue = ConvertParamValue(objValue, objMethodParam, fp.Type.ToLower());
							}
							if (objValue == null)
								objValue = objMethodParam.RawDefaultValue;

							aParams[i] = objValue;
						}
					}
					object objResult = null;
					if (objMethod.IsStatic)
						objResult = objMethod.Invoke(null, aParams);
					else
					{
						// Activator.CreateInstance needs a public parameterless constructor on the
						// class.
						object objInstance = Activator.CreateInstance(objCalledType);
						objResult = objMethod.Invoke(objInstance, aParams);
					}
					// An array result is reduced to its first element, and an empty array to null.
					if (objResult != null && objResult is object[])
					{
						object[] objs = objResult as object[];
						if (objs.Length > 0)
							objResult = objs[0];
						else
							objResult = null;
					}
					if (!m_bIgnoreReturnValue)
						objContext.AddNewContent(objResult);
				}
			}
			catch (Exception ex)
			{
				// Only the method name, the text before the first '-', appears in the error.
				String Method = cString.StripAfter(m_strFunction, "-");
				Dispatcher.ThrowNewException(string.Format("Error in call to {0}.{1} in {2}", m_strClass, Method, this.Path), ex);
			}
			finally
			{
				// This removal works because a new delegate for the same method and target
				// compares equal to the one added. When none was added, removing it changes
				// nothing.
				AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			}

			return base.Run(objContext);
		}
		
		/// <summary>
		/// Looks for the requested assembly as "&lt;simple name&gt;.dll" next to the step's Path;
		/// null when there is no such file, so other resolvers and the default probing go on.
		/// </summary>
		Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// For a request such as "Helper, Version=..., Culture=neutral", the file tried is
			// Helper.dll in the folder of Path.
			string strFile = cString.StripAfter(args.Name, ",") + ".dll";
			string strPath = System.IO.Path.GetDirectoryName(Path);
			char sep = System.IO.Path.DirectorySeparatorChar;
			string strFullPath = cString.EnsureEndsWith(strPath, sep.ToString()) + strFile;

			return File.Exists(strFullPath) ? Assembly.LoadFile(strFullPath) : null;
		}

		/// <summary>
		/// Binary and XML targets keep the value as it is when it already has that type, and
		/// otherwise rebuild it from the content; xmlelement returns the root of the loaded
		/// document. Scalar targets are parsed from the string content, and a parse failure or an
		/// unknown type name yields the parameter's raw default.
		/// </summary>
		private object ConvertParamValue(object objValue, ParameterInfo objMethodParam, string strType)
		{
			switch (strType)
			{
				case "byte[]":
					if (objValue is byte[])
						return objValue;
					return JobContext.GetBinaryContent(objValue);

				case "xmlnode":
					if (objValue is System.Xml.XmlNode)
						return objValue;
					return XmlDoc.LoadXml(JobContext.GetStringContent(objValue));

				case "xmldocument":
					if (objValue is System.Xml.XmlDocument)
						return objValue;
					return XmlDoc.LoadXml(JobContext.GetStringContent(objValue));

				case "xmlelement":
					if (objValue is System.Xml.XmlElement)
						return objValue;
					return XmlDoc.RootElement(XmlDoc.LoadXml(JobContext.GetStringContent(objValue)));
			}
			if (s_aStringInputs.ContainsKey(strType))
			{
				objValue = JobContext.GetStringContent(objValue);
				try
				{
					object objResult;
					switch (strType)
					{
						case "byte":
							objResult = Utility.ToByte(objValue);
							break;
						case "short":
						case "int16":
							objResult = Utility.ToShort(objValue);
							break;
						case "ushort":
						case "uint16":
							objResult = Utility.ToUShort(objValue);
							break;
						case "int":
						case "int32":
						case "integer":
							objResult = Utility.ToInt(objValue);
							break;
						case "uint":
						case "uint32":
							objResult = Utility.ToUint(objValue);
							break;
						case "long":
						case "int64":
							objResult = Utility.ToLong(objValue);
							break;
						case "ulong":
						case "uint64":
							objResult = Utility.ToULong(objValue);
							break;
						case "bool":
						case "boolean":
							objResult = Utility.ToBool(objValue);
							break;
						case "single":
						case "float":
							objResult = Utility.ToFloat(objValue);
							break;
						case "double":
							objResult = Utility.ToDouble(objValue);
							break;
						case "decimal":
							objResult = Utility.ToDecimal(objValue);
							break;
						case "datetime":
							objResult = Utility.ToDateTime(objValue);
							break;
						case "string":
							objResult = objValue.ToString();
							break;
						case "char":
							string strValue = cString.Normalize(objValue.ToString());
							// The first character of the normalized text is used; empty text gives
							// '\0'.
							objResult = strValue.Length > 0 ? strValue[0] : '\0';
							break;
						default:
							return objMethodParam.RawDefaultValue;
					}
					return objResult;
				}
				catch
				{
					return objMethodParam.RawDefaultValue;
				}
			}

			return objMethodParam.RawDefaultValue;
		}
	}

	#region FunctionParamList

	/// <summary>
	/// Collects the step's Param children keyed by name; a repeated name throws while the step is
	/// being built.
	/// </summary>
	internal class FunctionParamList : ObbeRa.Common.OrderedDictionary<string, FunctionParam>
	{
		private System.Xml.XmlNode m_xmlContent;

		internal FunctionParamList(System.Xml.XmlNode xmlList) : this(xmlList.SelectNodes("Param"))
		{
		}

		internal FunctionParamList(System.Xml.XmlNodeList aParams) : base(17)
		{
			foreach (System.Xml.XmlNode node in aParams)
			{
				FunctionParam p = new FunctionParam(this, node);
				if (base.ContainsKey(p.Name))
					throw new Exception("Duplicate parameter name found.");
				this.Add(p.Name, p);
			}
		}

		internal System.Xml.XmlNode XmlContent
		{
			get { return m_xmlContent; }
			set { m_xmlContent = value; }
		}
	}

	#endregion
}
