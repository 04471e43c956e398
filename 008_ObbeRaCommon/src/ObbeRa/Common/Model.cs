using System.Xml;

namespace ObbeRa.Common
{
	/// <summary>
	/// Base of data-model objects that load themselves from XML.
	/// </summary>
	public class Model : XmlDocLoadable
	{
		public Model()
		{
		}
	}
}
