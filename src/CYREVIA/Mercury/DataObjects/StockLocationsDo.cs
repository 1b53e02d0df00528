/*
 * Wraps the stock-location stored procedures for insert, update and two list variants behind
 * static methods. Each method takes a DataFieldCollection keyed by StockLocationsTd field names
 * and returns an OperationResult. Every public method follows the same path: build an ordered list
 * of Oracle parameters, call the procedure through SqlQuery, then read the P_RESULT output at
 * position 1. When that output is not "0", the method copies the P_RESULT_MSG output at position 2
 * into the result as an error. Insert and Update validate first and run on a caller-supplied
 * Transaction, while both List overloads skip validation and run on a DataBase; any exception is
 * caught and stored on the result instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects {
    /// <summary>
    /// Keeps no state between calls: each method creates its own OperationResult, parameter list
    /// and SqlQuery, so the only thing callers share is whatever the passed Transaction or DataBase
    /// carries.
    /// </summary>
    public static class StockLocationsDo {
        /// <summary>
        /// Works in two stages on the same result object. Conversion checks run first, and the
        /// required-field checks run only if those leave the result valid, so a value that fails
        /// conversion hides any missing-field report for that call. SL_ID is not required here
        /// because Insert receives it back from the procedure as an output.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult) {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid) {
                // The five required checks are called one after another with no early exit between
                // them, so each is evaluated even when an earlier one has already made the result
                // invalid. PRV_ID is not among them; when it is absent, Insert sends DBNull for
                // it.
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._CC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_REGUSER, pValues, pResult);
            }
        }
        /// <summary>
        /// Same two-stage shape as ValidateInsert, but it requires SL_ID, to identify the row, and
        /// the ONLY_UPD_STATUS flag. It does not require SL_DESC or CC_ID; when those are missing,
        /// Update still calls the procedure and sends an empty string and DBNull respectively.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult) {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid) {
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._ONLY_UPD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationsTd._SL_REGUSER, pValues, pResult);
            }
        }
        /// <summary>
        /// Validates, then calls INS_STOCKLOCATIONS inside pTransaction. On a P_RESULT of "0" the
        /// result gets the INSERT_SUCCESFULLY operation message, and ReturnObject holds the P_SL_ID
        /// output the procedure produced. On any other code the procedure's message is added as an
        /// error and ReturnObject stays unset. If validation fails, the procedure is never called.
        /// Nothing here commits or rolls back pTransaction; that stays with the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues) {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            // These locals only seed the P_RESULT and P_RESULT_MSG output parameters. The int is
            // copied into the parameter and the string reference is replaced by the provider, so
            // after execution both locals still hold 0 and the empty string; the real outputs are
            // read through vSqlQuery.Parameters.
            Int32 vRESULT = 0;
            string vRESULT_MSG = string.Empty;
            // Sent as the P_PROC_VERSION input; the same literal is repeated in Update and in both
            // List overloads.
            int vProcVersion = 11001;

            try {
                // The validators write their messages straight into vResult, so the IsValid test
                // that follows sees both conversion and required-field outcomes.
                ValidateInsert(pFieldValues, vResult);
                if (vResult.IsValid) {
                    // Binding SqlQuery to the caller's transaction makes the insert part of
                    // whatever unit of work pTransaction spans. Each parameter below comes from
                    // CreateParameter and is cast to OracleParameter so that its OracleType can be
                    // set. If the database layer returned any other parameter type, the cast would
                    // throw InvalidCastException, which the catch at the end turns into
                    // OperationException.
                    SqlQuery vSqlQuery = new SqlQuery(pTransaction, "INS_STOCKLOCATIONS");
                    // (pp_proc_version    IN INTEGER,
                    IDataParameter vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_PROC_VERSION";
                    vParameter.Direction = ParameterDirection.Input;
                    vParameter.Value = vProcVersion;
                    // Add order matters: P_PROC_VERSION takes position 0, P_RESULT 1, P_RESULT_MSG
                    // 2 and P_SL_ID 3. The result check after execution reads those positions by
                    // index, not by name, so inserting a parameter ahead of them would make it
                    // read the wrong values.
                    vParameters.Add(vParameter);


                    // pp_result        OUT INTEGER,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
                    vParameter.ParameterName = "P_RESULT";
                    vParameter.Direction = ParameterDirection.Output;
                    // For an Output parameter this value only initialises the object; after
                    // execution it holds the status code the procedure wrote, which is read back
                    // as Parameters[1].
                    vParameter.Value = vRESULT;
                    vParameters.Add(vParameter);


                    // pp_result_msg    OUT VARCHAR2 ,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)vParameter).Size = 1000;
                    // The Size of 1000 set just above is the buffer the provider allocates for the
                    // message text coming back from the procedure. Without a size, a
                    // variable-length output has no room to receive the text.
                    vParameter.ParameterName = "P_RESULT_MSG";
                    vParameter.Direction = ParameterDirection.Output;
                    vParameter.Value = vRESULT_MSG;
                    vParameters.Add(vParameter);


                    // pp_SL_ID         OUT NUMBER,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_SL_ID";
                    vParameter.Direction = ParameterDirection.Output;
                    // DBNull is only a placeholder. The procedure fills in the new location's key,
                    // which becomes ReturnObject on the success path.
                    vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_SL_DESC       IN VARCHAR2,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    vParameter.ParameterName = "P_SL_DESC";
                    vParameter.Direction = ParameterDirection.Input;
                    // Absent string fields fall back to string.Empty, whereas absent numeric and
                    // date fields further down fall back to DBNull.Value; the same split is used
                    // in every method here.
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_DESC))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_DESC].ToString();
                    else
                        vParameter.Value = string.Empty;
                    vParameters.Add(vParameter);

                    // pp_SL_STATUS     IN CHAR,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Char;
                    vParameter.ParameterName = "P_SL_STATUS";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_STATUS))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_STATUS].ToString();
                    else
                        vParameter.Value = string.Empty;
                    vParameters.Add(vParameter);

                    // pp_SL_REGDATE    IN DATE,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    vParameter.ParameterName = "P_SL_REGDATE";
                    vParameter.Direction = ParameterDirection.Input;
                    // The date goes through the DBToDateTime extension rather than ToString,
                    // matching the DateTime OracleType set on this parameter.
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_REGDATE))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_REGDATE].DBToDateTime();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_SL_REGUSER    IN VARCHAR2,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    vParameter.ParameterName = "P_SL_REGUSER";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_REGUSER))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_REGUSER].ToString();
                    else
                        vParameter.Value = string.Empty;
                    vParameters.Add(vParameter);

                    // pp_CC_ID         IN NUMBER,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_CC_ID";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._CC_ID))
                        vParameter.Value = pFieldValues[StockLocationsTd._CC_ID].DBToDecimal();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_PRV_ID        IN NUMBER
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_PRV_ID";
                    vParameter.Direction = ParameterDirection.Input;
                    // PRV_ID is optional on insert because ValidateInsert does not require it;
                    // when absent, the procedure receives DBNull.
                    if (pFieldValues.ContainsKey(StockLocationsTd._PRV_ID))
                        vParameter.Value = pFieldValues[StockLocationsTd._PRV_ID].DBToDecimal();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // The parameters are attached in one batch, only after all of them are built.
                    // An exception while building any one of them therefore leaves the query
                    // unexecuted.
                    vSqlQuery.Parameters.AddRange(vParameters);
                    // No rows are read back; every output arrives through the parameter objects
                    // added above.
                    vSqlQuery.ExecuteNonQueryProc();

                    // P_RESULT is compared as text. A returned 0 becomes "0" and takes the success
                    // branch, while a returned 5 becomes "5" and the text in P_RESULT_MSG is
                    // recorded as an error. A DBNull code turns into an empty string, which also
                    // counts as failure.
                    if (vSqlQuery.Parameters[1].Value.ToString() != "0") {
                        vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
                    }
                    else {
                        vResult.AddOperationMessage("INSERT_SUCCESFULLY");
                        // Parameters[3] is P_SL_ID, the identifier the procedure assigned to the
                        // new row. It is stored exactly as the provider returned it, without
                        // conversion, so callers cast it themselves.
                        vResult.ReturnObject = vSqlQuery.Parameters[3].Value;
                    }
                }
            }
            catch (Exception ex) {
                // Any exception is wrapped and stored rather than rethrown, whether it comes from
                // a cast, a conversion helper or the database call. Messages added before the
                // failure stay in the result, so callers need to check OperationException as well
                // as the messages.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
        /// <summary>
        /// Validates, then calls UPD_STOCKLOCATIONS inside pTransaction. It uses the same parameter
        /// pattern as Insert, except that SL_ID is an input identifying the row and
        /// P_FL_UPDONLYSTATUS is added. Success adds the UPDATE_SUCCESFULLY message, and
        /// ReturnObject is never set here. How the flag narrows the update is decided inside the
        /// procedure; this method only forwards it.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pFieldValues) {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            Int32 vRESULT = 0;
            string vRESULT_MSG = string.Empty;
            int vProcVersion = 11001;

            try {
                // A failed validation skips the database call entirely, so the row is left as it
                // was and the result carries only the validators' messages.
                ValidateUpdate(pFieldValues, vResult);
                if (vResult.IsValid) {
                    SqlQuery vSqlQuery = new SqlQuery(pTransaction, "UPD_STOCKLOCATIONS");
                    // (pp_proc_version    IN INTEGER,
                    IDataParameter vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_PROC_VERSION";
                    vParameter.Direction = ParameterDirection.Input;
                    vParameter.Value = vProcVersion;
                    vParameters.Add(vParameter);


                    // pp_result        OUT INTEGER,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
                    vParameter.ParameterName = "P_RESULT";
                    vParameter.Direction = ParameterDirection.Output;
                    vParameter.Value = vRESULT;
                    vParameters.Add(vParameter);


                    // pp_result_msg    OUT VARCHAR2 ,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)vParameter).Size = 1000;
                    vParameter.ParameterName = "P_RESULT_MSG";
                    vParameter.Direction = ParameterDirection.Output;
                    vParameter.Value = vRESULT_MSG;
                    vParameters.Add(vParameter);

                    // pp_FL_UPDONLYSTATUS IN DECIMAL,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Positions 0 to 2 keep the same order as in Insert, which the Parameters[1]
                    // and Parameters[2] reads after execution depend on. This flag and every later
                    // input come after them.
                    vParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._ONLY_UPD_STATUS))
                        vParameter.Value = pFieldValues[StockLocationsTd._ONLY_UPD_STATUS].DBToDecimal();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_SL_ID         IN NUMBER,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_SL_ID";
                    vParameter.Direction = ParameterDirection.Input;
                    // Here SL_ID is an input selecting the row to change, unlike Insert, where the
                    // same name is an output carrying the new key.
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_ID))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_ID].DBToDecimal();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_SL_DESC       IN VARCHAR2,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    vParameter.ParameterName = "P_SL_DESC";
                    vParameter.Direction = ParameterDirection.Input;
                    // SL_DESC and CC_ID are optional for update. When absent, the procedure
                    // receives an empty string or DBNull and decides what that means for the
                    // stored row.
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_DESC))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_DESC].ToString();
                    else
                        vParameter.Value = string.Empty;
                    vParameters.Add(vParameter);

                    // pp_SL_STATUS     IN CHAR,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    vParameter.ParameterName = "P_SL_STATUS";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_STATUS))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_STATUS].ToString();
                    else
                        vParameter.Value = string.Empty;
                    vParameters.Add(vParameter);

                    // pp_SL_REGDATE    IN DATE,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    vParameter.ParameterName = "P_SL_REGDATE";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_REGDATE))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_REGDATE].DBToDateTime();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_SL_REGUSER    IN VARCHAR2,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    vParameter.ParameterName = "P_SL_REGUSER";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._SL_REGUSER))
                        vParameter.Value = pFieldValues[StockLocationsTd._SL_REGUSER].ToString();
                    else
                        vParameter.Value = string.Empty;
                    vParameters.Add(vParameter);

                    // pp_CC_ID         IN NUMBER,
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_CC_ID";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._CC_ID))
                        vParameter.Value = pFieldValues[StockLocationsTd._CC_ID].DBToDecimal();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    // pp_PRV_ID        IN NUMBER
                    vParameter = vSqlQuery.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    vParameter.ParameterName = "P_PRV_ID";
                    vParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(StockLocationsTd._PRV_ID))
                        vParameter.Value = pFieldValues[StockLocationsTd._PRV_ID].DBToDecimal();
                    else
                        vParameter.Value = DBNull.Value;
                    vParameters.Add(vParameter);

                    vSqlQuery.Parameters.AddRange(vParameters);
                    // Executes within pTransaction, so the change becomes permanent only when the
                    // caller commits.
                    vSqlQuery.ExecuteNonQueryProc();

                    // Same text comparison as Insert: only "0" is success, and anything else,
                    // including an empty string from DBNull, records P_RESULT_MSG as an error.
                    if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                        vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
                    else
                        vResult.AddOperationMessage("UPDATE_SUCCESFULLY");
                }
            }
            catch (Exception ex) {
                // Exceptions are stored rather than thrown; since nothing here rolls back, the
                // caller decides what to do with pTransaction.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
        /// <summary>
        /// Runs SEL_STOCKLOCATIONS on pDataBase with no validation and returns, as ReturnObject,
        /// whatever ExecuteDataTableProc produces. Every filter field is optional; absent ones are
        /// sent as an empty string or DBNull. The table is assigned before P_RESULT is checked, so
        /// a result that carries an error message may still hold a ReturnObject.
        /// </summary>
        public static OperationResult List(DataBase pDataBase, DataFieldCollection pFieldValues) {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            Int32 vRESULT = 0;
            string vRESULT_MSG = string.Empty;
            int vProcVersion = 11001;

            try {
                // The query is built on a DataBase rather than a Transaction, so this read is not
                // enlisted in any caller-supplied transaction.
                SqlQuery vSqlQuery = new SqlQuery(pDataBase, "SEL_STOCKLOCATIONS");
                // (pp_proc_version    IN INTEGER,
                IDataParameter vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = vProcVersion;
                vParameters.Add(vParameter);


                // pp_result        OUT INTEGER,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameter.Value = vRESULT;
                vParameters.Add(vParameter);


                // pp_result_msg    OUT VARCHAR2 ,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)vParameter).Size = 1000;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameter.Value = vRESULT_MSG;
                vParameters.Add(vParameter);

                // P_CUR    OUT       SYS_REFCURSOR,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                // A SYS_REFCURSOR output needs the Cursor OracleType. It sits at position 3, after
                // the status outputs, so the Parameters[1] and [2] reads still find P_RESULT and
                // P_RESULT_MSG.
                vParameter.DbType = DbType.Object;
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // pp_SL_ID         IN NUMBER,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                // The search inputs are SL_ID, SL_DESC, SL_STATUS, CC_ID and PRV_ID; the
                // registration date and user are not sent to the select procedure.
                vParameter.ParameterName = "P_SL_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._SL_ID))
                    vParameter.Value = pFieldValues[StockLocationsTd._SL_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // pp_SL_DESC       IN VARCHAR2,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                vParameter.ParameterName = "P_SL_DESC";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._SL_DESC))
                    vParameter.Value = pFieldValues[StockLocationsTd._SL_DESC].ToString();
                else
                    vParameter.Value = string.Empty;
                vParameters.Add(vParameter);

                // pp_SL_STATUS     IN CHAR,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Char;
                vParameter.ParameterName = "P_SL_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._SL_STATUS))
                    vParameter.Value = pFieldValues[StockLocationsTd._SL_STATUS].ToString();
                else
                    vParameter.Value = string.Empty;
                vParameters.Add(vParameter);

                // pp_CC_ID         IN NUMBER,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_CC_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._CC_ID))
                    vParameter.Value = pFieldValues[StockLocationsTd._CC_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // pp_PRV_ID        IN NUMBER
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_PRV_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._PRV_ID))
                    vParameter.Value = pFieldValues[StockLocationsTd._PRV_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vSqlQuery.Parameters.AddRange(vParameters);
                // The procedure runs inside this call, so the output parameters checked next hold
                // their values only once it has returned.
                vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc();

                // No success message is added, unlike Insert and Update. A list call that worked
                // leaves the result with no error message and no OperationException.
                if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex) {
                // A failure here leaves ReturnObject unset if the exception came before or during
                // ExecuteDataTableProc.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
        /// <summary>
        /// Uses the same procedure and the same parameters as the other List overload. The only
        /// difference is that the sort expression, page and row count go to ExecuteDataTableProc.
        /// Any sorting or paging is therefore done by that method, since SEL_STOCKLOCATIONS
        /// receives no such parameter.
        /// </summary>
        public static OperationResult List(DataBase pDataBase, DataFieldCollection pFieldValues,
            string pSortExpression, int pPage, int pRowCount) {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            Int32 vRESULT = 0;
            string vRESULT_MSG = string.Empty;
            int vProcVersion = 11001;

            try {
                // The parameter building below mirrors the first overload step for step, so a
                // change to the select procedure's signature has to be made in both places.
                SqlQuery vSqlQuery = new SqlQuery(pDataBase, "SEL_STOCKLOCATIONS");
                // (pp_proc_version    IN INTEGER,
                IDataParameter vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = vProcVersion;
                vParameters.Add(vParameter);


                // pp_result        OUT INTEGER,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameter.Value = vRESULT;
                vParameters.Add(vParameter);


                // pp_result_msg    OUT VARCHAR2 ,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)vParameter).Size = 1000;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameter.Value = vRESULT_MSG;
                vParameters.Add(vParameter);

                // P_CUR    OUT       SYS_REFCURSOR,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                vParameter.DbType = DbType.Object;
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // pp_SL_ID         IN NUMBER,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_SL_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._SL_ID))
                    vParameter.Value = pFieldValues[StockLocationsTd._SL_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // pp_SL_DESC       IN VARCHAR2,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                vParameter.ParameterName = "P_SL_DESC";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._SL_DESC))
                    vParameter.Value = pFieldValues[StockLocationsTd._SL_DESC].ToString();
                else
                    vParameter.Value = string.Empty;
                vParameters.Add(vParameter);

                // pp_SL_STATUS     IN CHAR,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.Char;
                vParameter.ParameterName = "P_SL_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._SL_STATUS))
                    vParameter.Value = pFieldValues[StockLocationsTd._SL_STATUS].ToString();
                else
                    vParameter.Value = string.Empty;
                vParameters.Add(vParameter);

                // pp_CC_ID         IN NUMBER,
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_CC_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._CC_ID))
                    vParameter.Value = pFieldValues[StockLocationsTd._CC_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // pp_PRV_ID        IN NUMBER
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                vParameter.ParameterName = "P_PRV_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StockLocationsTd._PRV_ID))
                    vParameter.Value = pFieldValues[StockLocationsTd._PRV_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vSqlQuery.Parameters.AddRange(vParameters);
                // pSortExpression, pPage and pRowCount are passed through unchecked, so zero,
                // negative or empty values reach ExecuteDataTableProc exactly as the caller gave
                // them.
                vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // As in the first overload, this check runs after the table has already been
                // stored in ReturnObject.
                if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex) {
                vResult.OperationException = new SerializableException(ex);
            }
            // A result object is always returned. Failures are reported only through its messages
            // or through OperationException, never by throwing.
            return vResult;
        }
    }
}
