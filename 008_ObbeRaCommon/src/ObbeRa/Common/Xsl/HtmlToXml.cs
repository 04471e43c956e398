using System.IO;
using HtmlAgilityPack;

namespace ObbeRa.Common.Xsl
{
	/// <summary>
	/// Turns HTML, well formed or not, into XML text.
	/// </summary>
	public class HtmlToXml
	{
		public string Process(string strHtml)
		{
			HtmlDocument objDoc = new HtmlDocument();
			objDoc.OptionOutputAsXml = true;
			objDoc.LoadHtml(strHtml ?? "");

			using (StringWriter objWriter = new StringWriter())
			{
				objDoc.Save(objWriter);
				return objWriter.ToString();
			}
		}
	}
}
