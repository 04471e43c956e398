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
			// Mono's OleDb throws from its constructors and again from the finalizer of the
			// half-built connection, which ends the process, so no connection is built there.
			if (System.Type.GetType("Mono.Runtime") != null)
				throw new System.NotSupportedException("OleDb is not implemented on Mono.");
			return new OleDbConnection(strConnection);
		}

		protected override DbDataAdapter CreateDataAdapter(DbCommand objCommand)
		{
			return new OleDbDataAdapter((OleDbCommand) objCommand);
		}
	}
}
