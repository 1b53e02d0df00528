/*
 * Exposes four recharge-order operations. Each one calls its own stored procedure with the same
 * five-parameter shape: a version number, a numeric result and a message as outputs, the caller's
 * XML as a CLOB input, and a CLOB output that holds the reply XML. Each method creates a
 * Transaction from the connection info, runs its procedure on that transaction, reads the reply
 * CLOB, and commits only after that read succeeds. Any exception inside the try rolls back, and
 * the method returns the string from ErrorControl.LogError in place of the reply. The methods
 * share no fields; each call builds its own Transaction and parameter list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.Recharge
{
    public class Recharge
    {
        #region Methods

        /// <summary>
        /// Runs WS_RECHARGEORDER_ADD with pXMLInput and returns the procedure's reply XML, or the
        /// LogError string if any step in the try fails.
        /// </summary>
        public string Insert(string pXMLInput,ConnectionInfo pConnInfo)
        {
            #region PL/SQL Automatic code
            List<IDataParameter> sqlParams = new List<IDataParameter>();

            int procResult = 0;

            string procResultMsg = string.Empty;

            // Sent as P_PROC_VERSION; all four methods in this class pass this same value.
            int procMethodVersion = 10001;

            string ret = string.Empty;
            #endregion PL/SQL Automatic code

            // Created before the try, so a failure in CreateDatabase or in the Transaction
            // constructor is not caught here and reaches the caller as an exception, not as an
            // error string.
            Transaction tr = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                // The query is bound to tr rather than to a bare database, so the procedure's work
                // belongs to the transaction that is committed or rolled back below.
                var query = new SqlQuery(tr, "WS_RECHARGEORDER_ADD");

                #region Classic PROC Parameters Creation

                // Parameters are added in a fixed order and the reply is read back by position, so
                // P_ARQXMLRETORNO must stay the fifth one added.
                IDataParameter param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = procMethodVersion;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                // The direction is Output, not InputOutput, so this starting value is not passed
                // to the procedure.
                param.Value = procResult;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size       = 1000;
                // An output VarChar needs a buffer size; the 1000 set just above caps how long a
                // message the procedure can hand back.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = procResultMsg;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXML";
                param.Direction = ParameterDirection.Input;
                // The whole request travels as a CLOB, so its length is not held to the VarChar
                // buffer used for the message.
                param.Value = pXMLInput;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXMLRETORNO";
                // Reply parameter: it has no Value because it is only filled by the procedure,
                // coming back as an OracleLob.
                param.Direction = ParameterDirection.Output;

                sqlParams.Add(param);

                query.Parameters.AddRange(sqlParams);
                #endregion Classic PROC Parameters Creation

                // A database error thrown here skips the read and the commit and goes straight to
                // the catch, which rolls back.
                query.ExecuteNonQueryProc();

                // Index 4 is P_ARQXMLRETORNO by add order. If the value there is not an OracleLob,
                // the cast throws and the transaction is rolled back.
                var procLob = (OracleLob)query.Parameters[4].Value;

                // The CLOB content is read as a string before Commit, so a failure while reading
                // also prevents the commit.
                ret = procLob.Value.ToString();

                // Reached only when both the procedure call and the reply read succeeded, so the
                // insert is kept only when a reply was obtained.
                tr.Commit();
            }
            catch (Exception ex)
            {
                // Runs for any exception, including one thrown by Commit itself; an exception
                // thrown by Rollback leaves the method uncaught.
                tr.Rollback();

                // The caller receives the LogError string in place of the reply XML and can tell
                // the two apart only by content.
                ret = ErrorControl.LogError(ex);
            }
            finally
            {
            }
            return ret;
        }

        /// <summary>
        /// Same steps as Insert against WS_RECHARGEORDER_CANCEL: create a transaction, add five
        /// positional parameters, execute, read the reply, then commit or roll back.
        /// </summary>
        public string Cancel(string pXMLInput, ConnectionInfo pConnInfo)
        {
            #region PL/SQL Automatic code
            List<IDataParameter> sqlParams = new List<IDataParameter>();

            int procResult = 0;

            string procResultMsg = string.Empty;

            int procMethodVersion = 10001;

            string ret = string.Empty;
            #endregion PL/SQL Automatic code

            // As in Insert, this is created outside the try, so setup failures propagate as
            // exceptions instead of becoming an error string.
            Transaction tr = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                var query = new SqlQuery(tr, "WS_RECHARGEORDER_CANCEL");

                #region Classic PROC Parameters Creation

                IDataParameter param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = procMethodVersion;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = procResult;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                // The buffer size of 1000 set just above bounds the cancel message length, as it
                // does in Insert.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = procResultMsg;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXML";
                param.Direction = ParameterDirection.Input;
                param.Value = pXMLInput;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXMLRETORNO";
                param.Direction = ParameterDirection.Output;

                sqlParams.Add(param);

                query.Parameters.AddRange(sqlParams);
                #endregion Classic PROC Parameters Creation

                query.ExecuteNonQueryProc();

                // This positional read depends on P_ARQXMLRETORNO being the fifth parameter added
                // above.
                var procLob = (OracleLob)query.Parameters[4].Value;

                ret = procLob.Value.ToString();

                // Commit follows the reply read, so the cancel is kept only when its reply was
                // obtained; otherwise the catch rolls it back.
                tr.Commit();
            }
            catch (Exception ex)
            {
                tr.Rollback();

                ret = ErrorControl.LogError(ex);
            }
            finally
            {
            }
            return ret;
        }

        /// <summary>
        /// Runs WS_RECHARGEORDER_GET inside a transaction just like the writing methods, so it too
        /// commits on success and rolls back on any failure inside the try.
        /// </summary>
        public string Get(string pXMLInput, ConnectionInfo pConnInfo)
        {
            #region PL/SQL Automatic code
            List<IDataParameter> sqlParams = new List<IDataParameter>();

            int procResult = 0;

            string procResultMsg = string.Empty;

            int procMethodVersion = 10001;

            string ret = string.Empty;
            #endregion PL/SQL Automatic code

            Transaction tr = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                // Bound to tr, so any changes this procedure makes follow the same commit and
                // rollback rule as Insert.
                var query = new SqlQuery(tr, "WS_RECHARGEORDER_GET");

                #region Classic PROC Parameters Creation

                IDataParameter param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = procMethodVersion;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = procResult;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = procResultMsg;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXML";
                param.Direction = ParameterDirection.Input;
                param.Value = pXMLInput;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXMLRETORNO";
                param.Direction = ParameterDirection.Output;

                sqlParams.Add(param);

                query.Parameters.AddRange(sqlParams);
                #endregion Classic PROC Parameters Creation

                query.ExecuteNonQueryProc();

                // Reads the reply by position, like the other methods; index 4 must match the add
                // order above.
                var procLob = (OracleLob)query.Parameters[4].Value;

                ret = procLob.Value.ToString();

                tr.Commit();
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back before the error string is built, in
                // the same order as Insert.
                tr.Rollback();

                ret = ErrorControl.LogError(ex);
            }
            finally
            {
            }
            return ret;
        }

        /// <summary>
        /// Calls WS_RECHARGEORDER_TRANSFCARD with the same steps as Insert and returns that
        /// procedure's reply XML or the LogError string.
        /// </summary>
        public string TransfProviderOpenOrder(string pXMLInput, ConnectionInfo pConnInfo)
        {
            #region PL/SQL Automatic code
            List<IDataParameter> sqlParams = new List<IDataParameter>();

            int procResult = 0;

            string procResultMsg = string.Empty;

            int procMethodVersion = 10001;

            string ret = string.Empty;
            #endregion PL/SQL Automatic code

            Transaction tr = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                // Uses the same transaction-bound query as the other methods, so the procedure's
                // effects persist only after the commit below.
                var query = new SqlQuery(tr, "WS_RECHARGEORDER_TRANSFCARD");

                #region Classic PROC Parameters Creation

                IDataParameter param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = procMethodVersion;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = procResult;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = procResultMsg;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXML";
                param.Direction = ParameterDirection.Input;
                param.Value = pXMLInput;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXMLRETORNO";
                param.Direction = ParameterDirection.Output;

                sqlParams.Add(param);

                query.Parameters.AddRange(sqlParams);
                #endregion Classic PROC Parameters Creation

                query.ExecuteNonQueryProc();

                // Index 4 holds P_ARQXMLRETORNO because it was added fifth; if the value is not an
                // OracleLob, the cast throws and the catch rolls back.
                var procLob = (OracleLob)query.Parameters[4].Value;

                ret = procLob.Value.ToString();

                // Commit is the last step in the try, so a failure before it always goes through
                // Rollback.
                tr.Commit();
            }
            catch (Exception ex)
            {
                tr.Rollback();

                // Rollback, then the error string, exactly as in Insert; the return type does not
                // distinguish success from failure.
                ret = ErrorControl.LogError(ex);
            }
            finally
            {
            }
            return ret;
        }
        #endregion Methods
    }
}
