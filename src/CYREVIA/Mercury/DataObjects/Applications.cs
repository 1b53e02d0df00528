/*
 * Reads and updates rows of the APPLICATIONS table and wraps every outcome in an OperationResult,
 * whose OperationException carries any failure. UpdateRandomFinger can join a caller's transaction
 * or run in its own. The List overloads pick their query text by whether filters are given and by
 * database type, then order the rows.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Applications
    {
		public static OperationResult UpdateRandomFinger(decimal pAPP_ID, decimal pRandomFinger, ConnectionInfo pConnInfo, Transaction pTransaction)
		{
			SqlQuery tSqlQuery;
			Transaction tTransaction;
			OperationResult tOperationResult = new OperationResult();

			// When pTransaction is null, the method owns the transaction it creates and commits or
			// rolls it back itself; otherwise the caller decides when to commit.
			if (pTransaction == null)
				tTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
			else
				tTransaction = pTransaction;

			try
			{
				tSqlQuery = new SqlQuery(tTransaction
										, @" UPDATE APPLICATIONS 
                                                               SET APP_RANDOMFINGER = {0}
                                                             WHERE APP_ID = {1} ");
				// Zero or negative values clear the column: pRandomFinger = 0 with pAPP_ID = 7
				// yields SET APP_RANDOMFINGER = NULL WHERE APP_ID = 7.
				if (pRandomFinger > 0)
					tSqlQuery.Query = string.Format(tSqlQuery.Query, pRandomFinger.ToString(), pAPP_ID.ToString());
				else
					tSqlQuery.Query = string.Format(tSqlQuery.Query, "NULL", pAPP_ID.ToString());

				tOperationResult.ReturnObject = tSqlQuery.ExecuteNonQuery();

				if (pTransaction == null)
					tTransaction.Commit();
			}
			catch (System.Exception ex)
			{
				tOperationResult.OperationException = new SerializableException(ex);
				if (pTransaction == null)
					tTransaction.Rollback();
			}
			return tOperationResult;
		}

		public static OperationResult List(DataFieldCollection pApplicationValues, ConnectionInfo pConnInfo)
		{
			// Keeps the join text as written, so the joins stay INNER rather than LEFT.
			return List(pApplicationValues, pConnInfo, true);
		}

		public static OperationResult List(DataFieldCollection pApplicationValues, ConnectionInfo pConnInfo, bool pInner)
		{
			DataBase tDataBase;
			SqlQuery tSqlQuery;
			string tQuery = string.Empty;
			OperationResult tOperationResult = new OperationResult();

			try
			{
				tDataBase = Instance.CreateDatabase(pConnInfo);
				if (pApplicationValues.Count == 0)
				{
					tQuery = ApplicationQd.qListApplication;
					if (!pInner)
					{
						// Every occurrence of INNER in the text becomes LEFT, so all such joins in
						// the query are widened at once.
						tQuery = tQuery.Replace("INNER", "LEFT");
					}
					tSqlQuery = new SqlQuery(tDataBase, tQuery);
					tSqlQuery.Query += " ORDER BY IssApp ASC";
				}
				else
				{
					if (tDataBase.DataBaseType == DataBaseType.Oracle)
					{
						tQuery = ApplicationQd.qListApplicationOracle;
					}
					else
					{
						tQuery = ApplicationQd.qListApplicationSql;
					}
					if (!pInner)
					{
						tQuery = tQuery.Replace("INNER", "LEFT");
					}
					tSqlQuery = new SqlQuery(tDataBase, tQuery);
					tSqlQuery.AddParameter(pApplicationValues);
					// This runs after AddParameter, so it also covers any APP_ID= text in the
					// query at that point and prefixes it with the APPLICATIONS table name.
					tSqlQuery.Query = tSqlQuery.Query.Replace("APP_ID=", "APPLICATIONS.APP_ID=");
					tSqlQuery.Query += " ORDER BY APPLICATIONS." + CYREVIA.Mercury.DataObjects.TableDefinitions.ApplicationTd._ISS_ID.Name + " , APPLICATIONS." + CYREVIA.Mercury.DataObjects.TableDefinitions.ApplicationTd._APP_ID.Name + " ASC";
				}

				tOperationResult.ReturnObject = tSqlQuery.ExecuteDataTable();
			}
			catch (System.Exception ex)
			{
				tOperationResult.OperationException = new SerializableException(ex);
			}
			return tOperationResult;
		}
	}
}
