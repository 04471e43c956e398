/*
 * Supplies the ODBC connection and adapter that Database opens on first use and fills DataSets
 * through.
 */
using System.Data.Common;
using System.Data.Odbc;

namespace ObbeRa.Database
{
	/// <summary>
	/// Database over System.Data.Odbc.
	/// </summary>
	public class OdbcDatabase : Database
	{
		public OdbcDatabase(string strConnection, bool bTransaction) : base(strConnection, bTransaction)
		{
		}

		protected override DbConnection CreateConnection(string strConnection)
		{
			return new OdbcConnection(strConnection);
		}

		protected override DbDataAdapter CreateDataAdapter(DbCommand objCommand)
		{
			// The cast holds because ExecuteDataSet takes the command from this class's
			// OdbcConnection.
			return new OdbcDataAdapter((OdbcCommand) objCommand);
		}
	}
}
