/*
 * Saves and queries the rows that link a stock-transfer detail to a stock unit, using two Oracle
 * stored procedures. Save checks the input first. The check it runs depends on whether the row id
 * key is present. It then binds every field as a named parameter and runs the save procedure
 * through the caller's transaction. On success it returns the id output. Get binds optional
 * filters, using DBNull for any absent key, and runs the select procedure on a connection built
 * from the connection info. It returns a DataTable, paged or not. Both methods report failures
 * through the returned OperationResult instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.DataObjects.WebStockManager
{
    /// <summary>
    /// DataObject StockTransferDTXStockUnitDo.
    /// </summary>
    public static class StockTransferDTXStockUnitDo
    {
        #region "Private Validate Protected Methods"

        /// <summary>
        /// Validate object on insertion.
        /// </summary>
        /// <param name="pValues">Data to be validate on insertion.</param>
        /// <param name="pResult">Operation Result.</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion is checked first. The required-field checks run only if conversion left
            // the result valid, so bad input yields only conversion errors. Every check receives
            // the same pResult, so each one can add its own message.
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // The row's own id is not required on insert. In that case Save binds
                // P_STDTXSTU_ID as DBNull and reads the id back from that parameter after the
                // call.
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Validate object on updating.
        /// </summary>
        /// <param name="pValues">Data to be validate on update.</param>
        /// <param name="pResult">Operation Result.</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // The update check requires the row id instead of the parent STDT_ID. An update
                // without STDT_ID therefore passes, and Save binds P_STDT_ID as DBNull.
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDTXStockUnitTd._STDTXSTU_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Save DataObject to database
        /// </summary>
        /// <param name="pValues">Values for relation StockTransferDTXStockUnit</param>  
        /// <returns>Return an OperationResult </returns>
        public static OperationResult  Save( DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result carries this table's name and a tag string, unlike the unnamed result
            // created in Get.
            OperationResult capturedOperation = new OperationResult(StockTransferDTXStockUnitTd.TableName, "StockTransferDtDo");
             IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;

            try
            {
                // Only the presence of the id key decides the path, not its value. A collection
                // that holds the key with any value goes through ValidateUpdate.
                if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDTXSTU_ID))
                    ValidateUpdate(pValues, capturedOperation);
                else
                    ValidateInsert(pValues, capturedOperation);
                // When validation fails, nothing reaches the database. The result is returned
                // carrying only the validation messages.
                if (capturedOperation.IsValid)
                {
                    // The query is bound to the pTransaction passed in, so it runs inside whatever
                    // transaction the caller manages.
                    oSqlQuery = new SqlQuery(pTransaction, "WSTM_SAVE_STOCKTRANSFDTXSTKUNT");

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    // The save procedure receives 11002 here, while Get sends 11001 to the select
                    // procedure. The value is supplied as a string to a parameter typed UInt32.
                    param.Value = "11002";
                    parameters.Add(param);

                    // P_RESULT is the second parameter added. After execution it is read back by
                    // position as Parameters[1], so it must stay in this place.
                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Int32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    // The message buffer holds up to 200 characters. Its output is read as
                    // Parameters[2] when the status signals failure.
                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    parameters.Add(param);

                    // This id parameter is read and written. On update it carries the existing id
                    // in. On insert it starts as DBNull. In both cases its value after the call
                    // becomes the ReturnObject, read as Parameters[3].
                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STDTXSTU_ID";
                    param.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDTXSTU_ID))
                        param.Value = pValues[StockTransferDTXStockUnitTd._STDTXSTU_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STU_ID";
                    param.Direction = ParameterDirection.Input;
                    // Like most fields below, the stock unit id is optional at this layer. A
                    // missing key binds DBNull, and the procedure receives that in its place.
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STU_ID))
                        param.Value = pValues[StockTransferDTXStockUnitTd._STU_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Char;
                    param.ParameterName = "P_STDTXSTU_STATUS";
                    param.Direction = ParameterDirection.Input;
                    // The status is required by both validators, so the DBNull branch is not
                    // reached after a successful validation. The value is sent as its string form
                    // into a Char parameter.
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDTXSTU_STATUS))
                        param.Value = pValues[StockTransferDTXStockUnitTd._STDTXSTU_STATUS].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_STDTXSTU_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    // The registration date is converted with DBToDateTime before binding. It is
                    // required by both validators.
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDTXSTU_REGDATE))
                        param.Value = pValues[StockTransferDTXStockUnitTd._STDTXSTU_REGDATE].DBToDateTime();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_STDTXSTU_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDTXSTU_REGUSER))
                        param.Value = pValues[StockTransferDTXStockUnitTd._STDTXSTU_REGUSER].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STDT_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDT_ID))
                        param.Value = pValues[StockTransferDTXStockUnitTd._STDT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_STU_STORAGECODE";
                    param.Direction = ParameterDirection.Input;
                    // The storage code is looked up under the StockUnitTd field name, not this
                    // table's definitions. Callers must put it in pValues under that key.
                    if (pValues.ContainsKey(StockUnitTd._STU_STORAGECODE))
                        param.Value = pValues[StockUnitTd._STU_STORAGECODE].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_FL_UPDONLYSTATUS";
                    param.Direction = ParameterDirection.Input;
                    // The flag is optional and sent as a number. When the key is absent, DBNull is
                    // sent.
                    if (pValues.ContainsKey(StockTransferDTXStockUnitTd._FL_UPDONLYSTATUS))
                        param.Value = pValues[StockTransferDTXStockUnitTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    // The list order fixes the positions read after execution: result status at 1,
                    // message at 2, id at 3. Reordering the additions above would shift these
                    // reads.
                    oSqlQuery.Parameters.AddRange(parameters);
                    // Execute Query
                    oSqlQuery.ExecuteNonQueryProc();
                    // Any status other than the string "0" counts as failure, and then
                    // ReturnObject stays unset. For example, an insert that ends with status 0 and
                    // an id of 42 in P_STDTXSTU_ID returns 42 as the ReturnObject.
                    if (oSqlQuery.Parameters[1].Value.ToString() != "0" )
                        capturedOperation.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());                  
                    else
                        capturedOperation.ReturnObject = oSqlQuery.Parameters[3].Value;     
                    
                    
                }
            }
            catch (Exception caughtException)
            {
                // Every exception is caught, including invalid casts while binding and database
                // errors, and stored on the result. Callers must check OperationException, because
                // nothing is rethrown.
                capturedOperation.OperationException = new SerializableException(caughtException);
            }

            return capturedOperation;
         }

        /// <summary>
        /// Execute Select command using filter values.  
        /// </summary>
        /// <param name="pConnInfo">Connection Info</param>\
        /// <param name="pValues">POCO Dto with filter values.</param>
        /// <returns>Return an OperationResult </returns>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Page 0 with a row count of 0 makes the overload below take its unpaged execution
            // path.
            return Get(pConnInfo,pValues,0,0);
        }

        /// <summary>
        /// Execute Select command using filter values.  
        /// </summary>
        /// <param name="pConnInfo">Connection Info</param>\
        /// <param name="pValues">POCO Dto with filter values.</param>
        /// <returns>Return an OperationResult </returns>
        public static OperationResult Get(ConnectionInfo pConnInfo,DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult capturedOperation = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            // A database object is created from pConnInfo on each call. The select runs outside
            // any transaction passed in by the caller.
            DataBase dbConn = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Get runs no validation, and every filter is optional. An empty pValues binds
                // each filter as DBNull and still runs the procedure.
                SqlQuery oSqlQuery = new SqlQuery(dbConn, "WSTM_SEL_STDTXSTU");
                IDataParameter param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // The select procedure version is sent as the string 11001 into a UInt32
                // parameter, in the same way as Save.
                param.Value = "11001";
                parameters.Add(param);
                
                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                // Unlike Save, the status output is given no starting value. Whatever the
                // procedure writes is read back as Parameters[1].
                param.Direction = ParameterDirection.Output;       
                parameters.Add(param);

                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;       
                parameters.Add(param);

                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STDT_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDT_ID))
                    param.Value = pValues[StockTransferDTXStockUnitTd._STDT_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STU_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STU_ID))
                    param.Value = pValues[StockTransferDTXStockUnitTd._STU_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STDTXSTU_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDTXStockUnitTd._STDTXSTU_ID))
                    param.Value = pValues[StockTransferDTXStockUnitTd._STDTXSTU_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                  
                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The origin and destination location filters use keys from StockTransferDtTd.
                // Callers filter by these values under the transfer detail field names.
                param.ParameterName = "P_SL_ID_ORIG";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey( StockTransferDtTd._SL_ID_ORIG))
                    param.Value = pValues[StockTransferDtTd._SL_ID_ORIG].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_SL_ID_DEST";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDtTd._SL_ID_DEST))
                    param.Value = pValues[StockTransferDtTd._SL_ID_DEST].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

      
                // The cursor output carries the selected rows, which the execute calls turn into
                // the DataTable.
                param = oSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR"; 
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);            
              
                
                // Only page 0 together with a row count of 0 gives the unpaged call. Any other
                // pair uses the paged overload, so page 2 with a row count of 0 still goes through
                // paging.
                oSqlQuery.Parameters.AddRange(parameters);
                // Execute Query.
                if(pPage==0 && pRowCount == 0)
                    capturedOperation.ReturnObject = oSqlQuery.ExecuteDataTableProc();
                else
                    capturedOperation.ReturnObject = oSqlQuery.ExecuteDataTableProc(pPage, pRowCount);
                // Only the exact status "1" adds an error. Because ReturnObject is assigned before
                // this check, a failing call can return both a table and an error message. A
                // status such as "2" records nothing.
                if(oSqlQuery.Parameters[1].Value.ToString()=="1")
                    capturedOperation.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());               
               
            }
            catch (Exception pException)
            {
                // If the failure comes after execution, ReturnObject may already hold a table when
                // the exception is stored.
                capturedOperation.OperationException = new SerializableException(pException);
            }
            // Callers need to inspect IsValid, the error messages and OperationException together,
            // because this method does not throw.
            return capturedOperation;
        }      
        #endregion
    }
}
