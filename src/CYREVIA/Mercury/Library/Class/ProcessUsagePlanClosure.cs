/*
 * Runs a fixed batch of stored procedures for usage closing and records each run as one
 * RUNNINGSERVICES row of service type 5. StartService calls ProcessService, which first inserts
 * that row through StartLog and keeps its key in LOG_ID. Every later LogProcess, StopLog and
 * ErrorLog call updates the same row, so StartLog must run first. The procedures run in this
 * order: pre-paid usage closure, post-paid usage closure, bonus generation, then bill closure, and
 * each is called only when the database is Oracle. The static helpers let callers check for a run
 * that is still open and read recent runs.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Globalization;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public class ProcessUsagePlanClosure : CYREVIA.Mercury.Library.Base.BaseService
    {

        #region private const
        /// <summary>
        /// Oracle form: the subquery orders the type-5 runs by RSR_ID descending, and the outer
        /// query keeps rows with rownum &lt; 10, so at most 9 rows come back.
        /// </summary>
        private const string QUERYDATAPROCESS =
                    @"select * from (select * from runningservices where rsrt_id = 5 order by rsr_id desc)where rownum < 10";
        /// <summary>
        /// Used on any other database type; returns at most the 10 type-5 rows with the highest
        /// RSR_ID.
        /// </summary>
        private const string QUERYDATAPROCESSSQL =
                                @"select top 10 * from runningservices where rsrt_id = 5 order by rsr_id desc";
        /// <summary>
        /// A run counts as open while its status is 'O' and RSR_END is null. StartLog writes
        /// exactly that state, and StopLog and ErrorLog both change the status away from 'O'.
        /// </summary>
        private const string QUERYHASPROCESSRUNNING =
                    @"select count(1) from runningservices where rsr_status = 'O' and rsr_end is null and rsrt_id = 5";
        /// <summary>
        /// Same filter as the count query, but it returns the open runs' full rows.
        /// </summary>
        private const string QUERYRETURNPROCESSINGDATA =
                   @"select * from runningservices where rsr_status = 'O' and rsr_end is null and rsrt_id = 5";
        #endregion
        #region private var

        /// <summary>
        /// Key of the RUNNINGSERVICES row created by StartLog. It is 0 on a new instance until
        /// StartLog finishes, and every log update filters on it.
        /// </summary>
        private decimal LOG_ID;
        /// <summary>
        /// StartLog writes this value to RSR_REGUSER, and the RegUser getter appends it to the
        /// stored name.
        /// </summary>
        private const string gRegUserProcess = "SRV_RITOUSER";
        private string gRegUser;

        #endregion

        #region public var

        /// <summary>
        /// The getter does not return the name as it was set. For example, "ADMIN" reads back as
        /// "ADMIN_SRV_RITOUSER", and an unset name gives "_SRV_RITOUSER".
        /// </summary>
        public string RegUser
        {
            set
            {
                gRegUser = value;
            }
            get
            {
                return gRegUser + "_" + gRegUserProcess;
            }
        }

        #endregion

        /// <summary>
        /// One collector per instance. LogProcess calls AddLogMessage on it, and StopLog and
        /// ErrorLog pass it LOG_ID.
        /// </summary>
        private RunningServicesExec gRunningServicesExec = new RunningServicesExec();

        /// <summary>
        /// Keeps the caller's name for RegUser; StartLog still writes the log row with
        /// gRegUserProcess.
        /// </summary>
        public ProcessUsagePlanClosure(String pRegUser)
        {
            gRegUser = pRegUser;
        }

        public ProcessUsagePlanClosure()
            : base()
        {
        }

        public void StartService()
        {
            ProcessService();
        }

        /// <summary>
        /// The row's status moves from 'O' at StartLog to 'C' at StopLog, or to 'E' through
        /// ErrorLog when an exception escapes the try block.
        /// </summary>
        private void ProcessService()
        {
            try
            {
                StartLog();
                LogProcess("1", @"Início de processamento de fechamento de uso.");

                // Each step records its failures in RSR_PROCESS2 of the log row, and the order of
                // these calls is the order the procedures run in.
                ExecuteProcessUsageClosure();
                ExecuteProcessBonusRechargeOrder();
                ExecuteProcessBillClosured();

                LogProcess("1", @"Fim de processamento de fechamento de uso.");
                StopLog();
            }
            catch (Exception)
            {
                // Each Execute step catches its own exceptions and LogProcess swallows its own, so
                // this branch is mainly reached by failures in StartLog or StopLog. If StartLog
                // itself failed, LOG_ID still holds its earlier value.
                ErrorLog();
            };
        }

        /// <summary>
        /// Calls CIT_PROCESSUSAGECLOSURE and then CIT_PROCESSUSAGECLOSUREPOST, each with two output
        /// parameters. When a procedure's P_RESULT is 0, its message is added to the returned
        /// OperationResult. The post-paid call still runs when the pre-paid one returned 0, but an
        /// exception in the first call skips the second, because both share one try block.
        /// </summary>
        private OperationResult ExecuteProcessUsageClosure()
        {
            int lRes = 0;
            string lResMsg = string.Empty;

            OperationResult lResult = new OperationResult();

            try
            {
                LogProcess("2", @"Executando procedure de fechamento de uso - Pré Pago.");
                // On any other database type the procedure call is skipped and only the log
                // messages are written.
                if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                    SqlQuery lGlobalQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), @"CIT_PROCESSUSAGECLOSURE");

                    List<IDataParameter> parms = new List<IDataParameter>();

                    // The parameter comes from the database object's factory and is then cast to
                    // OracleParameter; that cast holds only inside this Oracle branch.
                    IDataParameter parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parm.ParameterName = "P_RESULT";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lRes;
                    parms.Add(parm);

                    parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes_msg
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parm).Size = 200;
                    // The Size set above limits the returned message to 200 characters.
                    parm.ParameterName = "P_RESULT_MSG";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lResMsg;
                    parms.Add(parm);

                    // P_RESULT is added first and P_RESULT_MSG second, which is why the checks
                    // below read them as Parameters[0] and Parameters[1].
                    lGlobalQuery.Parameters.AddRange(parms);

                    lGlobalQuery.ExecuteNonQueryProc();

                    // A P_RESULT of 0 is treated as failure: the procedure's message goes into the
                    // result and the log. Any other value continues without a message.
                    if (Convert.ToInt32(lGlobalQuery.Parameters[0].Value) == 0)
                    {
                        lResult.AddErrorMessage(lGlobalQuery.Parameters[1].Value.ToString());
                        LogProcess("2", @"Erro ao executar a procedure de fechamento de uso - Pré Pago.");
                        LogProcess("2", @"ERRO: " + lGlobalQuery.Parameters[1].Value.ToString());
                    }
                    else
                    {

                    }
                }
                else
                {
                }

                // Second procedure, built and checked the same way as the first.
                LogProcess("2", @"Executando procedure de fechamento de uso - Pós Pago.");
                if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                    SqlQuery lGlobalQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), @"CIT_PROCESSUSAGECLOSUREPOST");

                    List<IDataParameter> parms = new List<IDataParameter>();

                    IDataParameter parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parm.ParameterName = "P_RESULT";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lRes;
                    parms.Add(parm);

                    parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes_msg
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parm).Size = 200;
                    parm.ParameterName = "P_RESULT_MSG";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lResMsg;
                    parms.Add(parm);

                    lGlobalQuery.Parameters.AddRange(parms);

                    lGlobalQuery.ExecuteNonQueryProc();

                    if (Convert.ToInt32(lGlobalQuery.Parameters[0].Value) == 0)
                    {
                        lResult.AddErrorMessage(lGlobalQuery.Parameters[1].Value.ToString());
                        LogProcess("2", @"Erro ao executar a procedure de fechamento de uso.");
                        LogProcess("2", @"ERRO: " + lGlobalQuery.Parameters[1].Value.ToString());
                    }
                    else
                    {

                    }
                }
                else
                {
                }
                LogProcess("2", @"Procedure de fechamento de uso executada com sucesso.");
            }
            catch (Exception er)
            {
                // Errors from either procedure end up here, including a P_RESULT that
                // Convert.ToInt32 cannot convert. The full exception text is logged, and
                // LogProcess cuts anything over 200 characters to 199.
                LogProcess("2", @"Erro no processamento de fechamentos de uso. Erro: " + er.ToString());
            }
            return lResult;
        }

        /// <summary>
        /// Calls CIT_PROCESSBILLCLOSURED with the same two output parameters; unlike the other
        /// steps, it also logs P_RESULT_MSG when P_RESULT is non-zero.
        /// </summary>
        private OperationResult ExecuteProcessBillClosured()
        {
            int lRes = 0;
            string lResMsg = string.Empty;

            OperationResult lResult = new OperationResult();

            try
            {
                LogProcess("2", @"Executando procedure de fechamento de fatura.");
                if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                    SqlQuery lGlobalQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), @"CIT_PROCESSBILLCLOSURED");

                    List<IDataParameter> parms = new List<IDataParameter>();

                    IDataParameter parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parm.ParameterName = "P_RESULT";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lRes;
                    parms.Add(parm);

                    parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes_msg
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parm).Size = 200;
                    parm.ParameterName = "P_RESULT_MSG";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lResMsg;
                    parms.Add(parm);

                    lGlobalQuery.Parameters.AddRange(parms);

                    lGlobalQuery.ExecuteNonQueryProc();

                    if (Convert.ToInt32(lGlobalQuery.Parameters[0].Value) == 0)
                    {
                        lResult.AddErrorMessage(lGlobalQuery.Parameters[1].Value.ToString());
                        LogProcess("2", @"Erro ao executar a procedure de fechamento de fatura.");
                        LogProcess("2", @"ERRO: " + lGlobalQuery.Parameters[1].Value.ToString());
                    }
                    else
                    {
                        // On success the procedure's own message replaces the previous text in
                        // RSR_PROCESS2.
                        LogProcess("2", lGlobalQuery.Parameters[1].Value.ToString());
                    }
                }
                else
                {
                }
                LogProcess("2", @"Procedure de fechamento de fatura executada com sucesso.");
            }
            catch (Exception er)
            {
                LogProcess("2", @"Erro no processamento de fechamento de uso. Erro: " + er.ToString());
            }
            return lResult;
        }
        /// <summary>
        /// Calls CIT_PROCESSBONUSRECHARGEORDER with the same parameter layout and failure handling
        /// as the usage closure step; it runs between usage closure and bill closure.
        /// </summary>
        private OperationResult ExecuteProcessBonusRechargeOrder()
        {
            int lRes = 0;
            string lResMsg = string.Empty;

            OperationResult lResult = new OperationResult();

            try
            {
                LogProcess("2", @"Executando procedure de geração de bônus.");
                if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                    SqlQuery lGlobalQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), @"CIT_PROCESSBONUSRECHARGEORDER");

                    List<IDataParameter> parms = new List<IDataParameter>();

                    IDataParameter parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parm.ParameterName = "P_RESULT";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lRes;
                    parms.Add(parm);

                    parm = lGlobalQuery.DataBase.CreateParameter();

                    // pRes_msg
                    ((System.Data.OracleClient.OracleParameter)parm).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parm).Size = 200;
                    parm.ParameterName = "P_RESULT_MSG";
                    parm.Direction = ParameterDirection.Output;
                    parm.Value = lResMsg;
                    parms.Add(parm);

                    lGlobalQuery.Parameters.AddRange(parms);

                    lGlobalQuery.ExecuteNonQueryProc();

                    if (Convert.ToInt32(lGlobalQuery.Parameters[0].Value) == 0)
                    {
                        lResult.AddErrorMessage(lGlobalQuery.Parameters[1].Value.ToString());
						LogProcess("2", @"Erro ao executar a procedure de geração de bonus.");
						LogProcess("2", @"ERRO: " + lGlobalQuery.Parameters[1].Value.ToString());
                    }
                    else
                    {

                    }
                }
                else
                {
                }
                LogProcess("2", @"Procedure de geração de bônus executada com sucesso.");
            }
            catch (Exception er)
            {
                LogProcess("2", @"Erro no processamento de geração de bônus. Erro: " + er.ToString());
            }
            return lResult;
        }

        /// <summary>
        /// Inserts the open log row: type 5, status 'O', start and registration time set to now,
        /// and user gRegUserProcess.
        /// </summary>
        private void StartLog()
        {
            // The key comes from SequenceControl for the RSR_ID column of RUNNINGSERVICES, so it
            // is known before the insert.
            decimal lLOGROW = SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");

            InsertCommand lCmd = new InsertCommand(@"RUNNINGSERVICES");
            lCmd.Fields.Add("RSR_ID", lLOGROW, ItemType.Number);
            lCmd.Fields.Add("RSRT_ID", 5, ItemType.Number);
            lCmd.Fields.Add("RSR_START", DateTime.Now, ItemType.Date);
            lCmd.Fields.Add("RSR_STATUS", "O", ItemType.String);
            lCmd.Fields.Add("RSR_REGDATE", DateTime.Now, ItemType.Date);
            lCmd.Fields.Add("RSR_REGUSER", gRegUserProcess, ItemType.String);


            lCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // LOG_ID is set only after the insert succeeds, so a failed insert leaves the previous
            // value in place.
            LOG_ID = lLOGROW;
        }

        /// <summary>
        /// Passes LOG_ID to the collector first, then closes the row with status 'C' and the
        /// current time in RSR_END.
        /// </summary>
        public void StopLog()
        {
            gRunningServicesExec.Insert(LOG_ID);

            UpdateCommand lCmd = new UpdateCommand(@"RUNNINGSERVICES");
            lCmd.Fields.Add("RSR_STATUS", "C", ItemType.String);
            lCmd.Fields.Add("RSR_END", DateTime.Now, ItemType.Date);

            lCmd.Condition = @"  WHERE RSR_ID = <<LOG_ID";

            lCmd.Conditions.Add("LOG_ID", LOG_ID, ItemType.Number);

            lCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

        }

        /// <summary>
        /// Sets status 'E' and leaves RSR_END unset; HasProcessRunning stops counting the row
        /// anyway, because its status is no longer 'O'.
        /// </summary>
        public void ErrorLog()
        {
            gRunningServicesExec.Insert(LOG_ID);

            UpdateCommand lCmd = new UpdateCommand(@"RUNNINGSERVICES");
            lCmd.Fields.Add("RSR_STATUS", "E", ItemType.String);

            lCmd.Condition = @"  WHERE RSR_ID = <<LOG_ID";

            lCmd.Conditions.Add("LOG_ID", LOG_ID, ItemType.Number);

            lCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Same as ErrorLog but writes the caller's status code, so passing 'O' keeps the row
        /// counted as open.
        /// </summary>
        public void ErrorLog(String pSTATUS)
        {
            gRunningServicesExec.Insert(LOG_ID);

            UpdateCommand lCmd = new UpdateCommand(@"RUNNINGSERVICES");
            lCmd.Fields.Add("RSR_STATUS", pSTATUS, ItemType.String);

            lCmd.Condition = @"  WHERE RSR_ID = <<LOG_ID";

            lCmd.Conditions.Add("LOG_ID", LOG_ID, ItemType.Number);

            lCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Writes pDescription into the column named RSR_PROCESS plus pField, so "1" targets
        /// RSR_PROCESS1 and "2" targets RSR_PROCESS2. Each call overwrites that column, so only the
        /// latest message stays on the row. Every exception is swallowed, so logging never stops
        /// the processing.
        /// </summary>
        public void LogProcess(String pField, String pDescription)
        {
            try
            {
                // A 250-character description is cut to its first 199 characters; one of exactly
                // 200 is kept whole.
                if (pDescription.Length > 200)
                {
                    pDescription = pDescription.Substring(0, 199);
                }

                UpdateCommand lCmd = new UpdateCommand(@"RUNNINGSERVICES");
                lCmd.Fields.Add("RSR_PROCESS" + pField, pDescription, ItemType.String);

                lCmd.Condition = @"  WHERE RSR_ID = <<LOG_ID";

                lCmd.Conditions.Add("LOG_ID", LOG_ID, ItemType.Number);

                lCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                // Reached only after the row update succeeds; the collector receives the current
                // time converted to text.
                gRunningServicesExec.AddLogMessage("0", "0", Convert.ToString(DateTime.Now), pDescription);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies five columns of the given row into RUNNINGSERVICESEXEC. The DataRow must contain
        /// every column read here, or its indexer throws, and nothing in this method catches that.
        /// </summary>
        public void InsertRow(DataRow lDr)
        {
            InsertCommand lCmd = new InsertCommand("RUNNINGSERVICESEXEC");

            lCmd.Fields.Add("RSRE_DESC", lDr["RSRE_DESC"].ToString(), ItemType.String);
            lCmd.Fields.Add("RSR_ID", lDr["RSR_ID"], ItemType.Number);
            lCmd.Fields.Add("RSRE_REGDATE", lDr["RSRE_REGDATE"], ItemType.Date);
            lCmd.Fields.Add("RSRE_REGUSER", lDr["RSRE_REGUSER"], ItemType.String);
            lCmd.Fields.Add("RSRE_SEQ", lDr["RSRE_SEQ"], ItemType.Number);


            lCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }


        /// <summary>
        /// Returns the open type-5 run from ReturnDataRow, or null when the query throws.
        /// </summary>
        public static DataRow ReturnProcessingData()
        {
            try
            {
                SelectCommand lCmd = new SelectCommand(QUERYRETURNPROCESSINGDATA);
                return lCmd.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Gives true for any count above zero; for example, a count of 2 gives true.
        /// </summary>
        public static bool HasProcessRunning()
        {
            SelectCommand lCmd = new SelectCommand(QUERYHASPROCESSRUNNING);
            int lCount = Convert.ToInt32(lCmd.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));

            if(lCount == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Chooses the query text by database type; both return the type-5 runs with the highest
        /// RSR_ID.
        /// </summary>
        public static DataTable DataProcess()
        {
            SelectCommand lCmd;

            if (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                lCmd = new SelectCommand(QUERYDATAPROCESS);
                return lCmd.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            else
            {
                lCmd = new SelectCommand(QUERYDATAPROCESSSQL);
                return lCmd.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
        }


    }
}
