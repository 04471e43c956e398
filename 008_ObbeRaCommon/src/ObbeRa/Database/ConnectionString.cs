namespace ObbeRa.Database
{
	/// <summary>
	/// A provider connection string with the type code of its provider (SQL, ORA, OLE, ODBC).
	/// </summary>
	public class ConnectionString
	{
		private readonly string m_strConnection;
		private readonly string m_strType;

		public ConnectionString(string strConnection, string strType)
		{
			m_strConnection = strConnection ?? "";
			m_strType = (strType ?? "").Trim().ToUpper();
		}

		public string Type
		{
			get { return m_strType; }
		}

		public override string ToString()
		{
			return m_strConnection;
		}
	}
}
