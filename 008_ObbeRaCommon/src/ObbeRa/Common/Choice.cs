namespace ObbeRa.Common
{
	/// <summary>
	/// An (id, caption) item for combo boxes and lists; shows its caption.
	/// </summary>
	public class Choice : IChoice
	{
		private string  m_strId;
		private string  m_strCaption;

		public Choice( string strId, string strCaption )
		{
			m_strId = strId;
			m_strCaption = strCaption;
		}

		public string  Id  { get { return m_strId; } }
		public string  Caption  { get { return m_strCaption; } }

		/// <summary>
		/// The stored value, which is the id.
		/// </summary>
		public string  Value  { get { return m_strId; } }

		public override string  ToString()  { return m_strCaption; }

		/// <summary>
		/// Id of a choice item; the text of any other object; "" for null.
		/// </summary>
		public static string  GetId( object objItem )
		{
			IChoice  objChoice = objItem as IChoice;
			if ( objChoice != null )
				return objChoice.Id;

			return objItem != null ? objItem.ToString() : "";
		}
	}
}
