/*
 * Wraps three Oracle stored-procedure calls for the link between personnel and position user
 * levels. One method reads the user levels of an operator group into a table. Two methods write
 * through one shared procedure: one sets the group for a personnel ID and one clears it. Each
 * method adds its parameters in a fixed order, runs the procedure, then reads the status and
 * message back by position, so the parameter order must match those index reads. Reads open their
 * own database from connection details, while writes run inside the caller's transaction.
 * Procedure errors and exceptions are returned inside the OperationResult rather than thrown.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Relationship between Levels of access and Personnel
    /// </summary>
    public static class PersonnelXPosUserLevelsDo
    {
        /// <summary>
        /// List all user levels of a position / operator group
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pPOG_ID"></param>
        /// <returns></returns>
        public static OperationResult ListByPosOperatorGroup(ConnectionInfo pConnInfo, decimal pPOG_ID)
        {
            // Every outcome is reported through this object instead of being thrown, so callers
            // must check both its error messages and OperationException.
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vPrms = new List<IDataParameter>();

            // This call sits outside the try, so a failure while creating the database reaches the
            // caller as an exception instead of being stored in the result.
            var vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery vSql = new SqlQuery(vDataBase, "WADM_SEL_PERSONNELXPOSUSERLEV");

                IDataParameter vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                // Every call in these classes passes this same fixed value.
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                // This parameter ends up at index 1 after AddRange, and its value is read after
                // execution as the procedure's status code.
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.VarChar;
                ((OracleParameter)vPrm).Size = 1000;
                // This parameter ends up at index 2 and holds the procedure's error text, which is
                // read only when the status marks a failure.
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                vPrm.ParameterName = "P_POG_ID";
                vPrm.Direction = ParameterDirection.Input;
                // Zero is treated as "no group" and sent as NULL. For example, pPOG_ID = 0 passes
                // DBNull.Value and pPOG_ID = 5 passes 5.
                if (pPOG_ID != 0)
                    vPrm.Value = pPOG_ID;
                else
                    vPrm.Value = DBNull.Value;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Cursor;
                // The result set comes back through this output cursor.
                vPrm.ParameterName = "P_CUR";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                // ReturnObject is set before the status check, so a failed call can carry both a
                // table and an error message.
                vResult.ReturnObject = vSql.ExecuteDataTableProc();

                // Only the exact status "1" counts as failure here, whereas the write methods
                // below treat any value other than "0" as failure.
                if (vSql.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Any exception from parameter setup, execution or status reading is wrapped and
                // stored instead of rethrown.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Updates the operator groups of the personnel/position
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pPRS_ID"></param>
        /// <param name="pPOG_ID"></param>
        /// <returns></returns>
        public static OperationResult UpdatePosOperatorGroup(Transaction pTransaction, decimal pPRS_ID, decimal pPOG_ID)
        {
            OperationResult vResult = new OperationResult();
            IDataParameter vPrm;
            List<IDataParameter> vPrms = new List<IDataParameter>();
            SqlQuery vSql = null;

            try
            {
                // The query runs on the caller's transaction, so this write is committed or rolled
                // back together with the rest of that transaction's work.
                vSql = new SqlQuery(pTransaction, "WADM_SET_POG_PERSONNELXPOS_UL");

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.VarChar;
                ((OracleParameter)vPrm).Size = 200;
                // The message buffer is 200 characters here, compared with 1000 in the read
                // method.
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PRS_ID";
                vPrm.Direction = ParameterDirection.Input;
                // This is index 3, the value read back as ReturnObject after a successful call.
                vPrm.Value = pPRS_ID;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                vPrm.ParameterName = "P_POG_ID";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = pPOG_ID;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                vSql.ExecuteNonQueryProc();

                // Any status other than "0" is an error. On success, ReturnObject takes the fourth
                // parameter, P_PRS_ID, which is input-only, so it holds pPRS_ID as it was sent.
                if (vSql.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vSql.Parameters[3].Value;
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Clears the operator groups of the personnel/position
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pPOG_ID"></param>
        /// <returns></returns>
        public static OperationResult ClearPosOperatorGroup(Transaction pTransaction, decimal pPOG_ID)
        {
            OperationResult vResult = new OperationResult();
            IDataParameter vPrm;
            List<IDataParameter> vPrms = new List<IDataParameter>();
            SqlQuery vSql = null;

            try
            {
                // This is the same procedure as UpdatePosOperatorGroup; the only difference is
                // that no personnel ID is sent.
                vSql = new SqlQuery(pTransaction, "WADM_SET_POG_PERSONNELXPOS_UL");

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.VarChar;
                ((OracleParameter)vPrm).Size = 200;
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PRS_ID";
                vPrm.Direction = ParameterDirection.Input;
                // Sending a NULL personnel ID is what separates a clear from an update for the
                // same group.
                vPrm.Value = DBNull.Value;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                vPrm.ParameterName = "P_POG_ID";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = pPOG_ID;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                vSql.ExecuteNonQueryProc();

                // On success, ReturnObject is the P_PRS_ID value, which here is DBNull.Value.
                if (vSql.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vSql.Parameters[3].Value;
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
