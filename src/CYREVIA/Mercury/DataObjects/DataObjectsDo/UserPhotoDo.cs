/*
 * Wraps two Oracle stored procedures for user photos. Save sends one photo row through
 * WADM_SAVE_USERPHOTOS inside a transaction supplied by the caller. List reads the rows for a user
 * through WADM_SEL_USERPHOTOS on a database created from connection info. Both build an ordered
 * parameter list whose first three entries are a fixed version value, a numeric status output and
 * a message output, run the procedure, then read the status and message back by position.
 * Exceptions raised inside their try blocks are stored in the returned OperationResult instead of
 * propagating, and a nonzero status becomes an error message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds no state: every call builds its own SqlQuery and parameter list, so calls share
    /// nothing.
    /// </summary>
    public static class UserPhotoDo
    {
        /// <summary>
        /// Sends the photo fields found in pValues and, on success, returns the sequence number the
        /// procedure fills in as ReturnObject. The statement runs on pTransaction, and this method
        /// calls no commit or rollback, so the outcome is left to the caller.
        /// </summary>
        public static OperationResult Save(
            DataFieldCollection pValues, Transaction pTransaction)
        {
            CYREVIA.Mercury.DataObjects.OperationResult lOr = new CYREVIA.Mercury.DataObjects.OperationResult
                (DeviceFirmwareVersionTd.TableName, "UserPhotoDo");
            
            // One variable is reused for each parameter; each block creates a fresh parameter
            // before adding it to lInParams.
            IDataParameter lInParam;
            List<IDataParameter> lInParams = new List<IDataParameter>();
            try
            {
                SqlQuery lDb = new SqlQuery(pTransaction, "WADM_SAVE_USERPHOTOS");
                #region Procedure Parameters

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_PROC_VERSION";
                lInParam.Direction = ParameterDirection.Input;
                lInParam.Value = 13001;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                // Status output, read back below as Parameters[1]; the procedure's text reason
                // lands in P_RESULT_MSG at index 2.
                lInParam.ParameterName = "P_RESULT";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lInParam).Size = 1000;
                lInParam.ParameterName = "P_RESULT_MSG";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_USR_ID";
                lInParam.Direction = ParameterDirection.Input;
                // A key absent from pValues is sent as NULL rather than failing; a present value
                // goes through DBToDecimal first.
                if (pValues.ContainsKey(UserTd._USR_ID))
                    lInParam.Value = Extensions.DBToDecimal(pValues[UserTd._USR_ID]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                // Output only: the procedure fills it and it is read back at index 4 as the return
                // value, so it must stay fifth in the list.
                lInParam.ParameterName = "P_USRPH_SEQNBR";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Blob;
                lInParam.ParameterName = "P_USRPH_PHOTO";
                lInParam.Direction = ParameterDirection.Input;
                // The photo value is passed exactly as stored in pValues, without the conversion
                // the other fields get.
                if (pValues.ContainsKey(UserPhotoTd._USRPH_PHOTO))
                    lInParam.Value = pValues[UserPhotoTd._USRPH_PHOTO];
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                lInParam.ParameterName = "P_USRPH_STATUS";
                lInParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserPhotoTd._USRPH_STATUS))
                    lInParam.Value = Extensions.DBToString(pValues[UserPhotoTd._USRPH_STATUS]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                lInParam.ParameterName = "P_USRPH_REGUSER";
                lInParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserPhotoTd._USRPH_REGUSER))
                    lInParam.Value = Extensions.DBToString(pValues[UserPhotoTd._USRPH_REGUSER]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                #endregion
                // The positional reads below depend on this order: 0 version, 1 status, 2 message,
                // 3 user id, 4 sequence number.
                lDb.Parameters.AddRange(lInParams);
                lDb.ExecuteNonQueryProc();

                // Any status whose text is not 0 is treated as failure, so the message becomes an
                // error and ReturnObject stays unset. For example, a status of 1 adds the text
                // from P_RESULT_MSG as an error.
                if (lDb.Parameters[1].Value.ToString() != "0")
                    lOr.AddErrorMessage(lDb.Parameters[2].Value.ToString());
                else
                    lOr.ReturnObject = lDb.Parameters[4].Value;
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so callers must check OperationException as well as the
                // error messages.
                lOr.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            return lOr;
        }

        /// <summary>
        /// Unpaged shortcut: it passes page 0 and row count 0, which the overload below treats as a
        /// request for all rows.
        /// </summary>
        public static OperationResult List(
            ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Filters by the user id in pFieldValues, sending NULL when the key is absent, and stores
        /// whatever ExecuteDataTableProc returns as ReturnObject.
        /// </summary>
        public static OperationResult List(
            ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            CYREVIA.Mercury.DataObjects.OperationResult lOr = new CYREVIA.Mercury.DataObjects.OperationResult();
            List<IDataParameter> lInParams = new List<IDataParameter>();
            // This call runs before the try block, so a failure here reaches the caller as an
            // exception instead of being stored in the result.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lDb = new SqlQuery(lDataBase, "WADM_SEL_USERPHOTOS");
                #region Procedure Parameters

                IDataParameter lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_PROC_VERSION";
                lInParam.Direction = ParameterDirection.Input;
                lInParam.Value = 13001;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_RESULT";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lInParam).Size = 1000;
                lInParam.ParameterName = "P_RESULT_MSG";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_USR_ID";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTd._USR_ID))
                    lInParam.Value = Extensions.DBToDecimal(pFieldValues[UserTd._USR_ID]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Cursor;
                // Output cursor parameter that carries the selected rows.
                lInParam.ParameterName = "P_CUR";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                #endregion
                lDb.Parameters.AddRange(lInParams);
                // Only the case where both values are zero selects the unpaged call. Page 0 with
                // row count 20, or page 2 with row count 0, both go to the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    lOr.ReturnObject = lDb.ExecuteDataTableProc();
                else
                    lOr.ReturnObject = lDb.ExecuteDataTableProc(pPage, pRowCount);

                // The rows are assigned before this check, so an error status leaves them in
                // ReturnObject alongside the message.
                if (lDb.Parameters[1].Value.ToString() != "0")
                    lOr.AddErrorMessage(lDb.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lOr.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            return lOr;
        }
    }
}
