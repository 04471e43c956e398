using System.Xml;

namespace ObbeRa.Common
{
	/// <summary>
	/// Base of objects loadable from an XML node; subclasses read their own fields and call base.Load.
	/// </summary>
	public class XmlDocLoadable
	{
		public XmlDocLoadable()
		{
		}

		/// <summary>
		/// Loads state from an XML node; the base holds no state of its own.
		/// </summary>
		public virtual void  Load( XmlNode xmlData )
		{
		}
	}
}
