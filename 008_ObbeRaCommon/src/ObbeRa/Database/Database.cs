using System;
using System.Data;
using System.Data.Common;

namespace ObbeRa.Database
{
	/// <summary>
	/// A connection to one database that runs SQL into DataSets. The connection opens on first use.
	/// With bTransaction every statement runs in one transaction, committed on Dispose and rolled
	/// back when a statement fails.
	/// </summary>
	public abstract class Database : IDisposable
	{
		private readonly string m_strConnection;
		private readonly bool m_bTransaction;
		private DbConnection m_objConnection;
		private DbTransaction m_objTransaction;

		protected Database(string strConnection, bool bTransaction)
		{
			m_strConnection = strConnection;
			m_bTransaction = bTransaction;
		}

		protected abstract DbConnection CreateConnection(string strConnection);
		protected abstract DbDataAdapter CreateDataAdapter(DbCommand objCommand);

		private DbConnection Connection
		{
			get
			{
				if (m_objConnection == null)
				{
					m_objConnection = CreateConnection(m_strConnection);
					m_objConnection.Open();
					if (m_bTransaction)
						m_objTransaction = m_objConnection.BeginTransaction();
				}
				return m_objConnection;
			}
		}

		/// <summary>
		/// Each result set becomes a table; a statement that returns no rows gives no table.
		/// </summary>
		public DataSet ExecuteDataSet(string strSQL)
		{
			DataSet ds = new DataSet();
			try
			{
				using (DbCommand objCommand = Connection.CreateCommand())
				{
					objCommand.CommandText = strSQL;
					objCommand.Transaction = m_objTransaction;
					using (DbDataAdapter objAdapter = CreateDataAdapter(objCommand))
					{
						objAdapter.Fill(ds);
					}
				}
			}
			catch
			{
				ds.Dispose();
				if (m_objTransaction != null)
				{
					m_objTransaction.Rollback();
					m_objTransaction = null;
				}
				throw;
			}
			return ds;
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (m_objTransaction != null)
			{
				m_objTransaction.Commit();
				m_objTransaction = null;
			}
			if (m_objConnection != null)
			{
				m_objConnection.Dispose();
				m_objConnection = null;
			}
		}

		#endregion
	}
}
