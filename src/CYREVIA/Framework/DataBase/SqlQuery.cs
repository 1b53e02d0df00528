/*
 * Wraps one SQL text or stored-procedure name and its parameters for a DataBase, and runs it as a
 * scalar, non-query, single-row, DataSet or paged read. Each Execute method first rewrites ">>"
 * markers through ParseQuery, then builds a command or adapter from the DataBase factories and the
 * shared parameter list. When the DataBase carries a Transaction, commands run on
 * DataBase.Connection inside it and are left open for Transaction.Commit or Rollback to close.
 * Otherwise each call opens its own connection and closes it before returning. ExecuteNonQueryProc
 * differs: on success it keeps its command open until Dispose is called.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace CYREVIA.Framework.DataBase
{
	/// <summary>
	/// Classe que representa uma consulta SQL.
	/// </summary>
	public sealed class SqlQuery : IDisposable
	{
		#region Variables & Properties

		/// <summary>
		/// Filled by the AddParameter overloads; CreateCommand and the adapter builders add these
		/// same parameter objects to every command they make.
		/// </summary>
		private List<IDataParameter> gParameters = new List<IDataParameter>();
		private DataBase gDataBase;
		private string gQuery;
		/// <summary>
		/// Holds commands that ExecuteNonQueryProc ran outside a transaction; their connections
		/// stay open until Dispose closes them.
		/// </summary>
		private List<IDbCommand> gDisposeOnFinalizer = new List<IDbCommand>();

		/// <summary>
		/// Recupera a consulta sql sendo executado.
		/// </summary>
		public string Query
		{
			get { return gQuery; }
			set { gQuery = value; }
		}

		/// <summary>
		/// Recupera a lista de parametros para pesquisa.
		/// </summary>
		public List<IDataParameter> Parameters
		{
			get { return gParameters; }
		}

		/// <summary>
		/// Recupera o objeto DataBase para o banco utilizado.
		/// </summary>
		public DataBase DataBase
		{
			get { return gDataBase; }
		}

		#endregion

		#region Construct

		/// <summary>
		/// Inicia uma nova classe para consulta SQL.
		/// </summary>
		/// <param name="pDataBase">Objeto do banco de dados para execução.</param>
		/// <param name="pQuery">Consulta SQL para execução.</param>
		public SqlQuery(DataBase pDataBase, string pQuery)
		{
			gDataBase = pDataBase;
			// The whole query text is upper-cased once here, and the command-based Execute methods
			// upper-case the command text again, so names and markers in it end up in upper case.
			gQuery = pQuery.ToUpper();
		}

		/// <summary>
		/// Inicia uma nova classe para consulta SQL dentro de uma transação.
		/// </summary>
		/// <param name="pTransaction">Objeto de trasação para execução.</param>
		/// <param name="pQuery">Consulta SQL para execução.</param>
		public SqlQuery(Transaction pTransaction, string pQuery)
		{
			gDataBase = pTransaction.DataBase;
			gQuery = pQuery.ToUpper();
			// Transaction state lives on the shared DataBase object, so every SqlQuery built on
			// that DataBase after this point also runs inside the transaction until Commit or
			// Rollback clears it.
			DataBase.Transaction = pTransaction;
		}

		~SqlQuery()
		{
			// Every step is inside a catch-all, so an exception never leaves the finalizer.
			try
			{
				gDataBase = null;
				DataBase.Transaction = null;
				Dispose();
			}
			catch { }
		}

		#endregion

		#region Private

		private IDbCommand CreateCommand()
		{
			// The command gets its own new connection here; the Execute methods replace it with
			// DataBase.Connection when a transaction is active, so this connection is opened only
			// in the no-transaction path.
			IDbCommand rCommand = gDataBase.CreateCommand();
			rCommand.CommandTimeout = gDataBase.ConnectionTimeout;
			rCommand.Connection = gDataBase.CreateConnection();
			rCommand.CommandText = gQuery;
			foreach (IDbDataParameter rParam in gParameters)
				rCommand.Parameters.Add(rParam);
			rCommand.CommandType = CommandType.Text;
			// Enlisting here only matters once the caller has swapped in the transaction's
			// connection.
			if (gDataBase.Transaction != null) rCommand.Transaction = gDataBase.Transaction.InternalTransaction;
			return rCommand;
		}

		private IDbDataAdapter CreateDataAdapter()
		{
			IDbDataAdapter rDataAdapter = gDataBase.CreateDataAdapter();
			// Unlike CreateCommand, no command text or transaction is set here; each caller sets
			// CommandText from gQuery and, inside a transaction, sets the connection and
			// transaction itself.
			rDataAdapter.SelectCommand = gDataBase.CreateCommand();
			rDataAdapter.SelectCommand.CommandTimeout = gDataBase.ConnectionTimeout;
			rDataAdapter.SelectCommand.Connection = gDataBase.CreateConnection();
			foreach (IDbDataParameter rParam in gParameters)
				rDataAdapter.SelectCommand.Parameters.Add(rParam);
			rDataAdapter.SelectCommand.CommandType = CommandType.Text;
			return rDataAdapter;
		}

		private IDbDataAdapter CreateDataAdapterProc()
		{
			IDbDataAdapter rDataAdapter = gDataBase.CreateDataAdapter();
			rDataAdapter.SelectCommand = gDataBase.CreateCommand();
			rDataAdapter.SelectCommand.CommandTimeout = gDataBase.ConnectionTimeout;
			rDataAdapter.SelectCommand.Connection = gDataBase.CreateConnection();
			foreach (IDbDataParameter rParam in gParameters)
				rDataAdapter.SelectCommand.Parameters.Add(rParam);
			// With StoredProcedure, the text in gQuery is taken as a procedure name rather than as
			// SQL.
			rDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			return rDataAdapter;
		}

		#endregion

		#region Public

		/// <summary>
		/// Adiciona um parametro à consulta.
		/// </summary>
		public void AddParameter(string paramName, object value)
		{
			IDataParameter rParam = DataBase.CreateParameter();
			rParam.ParameterName = paramName;
			// A null value is sent as DBNull.Value, so the provider passes SQL NULL instead of
			// leaving the value unset.
			if (value != null)
				rParam.Value = value;
			else
				rParam.Value = DBNull.Value;
			Parameters.Add(rParam);
		}

		/// <summary>
		/// Adiciona um parametro à consulta.
		/// </summary>
		public void AddParameter(string paramName, object value, DbType type)
		{
			IDataParameter rParam = DataBase.CreateParameter();
			rParam.ParameterName = paramName;
			rParam.DbType = type;
			if (value != null) rParam.Value = value; else rParam.Value = DBNull.Value;
			Parameters.Add(rParam);
		}

		/// <summary>
		/// Adiciona um parametro à consulta.
		/// </summary>
		/// <param name="paramName">Nome do parametro</param>
		/// <param name="value">Valor do Parametro</param>
		public void AddParameter(string paramName, object value, ParameterDirection direction)
		{
			IDataParameter rParam = DataBase.CreateParameter();
			rParam.ParameterName = paramName;
			// Direction lets a stored procedure fill Output or ReturnValue parameters, whose Value
			// can be read from Parameters after the call.
			rParam.Direction = direction;
			if (value != null)
				rParam.Value = value;
			else
				rParam.Value = DBNull.Value;
			Parameters.Add(rParam);
		}

		/// <summary>
		/// Adiciona um parametro à consulta.
		/// </summary>
		/// <param name="paramName">Nome do parametro</param>
		/// <param name="value">Valor do Parametro</param>
		/// <param name="direction">Tipo de direção do parâmetro</param>
		public void AddParameter(string paramName, object value, ParameterDirection direction, DbType type)
		{
			IDataParameter rParam = DataBase.CreateParameter();
			rParam.ParameterName = paramName;
			rParam.Direction = direction;
			rParam.DbType = type;
			if (value != null) rParam.Value = value; else rParam.Value = DBNull.Value;
			Parameters.Add(rParam);
		}

		public void ParseQuery()
		{
			// ">>" is the neutral bind marker written in query text; it becomes "@" for SqlServer
			// and ":" for every other DataBaseType. Example: "WHERE ID = >>ID" becomes "WHERE ID =
			// @ID" on SqlServer and "WHERE ID = :ID" otherwise. The result is written back to
			// Query, and a second call finds no ">>" left, so running it from each Execute method
			// is harmless.
			string variableBind = ":";
			if (DataBase.DataBaseType == DataBaseType.SqlServer) variableBind = "@";
			Query = Query.Replace(">>", variableBind);
		}

		/// <summary>
		/// Executa uma consulta de seleção Scalar.
		/// </summary>
		/// <returns>Retorna objeto com informação.</returns>
		public object ExecuteScalar()
		{
			ParseQuery();
			IDbCommand rCommand = CreateCommand();
			rCommand.CommandText = rCommand.CommandText.ToUpper();
			object rRetorno;
			// Outside a transaction the command's own connection is opened; inside one it uses the
			// shared connection, which Transaction already opened.
			if (gDataBase.Transaction == null)
			{
				rCommand.Connection.Open();
			}
			else
			{
				rCommand.Connection = gDataBase.Connection;
			}
			try
			{
				rRetorno = rCommand.ExecuteScalar();
			}
			finally
			{
				// The transaction's connection is not closed here because later queries and Commit
				// or Rollback still need it.
				if (gDataBase.Transaction == null)
					ManualDispose(rCommand);
			}
			return rRetorno;
		}

		public T ExecuteScalar<T>()
		{
			ParseQuery();
			IDbCommand rCommand = CreateCommand();
			rCommand.CommandText = rCommand.CommandText.ToUpper();
			object rRetorno;
			if (gDataBase.Transaction == null)
			{
				rCommand.Connection.Open();
			}
			else
			{
				rCommand.Connection = gDataBase.Connection;
			}
			try
			{
				rRetorno = rCommand.ExecuteScalar();
			}
			finally
			{
				if (gDataBase.Transaction == null)
					ManualDispose(rCommand);
			}
			// The unboxing cast needs T to match the returned type exactly. A boxed Int32 cast to
			// long throws InvalidCastException, and so does a DBNull result. A null result with a
			// value type T throws NullReferenceException.
			return (T)rRetorno;
		}

		/// <summary>
		/// Executa uma consulta de alteração, inserção ou exclusão.
		/// </summary>
		public int ExecuteNonQuery()
		{
			int rRetorno = 0;
			try
			{
				ParseQuery();
				IDbCommand rCommand = CreateCommand();
				rCommand.CommandText = rCommand.CommandText.ToUpper();
				if (gDataBase.Transaction == null)
				{
					rCommand.Connection.Open();
				}
				else
				{
					rCommand.Connection = gDataBase.Connection;
				}
				try
				{
					rRetorno = rCommand.ExecuteNonQuery();
				}
				finally
				{
					if (gDataBase.Transaction == null)
						ManualDispose(rCommand);
				}
			}
			catch (Exception e)
			{
				// Frame 0 is the deepest frame, where the exception was thrown; GetFileLineNumber
				// gives 0 when no debug symbols are present.
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(e, true);
				System.Diagnostics.StackFrame lL = st.GetFrame(0);
				// Three separate Information entries go to the Application log (the method name,
				// the frame and the line); the exception is then rethrown to the caller.
				using (System.Diagnostics.EventLog lEv1 = new System.Diagnostics.EventLog(("Application")))
				{
					lEv1.Source = "Application";
					lEv1.WriteEntry(("ExecuteNonQuery"), System.Diagnostics.EventLogEntryType.Information, 101, System.Convert.ToInt16(1));
				}
				using (System.Diagnostics.EventLog lEv1 = new System.Diagnostics.EventLog(("Application")))
				{
					lEv1.Source = "Application";
					lEv1.WriteEntry(("Frame: ") + lL, System.Diagnostics.EventLogEntryType.Information, 101, System.Convert.ToInt16(1));
				}
				using (System.Diagnostics.EventLog lEv1 = new System.Diagnostics.EventLog(("Application")))
				{
					lEv1.Source = "Application";
					lEv1.WriteEntry(("Linha: ") + lL.GetFileLineNumber(), System.Diagnostics.EventLogEntryType.Information, 101, System.Convert.ToInt16(1));
				}
				throw e;
			}
			return rRetorno;
		}

		/// <summary>
		/// Executa uma consulta de alteração, inserção ou exclusão.
		/// </summary>
		/// <returns>Retorna o número de registros afetados.</returns>
		public int ExecuteNonQueryProc()
		{
			ParseQuery();
			IDbCommand rCommand = CreateCommand();
			rCommand.CommandText = rCommand.CommandText.ToUpper();
			// The text in gQuery runs here as a stored-procedure name, replacing the Text type
			// that CreateCommand set.
			rCommand.CommandType = CommandType.StoredProcedure;
			int rRetorno;
			if (gDataBase.Transaction == null)
			{
				rCommand.Connection.Open();
			}
			else
			{
				rCommand.Connection = gDataBase.Connection;
			}
			try
			{
				rRetorno = rCommand.ExecuteNonQuery();
			}
			catch
			{
				// A failed call has no output to read, so its connection is closed at once.
				if (gDataBase.Transaction == null)
					ManualDispose(rCommand);
				throw;
			}
			// On success the command and its open connection are kept in gDisposeOnFinalizer and
			// are only closed by Dispose, so callers must dispose this SqlQuery.
			if (gDataBase.Transaction == null)
				AddForFutureDispose(rCommand);
			return rRetorno;
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <returns>Retorna nulo caso haja algum erro ou não retorne nenhum objeto.</returns>
		public DataRow ExecuteDataRow()
		{
			ParseQuery();
			IDbCommand rCommand = CreateCommand();
			rCommand.CommandText = rCommand.CommandText.ToUpper();
			IDataReader rReader = null;
			DataTable rTable = new DataTable();
			try
			{
				if (gDataBase.Transaction == null) rCommand.Connection.Open(); else rCommand.Connection = gDataBase.Connection;
				// SingleRow asks the provider for at most one row; Load copies it into rTable
				// before the reader is closed.
				using (rReader = rCommand.ExecuteReader(CommandBehavior.SingleRow))
					rTable.Load(rReader);
				// No rows gives null. A SystemException during open or read is swallowed and also
				// ends in null at the bottom, so callers cannot tell an empty result from a
				// failure.
				if (rTable.Rows.Count != 0) return rTable.Rows[0];
				else return null;
			}
			catch (SystemException) { }
			finally
			{
				if (gDataBase.Transaction == null) ManualDispose(rCommand);
				if (rReader != null) rReader.Dispose();
				rTable.Dispose();
			}
			return null;
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <returns>Retorna a primeira tabela do resultado.</returns>
		public DataTable ExecuteDataTable()
		{
			// Tables[0] throws IndexOutOfRangeException if the query yields no result set.
			return ExecuteDataSet().Tables[0];
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <returns>Retorna a primeira tabela do resultado.</returns>
		public DataTable ExecuteDataTableProc()
		{
			ParseQuery();
			IDbDataAdapter rDataAdapter = CreateDataAdapterProc();
			DataSet rDataSetAux = new DataSet();
			rDataSetAux.Locale = CultureInfo.InvariantCulture;
			rDataAdapter.SelectCommand.CommandText = gQuery;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Open();
			}
			else
			{
				rDataAdapter.SelectCommand.Connection = gDataBase.Connection;
				rDataAdapter.SelectCommand.Transaction = gDataBase.Transaction.InternalTransaction;
				// DbDataAdapter.Fill closes a connection it had to open itself, so the shared
				// connection is opened beforehand to keep it open for the rest of the transaction.
				if (gDataBase.Connection.State != ConnectionState.Open) gDataBase.Connection.Open();
			}
			// If Fill throws outside a transaction, FillClosingOnError closes the connection
			// before rethrowing; the success path closes it just below.
			FillClosingOnError(rDataAdapter, () => rDataAdapter.Fill(rDataSetAux));
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Close();
				rDataAdapter.SelectCommand.Connection.Dispose();
				rDataAdapter.SelectCommand.Dispose();
			}
			((DbDataAdapter)rDataAdapter).Dispose();
			return rDataSetAux.Tables[0];
		}

		public DataTableCollection ExecuteDataTablesProc()
		{
			ParseQuery();
			IDbDataAdapter rDataAdapter = CreateDataAdapterProc();
			DataSet rDataSetAux = new DataSet();
			rDataSetAux.Locale = CultureInfo.InvariantCulture;
			rDataAdapter.SelectCommand.CommandText = gQuery;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Open();
			}
			else
			{
				rDataAdapter.SelectCommand.Connection = gDataBase.Connection;
				rDataAdapter.SelectCommand.Transaction = gDataBase.Transaction.InternalTransaction;
				if (gDataBase.Connection.State != ConnectionState.Open) gDataBase.Connection.Open();
			}
			FillClosingOnError(rDataAdapter, () => rDataAdapter.Fill(rDataSetAux));
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Close();
				rDataAdapter.SelectCommand.Connection.Dispose();
				rDataAdapter.SelectCommand.Dispose();
			}
			((DbDataAdapter)rDataAdapter).Dispose();
			// Returns every result set the procedure produced, named Table, Table1 and so on, in
			// the order they came back.
			return rDataSetAux.Tables;
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <param name="pPage">Número da página</param>
		/// <param name="pNumberOfRegisters">Número de registros por página</param>
		/// <returns>Retorna os registros da página com as informações de paginação.</returns>
		public Data ExecuteDataTable(int pPage, int pNumberOfRegisters)
		{
			// A value of -1 means one page holding all rows. Any other value must be positive: 0
			// makes the page count below divide by zero. pPage is 1-based.
			if (pNumberOfRegisters == -1) pNumberOfRegisters = int.MaxValue;
			pPage--;
			// rStart is the zero-based first row of the page. Example: page 3 with 10 per page
			// gives pPage 2 and rStart 20.
			int rStart = pPage * pNumberOfRegisters;
			ParseQuery();
			DbDataAdapter rDataAdapter = (DbDataAdapter)CreateDataAdapter();
			DataSet rDataSetAux = new DataSet();
			rDataSetAux.Locale = CultureInfo.InvariantCulture;
			rDataAdapter.SelectCommand.CommandText = gQuery;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Open();
			}
			else
			{
				rDataAdapter.SelectCommand.Connection = (DbConnection)gDataBase.Connection;
				rDataAdapter.SelectCommand.Transaction = (DbTransaction)gDataBase.Transaction.InternalTransaction;
				if (gDataBase.Connection.State != ConnectionState.Open) gDataBase.Connection.Open();
			}
			FillClosingOnError(rDataAdapter, () =>
			{
				// The query runs twice. The first Fill keeps only the rows from rStart through
				// rStart+pNumberOfRegisters-1 in "Table"; the second loads every row into
				// "TableFull" just to count them.
				rDataAdapter.Fill(rDataSetAux, rStart, pNumberOfRegisters, "Table");
				rDataAdapter.Fill(rDataSetAux, "TableFull");
			});
			int rRegisters = rDataSetAux.Tables["TableFull"].Rows.Count;
			// This is ceiling division for the page count. Example: 45 rows at 10 per page gives 4
			// with remainder 5, so 5 pages. 0 rows gives 0 pages. With -1, 45 / int.MaxValue is 0
			// with remainder 45, so 1 page.
			int rPages = (rRegisters) / pNumberOfRegisters;
			int rReminder = (rRegisters) % pNumberOfRegisters;
			if (rReminder != 0) rPages++;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Close();
				rDataAdapter.SelectCommand.Connection.Dispose();
				rDataAdapter.SelectCommand.Dispose();
			}
			rDataAdapter.Dispose();
			// pPage + 1 restores the 1-based page number the caller passed in.
			return new Data(rDataSetAux.Tables["Table"], pPage + 1, rPages, rRegisters, pNumberOfRegisters);
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <param name="pPage">Número da página</param>
		/// <param name="pNumberOfRegisters">Número de registros por página</param>
		/// <returns>Retorna os registros da página com as informações de paginação.</returns>
		public Data ExecuteDataTableProc(int pPage, int pNumberOfRegisters)
		{
			if (pNumberOfRegisters == -1) pNumberOfRegisters = int.MaxValue;
			pPage--;
			int rStart = pPage * pNumberOfRegisters;
			ParseQuery();
			DbDataAdapter rDataAdapter = (DbDataAdapter)CreateDataAdapterProc();
			DataSet rDataSetAux = new DataSet();
			rDataSetAux.Locale = CultureInfo.InvariantCulture;
			rDataAdapter.SelectCommand.CommandText = gQuery;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Open();
			}
			else
			{
				rDataAdapter.SelectCommand.Connection = (DbConnection)gDataBase.Connection;
				rDataAdapter.SelectCommand.Transaction = (DbTransaction)gDataBase.Transaction.InternalTransaction;
				if (gDataBase.Connection.State != ConnectionState.Open) gDataBase.Connection.Open();
			}
			FillClosingOnError(rDataAdapter, () =>
			{
				rDataAdapter.Fill(rDataSetAux, rStart, pNumberOfRegisters, "Table");
				rDataAdapter.Fill(rDataSetAux, "TableFull");
			});
			int rRegisters = rDataSetAux.Tables["TableFull"].Rows.Count;
			int rPages = (rRegisters) / pNumberOfRegisters;
			int rReminder = (rRegisters) % pNumberOfRegisters;
			if (rReminder != 0) rPages++;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Close();
				rDataAdapter.SelectCommand.Connection.Dispose();
				rDataAdapter.SelectCommand.Dispose();
			}
			rDataAdapter.Dispose();
			return new Data(rDataSetAux.Tables["Table"], pPage + 1, rPages, rRegisters, pNumberOfRegisters);
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <param name="pSortExpression">Expressão sortenada</param>
		/// <param name="pPage">Número da página</param>
		/// <param name="pNumberOfRegisters">Número de registros por página</param>
		/// <returns>Retorna os registros da página com as informações de paginação.</returns>
		public Data ExecuteDataTableProc(string pSortExpression, int pPage, int pNumberOfRegisters)
		{
			// Uses the same page arithmetic as ExecuteDataTableProc(int, int), but the page is cut
			// after sorting; pSortExpression must not be null, since it is trimmed below.
			if (pNumberOfRegisters == -1) pNumberOfRegisters = int.MaxValue;
			pPage--;
			int rStart = pPage * pNumberOfRegisters;
			ParseQuery();
			DbDataAdapter rDataAdapter = (DbDataAdapter)CreateDataAdapterProc();
			DataSet rDataSetAux = new DataSet();
			rDataSetAux.Locale = CultureInfo.InvariantCulture;
			rDataAdapter.SelectCommand.CommandText = gQuery;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Open();
			}
			else
			{
				rDataAdapter.SelectCommand.Connection = (DbConnection)gDataBase.Connection;
				rDataAdapter.SelectCommand.Transaction = (DbTransaction)gDataBase.Transaction.InternalTransaction;
				if (gDataBase.Connection.State != ConnectionState.Open) gDataBase.Connection.Open();
			}
			// Only one Fill here: all rows load into "TableFull" and are sorted in memory, and the
			// Data(DataView, ...) constructor copies out the page.
			FillClosingOnError(rDataAdapter, () => rDataAdapter.Fill(rDataSetAux, "TableFull"));
			int rRegisters = rDataSetAux.Tables["TableFull"].Rows.Count;
			int rPages = (rRegisters) / pNumberOfRegisters;
			int rReminder = (rRegisters) % pNumberOfRegisters;
			if (rReminder != 0) rPages++;
			// Sorting is skipped for an empty table or a blank expression, which leaves the rows
			// in the order returned. Sort takes DataView syntax, for example "NAME DESC", with
			// column names as they appear in the result.
			if (rDataSetAux.Tables["TableFull"].Rows.Count > 0 && !string.IsNullOrEmpty(pSortExpression.Trim()))
				rDataSetAux.Tables["TableFull"].DefaultView.Sort = pSortExpression;
			if (gDataBase.Transaction == null)
			{
				rDataAdapter.SelectCommand.Connection.Close();
				rDataAdapter.SelectCommand.Connection.Dispose();
				rDataAdapter.SelectCommand.Dispose();
			}
			rDataAdapter.Dispose();
			// The view, not the table, is passed, so the page slice follows the sort order; Data
			// copies up to pNumberOfRegisters rows from index rStart of the view into a cloned
			// table.
			return new Data(rDataSetAux.Tables["TableFull"].DefaultView, pPage + 1, rPages, rRegisters, pNumberOfRegisters);
		}

		/// <summary>
		/// Executa uma consulta de seleção.
		/// </summary>
		/// <returns>Retorna o resultado da consulta.</returns>
		public DataSet ExecuteDataSet()
		{
			ParseQuery();
			IDbDataAdapter rDataAdapter = CreateDataAdapter();
			DataSet rDataSetAux = new DataSet();
			rDataSetAux.Locale = CultureInfo.InvariantCulture;
			rDataAdapter.SelectCommand.CommandText = gQuery;
			try
			{
				// A SystemException while opening is swallowed and the finally block still runs
				// Fill. Fill opens the connection itself if it is still closed.
				if (gDataBase.Transaction == null)
				{
					rDataAdapter.SelectCommand.Connection.Open();
				}
				else
				{
					rDataAdapter.SelectCommand.Connection = gDataBase.Connection;
					rDataAdapter.SelectCommand.Transaction = gDataBase.Transaction.InternalTransaction;
					if (gDataBase.Connection.State != ConnectionState.Open) gDataBase.Connection.Open();
				}
			}
			catch (SystemException) { }
			finally
			{
				FillClosingOnError(rDataAdapter, () => rDataAdapter.Fill(rDataSetAux));
				if (gDataBase.Transaction == null)
				{
					rDataAdapter.SelectCommand.Connection.Close();
					rDataAdapter.SelectCommand.Connection.Dispose();
					rDataAdapter.SelectCommand.Dispose();
				}
				((DbDataAdapter)rDataAdapter).Dispose();
			}
			return rDataSetAux;
		}

		/// <summary>
		/// Runs pFill; when it throws outside a transaction, the adapter's connection is closed and
		/// disposed before the exception goes on.
		/// </summary>
		private void FillClosingOnError(IDbDataAdapter pDataAdapter, Action pFill)
		{
			try
			{
				pFill();
			}
			catch
			{
				// Inside a transaction the shared connection is left open so that Rollback can
				// still use it.
				if (gDataBase.Transaction == null)
					ManualDispose(pDataAdapter.SelectCommand);
				throw;
			}
		}

		private void ManualDispose(IDbCommand lCommand)
		{
			// Each step has its own try, so a failing Close still lets the connection and the
			// command be disposed.
			try
			{
				lCommand.Connection.Close();
			}
			catch { }
			try
			{
				lCommand.Connection.Dispose();
			}
			catch { }
			try
			{
				lCommand.Dispose();
			}
			catch { }
		}
		#endregion

		public void Dispose()
		{
			// The list is never cleared, so a second Dispose runs ManualDispose again on the same
			// commands; ManualDispose swallows any errors this raises.
			if (gDisposeOnFinalizer != null && gDisposeOnFinalizer.Count != 0)
			{
				foreach (IDbCommand rCommand in gDisposeOnFinalizer)
				{
					ManualDispose(rCommand);
				}
			}
		}

		private void AddForFutureDispose(IDbCommand lCommand)
		{
			gDisposeOnFinalizer.Add(lCommand);
		}


	}
}
