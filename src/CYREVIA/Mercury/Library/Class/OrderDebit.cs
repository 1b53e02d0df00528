/*
 * Runs manual payment processing through the Oracle stored procedure WADM_PROCESSMANUALPAYMENT and
 * keeps a RUNNINGSERVICES log row for a service run. The public ProcessManualPayment overloads
 * fill in defaults and all end in the one overload that takes an int pFlagManualPayment as its
 * last argument. That overload builds every procedure parameter and runs the call inside its own
 * Transaction. It then commits or rolls back according to the procedure's P_RESULT output and
 * returns the outcome in an OperationResult. StartLog opens a log row and returns its new RSR_ID,
 * which StopLog or ErrorLog later use to close it or mark it failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;


namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Keeps no instance state, so one instance can serve any number of calls; every database
    /// access creates its own database object through DataBase.Instance.
    /// </summary>
    public sealed class OrderDebit : CYREVIA.Mercury.Library.Base.Object 
    {
         public OrderDebit()
        { }

        /// <summary>
        /// Faz a chamada da procedure para efetuar o processamento manual dos pagamentos trazidos do servico previo
        /// </summary>
        public OperationResult ProcessManualPayment(decimal p_PRV_ID, decimal p_ROM_TRANID, decimal p_OD_ID, decimal p_PAYMENTVALUE, DateTime p_PAYMENTDATE, decimal? p_PAYMENTTYPE,
            DateTime p_CREDITDATE, decimal p_PD_CODE, decimal p_PM_CODE,string p_REGUSER, bool p_RELEASEORDER, decimal p_RSR_ID, int pFlagConsiderBilletValue, string p_RPPD_DATA, decimal P_OrderDetailType)
        {
            OperationResult vReturn = new OperationResult();
            // Forwards with pFlagManualPayment fixed at 1, so callers of this overload always send
            // P_MANUALPAYMENT = 1.
            vReturn = ProcessManualPayment(p_PRV_ID, p_ROM_TRANID, p_OD_ID, p_PAYMENTVALUE, p_PAYMENTDATE, p_PAYMENTTYPE,
            p_CREDITDATE, p_PD_CODE, p_PM_CODE, p_REGUSER, p_RELEASEORDER, p_RSR_ID, pFlagConsiderBilletValue, p_RPPD_DATA, P_OrderDetailType,1);
            return vReturn;
        }

         /// <summary>
        /// Faz a chamada da procedure para efetuar o processamento manual dos pagamentos trazidos do servico previo
        /// </summary>
        public OperationResult ProcessManualPayment(decimal p_PRV_ID, decimal p_ROM_TRANID, decimal p_OD_ID, decimal p_PAYMENTVALUE, DateTime p_PAYMENTDATE, decimal? p_PAYMENTTYPE,
            DateTime p_CREDITDATE, decimal p_PD_CODE, decimal p_PM_CODE, string p_REGUSER, bool p_RELEASEORDER, decimal p_RSR_ID, int pFlagConsiderBilletValue, string p_RPPD_DATA, decimal P_OrderDetailType,int pFlagManualPayment)
        {
            OperationResult vReturn = new OperationResult();
            try
            {
                // For card orders the transaction id is forced to the -1 sentinel, which the
                // worker overload sends to the procedure as NULL whatever value the caller passed.
                if (Convert.ToInt16(P_OrderDetailType) == Convert.ToInt16(OrderDetailTypeEnum.CardOrder))
                { p_ROM_TRANID = -1; }
                // The last argument is an int here, so C# overload resolution picks the worker
                // overload rather than the one whose 15th parameter is the decimal order detail
                // type.
                vReturn = ProcessManualPayment(p_PRV_ID, p_ROM_TRANID, p_OD_ID, p_PAYMENTVALUE, p_PAYMENTDATE, p_PAYMENTTYPE,
                p_CREDITDATE, p_PD_CODE, p_PM_CODE, p_REGUSER, p_RELEASEORDER, p_RSR_ID, pFlagConsiderBilletValue, p_RPPD_DATA,pFlagManualPayment);
                return vReturn;
            }
            catch (Exception ex)
            {
                // Failures before or inside the worker call come back as error text, with
                // ReturnObject left unset, instead of being thrown to the caller.
                vReturn.ErrorMessages.Add(ex.ToString());
                return vReturn;
            }
                
        }

         /// <summary>
        /// Faz a chamada da procedure para efetuar o processamento manual dos pagamentos trazidos do servico previo
        /// </summary>
        public OperationResult ProcessManualPayment(decimal p_PRV_ID, decimal p_ROM_TRANID, decimal p_OD_ID, decimal p_PAYMENTVALUE, DateTime p_PAYMENTDATE, decimal? p_PAYMENTTYPE,
            DateTime p_CREDITDATE, decimal p_PD_CODE, decimal p_PM_CODE, string p_REGUSER, bool p_RELEASEORDER, decimal p_RSR_ID, int pFlagConsiderBilletValue, string p_RPPD_DATA)
        {
            // The int literal -1 selects the worker overload, where it means "no flag", so
            // P_MANUALPAYMENT is sent as NULL.
            return ProcessManualPayment(p_PRV_ID, p_ROM_TRANID, p_OD_ID, p_PAYMENTVALUE, p_PAYMENTDATE, p_PAYMENTTYPE, 
            p_CREDITDATE, p_PD_CODE, p_PM_CODE, p_REGUSER, p_RELEASEORDER, p_RSR_ID, pFlagConsiderBilletValue, p_RPPD_DATA, -1);
        }

         /// <summary>
        /// Faz a chamada da procedure para efetuar o processamento manual dos pagamentos trazidos do servico previo
        /// </summary>
        public OperationResult ProcessManualPayment(decimal p_PRV_ID, decimal p_ROM_TRANID, decimal p_OD_ID, decimal p_PAYMENTVALUE, DateTime p_PAYMENTDATE, decimal? p_PAYMENTTYPE,
            DateTime p_CREDITDATE, decimal p_PD_CODE, decimal p_PM_CODE, string p_REGUSER, bool p_RELEASEORDER, decimal p_RSR_ID, int pFlagConsiderBilletValue, string p_RPPD_DATA
            ,int pFlagManualPayment)
        {

            OperationResult vReturn = new OperationResult();
            IDataParameter vParameterResult;            
            var vEnumerableParameters = new List<IDataParameter>();
            SqlQuery vSqlQuery = null;
            // The transaction is created before the try block so the catch block can always roll
            // it back; the procedure call joins this transaction through vSqlQuery.
            Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try  
            {
                vSqlQuery = new SqlQuery(vTransaction, "WADM_PROCESSMANUALPAYMENT");
               	
				// Parameters are added in a fixed order because the result check below reads them
				// back by position: index 1 is P_RESULT and index 2 is P_RESULT_MSG.
				vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.UInt32;
				vParameterResult.ParameterName = "P_PROC_VERSION";
				vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = "11001";
				vEnumerableParameters.Add(vParameterResult);

				vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Int32;
				vParameterResult.ParameterName = "P_RESULT";
				vParameterResult.Direction = ParameterDirection.Output;
                // Output parameter; the procedure's result code is read back from here after
                // execution.
                vParameterResult.Value = 0;
				vEnumerableParameters.Add(vParameterResult);

				vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameterResult).Size = 2000;
				vParameterResult.ParameterName = "P_RESULT_MSG";
				vParameterResult.Direction = ParameterDirection.Output;
                // Output message buffer; its Size of 2000 caps the length of the message text the
                // procedure can return.
                vParameterResult.Value = string.Empty;
				vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_PRV_ID";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_PRV_ID;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_ROM_TRANID";
                vParameterResult.Direction = ParameterDirection.Input;

                //Como o p_ROM_TRANID eh um campo nullable tem que testar
                if (p_ROM_TRANID == -1)                
                {
                    vParameterResult.Value = DBNull.Value;
                }
                else
                {
                    vParameterResult.Value = p_ROM_TRANID;
                }

                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_OD_ID";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_OD_ID;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                ((OracleParameter)vParameterResult).Size = 10;
                vParameterResult.ParameterName = "P_PAYMENTVALUE";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_PAYMENTVALUE;
                vEnumerableParameters.Add(vParameterResult);        
              

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.DateTime;
                vParameterResult.ParameterName = "P_PAYMENTDATE";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_PAYMENTDATE;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_PAYMENTTYPE";
                vParameterResult.Direction = ParameterDirection.Input;
                // A missing payment type is sent as NULL rather than as a value.
                if (p_PAYMENTTYPE == null)
                { vParameterResult.Value = DBNull.Value; }
                else
                { vParameterResult.Value = p_PAYMENTTYPE; }
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.DateTime;
                vParameterResult.ParameterName = "P_CREDITDATE";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_CREDITDATE;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_PM_CODE";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_PM_CODE;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameterResult).Size = 20;
                vParameterResult.ParameterName = "P_REGUSER";
                vParameterResult.Direction = ParameterDirection.Input;
                // Trims the user name to the 20-character column size, e.g. a 25-character name
                // keeps only its first 20 characters; a null p_REGUSER throws here and is reported
                // through the catch block.
                vParameterResult.Value = (p_REGUSER.Length > 20 ? p_REGUSER.Substring(0, 20) : p_REGUSER);
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_RELEASEORDER";
                vParameterResult.Direction = ParameterDirection.Input;
                // The bool is sent as a number: true becomes 1 and false becomes 0.
                if (p_RELEASEORDER == true)
                { vParameterResult.Value = 1; }
                else
                { vParameterResult.Value = 0; }
                
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_RSR_ID";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_RSR_ID;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_PD_CODE";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_PD_CODE;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_CONSIDERBILLETVALUE";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = pFlagConsiderBilletValue;
                vEnumerableParameters.Add(vParameterResult);  
              
                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameterResult).Size = 50;
                vParameterResult.ParameterName = "P_RPPD_DATA";
                vParameterResult.Direction = ParameterDirection.Input;
                vParameterResult.Value = p_RPPD_DATA;
                vEnumerableParameters.Add(vParameterResult);

                vParameterResult = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameterResult).OracleType = OracleType.Number;
                vParameterResult.ParameterName = "P_MANUALPAYMENT";
                vParameterResult.Direction = ParameterDirection.Input;
                // Defaults to NULL and is replaced only when the flag is not -1, so 0 and 1 both
                // reach the procedure as numbers.
                vParameterResult.Value = DBNull.Value;
                if (pFlagManualPayment != -1)
                { vParameterResult.Value = pFlagManualPayment; }
                vEnumerableParameters.Add(vParameterResult);

				vSqlQuery.Parameters.AddRange(vEnumerableParameters);		
				// The procedure fills P_RESULT and P_RESULT_MSG in the Parameters collection,
				// which the check below reads.
				vSqlQuery.ExecuteNonQueryProc();

				// Only positive result codes other than 4 count as failure; for example 3 adds the
				// message and rolls back, while 0, 4 or any negative value commits.
				if  (Convert.ToDecimal(vSqlQuery.Parameters[1].Value) > 0 && Convert.ToDecimal(vSqlQuery.Parameters[1].Value) != 4)
				{
					vReturn.ReturnObject = vSqlQuery.Parameters[1].Value;
					vReturn.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
                    if (vTransaction != null)
                        vTransaction.Rollback();
				}
				else
				{
                    // ReturnObject carries the raw P_RESULT value in both branches, so callers can
                    // inspect the code even on success.
                    vReturn.ReturnObject = vSqlQuery.Parameters[1].Value;
                    if (vTransaction != null)
                        vTransaction.Commit();
                }
                
                return vReturn;
            }
            catch (Exception ex)
            {
                // Any exception, including one from parameter building, undoes whatever the
                // procedure did before the error text is returned.
                if (vTransaction != null)
                    vTransaction.Rollback();
                vReturn.ErrorMessages.Add(ex.ToString());
                return vReturn;
            }


          

        }

        /// <summary>
        /// Opens a log row with status "O" and equal start and registration times, and returns its
        /// id for the later StopLog or ErrorLog call.
        /// </summary>
        public decimal StartLog(string pRegUser)
        {
            CYREVIA.Framework.DataBase.InsertCommand vInsertCommand = new CYREVIA.Framework.DataBase.InsertCommand("RUNNINGSERVICES");
            // The new id comes from SequenceControl before the insert, so the caller gets the same
            // value that was written.
            decimal vRSR_ID =  Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID","RUNNINGSERVICES","RSR_ID");
            vInsertCommand.Fields.Add("RSR_ID", vRSR_ID);
            vInsertCommand.Fields.Add("RSRT_ID", 9);
            vInsertCommand.Fields.Add("RSR_START", System.DateTime.Now);
            vInsertCommand.Fields.Add("RSR_STATUS", "O");
            vInsertCommand.Fields.Add("RSR_REGDATE", System.DateTime.Now);
            vInsertCommand.Fields.Add("RSR_REGUSER", pRegUser);
            // The insert runs on its own database object and is not part of any
            // ProcessManualPayment transaction.
            vInsertCommand.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            return vRSR_ID;
        }

        /// <summary>
        /// Closes the log row for the given id: status becomes "C" and RSR_END gets the current
        /// time.
        /// </summary>
        public void StopLog(decimal pRSR_ID)
        {
            CYREVIA.Framework.DataBase.UpdateCommand vUpdateCommand = new CYREVIA.Framework.DataBase.UpdateCommand("RUNNINGSERVICES");
            vUpdateCommand.Fields.Add("RSR_STATUS","C");
            vUpdateCommand.Fields.Add("RSR_END",System.DateTime.Now);
            vUpdateCommand.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdateCommand.Conditions.Add("RSR_ID", pRSR_ID);
            vUpdateCommand.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Marks the log row as failed with status "E"; unlike StopLog it leaves RSR_END unset.
        /// </summary>
        public void ErrorLog(decimal pRSR_ID)
        {
            CYREVIA.Framework.DataBase.UpdateCommand vUpdateCommand = new CYREVIA.Framework.DataBase.UpdateCommand("RUNNINGSERVICES");
            vUpdateCommand.Fields.Add("RSR_STATUS", "E");
            vUpdateCommand.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdateCommand.Conditions.Add("RSR_ID", pRSR_ID);
            vUpdateCommand.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }
    }
}
