/*
 * Wraps two Oracle stored procedures for time-group records: Save writes one record through
 * WADM_ADD_LINEINTEGTIMEGROUPS inside the caller's transaction, and List reads rows through
 * WADM_SEL_LINEINTEGTIMEGROUPS on a database opened from connection info. Each method builds a
 * list of parameters in a fixed order, runs the procedure, and then reads outputs back by
 * position: index 1 is the result code, index 2 its message and, in Save, index 3 the record ID.
 * Errors inside the try blocks do not propagate. They come back in the returned OperationResult as
 * an error message or a wrapped exception, so callers must inspect it.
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
    public static class LineIntegTimeGroupsDo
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
            // The result is tagged with the table name and this class's name. Its IsValid flag
            // gates the whole save, so when it is false the result is returned unchanged and no
            // database call is made.
            OperationResult lOperationResult = new OperationResult(LineIntegTimeGroupsTd.TableName, "LineIntegTimeGroupsDo");
            IDataParameter lParameter;
            // Parameters are gathered here and added in a single AddRange once all are built.
            // Their order matters, because the outputs are later read back by index rather than by
            // name.
            List<IDataParameter> lListParameters = new List<IDataParameter>();
            SqlQuery lSqlProcedure;


            if (lOperationResult.IsValid)
            {
                try
                {
                    // Binds the call to the caller's transaction, so committing or rolling back
                    // this write is left to whoever owns pTransaction.
                    lSqlProcedure = new SqlQuery(pTransaction, "WADM_ADD_LINEINTEGTIMEGROUPS");

                    // Index 0 is a fixed procedure version, sent as the string "12001" on every
                    // call. List sends the same value.
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "12001";
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 1 is the result code written by the procedure. After execution, any
                    // value other than "0" is treated as failure.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 holds the message that goes with the result code, declared with size
                    // 200 here. It becomes the error message when the code is not "0".
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 3 is the record ID, declared InputOutput. An ID from pValues is sent
                    // in, or DBNull when the key is absent, and whatever the procedure leaves here
                    // becomes ReturnObject on success.
                    lParameter.ParameterName = "P_LITG_ID";
                    lParameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(LineIntegTimeGroupsTd._LITG_ID))
                        lParameter.Value = pValues[LineIntegTimeGroupsTd._LITG_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
  
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LITG_DESC";
                    lParameter.Direction = ParameterDirection.Input;
                    // Every optional field follows the same pattern: when its key is missing from
                    // pValues, DBNull is sent, so an omitted field still reaches the procedure as
                    // NULL instead of being left out of the call.
                    if (pValues.ContainsKey(LineIntegTimeGroupsTd._LITG_DESC))
                        lParameter.Value = pValues[LineIntegTimeGroupsTd._LITG_DESC].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_LITG_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegTimeGroupsTd._LITG_STATUS))
                        lParameter.Value = pValues[LineIntegTimeGroupsTd._LITG_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);

                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_LITG_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The registration date goes through DBToDateTime to match the DateTime
                    // parameter type, while ID and flag values use DBToDecimal.
                    if (pValues.ContainsKey(LineIntegTimeGroupsTd._LITG_REGDATE))
                        lParameter.Value = pValues[LineIntegTimeGroupsTd._LITG_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
                   
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LITG_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegTimeGroupsTd._LITG_REGUSER))
                        lParameter.Value = pValues[LineIntegTimeGroupsTd._LITG_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lListParameters.Add(lParameter);
                    
                    lParameter = lSqlProcedure.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // Unlike the other fields, this flag is read without a ContainsKey check, so
                    // every caller of Save is expected to put FL_UPDONLYSTATUS in pValues.
                    lParameter.Value = pValues[LineIntegTimeGroupsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    lListParameters.Add(lParameter);

                    // Add and execute SQL Statement
                    lSqlProcedure.Parameters.AddRange(lListParameters);
                    // Runs the procedure without reading a result set; only the output parameters
                    // carry information back.
                    lSqlProcedure.ExecuteNonQueryProc();
                    // Success requires the code to read exactly "0". For example, a code of 1 or 5
                    // adds the index 2 message as an error and ReturnObject is not set.
                    if (lSqlProcedure.Parameters[1].Value.ToString() != "0")
                        lOperationResult.AddErrorMessage(lSqlProcedure.Parameters[2].Value.ToString());
                    else
                        lOperationResult.ReturnObject = lSqlProcedure.Parameters[3].Value;
                }
                catch (Exception lEx)
                {
                    // Any exception is stored as a SerializableException on the result instead of
                    // propagating, including a failed cast to OracleParameter or a database error.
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
            // List starts from a default OperationResult and, unlike Save, has no IsValid gate.
            OperationResult lOperationResult = new OperationResult();
            IDataParameter lParameter;
            List<IDataParameter> lListParameters = new List<IDataParameter>();
            // Opens its own database from pConnInfo instead of joining a transaction. This call
            // sits outside the try, so a failure here reaches the caller as an exception rather
            // than inside the result.
            DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lSqlProcedure = new SqlQuery(lDatabase, "WADM_SEL_LINEINTEGTIMEGROUPS");

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "12001";
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                // Index 1 is the result code, created here with no initial value.
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                // Index 2 is the result message, declared with size 1000, larger than in Save.
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Char;
                lParameter.ParameterName = "P_LITG_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                // Optional status filter, sent as NULL when the key is absent from pFieldValues.
                if (pFieldValues.ContainsKey(LineIntegTimeGroupsTd._LITG_STATUS))
                    lParameter.Value = pFieldValues[LineIntegTimeGroupsTd._LITG_STATUS].ToString();
                else
                    lParameter.Value = DBNull.Value;
                lListParameters.Add(lParameter);

                lParameter = lSqlProcedure.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                // Index 4 is the Cursor output through which the procedure hands back its rows.
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lListParameters.Add(lParameter);

                lSqlProcedure.Parameters.AddRange(lListParameters);
                
                // The plain overload runs only when no sort, page or row count is given. ("", 0,
                // 0) or (null, 0, 0) takes it, while a sort string with page 0, or (null, 2, 20),
                // takes the overload that receives all three values.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    lOperationResult.ReturnObject = lSqlProcedure.ExecuteDataTableProc();   
                else
                    lOperationResult.ReturnObject = lSqlProcedure.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                   
                // Only a code of exactly "1" is reported as an error here; other codes add no
                // message. The table already placed in ReturnObject is kept in both cases.
                if (lSqlProcedure.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lSqlProcedure.Parameters[2].Value.ToString());
            }
            catch (Exception lEx)
            {
                // Exceptions from building or running the query are wrapped in a
                // SerializableException on the result.
                lOperationResult.OperationException = new SerializableException(lEx);
            }
            // The same result object is returned on every path inside the method, carrying the
            // rows, an error message or an exception.
            return lOperationResult;
        }
    }
}
