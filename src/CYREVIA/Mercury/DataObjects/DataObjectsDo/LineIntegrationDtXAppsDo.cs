/*
 * Saves one record of the application-link kind through the stored procedure
 * WADM_ADD_LINEINTEGRATIONDTXAPP, running inside the caller's transaction. Save builds Oracle
 * parameters in a fixed order: procedure version, result code, result message, the record's own
 * ID, then LI_ID, a date, APP_ISS_ID, APP_ID, a numeric value, LITG_ID, status, registration data
 * and an update flag. After execution, outputs are read back by position, so the parameter order
 * is part of the contract. Failures are reported through the returned OperationResult instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;


namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Represents a external business object Do class. This class cannot be inherited.
    /// </summary>
    public static class LineIntegrationDtXAppsDo
    {
        /// <summary>
        /// Executes the Stored Procedure to save or update a Business Object.
        /// </summary>
        /// <param name="pValues">Represents the collection of Data Fields included in the Stored Procedure.</param>
        /// <param name="pTransaction">Represents the transaction of the operation.</param>
        /// <returns>Returns the Operation Result that contain 
        /// either operations fails with exceptions, successful operation or retrun a value.</returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result carries this table's name and the class name. Its IsValid flag decides
            // whether any database work happens; when it is false, the result is returned as is.
            OperationResult lOperationResult = new OperationResult(LineIntegrationDtXAppsTd.TableName, "LineIntegrationDtXAppsDo");
            IDataParameter lParameter;
            // Parameters are held in this list and attached together just before execution.
            // Insertion order fixes the indexes used to read the outputs.
            List<IDataParameter> lListParameters = new List<IDataParameter>();
            SqlQuery lSqlProcedure;


            if (lOperationResult.IsValid)
            {
                try
                {
                    // The call joins pTransaction, so this write commits or rolls back together
                    // with whatever else the caller does in that transaction.
                    lSqlProcedure = new SqlQuery(pTransaction, "WADM_ADD_LINEINTEGRATIONDTXAPP");

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    // Index 0 is the constant procedure version "12001", passed as a string for a
                    // UInt32 parameter.
                    lParameter.Value = "12001";
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 1 is the procedure's result code. It is initialised to 0, and anything
                    // other than "0" afterwards counts as failure.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 is the result message, declared with size 200 and used as the error
                    // text on failure.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 3 is the record's own ID, declared InputOutput. It carries a supplied
                    // ID in, or DBNull when absent, and its value after execution is what Save
                    // returns.
                    lParameter.ParameterName = "P_LIDAPP_ID";
                    lParameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LIDAPP_ID))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LIDAPP_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
  
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // The remaining keyed fields from here on are optional. Each is sent as DBNull
                    // when its key is missing, so a partial pValues still produces the full
                    // parameter list.
                    lParameter.ParameterName = "P_LI_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LI_ID))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LI_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_LID_DATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The date goes through DBToDateTime to fit the DateTime parameter type.
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LID_DATE))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LID_DATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_APP_ISS_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._APP_ISS_ID))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._APP_ISS_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_APP_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._APP_ID))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._APP_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    // This value is declared as OracleType.Number rather than UInt32 like the IDs,
                    // although it is converted with the same DBToDecimal call.
                    lParameter.ParameterName = "P_LIDAPP_INTEGVALUE";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LIDAPP_INTEGVALUE))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LIDAPP_INTEGVALUE].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LITG_ID";
                    // LITG_ID is plain Input here, unlike the InputOutput ID at index 3, so the
                    // procedure's changes to it are not read back.
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LITG_ID))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LITG_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_LIDAPP_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LIDAPP_STATUS))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LIDAPP_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_LIDAPP_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The registration date uses DBToDateTime, matching its DateTime parameter.
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LIDAPP_REGDATE))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LIDAPP_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
                   
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LIDAPP_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationDtXAppsTd._LIDAPP_REGUSER))
                        lParameter.Value = pValues[LineIntegrationDtXAppsTd._LIDAPP_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
                    
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // This flag is the only value read without a ContainsKey check, so every call
                    // to Save is expected to include FL_UPDONLYSTATUS in pValues.
                    lParameter.Value = pValues[LineIntegrationDtXAppsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    lListParameters.Add(lParameter);

                    // Add and execute SQL Statement
                    lSqlProcedure.Parameters.AddRange(lListParameters);
                    // Executes without a result set; the outcome is carried back only through the
                    // output parameters at indexes 1 to 3.
                    lSqlProcedure.ExecuteNonQueryProc();
                    // Exactly "0" means success, and the ID from index 3 becomes ReturnObject. Any
                    // other code, for example "1" or "-1", adds the message from index 2 as an
                    // error and leaves ReturnObject unassigned.
                    if (lSqlProcedure.Parameters[1].Value.ToString() != "0")
                        lOperationResult.AddErrorMessage(lSqlProcedure.Parameters[2].Value.ToString());
                    else
                        lOperationResult.ReturnObject = lSqlProcedure.Parameters[3].Value;
                }
                catch (Exception lEx)
                {
                    // Exceptions are not rethrown. They are kept as a SerializableException in
                    // OperationException, so callers see success only if both this and the error
                    // messages are empty.
                    lOperationResult.OperationException = new SerializableException(lEx);
                }
            }
            // Returned on every path, whether or not the procedure ran.
            return lOperationResult;
        }
    }
}
