/*
 * Wraps two Oracle stored procedures for a user's registration history. Save adds one entry
 * through WADM_ADD_USRREGIHISTORY and returns the id the procedure reports, and List returns the
 * entries for one user id through WADM_SEL_USRREGIHISTORY. Both run on a DataBase object supplied
 * by the caller and build an ordered parameter list that starts with a fixed version value, a
 * status output and a message output. Those outputs are read back by position after execution.
 * Exceptions thrown inside the try blocks are stored in the returned OperationResult instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class UserRegistrationHistoryDo
    {
        /// <summary>
        /// Maps the keys present in pValues to procedure inputs, sending NULL for any key that is
        /// missing.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, DataBase pDataBase)
        {
            OperationResult lOr = new OperationResult(UserRegistrationHistoryTd.TableName, "UserRegistrationHistoryDo");
            IDataParameter lInParam;
            List<IDataParameter> lInParams = new List<IDataParameter>();
            SqlQuery lDb = null;
            // When the result reports not valid right after construction, the procedure is never
            // called and lOr is returned unchanged.
            if (lOr.IsValid)
            {
                try
                {
                    lDb = new SqlQuery(pDataBase, "WADM_ADD_USRREGIHISTORY");

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.Number;
                    lInParam.ParameterName = "P_PROC_VERSION";
                    lInParam.Direction = ParameterDirection.Input;
                    lInParam.Value = 14001;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.Number;
                    lInParam.ParameterName = "P_RESULT";
                    lInParam.Direction = ParameterDirection.Output;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lInParam).Size = 200;
                    lInParam.ParameterName = "P_RESULT_MSG";
                    lInParam.Direction = ParameterDirection.Output;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.Number;
                    lInParam.ParameterName = "P_URH_ID";
                    // Declared InputOutput and read back at index 3 as the return value on
                    // success, so it must stay fourth in the list.
                    lInParam.Direction = ParameterDirection.InputOutput;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.Number;
                    lInParam.ParameterName = "P_USR_ID";
                    lInParam.Direction = ParameterDirection.Input;
                    // The user id is looked up under this class's own table-definition key, not
                    // the one the photo code uses.
                    if (pValues.ContainsKey(UserRegistrationHistoryTd._USR_ID))
                        lInParam.Value = Extensions.DBToDecimal(pValues[UserRegistrationHistoryTd._USR_ID]);
                    else
                        lInParam.Value = DBNull.Value;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.DateTime;
                    lInParam.ParameterName = "P_URH_REGISTRATIONDATE";
                    lInParam.Direction = ParameterDirection.Input;
                    // A present registration date is converted with DBToDateTime; an absent one is
                    // sent as NULL.
                    if (pValues.ContainsKey(UserRegistrationHistoryTd._URH_REGISTRATIONDATE))
                        lInParam.Value = Extensions.DBToDateTime(pValues[UserRegistrationHistoryTd._URH_REGISTRATIONDATE]);
                    else
                        lInParam.Value = DBNull.Value;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.Char;
                    lInParam.ParameterName = "P_URH_STATUS";
                    lInParam.Direction = ParameterDirection.Input;
                    // Status and registering user use plain ToString(), so a key that is present
                    // with a null value throws NullReferenceException, which the catch below turns
                    // into OperationException.
                    if (pValues.ContainsKey(UserRegistrationHistoryTd._URH_STATUS))
                        lInParam.Value = pValues[UserRegistrationHistoryTd._URH_STATUS].ToString();
                    else
                        lInParam.Value = DBNull.Value;
                    lInParams.Add(lInParam);

                    lInParam = lDb.DataBase.CreateParameter();
                    ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                    lInParam.ParameterName = "P_URH_REGUSER";
                    lInParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserRegistrationHistoryTd._URH_REGUSER))
                        lInParam.Value = pValues[UserRegistrationHistoryTd._URH_REGUSER].ToString();
                    else
                        lInParam.Value = DBNull.Value;
                    lInParams.Add(lInParam);

                    // The index reads below depend on this order: 1 status, 2 message, 3 the entry
                    // id.
                    lDb.Parameters.AddRange(lInParams);
                    lDb.ExecuteNonQueryProc();

                    // Any status other than the text 0 records the message and leaves ReturnObject
                    // unset.
                    if (lDb.Parameters[1].Value.ToString() != "0")
                        lOr.AddErrorMessage(lDb.Parameters[2].Value.ToString());
                    else
                        lOr.ReturnObject = lDb.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    lOr.OperationException = new SerializableException(ex);
                }
            }
             
            return lOr;
        }

        /// <summary>
        /// Takes the user id directly as a decimal rather than from a field collection, so it is
        /// always sent and never NULL.
        /// </summary>
        public static OperationResult List(
            DataBase pDataBase, decimal pUSR_ID)
        {
            OperationResult lOr = new OperationResult();
            List<IDataParameter> lInParams = new List<IDataParameter>();
            try
            {
                SqlQuery lDb = new SqlQuery(pDataBase, "WADM_SEL_USRREGIHISTORY");
                #region Procedure Parameters

                IDataParameter lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.UInt32;
                lInParam.ParameterName = "P_PROC_VERSION";
                lInParam.Direction = ParameterDirection.Input;
                lInParam.Value = 14001;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.UInt32;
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
                ((OracleParameter)lInParam).OracleType = OracleType.UInt32;
                lInParam.ParameterName = "P_USR_ID";
                lInParam.Direction = ParameterDirection.Input;
                lInParam.Value = pUSR_ID;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Cursor;
                lInParam.ParameterName = "P_CUR";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                #endregion
                lDb.Parameters.AddRange(lInParams);
                // The rows are assigned before the status check, so a failure status still leaves
                // them in ReturnObject.
                lOr.ReturnObject = lDb.ExecuteDataTableProc();

                // Only a status of exactly 1 is recorded as an error. For example, a status of 2
                // adds no message, unlike the nonzero test in Save.
                if (lDb.Parameters[1].Value.ToString() == "1")
                    lOr.AddErrorMessage(lDb.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // The error is stored rather than rethrown, matching Save.
                lOr.OperationException = new SerializableException(ex);
            }
            return lOr;
        }
    }
}
