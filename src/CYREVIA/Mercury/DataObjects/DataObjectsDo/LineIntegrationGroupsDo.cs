/*
 * Wraps two Oracle stored procedures for group records: Save writes one record through
 * WADM_ADD_LINEINTEGRATIONGROUPS within the caller's transaction, and List reads rows through
 * WADM_SEL_LINEINTEGRATIONGROUPS on a database opened from connection info. Both build their
 * parameter lists in a fixed order and then read the outputs by position, with index 1 the result
 * code and index 2 its message. Save also reads the ID at index 3, and List takes rows from a
 * cursor at index 6. Problems inside the try blocks come back in the returned OperationResult
 * rather than as exceptions, so callers must check it.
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
    public static class LineIntegrationGroupsDo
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
            // Built with the table name and class name. Save does nothing further unless this
            // result reports IsValid.
            OperationResult lOperationResult = new OperationResult(LineIntegrationGroupsTd.TableName, "LineIntegrationGroupsDo");
            IDataParameter lParameter;
            // All parameters are gathered here first and attached in one step. The sequence fixes
            // the indexes used after execution.
            List<IDataParameter> lListParameters = new List<IDataParameter>();
            SqlQuery lSqlProcedure;


            if (lOperationResult.IsValid)
            {
                try
                {
                    // Runs on the caller's transaction, so this method neither commits nor rolls
                    // back.
                    lSqlProcedure = new SqlQuery(pTransaction, "WADM_ADD_LINEINTEGRATIONGROUPS");

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    // Index 0 is the fixed version "12001", the same value List sends.
                    lParameter.Value = "12001";
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 1 is the result code, starting at 0. Only the exact text "0" after
                    // execution counts as success.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 is the result message, declared with size 200, taken as the error
                    // text when the code is not "0".
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 3 is the group ID, declared InputOutput. A supplied ID goes in, or
                    // DBNull when the key is absent, and the value left after execution is
                    // returned as ReturnObject.
                    lParameter.ParameterName = "P_LIG_ID";
                    lParameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(LineIntegrationGroupsTd._LIG_ID))
                        lParameter.Value = pValues[LineIntegrationGroupsTd._LIG_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
  
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LIG_DESC";
                    lParameter.Direction = ParameterDirection.Input;
                    // The description and the later optional fields each become DBNull when
                    // missing, so the procedure always receives every parameter.
                    if (pValues.ContainsKey(LineIntegrationGroupsTd._LIG_DESC))
                        lParameter.Value = pValues[LineIntegrationGroupsTd._LIG_DESC].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_LIG_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationGroupsTd._LIG_STATUS))
                        lParameter.Value = pValues[LineIntegrationGroupsTd._LIG_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_LIG_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // Converted with DBToDateTime for the DateTime parameter type.
                    if (pValues.ContainsKey(LineIntegrationGroupsTd._LIG_REGDATE))
                        lParameter.Value = pValues[LineIntegrationGroupsTd._LIG_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
                   
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LIG_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationGroupsTd._LIG_REGUSER))
                        lParameter.Value = pValues[LineIntegrationGroupsTd._LIG_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
                    
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // The only field read with no ContainsKey guard, so callers of Save must
                    // always include FL_UPDONLYSTATUS in pValues.
                    lParameter.Value = pValues[LineIntegrationGroupsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    lListParameters.Add(lParameter);

                    // Add and execute SQL Statement
                    lSqlProcedure.Parameters.AddRange(lListParameters);
                    // No result set is read; the outputs at indexes 1 to 3 carry the whole
                    // outcome.
                    lSqlProcedure.ExecuteNonQueryProc();
                    // Any code other than "0", such as "1", puts the index 2 message into the
                    // result as an error. Only "0" returns the ID from index 3.
                    if (lSqlProcedure.Parameters[1].Value.ToString() != "0")
                        lOperationResult.AddErrorMessage(lSqlProcedure.Parameters[2].Value.ToString());
                    else
                        lOperationResult.ReturnObject = lSqlProcedure.Parameters[3].Value;
                }
                catch (Exception lEx)
                {
                    // Every exception, including a failed cast to OracleParameter, is wrapped as a
                    // SerializableException instead of being thrown to the caller.
                    lOperationResult.OperationException = new SerializableException(lEx);
                }
            }
            return lOperationResult;
        }

        /// <summary>
        /// Executes the Stored Procedure to select all Business Objects.
        /// </summary>
        /// <param name="pConnInfo">Represents a set of values passed through the logic layer to the data layer 
        /// that contains information for a connection.</param>
        /// <param name="pFieldValues">Represents the collection of Data Fields included in the Stored Procedure.</param>
        /// <param name="pSortExpression">Sort Expression</param>
        /// <param name="pPage">Page to view</param>
        /// <param name="pRowCount">Row Count</param>
        /// <returns>Returns the Operation Result that contain 
        /// either operations fails with exceptions, successful operation or retrun a value.</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // Unlike Save, List uses a default OperationResult and does not check IsValid before
            // querying.
            OperationResult lOperationResult = new OperationResult();
            IDataParameter lParameter;
            List<IDataParameter> lListParameters = new List<IDataParameter>();
            // Creates its own database from pConnInfo instead of using a transaction. Because this
            // line is outside the try, its failure is thrown to the caller rather than stored in
            // the result.
            DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lSqlProcedure = new SqlQuery(lDatabase, "WADM_SEL_LINEINTEGRATIONGROUPS");

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "12001";
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                // Index 1 is the result code, created without an initial value.
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                // Index 2 is the result message, declared with size 1000.
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                // Indexes 3 to 5 are optional filters on ID, description and status. Each is sent
                // as DBNull when its key is absent from pFieldValues, so an empty collection
                // passes three NULLs.
                lParameter.ParameterName = "P_LIG_ID";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationGroupsTd._LIG_ID))
                    lParameter.Value = pFieldValues[LineIntegrationGroupsTd._LIG_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                lParameter.ParameterName = "P_LIG_DESC";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationGroupsTd._LIG_DESC))
                    lParameter.Value = pFieldValues[LineIntegrationGroupsTd._LIG_DESC].ToString();
                else
                    lParameter.Value = DBNull.Value;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Char;
                lParameter.ParameterName = "P_LIG_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationGroupsTd._LIG_STATUS))
                    lParameter.Value = pFieldValues[LineIntegrationGroupsTd._LIG_STATUS].ToString();
                else
                    lParameter.Value = DBNull.Value;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                // Index 6 is the Cursor output through which the procedure returns the selected
                // rows.
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lListParameters.Add(lParameter);

                lSqlProcedure.Parameters.AddRange(lListParameters);
                
                // Sorting and paging are skipped only when all three arguments are unset. For
                // example, (null, 0, 0) calls the plain overload, while ("", 1, 0) or a non-empty
                // sort with page 0 calls the overload that receives sort, page and row count.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    lOperationResult.ReturnObject = lSqlProcedure.ExecuteDataTableProc();   
                else
                    lOperationResult.ReturnObject = lSqlProcedure.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                   
                // Only a result code of exactly "1" adds the index 2 message as an error. Other
                // codes are not reported, and ReturnObject keeps the table already read in either
                // case.
                if (lSqlProcedure.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lSqlProcedure.Parameters[2].Value.ToString());
            }
            catch (Exception lEx)
            {
                // Failures raised while building or running the query end up in OperationException
                // as a SerializableException.
                lOperationResult.OperationException = new SerializableException(lEx);
            }
            // Returned on every path inside the method, holding the rows, an error message or an
            // exception.
            return lOperationResult;
        }
    }
}
