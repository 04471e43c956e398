using System.Data.Common;
using System.Data.OleDb;

namespace ObbeRa.Database
{
	/// <summary>
	/// Database over System.Data.OleDb.
	/// </summary>
	public class OleDbDatabase : Database
	{
		public OleDbDatabase(string strConnection, bool bTransaction) : base(strConnection, bTransaction)
		{
		}

		protected override DbConnection CreateConnection(string strConnection)
		{
			return new OleDbConnection(strConnection);
		}

		protected override DbDataAdapter CreateDataAdapter(DbCommand objCommand)
		{
			return new OleDbDataAdapter((OleDbCommand) objCommand);
		}
	}
}
