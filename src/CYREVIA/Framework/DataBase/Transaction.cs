using System.Data;

namespace CYREVIA.Framework.DataBase
{
	/// <summary>
	/// Classe que representa uma transação para o banco de dados.
	/// </summary>
	public class Transaction
	{
		#region Variables

		private IDbTransaction gTransaction = null;

		private DataBase gDataBase;

		/// <summary>
		/// Recupera o objeto DataBase em execução.
		/// </summary>
		public DataBase DataBase
		{
			get { return gDataBase; }
		}

		/// <summary>
		/// Recupera a transação iniciada para o objeto de transação.
		/// </summary>
		public IDbTransaction InternalTransaction
		{
			get { return gTransaction; }
		}

		#endregion

		#region Construct

		/// <summary>
		/// Inicia uma nova transação.
		/// </summary>
		/// <param name="pDataBase">Objeto de banco de dados para transação.</param>
		public Transaction(DataBase pDataBase)
		{
			gDataBase = pDataBase;
			gTransaction = BeginTransaction();
			gDataBase.Transaction = this;
		}

		#endregion

		#region Private

		/// <summary>
		/// The transaction owns a new connection, which is stored on the DataBase so that queries
		/// inside the transaction reuse it.
		/// </summary>
		private IDbTransaction BeginTransaction()
		{
			IDbConnection rConnection = gDataBase.CreateConnection();
			if (rConnection.State != ConnectionState.Open) rConnection.Open();
			gDataBase.Connection = rConnection;
			return gDataBase.Connection.BeginTransaction(IsolationLevel.ReadCommitted);
		}

		#endregion

		#region Public

		/// <summary>
		/// Efetua o Commit da transação.
		/// </summary>
		public void Commit()
		{
			// After commit the connection is closed and the DataBase is unlinked; this object
			// cannot be used again, since gDataBase is then null.
			if (gTransaction != null)
				gTransaction.Commit();
			if (gTransaction != null &&
				gTransaction.Connection != null &&
				gTransaction.Connection.State == ConnectionState.Open)
			{
				gTransaction.Connection.Close();
				gTransaction.Connection.Dispose();
				gTransaction.Dispose();
			}
			// This also covers the case where the transaction's own connection was already closed.
			if (gDataBase.Connection.State != ConnectionState.Closed)
				gDataBase.Connection.Close();
			gDataBase.Transaction = null;
			gDataBase = null;
		}

		/// <summary>
		/// Efetua o Rollback da transação.
		/// </summary>
		public void Rollback()
		{
			// Mirrors Commit: after rollback the connection is closed and the DataBase is
			// unlinked, so this object cannot be used again.
			if (gTransaction != null)
				gTransaction.Rollback();
			if (gTransaction != null && gTransaction.Connection != null && gTransaction.Connection.State == ConnectionState.Open)
			{
				gTransaction.Connection.Close();
				gTransaction.Connection.Dispose();
				gTransaction.Dispose();
			}
			if (gDataBase.Connection.State != ConnectionState.Closed)
				gDataBase.Connection.Close();
			gDataBase.Transaction = null;
			gDataBase = null;
		}

		#endregion
	}
}
