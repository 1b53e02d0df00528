/*
 * Reads, saves, finishes and cancels product request master records by calling Oracle stored
 * procedures, one procedure per public method. Every call builds its parameter list in a fixed
 * order: procedure version, numeric result code, result message, then the record fields. After
 * execution the code reads the result code and message back by position from query.Parameters.
 * Failures are reported inside the returned OperationResult, either as an error message or as a
 * wrapped exception, and are not thrown. The read opens its own database from connection info.
 * Save, Finish and Reverse run on a transaction the caller supplies.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.WebStockManager
{
    /// <summary>
    /// Holds no fields. Each call builds its own SqlQuery and parameter list, so calls share no
    /// state with each other.
    /// </summary>
    public static class ProductRequestMtDo
    {
        /// <summary>
        /// Validation runs in two stages. Required-field checks run only if every value converted,
        /// so badly typed input reports conversion errors without also reporting missing fields.
        /// PRMT_ID is not required here because its absence is what sends Save down the insert
        /// path.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // An insert needs description, status, origin and destination CC ids, registration
                // date and registration user.
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._CC_ID_ORIG, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._CC_ID_DEST, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Uses the same two-stage pattern as insert. An update needs the id, status, registration
        /// date, registration user and the FL_UPDONLYSTATUS flag, but not the description or the CC
        /// ids.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // PRMT_ID is listed as required even though Save only calls this method when that
                // key is present.
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._PRMT_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestMtTd._FL_UPDONLYSTATUS, pValues, pResult);
            }
        }

        /// <summary>
        /// Passing page 0 and row count 0 selects the unpaged execution branch in the overload
        /// below.
        /// </summary>
        public static OperationResult GetProductRequestMT(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return GetProductRequestMT(pConnInfo, pValues, 0, 0);
        }

        /// <summary>
        /// Each filter key missing from pValues is sent as DBNull. The procedure receives a null
        /// for it, and the shown code does not define what that null means.
        /// </summary>
        public static OperationResult GetProductRequestMT(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            object data = null;
            // The database is created from connection info rather than a transaction, and this
            // line sits before the try block. A failure here reaches the caller as an exception
            // instead of being wrapped in the result.
            DataBase database = Instance.CreateDatabase(pConnInfo);
            // These locals only seed the output parameters. The procedure's actual result code and
            // message are read from query.Parameters after execution, not from these variables.
            int procResult = 0;
            string procResultMessage = string.Empty;
            try
            {
                SqlQuery query = new SqlQuery(database, "WSTM_SEL_PRODUCTREQUESTMT");
                // Parameter order matters. The code after execution reads Parameters[1] as the
                // result code and Parameters[2] as the message, so inserting a parameter ahead of
                // them would shift those indexes.
                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // The same version value is sent by all four procedure calls in this class.
                param.Value = "11001";
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = procResult;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = procResultMessage;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PRMT_ID";
                param.Direction = ParameterDirection.Input;
                // Each numeric filter goes through DBToDecimal, while text filters go through
                // ToString.
                if (pValues.ContainsKey(ProductRequestMtTd._PRMT_ID))
                    param.Value = pValues[ProductRequestMtTd._PRMT_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_PRMT_DESC";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProductRequestMtTd._PRMT_DESC))
                    param.Value = pValues[ProductRequestMtTd._PRMT_DESC].ToString();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Char;
                param.ParameterName = "P_PRMT_STATUS";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProductRequestMtTd._PRMT_STATUS))
                    param.Value = pValues[ProductRequestMtTd._PRMT_STATUS].ToString();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_CC_ID_ORIG";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProductRequestMtTd._CC_ID_ORIG))
                    param.Value = pValues[ProductRequestMtTd._CC_ID_ORIG].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_CC_ID_DEST";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProductRequestMtTd._CC_ID_DEST))
                    param.Value = pValues[ProductRequestMtTd._CC_ID_DEST].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                // The cursor output carries the selected rows. Its value is still null here, and
                // the rows come back through ExecuteDataTableProc.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                param.Value = data;
                parameters.Add(param);

                query.Parameters.AddRange(parameters);
                // Execution is unpaged only when both values are zero. For example, page 0 with
                // row count 20 still takes the paged overload.
                if ((pPage == 0 && pRowCount == 0))
                    data = query.ExecuteDataTableProc();
                else
                    data = query.ExecuteDataTableProc(pPage, pRowCount);

                // ReturnObject is assigned before the result code is checked, so the caller
                // receives the data even when an error message is added below.
                result.ReturnObject = data;

                // Only a result code of exactly "1" adds an error here. Save, Finish and Reverse
                // treat any code other than "0" as an error, so a code of 2 adds a message there
                // but not here.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (System.Exception ex)
            {
                // The exception is wrapped into the result. ReturnObject keeps whatever value it
                // had when execution failed.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }



        /// <summary>
        /// Inserts or updates one record through the caller's transaction. On success it returns
        /// the value left in P_PRMT_ID. On failure it returns validation messages, the procedure's
        /// message, or a wrapped exception.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Unlike the other methods, this result is tagged with the table name and the class
            // name.
            OperationResult result = new OperationResult(ProductRequestMtTd.TableName, "ProductRequestMtDo");
            string idOrigCcStore = string.Empty;
            string idDestCcStore = string.Empty;
            IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The update path is chosen when the PRMT_ID key is present. Values without a
                // PRMT_ID go through insert validation.
                if (pValues.ContainsKey(ProductRequestMtTd._PRMT_ID))
                {
                    // ValidateUpdate receives the same OperationResult, so its messages decide the
                    // result.IsValid check further down.
                    ValidateUpdate(pValues, result);
                }
                else
                {
                    ValidateInsert(pValues, result);
                    // The origin and destination ids are captured as strings only when insert
                    // validation passes.
                    if (result.IsValid)
                    {

                        if (pValues.ContainsKey(ProductRequestMtTd._CC_ID_ORIG))
                            idOrigCcStore = pValues[ProductRequestMtTd._CC_ID_ORIG].ToString();

                        if (pValues.ContainsKey(ProductRequestMtTd._CC_ID_DEST))
                            idDestCcStore = pValues[ProductRequestMtTd._CC_ID_DEST].ToString();
                    }
                }

                // When validation fails, no procedure is called and the result returns carrying
                // only the validation messages.
                if (result.IsValid)
                {
                    // The query is bound to pTransaction, so this write takes part in whatever
                    // unit of work the caller has open.
                    query = new SqlQuery(pTransaction, "WSTM_SAVE_PRODUCTREQUESTMT");

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    parameters.Add(param);

                    // P_PRMT_ID is InputOutput and sits at index 3. An insert sends DBNull, an
                    // update sends the given id, and after execution its value becomes
                    // ReturnObject.
                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PRMT_ID";
                    param.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_ID))
                        param.Value = pValues[ProductRequestMtTd._PRMT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STMT_ID_DISPATCH";
                    param.Direction = ParameterDirection.Input;
                    // Both statement ids are optional and are not checked by either validator. A
                    // missing id is sent as DBNull.
                    if (pValues.ContainsKey(ProductRequestMtTd._STMT_ID_DISPATCH))
                        param.Value = pValues[ProductRequestMtTd._STMT_ID_DISPATCH].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_STMT_ID_RECEIPT";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._STMT_ID_RECEIPT))
                        param.Value = pValues[ProductRequestMtTd._STMT_ID_RECEIPT].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_CC_ID_ORIG";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._CC_ID_ORIG))
                        param.Value = pValues[ProductRequestMtTd._CC_ID_ORIG].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_CC_ID_DEST";
                    // Like P_PRMT_ID, this parameter is InputOutput. Its value after execution is
                    // not read by this method.
                    param.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(ProductRequestMtTd._CC_ID_DEST))
                        param.Value = pValues[ProductRequestMtTd._CC_ID_DEST].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_PRMT_DESC";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_DESC))
                        param.Value = pValues[ProductRequestMtTd._PRMT_DESC].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    // The observation field is optional on both paths and is sent as DBNull when
                    // absent.
                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_PRMT_OBS";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_OBS))
                        param.Value = pValues[ProductRequestMtTd._PRMT_OBS].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Char;
                    param.ParameterName = "P_PRMT_STATUS";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_STATUS))
                        param.Value = pValues[ProductRequestMtTd._PRMT_STATUS].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_PRMT_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    // The registration date is converted with DBToDateTime to match the DateTime
                    // parameter type.
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_REGDATE))
                        param.Value = pValues[ProductRequestMtTd._PRMT_REGDATE].DBToDateTime();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_PRMT_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_REGUSER))
                        param.Value = pValues[ProductRequestMtTd._PRMT_REGUSER].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_FL_UPDONLYSTATUS";
                    param.Direction = ParameterDirection.Input;
                    // Update validation requires this flag. On insert it is usually absent and
                    // goes as DBNull.
                    if (pValues.ContainsKey(ProductRequestMtTd._FL_UPDONLYSTATUS))
                        param.Value = pValues[ProductRequestMtTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    // Parameters are attached in list order, and that order fixes the indexes read
                    // below: 1 result, 2 message, 3 id.
                    query.Parameters.AddRange(parameters);
                    query.ExecuteNonQueryProc();

                    // A code other than "0" records the procedure's message. Otherwise
                    // ReturnObject takes whatever value the procedure left in P_PRMT_ID, so an
                    // insert that completes with code 0 hands back that id.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception raised while building or executing the query is wrapped here. That
                // includes exceptions from conversions such as DBToDecimal.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Sends only PRMT_ID to the finish procedure on the caller's transaction. No validator
        /// runs, so a missing id is sent as DBNull and the procedure decides the outcome.
        /// </summary>
        public static OperationResult Finish(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult();
            IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery query = null;
            try
            {
                // No validation is performed before this check. It sees only the state the
                // OperationResult constructor sets.
                if (result.IsValid)
                {
                    query = new SqlQuery(pTransaction, "WSTM_FINISH_PRODUCTREQUESTMT");

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Int32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    parameters.Add(param);



                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // P_PRMT_ID is Input here, not InputOutput, but it still sits at index 3.
                    param.ParameterName = "P_PRMT_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_ID))
                        param.Value = pValues[ProductRequestMtTd._PRMT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    query.Parameters.AddRange(parameters);
                    query.ExecuteNonQueryProc();

                    // On code "0", ReturnObject is read from index 3, which is the input
                    // P_PRMT_ID. The result therefore holds the id that was sent.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are wrapped into the result rather than rethrown.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Calls the cancel procedure with only PRMT_ID on the caller's transaction. It has the
        /// same parameter layout, result handling and lack of validation as Finish.
        /// </summary>
        public static OperationResult Reverse(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult();
            IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery query = null;
            try
            {
                if (result.IsValid)
                {
                    query = new SqlQuery(pTransaction, "WSTM_CANCEL_PRODUCTREQUESTMT");

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Int32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    parameters.Add(param);



                    param = query.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // An Input parameter at index 3, whose value is read back as ReturnObject
                    // after a "0" result code.
                    param.ParameterName = "P_PRMT_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductRequestMtTd._PRMT_ID))
                        param.Value = pValues[ProductRequestMtTd._PRMT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    query.Parameters.AddRange(parameters);
                    query.ExecuteNonQueryProc();

                    // Any code other than "0" records the procedure's message. Otherwise
                    // ReturnObject is the id that was sent in P_PRMT_ID.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;
                }
            }
            catch (System.Exception ex)
            {
                // Wraps the exception the same way as the other methods. ReturnObject stays unset
                // if execution failed.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
    }
}
