/*
 * Starts the EOD_DBSYNC_PROCESS stored procedure on a background thread and reads RUNNINGSERVICES
 * rows with RSRT_ID 10. StartProcessByProc returns as soon as the thread starts. That thread calls
 * the procedure only when the configured database is Oracle and does nothing otherwise.
 * DataProcess and ReturnProcessingData are separate reads: the first lists recent rows, the second
 * the open one.
 */
using System;
using System.Threading;
using System.Data.OracleClient;
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
	public class ProcessEodDbSync
	{
		private const string QUERYDATAPROCESS = "select * from (select * from runningservices where rsrt_id = 10 order by rsr_id desc)where rownum <= 20";
		private const string QUERYDATAPROCESSSQL = "select top 10 * from runningservices where rsrt_id = 10 order by rsr_id desc";
		private const string QUERYRUNNINGSERVICES = "SELECT * FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 10";

		public static void StartProcessByProc()
		{
			try
			{
				// IsBackground lets the process exit without waiting for the procedure. Errors
				// inside the thread are caught in StartService, so this catch covers only creating
				// or starting the thread.
				Thread mThread = new Thread(StartService);
				mThread.IsBackground = true;
				mThread.Start();
			}
			catch (Exception) { }
		}

		private static void StartService()
		{
			if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
			{
				try
				{
					OracleParameter p;

					SqlQuery query = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), "EOD_DBSYNC_PROCESS");
					
					// The cast to OracleParameter depends on the Oracle check above.
					p = (OracleParameter)query.DataBase.CreateParameter();
					p.OracleType = OracleType.UInt32;
					p.ParameterName = "P_PROC_VERSION";
					p.Direction = System.Data.ParameterDirection.Input;
					p.Value = "16001";
					query.Parameters.Add(p);

					p = (OracleParameter)query.DataBase.CreateParameter();
					p.OracleType = OracleType.UInt32;
					p.ParameterName = "P_RESULT";
					p.Direction = System.Data.ParameterDirection.Output;
					p.Value = 0;
					query.Parameters.Add(p);

					p = (OracleParameter)query.DataBase.CreateParameter();
					p.OracleType = OracleType.VarChar;
					// An output string parameter needs a Size so the provider can reserve room for
					// the returned message.
					p.Size = 2000;
					p.ParameterName = "P_RESULT_MSG";
					p.Direction = System.Data.ParameterDirection.Output;
					p.Value = string.Empty;
					query.Parameters.Add(p);

					// P_RESULT and P_RESULT_MSG are not read; the procedure records its run in
					// RUNNINGSERVICES. A call that fails is recorded by CYREVIAException
					// (WEBEXCEPTIONS and the event log).
					query.ExecuteNonQueryProc();
				}
				catch (Exception ex) { new CYREVIAException("Erro ao executar a procedure EOD_DBSYNC_PROCESS", ex); }
			}
		}

		/// <summary>
		/// Oracle has no TOP, so the ordered select is wrapped and limited with ROWNUM. The Oracle
		/// branch returns up to the 20 highest RSR_ID rows, the other branch up to 10.
		/// </summary>
		public static System.Data.DataTable DataProcess()
		{
			if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
			{
				SelectCommand sCommand = new SelectCommand(QUERYDATAPROCESS);
				return sCommand.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			else
			{
				SelectCommand sCommand = new SelectCommand(QUERYDATAPROCESSSQL);
				return sCommand.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
		}

		/// <summary>
		/// Looks for a row with status 'O' and no RSR_END, and returns null if the query throws.
		/// </summary>
		public static System.Data.DataRow ReturnProcessingData()
		{
			try
			{
				SelectCommand dcmActiveServices = new SelectCommand(QUERYRUNNINGSERVICES);
				return dcmActiveServices.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch
			{
				return null;
			}
		}
	}
}
