namespace ObbeRa.Common
{
	/// <summary>
	/// Text buffer with a modified flag; setting different text marks it modified.
	/// </summary>
	public class TextModel
	{
		private string  m_strData = "";
		private bool    m_bModified;

		public TextModel()
		{
		}

		public string  Data
		{
			get { return m_strData; }
			set
			{
				string  strData = value ?? "";
				if ( strData != m_strData )
				{
					m_strData = strData;
					m_bModified = true;
				}
			}
		}

		public bool  Modified  { get { return m_bModified; } set { m_bModified = value; } }

		public override string  ToString()  { return m_strData; }
	}
}
