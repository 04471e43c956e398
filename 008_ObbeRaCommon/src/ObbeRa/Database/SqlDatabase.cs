/*
 * Supplies the SQL Server connection and adapter that Database opens on first use and fills
 * DataSets through.
 */
using System.Data.Common;
using System.Data.SqlClient;

namespace ObbeRa.Database
{
	/// <summary>
	/// Database over System.Data.SqlClient.
	/// </summary>
	public class SqlDatabase : Database
	{
		public SqlDatabase(string strConnection, bool bTransaction) : base(strConnection, bTransaction)
		{
		}

		protected override DbConnection CreateConnection(string strConnection)
		{
			return new SqlConnection(strConnection);
		}

		protected override DbDataAdapter CreateDataAdapter(DbCommand objCommand)
		{
			// The cast holds because ExecuteDataSet takes the command from this class's
			// SqlConnection.
			return new SqlDataAdapter((SqlCommand) objCommand);
		}
	}
}
