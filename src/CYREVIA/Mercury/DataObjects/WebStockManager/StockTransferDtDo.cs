/*
 * Wraps five Oracle stored procedures that save, read, cancel and finish stock transfer detail
 * rows, and that read stock level variation. Each public method builds its parameters in a fixed
 * order, runs the procedure, reads the status code and message back by position (indexes 1 and 2),
 * and reports the outcome in an OperationResult instead of throwing. Save, Cancel and Finish run
 * inside a Transaction supplied by the caller. The two readers open their own database from a
 * ConnectionInfo. Save checks its input first with ValidateInsert or ValidateUpdate, chosen by
 * whether a detail id is present.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.WebStockManager
{
    /// <summary>
    /// The class holds no fields, so methods share no state and can be called in any order. Each
    /// call builds its own query and parameter list from what it is given.
    /// </summary>
    public static class StockTransferDtDo
    {
        #region Private Methodos

        /// <summary>
        /// Checks an insert payload in two stages: value conversion first, then the eight fields a
        /// new detail row needs. _STDT_ID is not required here because Save sends a payload to this
        /// method only when that key is absent.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // If any value fails conversion, pResult becomes invalid and none of the
            // required-field checks below run, so the caller sees only the conversion problems.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // All eight calls run one after another with no check in between, so several
                // missing fields can be reported in a single pass instead of stopping at the
                // first.
                GenericDataObject.ValidateRequired(StockTransferDtTd._STMT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._PRD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_QTY, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._SL_ID_DEST, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._SL_ID_ORIG, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_REGUSER, pValues, pResult);
                // _FL_UPDONLYSTATUS is not checked in either validator. Save sends DBNull for it
                // when the key is absent.
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_STATUS, pValues, pResult);
            }
        }
        
        /// <summary>
        /// Uses the same two-stage check as ValidateInsert, with _STDT_ID added to the required
        /// list. The other eight fields are still required, so an update must resend the full row
        /// and not just the changed columns.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STMT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._PRD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_QTY, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._SL_ID_DEST, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._SL_ID_ORIG, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(StockTransferDtTd._STDT_STATUS, pValues, pResult);
            }
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Inserts or updates one detail row through WSTM_SAVE_STOCKTRANSFERDT within the caller's
        /// transaction. Both cases send the same parameter list, with P_STDT_ID set to DBNull for
        /// an insert. On success, ReturnObject holds the P_STDT_ID value returned by the procedure.
        /// On a procedure error it holds nothing and the message is added instead. An exception is
        /// stored in OperationException and is not thrown.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(ImagesMTTd.TableName, "StockTransferDtDo");
            IDataParameter param;

            List<IDataParameter> parameters = new List<IDataParameter>();

            SqlQuery query = null;

            try
            {
                // Routing example: a payload {STMT_ID=5, PRD_ID=9, ...} without _STDT_ID goes
                // through ValidateInsert. Adding _STDT_ID=42 sends the same payload through
                // ValidateUpdate.
                if (pValues.ContainsKey(StockTransferDtTd._STDT_ID))
                    ValidateUpdate(pValues, result);
                else
                    ValidateInsert(pValues, result);

                // When validation fails, no query is created and the procedure is never called.
                // The result carries only the validation messages.
                if (result.IsValid)
                {
                    query = new SqlQuery(pTransaction, "WSTM_SAVE_STOCKTRANSFERDT");

                    // Parameter order matters. The check after execution reads Parameters[1], [2]
                    // and [3] by index, so P_RESULT, P_RESULT_MSG and P_STDT_ID must stay second,
                    // third and fourth in this list.
                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // P_RESULT is the procedure's status code. The check after execution treats
                    // any value other than "0" as a failure.
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    // The output buffer for the procedure's message is sized at 200 characters
                    // here. The other methods in this class use 1000.
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STDT_ID";
                    // InputOutput lets one parameter carry the existing id in for an update and
                    // bring the row id back out afterwards. For an insert it goes in as DBNull.
                    param.Direction = ParameterDirection.InputOutput;

                    // Every optional input below follows the same rule: a missing key is sent as
                    // DBNull, never as a default value, so the procedure decides what an absent
                    // field means.
                    if (pValues.ContainsKey(StockTransferDtTd._STDT_ID))
                        param.Value = pValues[StockTransferDtTd._STDT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STMT_ID";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockTransferDtTd._STMT_ID))
                        param.Value = pValues[StockTransferDtTd._STMT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_SL_ID_ORIG";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._SL_ID_ORIG))
                        param.Value = pValues[StockTransferDtTd._SL_ID_ORIG].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_SL_ID_DEST";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._SL_ID_DEST))
                        param.Value = pValues[StockTransferDtTd._SL_ID_DEST].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PRD_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._PRD_ID))
                        param.Value = pValues[StockTransferDtTd._PRD_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Number;
                    // The quantity uses the Number type rather than UInt32, so a fractional value
                    // such as 2.5 from DBToDecimal is passed on as given.
                    param.ParameterName = "P_STDT_QTY";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._STDT_QTY))
                        param.Value = pValues[StockTransferDtTd._STDT_QTY].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Char;
                    param.ParameterName = "P_STDT_STATUS";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._STDT_STATUS))
                        param.Value = pValues[StockTransferDtTd._STDT_STATUS].ToString();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_STDT_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._STDT_REGDATE))
                        param.Value = pValues[StockTransferDtTd._STDT_REGDATE].DBToDateTime();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_STDT_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._STDT_REGUSER))
                        param.Value = pValues[StockTransferDtTd._STDT_REGUSER].ToString();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // This flag is the only input that neither validator requires. When it is
                    // absent it is sent as DBNull, like the other missing keys.
                    param.ParameterName = "P_FL_UPDONLYSTATUS";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockTransferDtTd._FL_UPDONLYSTATUS))
                        param.Value = pValues[StockTransferDtTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    // The whole list is added in one batch after it is built, so each parameter's
                    // index in query.Parameters equals the order in which it was appended above.
                    query.Parameters.AddRange(parameters);

                    query.ExecuteNonQueryProc();

                    // Example: if P_RESULT comes back 0, ReturnObject becomes Parameters[3].Value,
                    // the row id (say 42). If it comes back 3, the text in Parameters[2] is added
                    // as an error and ReturnObject stays unset.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;
                }
            }
            catch (Exception exc)
            {
                // Exceptions are caught here, whether from the OracleParameter casts or from the
                // execution itself, and are stored rather than rethrown. Callers must therefore
                // inspect OperationException as well as the error messages.
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }

        /// <summary>
        /// Reads detail rows through WSTM_SEL_STOCKTRANSFERDT, using a database built from
        /// pConnInfo rather than a transaction. The filters _STMT_ID, _STMT_IDS, _STDT_ID and
        /// _PRD_ID are each optional and are sent as DBNull when absent. The rows come back as a
        /// DataTable in ReturnObject.
        /// </summary>
        public static OperationResult GetStockTransferDT(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult resul = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();
            DataTable dt = null;

            // CreateDatabase runs before the try block, so any exception it raises is not caught
            // here and reaches the caller directly.
            DataBase db = Instance.CreateDatabase(pConnInfo);
            // p_result and p_result_msg only seed the output parameters. They are not read back
            // after the call; the status is taken from Parameters[1] and [2].
            int p_result = 0;
            string p_result_msg = string.Empty;

            try
            {

                SqlQuery consulta = new SqlQuery(db, "WSTM_SEL_STOCKTRANSFERDT");
                IDataParameter param = consulta.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "11001";
                parameters.Add(param);

                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = p_result;
                parameters.Add(param);

                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = p_result_msg;
                parameters.Add(param);

                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STMT_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDtTd._STMT_ID))
                    param.Value = pValues[StockTransferDtTd._STMT_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;

                parameters.Add(param);


                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                // P_STMT_IDS is passed as a single VarChar built from the field's ToString. Its
                // format is left to the callers and to the procedure.
                param.ParameterName = "P_STMT_IDS";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDtTd._STMT_IDS))
                    param.Value = pValues[StockTransferDtTd._STMT_IDS].ToString();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);


                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_STDT_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDtTd._STDT_ID))
                    param.Value = pValues[StockTransferDtTd._STDT_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;

                parameters.Add(param);

                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PRD_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockTransferDtTd._PRD_ID))
                    param.Value = pValues[StockTransferDtTd._PRD_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;

                parameters.Add(param);

                param = consulta.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                // dt is still null at this point. The cursor's rows arrive in the table returned
                // by ExecuteDataTableProc below.
                param.Value = dt;
                parameters.Add(param);

                consulta.Parameters.AddRange(parameters);

                dt = consulta.ExecuteDataTableProc();
                // ReturnObject is set before the status check. When an error is reported, the
                // caller therefore receives the returned table together with the message.
                resul.ReturnObject = dt;
                // Only a P_RESULT of exactly "1" counts as an error here. Any other value,
                // including other nonzero codes, leaves the result without messages. This differs
                // from Save, Cancel and Finish, which reject anything other than "0".
                if (consulta.Parameters[1].Value.ToString() == "1")
                    resul.AddErrorMessage(consulta.Parameters[2].Value.ToString());


            }
            catch (Exception exc)
            {
                resul.OperationException = new SerializableException(exc);
            }

            return resul;
        }


        /// <summary>
        /// Runs WSTM_SEL_STOCKLEVELVARIATION with filters taken from StockQtyHistoryTd and
        /// ProductsTd keys: _SL_ID, a start and end date, _PRDT_ID and _PRD_ID. It follows the same
        /// missing-key-to-DBNull rule and the same "1"-only error check as GetStockTransferDT.
        /// </summary>
        public static OperationResult GetStockLevelVariation(ConnectionInfo pConnInfo,DataFieldCollection pFilter)
        {
			OperationResult result = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();

            // As in GetStockTransferDT, the database is created outside the try block, so a
            // failure here propagates to the caller.
            DataBase dataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(dataBase, "WSTM_SEL_STOCKLEVELVARIATION");

                IDataParameter param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 11001;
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
                param.ParameterName = "P_SL_ID";
                param.Direction = ParameterDirection.Input;
                if (pFilter.ContainsKey(StockQtyHistoryTd._SL_ID))
                    param.Value = pFilter[StockQtyHistoryTd._SL_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                param.ParameterName = "P_SQH_DATE_START";
                param.Direction = ParameterDirection.Input;
                // The two date bounds are independent. A filter with only _SQH_DATE_START sends
                // that date and DBNull for the end.
                if (pFilter.ContainsKey(StockQtyHistoryTd._SQH_DATE_START))
                    param.Value = pFilter[StockQtyHistoryTd._SQH_DATE_START].DBToDateTime();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);


                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                param.ParameterName = "P_SQH_DATE_END";
                param.Direction = ParameterDirection.Input;
                if (pFilter.ContainsKey(StockQtyHistoryTd._SQH_DATE_END))
                    param.Value = pFilter[StockQtyHistoryTd._SQH_DATE_END].DBToDateTime();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);


                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PRDT_ID";
                param.Direction = ParameterDirection.Input;
                // _PRDT_ID and _PRD_ID are read from ProductsTd keys, so the caller must fill the
                // filter using those names, not StockTransferDtTd ones.
                if (pFilter.ContainsKey(ProductsTd._PRDT_ID))
                    param.Value = pFilter[ProductsTd._PRDT_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PRD_ID";
                param.Direction = ParameterDirection.Input;
                if (pFilter.ContainsKey(ProductsTd._PRD_ID))
                    param.Value = pFilter[ProductsTd._PRD_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                parameters.Add(param);

                query.Parameters.AddRange(parameters);

                // The table is stored in ReturnObject before P_RESULT is checked, so it is
                // returned even when an error message is added.
                result.ReturnObject = query.ExecuteDataTableProc();

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());


            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }

        /// <summary>
        /// Cancels one detail row by id through WSTM_CANCEL_STOCKTRANSFERDT within the caller's
        /// transaction. The id is not validated before the call. Any P_RESULT other than "0" adds
        /// the procedure's message as an error, and ReturnObject is never set.
        /// </summary>
        public static OperationResult Cancel(Transaction pTransaction, decimal pSTDT_ID)
        {
			OperationResult result = new OperationResult();
            List<IDataParameter> param = new List<IDataParameter>();

            try
            {
                SqlQuery query = new SqlQuery(pTransaction, "WSTM_CANCEL_STOCKTRANSFERDT");
                IDataParameter pparam = query.DataBase.CreateParameter();

                ((OracleParameter)pparam).OracleType = OracleType.UInt32;
                pparam.ParameterName = "P_PROC_VERSION";
                pparam.Direction = ParameterDirection.Input;
                pparam.Value = 11001;
                param.Add(pparam);

                pparam = query.DataBase.CreateParameter();
                ((OracleParameter)pparam).OracleType = OracleType.Int32;
                pparam.ParameterName = "P_RESULT";
                pparam.Direction = ParameterDirection.Output;
                param.Add(pparam);

                pparam = query.DataBase.CreateParameter();
                ((OracleParameter)pparam).OracleType = OracleType.VarChar;
                ((OracleParameter)pparam).Size = 1000;
                pparam.ParameterName = "P_RESULT_MSG";
                pparam.Direction = ParameterDirection.Output;
                param.Add(pparam);

                pparam = query.DataBase.CreateParameter();
                ((OracleParameter)pparam).OracleType = OracleType.UInt32;
                pparam.ParameterName = "P_STDT_ID";
                pparam.Direction = ParameterDirection.Input;
                // The decimal id is assigned directly, with no conversion step, to a parameter
                // typed UInt32.
                pparam.Value = pSTDT_ID;
                param.Add(pparam);

                query.Parameters.AddRange(param);

                query.ExecuteNonQueryProc();

                // Indexes 1 and 2 refer to P_RESULT and P_RESULT_MSG because of the order in which
                // they were added above.
                if (query.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }

        /// <summary>
        /// Has the same shape as Cancel but calls WSTM_FINISH_STOCKTRANSFERDT and sends "11002" as
        /// P_PROC_VERSION. Any P_RESULT other than "0" becomes an error message, and ReturnObject
        /// is never set.
        /// </summary>
        public static OperationResult Finish(Transaction pTransaction, decimal pSTDT_ID)
        {
			OperationResult result = new OperationResult();
            List<IDataParameter> param = new List<IDataParameter>();

            try
            {
                SqlQuery query = new SqlQuery(pTransaction, "WSTM_FINISH_STOCKTRANSFERDT");
                IDataParameter pparam = query.DataBase.CreateParameter();

                ((OracleParameter)pparam).OracleType = OracleType.UInt32;
                pparam.ParameterName = "P_PROC_VERSION";
                pparam.Direction = ParameterDirection.Input;
                pparam.Value = "11002";
                param.Add(pparam);

                pparam = query.DataBase.CreateParameter();
                ((OracleParameter)pparam).OracleType = OracleType.Int32;
                pparam.ParameterName = "P_RESULT";
                pparam.Direction = ParameterDirection.Output;
                param.Add(pparam);

                pparam = query.DataBase.CreateParameter();
                ((OracleParameter)pparam).OracleType = OracleType.VarChar;
                ((OracleParameter)pparam).Size = 1000;
                pparam.ParameterName = "P_RESULT_MSG";
                pparam.Direction = ParameterDirection.Output;
                param.Add(pparam);

                pparam = query.DataBase.CreateParameter();
                ((OracleParameter)pparam).OracleType = OracleType.UInt32;
                pparam.ParameterName = "P_STDT_ID";
                pparam.Direction = ParameterDirection.Input;
                pparam.Value = pSTDT_ID;
                param.Add(pparam);

                query.Parameters.AddRange(param);

                query.ExecuteNonQueryProc();

                if (query.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());

            }
            catch (Exception exc)
            {
                // Unlike the other methods, Finish also copies the exception text into the error
                // messages. A failure therefore appears both as a message and in
                // OperationException.
                result.AddErrorMessage(exc.Message);
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }

        #endregion
    }
}
