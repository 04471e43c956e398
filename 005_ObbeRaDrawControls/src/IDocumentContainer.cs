namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Something that shows a document from disk: its file name and the folder it lives in.
	/// </summary>
	public interface IDocumentContainer
	{
		string DocName { get; set; }
		string DocPath { get; }
	}
}
