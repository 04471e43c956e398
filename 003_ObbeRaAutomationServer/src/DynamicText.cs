/*
 * Resolves a configurable text value taken from a named child node of a step. The node's type
 * attribute decides how its inner text is read: global looks the text up as a key in the
 * dispatcher's globals and gives an empty string when the key is absent, xpath evaluates the text
 * against XML, and any other type returns the text itself. The two GetValue overloads differ only
 * in which XML the xpath runs against.
 */
using System;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.Common.Xml;

namespace ObbeRa.AutomationServer
{
	internal class DynamicText
	{
		private string m_strType = "";
		private string m_strValue = "";

		internal DynamicText(XmlNode xmlStep, string strNodeName)
		{
			XmlNode objNode = xmlStep.SelectSingleNode(strNodeName);
			m_strType = Common.Xml.cXmlElement.GetAttribute(objNode, "type");
			m_strValue = Common.Xml.cXmlElement.GetInnerText(objNode);
		}

		internal string Type
		{
			get { return m_strType; }
		}

		internal string Value
		{
			get { return m_strValue; }
		}

		/// <summary>
		/// The xpath case reads from the job's XML content.
		/// </summary>
		internal string GetValue(JobContext objContext)
		{
			switch(m_strType)
			{
				case "global":
				{
					if(Dispatcher.Instance.Globals.ContainsKey(m_strValue) == false)
					{
						return "";
					}
					return Dispatcher.Instance.Globals[m_strValue];
				}
				case "xpath":
				{
					return Common.Xml.cXmlElement.GetChildText( objContext.XmlContent, m_strValue );
				}
			}
			return m_strValue;
		}

		/// <summary>
		/// For xpath, each matching node adds its inner text, so no match gives an empty list. Any
		/// exception during the query falls back to the single GetValue result, as do non-xpath
		/// types.
		/// </summary>
		internal StringList GetValueList(JobContext objContext)
		{
			StringList retList = new StringList();
			if(m_strType == "xpath")
			{
				try 
				{
					XmlNode xml = objContext.XmlContent;
					XmlNodeList nodeList = xml.SelectNodes(m_strValue);
					foreach(XmlNode node in nodeList)
					{
						retList.Add(node.InnerText);
					}
					return retList;
				}
				catch
				{}
			}
			retList.Add(GetValue(objContext));
			return retList;
		}
		
		/// <summary>
		/// The xpath case reads from the given node, which lets a caller such as MultipleEmailStep
		/// resolve values per matched element.
		/// </summary>
		internal string GetValue(XmlNode xmlData)
		{
			switch(m_strType)
			{
				case "global":
				{
					if(Dispatcher.Instance.Globals.ContainsKey(m_strValue) == false)
					{
						return "";
					}
					return Dispatcher.Instance.Globals[m_strValue];
				}
				case "xpath":
				{
					return Common.Xml.cXmlElement.GetChildText( xmlData, m_strValue );
				}
			}
			return m_strValue;
		}
	}
}
