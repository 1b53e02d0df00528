/*
 * Runs the Oracle stored procedures that save, query, cancel, finish and reverse stock transfer
 * header records, and reports procedure errors and caught exceptions through an OperationResult
 * instead of throwing them. Save chooses insert or update validation by whether the id key is
 * present, then sends one parameter per field; Cancel, Finish and Reverse send only a version
 * literal and an id, and the query also sends several filter values and a cursor output. Every
 * call builds its parameter list in a fixed order and reads status, message and id back by
 * position, so that order must be kept. Save, Cancel, Finish and Reverse run inside a transaction
 * the caller supplies and neither commit nor roll it back, while the query creates its own
 * database object from connection info.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebStockManager
{
    public static class StockTransferMtDo
    {
        #region Validations

        /// <summary>
        /// Faz validação dos campos que serão inseridos
        /// </summary>
        /// <param name="pValues">Coleção com campo e valor a serem inseridos</param>
        /// <param name="pResult">Objeto de resultado da operação</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion of the supplied values is checked first, and the required-field checks
            // below run only if the result is still valid afterwards, so a bad conversion is
            // reported without a list of missing fields on top of it.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // An insert needs _STMT_DESC, _STT_ID, _STMT_STATUS, _CC_ID_ORIG, _CC_ID_DEST,
                // _STMT_REGDATE and _STMT_REGUSER; the id is not required, because Save sends
                // P_STMT_ID as DBNull on the insert path.
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._CC_ID_ORIG, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._CC_ID_DEST, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Faz validação dos campos que serão atualizados
        /// </summary>
        /// <param name="pValues">Coleção com campo e valor a serem atualizados</param>
        /// <param name="pResult">Objeto de resultado da operação</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Update checks differ from insert checks: the id and _FL_UPDONLYSTATUS are required,
            // but _STMT_DESC, _STT_ID and both _CC_ID fields are not, and any of those left out
            // reaches the procedure as NULL.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._STMT_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.StockTransferMtTd._FL_UPDONLYSTATUS, pValues, pResult);
            }
        }

        #endregion
        #region DMLs

        /// <summary>
        /// Runs WSTM_SAVE_STOCKTRANSFERMT inside the caller's transaction. For example, values
        /// holding _STMT_ID = 42 take the update path and send 42 in P_STMT_ID, while values
        /// without that key take the insert path and send DBNull. On success, ReturnObject holds
        /// whatever the procedure left in P_STMT_ID; otherwise P_RESULT_MSG becomes an error
        /// message.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(TableDefinitions.StockTransferMtTd.TableName, "StockTransferMtDo");

            IDataParameter insparam;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery query = null;
            string cc_id_orig = string.Empty;
            string cc_id_dest = string.Empty;

            // Validation, parameter conversion and the procedure call all sit in one try, so any
            // failure among them is stored in OperationException and the method still returns
            // normally.
            try
            {
                // Only the presence of the _STMT_ID key decides between update and insert
                // validation; its value plays no part in that choice.
                if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_ID))
                {
                    ValidateUpdate(pValues, result);
                }
                else
                {
                    ValidateInsert(pValues, result);
                    if (result.IsValid)
                    {
                        if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._CC_ID_ORIG)) cc_id_orig = pValues[TableDefinitions.StockTransferMtTd._CC_ID_ORIG].ToString();
                        if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._CC_ID_DEST)) cc_id_dest = pValues[TableDefinitions.StockTransferMtTd._CC_ID_DEST].ToString();
                    }
                }

                // When validation fails the database is never touched: no query is created and the
                // result carries only the validation messages.
                if (result.IsValid)
                {
                    // The query is built on the caller's transaction, so the procedure's work
                    // commits or rolls back together with everything else in that transaction.
                    query = new SqlQuery(pTransaction, "WSTM_SAVE_STOCKTRANSFERMT");

                    // Parameters are added in this exact order, and after the call P_RESULT,
                    // P_RESULT_MSG and P_STMT_ID are read back as positions 1, 2 and 3. Inserting
                    // or moving a parameter ahead of them shifts those indexes. The version value
                    // is a fixed literal passed as written.
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_PROC_VERSION";
                    insparam.Direction = ParameterDirection.Input;
                    insparam.Value = "11001";
                    parameters.Add(insparam);
                    
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_RESULT";
                    insparam.Direction = ParameterDirection.Output;
                    // This is an output parameter, so the initial 0 is not sent; the value the
                    // procedure sets replaces it after the call.
                    insparam.Value = 0;
                    parameters.Add(insparam);

                    // Oracle output strings need a size, and 200 limits how long the returned
                    // message can be; the other procedures in this class allow 1000.
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.VarChar;
                    ((OracleParameter)insparam).Size = 200;
                    insparam.ParameterName = "P_RESULT_MSG";
                    insparam.Direction = ParameterDirection.Output;
                    insparam.Value = string.Empty;
                    parameters.Add(insparam);


                    // InputOutput carries the id in for an update and DBNull for an insert, and
                    // after the call its value is what Save returns on success.
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_STMT_ID";
                    insparam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_ID)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_ID].DBToDecimal(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    // Each remaining field follows the same pattern: a key missing from pValues is
                    // sent as DBNull rather than dropped, so the procedure always receives the
                    // full parameter set.
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.VarChar;
                    insparam.ParameterName = "P_STMT_DESC";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_DESC)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_DESC].ToString(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_STT_ID";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STT_ID)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._STT_ID].DBToDecimal(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.Char;
                    insparam.ParameterName = "P_STMT_STATUS";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_STATUS)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_STATUS].ToString(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    // The date is converted with DBToDateTime and typed DateTime, while the id
                    // fields go through DBToDecimal and are typed UInt32.
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.DateTime;
                    insparam.ParameterName = "P_STMT_REGDATE";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_REGDATE)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_REGDATE].DBToDateTime(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.VarChar;
                    insparam.ParameterName = "P_STMT_REGUSER";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_REGUSER)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_REGUSER].ToString(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_CC_ID_ORIG";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._CC_ID_ORIG)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._CC_ID_ORIG].DBToDecimal(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_CC_ID_DEST";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._CC_ID_DEST)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._CC_ID_DEST].DBToDecimal(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    // _FL_UPDONLYSTATUS is required only by update validation, so on an insert
                    // that omits it the procedure receives NULL here.
                    insparam = query.DataBase.CreateParameter();
                    ((OracleParameter)insparam).OracleType = OracleType.UInt32;
                    insparam.ParameterName = "P_FL_UPDONLYSTATUS";
                    insparam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._FL_UPDONLYSTATUS)) insparam.Value = pValues[TableDefinitions.StockTransferMtTd._FL_UPDONLYSTATUS].DBToDecimal(); else insparam.Value = DBNull.Value;
                    parameters.Add(insparam);

                    // All parameters are attached in one batch after they are built, which fixes
                    // the positions the index reads below depend on.
                    query.Parameters.AddRange(parameters);
                    query.ExecuteNonQueryProc();

                    // Any P_RESULT other than "0" counts as failure. For example, P_RESULT 0 with
                    // P_STMT_ID 42 sets ReturnObject to that value, while P_RESULT 3 adds the
                    // P_RESULT_MSG text and leaves ReturnObject unset.
                    if (query.Parameters[1].Value.ToString() != "0") result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else result.ReturnObject = query.Parameters[3].Value;
                }
            }
            catch (Exception e)
            {
                // The exception is wrapped rather than rethrown; unlike Finish and Reverse, Save
                // does not also add the exception's message to the error messages.
                result.OperationException = new SerializableException(e);
            }

            // Every path inside the try reaches this return, so callers tell validation, procedure
            // and exception failures apart only by what the result holds.
            return result;
        }
        #endregion
        #region Procedures

        /// <summary>
        /// Unpaged form: 0 for both page and row count selects the plain ExecuteDataTableProc call
        /// below.
        /// </summary>
        public static OperationResult GetStockTransferMT(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return GetStockTransferMT(pConnInfo, pValues, 0, 0);
        }
        /// <summary>
        /// Executa a Procedure <b>[WSTM_SEL_STOCKTRANSFERMT]</b>
        /// </summary>
        public static OperationResult GetStockTransferMT(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            object retReturnObject = null;
            // The database object is created before the try, so a failure here reaches the caller
            // as an exception instead of in OperationException; no transaction is involved in this
            // call.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            // iResult and sResultMsg only supply initial values for the output parameters; the
            // results are read back from the query's parameter collection, not from these
            // variables.
            int iResult = 0;
            string sResultMsg = string.Empty;

                try
                {
                    SqlQuery vQuery = new SqlQuery(vDataBase, "WSTM_SEL_STOCKTRANSFERMT");

                    // This uses the same positional layout as Save: P_RESULT at index 1 and
                    // P_RESULT_MSG at index 2 are read after the call, so the order must be kept.
                    IDataParameter param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = iResult;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 1000;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = sResultMsg;
                    parameters.Add(param);

                    // Here P_STMT_ID is input only and, like the other values that follow, is sent
                    // as DBNull when its key is absent.
                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STMT_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey((TableDefinitions.StockTransferMtTd._STMT_ID))) param.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_ID].DBToDecimal(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_STMT_DESC";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey((TableDefinitions.StockTransferMtTd._STMT_DESC))) param.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_DESC].ToString(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STT_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STT_ID)) param.Value = pValues[TableDefinitions.StockTransferMtTd._STT_ID].DBToDecimal(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Char;
                    param.ParameterName = "P_STMT_STATUS";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._STMT_STATUS)) param.Value = pValues[TableDefinitions.StockTransferMtTd._STMT_STATUS].ToString(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_CC_ID_ORIG";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._CC_ID_ORIG)) param.Value = pValues[TableDefinitions.StockTransferMtTd._CC_ID_ORIG].DBToDecimal(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_CC_ID_DEST";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferMtTd._CC_ID_DEST)) param.Value = pValues[TableDefinitions.StockTransferMtTd._CC_ID_DEST].DBToDecimal(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // The product key is looked up with the field definition from
                    // StockTransferDtTd, not StockTransferMtTd, so callers must store it in
                    // pValues under that definition for it to be sent.
                    param.ParameterName = "P_PRD_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.StockTransferDtTd._PRD_ID)) param.Value = pValues[TableDefinitions.StockTransferDtTd._PRD_ID].DBToDecimal(); else param.Value = DBNull.Value;
                    parameters.Add(param);

                    // P_CUR is a cursor output; retReturnObject is still null when assigned here,
                    // so the parameter starts with no value.
                    param = vQuery.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Cursor;
                    param.ParameterName = "P_CUR";
                    param.Direction = ParameterDirection.Output;
                    param.Value = retReturnObject;
                    parameters.Add(param);

                    vQuery.Parameters.AddRange(parameters);

                    // The unpaged overload is used only when both values are 0; page 0 with row
                    // count 20, for example, still goes to the paged overload with those values.
                    if (pPage == 0 && pRowCount == 0) retReturnObject = vQuery.ExecuteDataTableProc();
                    else retReturnObject = vQuery.ExecuteDataTableProc(pPage, pRowCount);

                    // The table is stored before the status check, so a result can carry both
                    // returned rows and an error message.
                    result.ReturnObject = retReturnObject;

                    // Only a P_RESULT of exactly "1" becomes an error message here, whereas the
                    // other methods treat any value other than "0" as failure; a value such as 2
                    // leaves this result without a message.
                    if (vQuery.Parameters[1].Value.ToString() == "1") result.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }

            return result;
        }

        /// <summary>
        /// Runs WSTM_CANCEL_STOCKTRANSFERMT for one id inside the caller's transaction without
        /// committing or rolling back; the procedure's status decides whether an error message is
        /// added.
        /// </summary>
        public static OperationResult Cancel(Transaction pTransaction, decimal pSTMT_ID)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                SqlQuery vQuery = new SqlQuery(pTransaction, "WSTM_CANCEL_STOCKTRANSFERMT");

                IDataParameter param = vQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 11001;
                parameters.Add(param);

                // The output parameters get no initial value; only their type is set before the
                // call, plus the size for the message.
                param = vQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                param = vQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                param = vQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STMT_ID";
                param.Direction = ParameterDirection.Input;
                // The decimal id is passed as given, with no DBToDecimal conversion and no DBNull
                // case, since the caller supplies a value type.
                param.Value = pSTMT_ID;
                parameters.Add(param);

                vQuery.Parameters.AddRange(parameters);

                vQuery.ExecuteNonQueryProc();

                // Because of the insertion order, Parameters[1] and [2] are P_RESULT and
                // P_RESULT_MSG; any nonzero status adds the message, and ReturnObject is never
                // set.
                if (vQuery.Parameters[1].Value.ToString() != "0") result.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // The exception is only wrapped here and no message text is added, unlike Finish
                // and Reverse.
                result.OperationException = new SerializableException(e);
            }

            return result;
        }

        /// <summary>
        /// Same flow as Cancel but calls WSTM_FINISH_STOCKTRANSFERMT, passes its own version
        /// literal, and has a catch that also records the exception text as an error message.
        /// </summary>
        public static OperationResult Finish(Transaction pTransaction, decimal pSTMT_ID)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                SqlQuery query = new SqlQuery(pTransaction, "WSTM_FINISH_STOCKTRANSFERMT");

                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "11002";
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STMT_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pSTMT_ID;
                parameters.Add(param);

                query.Parameters.AddRange(parameters);

                query.ExecuteNonQueryProc();

                // A nonzero P_RESULT adds the procedure's message; with P_RESULT 0 the result
                // carries no messages and no return object.
                if (query.Parameters[1].Value.ToString() != "0") result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // The exception text goes into the error messages as well as OperationException,
                // so callers that only read messages still see the failure.
                result.AddErrorMessage(e.Message);
                result.OperationException = new SerializableException(e);
            }


            return result;
        }

        /// <summary>
        /// Same as Finish except that it calls WSTM_STOCKTRANSFERMT_REVERSE: one id goes in, a
        /// status and a message come out, and the caller's transaction is neither committed nor
        /// rolled back here.
        /// </summary>
        public static OperationResult Reverse(Transaction pTransaction, decimal pSTMT_ID)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                SqlQuery query = new SqlQuery(pTransaction, "WSTM_STOCKTRANSFERMT_REVERSE");

                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "11002";
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STMT_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pSTMT_ID;
                parameters.Add(param);

                query.Parameters.AddRange(parameters);

                query.ExecuteNonQueryProc();

                // The status is read by position, as in Cancel and Finish, so P_RESULT and
                // P_RESULT_MSG must stay the second and third parameters added.
                if (query.Parameters[1].Value.ToString() != "0") result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // As in Finish, a thrown exception is reported twice: once as an error message and
                // once as the wrapped OperationException.
                result.AddErrorMessage(e.Message);
                result.OperationException = new SerializableException(e);
            }

            return result;
        }

        #endregion
    }
}
